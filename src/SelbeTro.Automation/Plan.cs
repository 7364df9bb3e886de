using System;
using System.Collections.Generic;

namespace SelbeTro.Automation
{
    /// <summary>
    /// A named, ordered list of actions, run daily at its schedule's time; a plan without a
    /// schedule only runs by hand.
    /// </summary>
    public class Plan
    {
        private string _name;
        private Schedule _schedule;
        private List<IAction> _actions;
        private DateTime _nextruntime = DateTime.MaxValue;
        private string _workflowTag;

        public Plan(string name) : this(name, null)
        {
        }

        public Plan(string name, Schedule schedule)
        {
            _name = name;
            _schedule = schedule;
            _actions = new List<IAction>();
            if (schedule != null)
                _nextruntime = schedule.GetNextRuntime(DateTime.Now);
        }

        public string Name { get { return _name; } }

        public Schedule Schedule { get { return _schedule; } }

        /// <summary>
        /// Names the designer or workflow that built the plan.
        /// </summary>
        public string WorkflowTag
        {
            get { return _workflowTag; }
            set { _workflowTag = value; }
        }

        public IAction[] Actions { get { return _actions.ToArray(); } }

        public void InsertAction(IAction action)
        {
            _actions.Add(action);
        }

        public bool CheckAnyActionWithCom()
        {
            return _actions.Exists(a => a.IsComInvolved);
        }

        public bool IsScheduled { get { return _schedule != null; } }

        public DateTime NextRuntime { get { return _nextruntime; } }

        public bool IsNextRuntimeExpired
        {
            get { return IsScheduled && Schedule.CompareRunatTime(_nextruntime, DateTime.Now) < 0; }
        }

        /// <summary>
        /// Moves NextRuntime to the next run-at time after both now and the time just run.
        /// </summary>
        public void Reschedule()
        {
            if (!IsScheduled)
                throw new InvalidOperationException("Plan " + _name + " has no schedule.");
            DateTime after = Schedule.CompareRunatTime(_nextruntime, DateTime.Now) > 0 ? _nextruntime : DateTime.Now;
            _nextruntime = _schedule.GetNextRuntime(after);
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
