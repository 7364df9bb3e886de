using System;
using System.Collections.Generic;
using System.Timers;
using SelbeTro.Common;

namespace SelbeTro.Automation
{
	/// <summary>
	/// AutoAgent does works of full time monitor, which check if plans should be executed now.
	/// He is also a singleton.
	/// </summary>
	public class AutoAgent
	{
        /// <summary>
        /// Created on the first read of Current. The constructor is protected, so Current is the
        /// only way to get an instance from outside.
        /// </summary>
        private static AutoAgent _current;
		/// <summary>
		/// Stays MaxValue until PopNextPlan finds a plan. OnTimer runs the plans whose time matches
		/// this value.
		/// </summary>
		private DateTime _nextruntime = DateTime.MaxValue;
        private List<Plan> _plans;
        private object _planslock = new object();
		private List<PlanExecutor> _lastexecutors;
		private System.Timers.Timer _timer;

		public static AutoAgent Current
        {
            get
            {
                if (_current == null) _current = new AutoAgent();
				return _current;
            }
        }

		/// <summary>
		/// Plan list count.
		/// </summary>
		public int PlanNum
        {
			get { return _plans.Count; }
        }

		/// <summary>
		/// Array of last executors.
		/// </summary>
		public PlanExecutor[] LastExecutors
        {
			// The list is locked, since timer ticks change it on a pool thread.
			get { lock (_lastexecutors) return _lastexecutors.ToArray(); }
        }

		/// <summary>
		/// Whether the timer is timing.
		/// </summary>
		protected bool IsTimerEnabled
        {
			get { return _timer.Enabled; }
        }

		/// <summary>
		/// Constructor.
		/// </summary>
		protected AutoAgent()
		{
			_plans = new List<Plan>();
			_lastexecutors = new List<PlanExecutor>();
			_timer = new System.Timers.Timer();
			_timer.Elapsed += new ElapsedEventHandler(OnTimer);
		}

		/// <summary>
		/// Whether the plan exists in plan list or not.
		/// </summary>
		/// <param name="plan">Specified plan.</param>
		/// <returns>If yes TRUE otherwise FALSE.</returns>
		public bool ContainsPlan(Plan plan)
        {
            return _plans.Contains(plan);
        }

		/// <summary>
		/// Insert plan into plan list.
		/// </summary>
		/// <param name="plan">Specified plan.</param>
		public void InsertPlan(Plan plan)
        {
            if (plan == null) throw new BadPlanException(I18N._("m_bad_plan_null"));
            if (plan.IsScheduled == false) throw new BadPlanException(I18N._("m_bad_plan_null"));
            // A plan whose next time has already passed is moved forward before it is added. A
            // failed Reschedule is wrapped in a BadPlanException that carries the plan.
            if (plan.IsNextRuntimeExpired)
            {
                try { plan.Reschedule(); }
                catch (Exception ex) { throw new BadPlanException(plan, I18N._("m_bad_plan"), ex); }
            }

            lock (_planslock)
            {
				// The cap is 1 plan for trial and 10 for professional; other editions have no cap.
				// An over-cap plan is logged and dropped without an exception, and the timer is
				// not reset.
				if ((SelbeTro.Common.License.AppLicense.Default.IsTrial && _plans.Count >= 1)
				|| (SelbeTro.Common.License.AppLicense.Default.IsProfessional && _plans.Count >= 10))
				{
					AutomationLogger.Current.Write(I18N._("m_exceed_maxplan"));
					return;
				}
				else
				{
					_plans.Add(plan);
					AutomationLogger.Current.Write(I18N._("m_plan_insert") + plan.Name);
				}
            }

			// Runs outside the lock so the timer is re-armed from the updated list.
			Reset();
        }

		/// <summary>
		/// Insert plan array into plan list directly.
		/// </summary>
		/// <param name="plans">Plan array.</param>
		/// <returns>Inserted plans count.</returns>
		public int InsertPlans(Plan[] plans)
        {
            if (plans == null) throw new BadPlanException(I18N._("m_bad_plan_null"));

            int inserted = 0;

            // InsertPlan takes this same lock again on the same thread; Monitor locks are
            // re-entrant. A plan that throws is skipped and the rest are still tried. An empty
            // array returns 0.
            lock (_planslock)
            {
                foreach (Plan plan in plans)
                {
                    try
                    {
                        InsertPlan(plan);
                        inserted++;
                    }
                    catch
                    {
                    }
                }
            }

            return inserted;
        }

		/// <summary>
		/// Remove plan from plan list.
		/// </summary>
		/// <param name="plan">Specified plan.</param>
		/// <returns>TRUE if succeed otherwise FALSE.</returns>
		public bool RemovePlan(Plan plan)
		{
			lock (_planslock)
			{
				if (_plans.Remove(plan))
				{
					AutomationLogger.Current.Write(I18N._("m_plan_remove") + plan.Name);
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Start auto agent.
		/// </summary>
		public void Start()
        {
			try { Reset(); }
            catch (Exception ex) { throw new AutomationOperationFailedException(I18N._("m_error"), I18N._("m_start_failed"), ex); }
            AutomationLogger.Current.Write(I18N._("m_start_success"));
		}

		/// <summary>
		/// Close auto agent, cancel all actions and clear plan list if set true.
		/// </summary>
		/// <param name="clearplan">If set true, clear plan list else don not clear it.</param>
        public void Close(bool clearplan)
        {
			try
			{
				// The timer is closed first so no new OnTimer run starts while executors are being
				// stopped.
				_timer.Close();
				foreach (PlanExecutor executor in LastExecutors)
				{
					if (executor.IsRunning)
					{
						// A failed stop is ignored so the remaining executors are still stopped.
						try { executor.Stop(); }
						catch { }
					}
				}
				if (clearplan) _plans.Clear();
			}
			catch (Exception ex) { throw new AutomationOperationFailedException(I18N._("m_error"), I18N._("m_close_failed"), ex); }
			AutomationLogger.Current.Write(I18N._("m_close_success"));
        }

		//Find the plan which will executed next.
		private void PopNextPlan()
        {
            Plan plnext = null;

            lock (_planslock)
            {
                // Keeps the earliest NextRuntime; on a tie the plan earlier in the list wins. An
                // empty list leaves _nextruntime unchanged.
                foreach (Plan plan in _plans)
                {
                    if (plnext == null)
                    {
                        plnext = plan;
                    }
                    else if (Schedule.CompareRunatTime(plnext.NextRuntime, plan.NextRuntime) > 0)
                    {
                        plnext = plan;
                    }
                }

                if (plnext != null) _nextruntime = plnext.NextRuntime;
            }
        }

		/// <summary>
		/// Reset timer and timed inerval.
		/// </summary>
		protected void Reset()
		{
			// Returns without touching the timer when there are no plans.
			if (_plans.Count == 0) return;
            PopNextPlan();
			// Only a time still in the future arms the timer.
			if (Schedule.CompareRunatTime(_nextruntime, DateTime.Now) > 0) ResetTimer(_nextruntime);
		}

		private void ResetTimer(DateTime nexttime)
        {
            // Ticks are 100 ns, so 10,000 ticks make 1 ms. An exact millisecond count is used as
            // is. Otherwise 1 s is added before the whole-ms division, so the timer fires after
            // the target, e.g. 50,000,005 ticks gives 6000 ms.
            long ticks = nexttime.Ticks - DateTime.Now.Ticks;
            if (ticks % TimeSpan.TicksPerMillisecond == 0) ResetTimer(ticks / TimeSpan.TicksPerMillisecond);
            else ResetTimer((ticks + TimeSpan.TicksPerSecond) / TimeSpan.TicksPerMillisecond);
        }

		private void ResetTimer(double interval)
		{
			_timer.Stop();
			// Any time still ahead arms the timer, however near; a timer left stopped would never
			// run the plan.
			if (interval > 0)
			{
				_timer.Interval = interval;
				_timer.Start();
			}
		}

		/// <summary>
		/// Timer event handler.
		/// </summary>
		/// <param name="source">Event source.</param>
		/// <param name="e">Event argument.</param>
        public void OnTimer(object source, ElapsedEventArgs e)
		{
            // LastExecutors reflects only the most recent tick.
            lock (_lastexecutors) _lastexecutors.Clear();

            Plan[] currentplans = GetCurrentTimeMetPlans();

            PlanExecutor executor;

            foreach (Plan plan in currentplans)
            {
                try
                {
                    // A failure is logged per plan, so the other due plans still run.
                    executor = new PlanExecutor(plan, new AutomationLoggerPlanExecuteObserver(plan));
					lock (_lastexecutors) _lastexecutors.Add(executor);
                    executor.Execute();
                }
                catch (Exception iex)
                {
                    AutomationLogger.Current.Write(I18N._("m_execute_plan_failed") + plan.ToString(), iex);
                }
            }

            // Plans get their next time before Reset, so PopNextPlan finds a later time instead of
            // the one just run.
            RefreshPlans(currentplans);
            Reset();
        }

        private Plan[] GetCurrentTimeMetPlans()
        {
            List<Plan> plans = new List<Plan>();

            lock (_planslock)
            {
                foreach (Plan plan in _plans)
                {
                    // Several plans can share the due time, and all of them run in this tick.
                    if (Schedule.CompareRunatTime(plan.NextRuntime, _nextruntime) == 0) plans.Add(plan);
                }
            }

            return plans.ToArray();
        }

        private void RefreshPlans(Plan[] plans)
        {
            foreach (Plan plan in plans)
            {
                plan.Reschedule();
            }
        }

	}

	/// <summary>
	/// This exception should be thrown if action failed during execution.
	/// </summary>
	public class ActionFailedException : ApplicationException
	{
        /// <summary>
        /// May be null; the message then uses the unknown-action text instead of a name.
        /// </summary>
        IAction _action;

        /// <summary>
        /// Source action.
        /// </summary>
        public IAction SourceAction
        {
            get { return _action; }
        }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="action">Source action.</param>
		/// <param name="operation">Source acion operation.</param>
		/// <param name="message">The message describes the exception.</param>
		public ActionFailedException(IAction action, string operation, string message)
            : this(action, operation, message, null)
        {
        }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="action">Source action.</param>
		/// <param name="operation">Source acion operation.</param>
		/// <param name="message">The message describes the exception.</param>
		/// <param name="innerException">Inner exception.</param>
        public ActionFailedException(IAction action, string operation, string message, Exception innerException)
            : base
				(
					I18N._("m_action") +
					(action == null ? I18N._("m_unknown") : action.Name) +
					I18N._("m_at") +
					operation +
					I18N._("m_failed") +
					message,
					innerException
				)
        {
            _action = action;
        }

    }
}
