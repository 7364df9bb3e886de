/*
 * Runs a Plan's actions in order on a background thread after a license check, passing one shared
 * ExecutionContext from action to action. Execute validates the license and starts the thread. Run
 * then calls OnStart, processes each action, records success or failure, detaches observers and
 * finishes with OnEnd, which writes the accumulated message text to AutomationLogger. An optional
 * observer is told about the run's start and end, each step's start and stop, failed steps and
 * cancellation. After a run, results are read back from the context through GetOutput; Stop and
 * Dispose abort the worker thread.
 */
using System;
using System.Threading;
using System.Text;
using SelbeTro.Common.License;

namespace SelbeTro.Automation
{
   /// <summary>
   /// Provides execution method to automation object
   /// </summary>
    public class PlanExecutor : IDisposable 
    {
        #region	 private fields
        private Plan _plan = null;
        /// <summary>
        /// Every action of the plan receives this same context, so values written by one action are
        /// visible to the next and to GetOutput afterwards.
        /// </summary>
        private ExecutionContext _context;
        private bool _isrunning = false;
        private bool _issuccessful = false;
        private DateTime _starttime, _endtime;
        /// <summary>
        /// Only Dispose resets this buffer, so a second Execute on the same instance appends to the
        /// earlier run's text.
        /// </summary>
        private StringBuilder _message = null;
        private Thread _thread = null;
        private IPlanExecuteObserver _observer = null;
        #endregion

        #region	 public property
        /// <summary>
        /// Gets the last message
        /// </summary>
        public string Message
        {
            get { return _message.ToString(); }
        }
        
        /// <summary>
        /// Gets a boolean indicating the running status.
        /// </summary>
        public bool IsRunning
        {
            get { return _isrunning; }
        }

        /// <summary>
        /// Gets a boolean indicating the last execution result
        /// </summary>
        public bool IsSuccessful
        {
            get { return _issuccessful; }
        }

        /// <summary>
        /// Gets the last start time if occuring 
        /// </summary>
        public DateTime StartTime
        {
            get { return _starttime; }
        }

        /// <summary>
        /// Gets the last end time if occuring
        /// </summary>
        public DateTime EndTime
        {
            get { return _endtime; }
        }

        /// <summary>
        /// Gets whether there's observer attached.
        /// </summary>
        public bool HasObserver
        {
            get { return _observer != null; }
        }
        #endregion

        #region	 Constructor and Destructor

        /// <summary>
        /// Initializes the instance.
        /// </summary>
        public PlanExecutor(Plan plan) : this(plan, null) { }

        /// <summary>
        /// Initializes the instance with plan observer
        /// </summary>
        /// <param name="plan"></param>
        /// <param name="observer"></param>
        /// <param name="context">the context the actions start with; a new one when null</param>
        public PlanExecutor(Plan plan, IPlanExecuteObserver observer, ExecutionContext context = null)
        {
            if (plan == null) throw new ArgumentNullException(
                AutomationCommonSR.ArgumentNull);
            _plan = plan; 
            // A null argument gets a fresh context, so Process never receives null.
            _context = context ?? new ExecutionContext();
            _message = new StringBuilder();
            _observer = observer;
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Execute the plan
        /// </summary>
        public void Execute()
        {
            string mes = string.Empty;
            // On license failure no thread is created and OnStart never runs, so IsRunning stays
            // false and the reason appears only in Message.
            if (!AppLicense.Default.Validate(out mes))
            {
                _message.Append("License validate failure:" + mes);
                return;
            }
            ThreadStart ts = new ThreadStart(Run);
            _thread = new Thread(ts);
            _thread.Name = "PlanExecution-" + _plan.Name;
            // A background thread does not keep the process alive if the application exits
            // mid-run.
            _thread.IsBackground = true;
            // The apartment state has to be set before Start; once the thread is running it can no
            // longer be changed.
            if (_plan.CheckAnyActionWithCom())
                _thread.SetApartmentState(ApartmentState.STA);
            // A start failure is written to Message instead of thrown, and IsRunning stays false
            // because Run never began.
            try
            {
                _thread.Start();
            }
            catch (Exception e)
            {
                _message.Append("Execution start failure:" + e.Message);
            }
        }

        private void Run()
        {
             //TO perform each action
            OnStart();
            try
            {
                foreach (IAction ia in _plan.Actions)
                {
                    // The name is appended before processing, so when an action throws, the log
                    // ends with its name followed by the exception text.
                    _message.Append(ia.Name);
                    if ( HasObserver)
                    {
                        _observer.UpdateStepStart(DateTime.Now, ia);
                        ia.AttachObserver(_observer);
                    }
                    // The default item is kept for an action that takes it as its input.
                    if (ia.HasOutput && !ia.DoesNeedInput)
                        _context.ClearDefault();
                    // An exception here ends the loop, so the remaining actions are skipped and
                    // the catch blocks below decide the result.
                    ia.Process(_context);
                    _message.Append("Success,output is " + ia.GetMessage()+"\n");
                    if (HasObserver)
                    {
                        ia.DetachObserver();
                        _observer.UpdateStepStop(DateTime.Now, ia);
                    }
                }
                // Reached only when every action in the plan finished without an exception.
                _issuccessful = true;
                _message.Append("  All Actions are successful execution.");
            }
            catch (ActionFailedException ex)
            {
                _issuccessful = false;
                _message.Append(ex.Message).Append("\n");
                // Only ActionFailedException reports the failing action to the observer; other
                // exceptions are just appended to the message.
                if (HasObserver)
                    _observer.UpdateStepError(DateTime.Now,ex.SourceAction, ex);
            }
            catch (Exception e)
            {
                _issuccessful = false;
                _message.Append(e.Message).Append("  Fail to preforming the actions.");
            }
            finally
            {
                // Detaches any action that is still observed, such as one that threw before its
                // own DetachObserver call was reached.
                foreach (IAction it in  _plan.Actions)
                    if (it.IsObserved) it.DetachObserver();
            }
            OnEnd();
        }

        private void OnStart()
        {
            // Resetting the flag keeps a result from an earlier run from being reported while this
            // run is in progress.
            _isrunning = true;
            _issuccessful = false;
            _starttime = DateTime.Now;
            _message.Append("Start execution:" +_plan.Name + " on " + _starttime.ToShortTimeString() + ";");
            if (HasObserver)
            {
                // Exceptions from the start and end notifications are swallowed so that they
                // cannot stop the run or the logging. Step notifications are not wrapped, and an
                // exception from them fails the run.
                try { _observer.UpdateStart(_starttime); }
                catch { }
            }
        }

        private void OnEnd()
        {
            _isrunning = false;
            _endtime = DateTime.Now;
            _message.Append(" Ended on " + _endtime.ToString() + ".");
            if (HasObserver)
            {
                try { _observer.UpdateEnd(_endtime); }
                catch { }
            }
            //write log
            AutomationLogger.Current.Write(_message.ToString());
        }

        /// <summary>
        /// Stop the executing
        /// </summary>
        public void Stop()
        {
            try
            {
                // Any exception here, including one raised when Execute never created a thread, is
                // wrapped in PlanExecutionException. The finally block still marks the run
                // unsuccessful and notifies the observer before the exception propagates.
                _thread.Abort();
            }
            catch (Exception e)
            {
                throw new PlanExecutionException(this, AutomationCommonSR.ExecutionStopFail, e);
            }
            finally
            {
                _issuccessful = false;
                _message.Append("The execution process have been canceled.");
                if (HasObserver)
                    _observer.UpdateCancel(DateTime.Now);
            }
        }

        /// <summary>
        /// Gets the executed output
        /// </summary>
        /// <param name="output"></param>
        /// <returns></returns>
        public bool GetOutput(out object output)
        {
            // Reads the context's default item, which Run clears before any action that has output
            // but needs no input.
            return _context.Read(out output);
        }

        /// <summary>
        /// Gets the executed output of the specified output name.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        public bool GetOutput(string name ,out object output)
        {
            // Reads a named value from the same shared context.
            return _context.Read(name, out output);
        }
        
        /// <summary>
        /// Gets executor string
        /// </summary>
        public override string ToString()
        {
            return "PlanExecutor{Name=" + _plan.Name + "}";
        }

        #endregion

        #region IDispose Members
        public void Dispose()
        {
            Dispose(true); GC.SuppressFinalize(this);
        }

        /// <summary>
        /// All the work happens on the isdisposing path; the class declares no finalizer that would
        /// call this method with false.
        /// </summary>
        protected  void Dispose(bool isdisposing)
        {
            if ( isdisposing )
            {
                if ( _thread != null )
                {
                    if (_thread.IsAlive)
                    {
                        // Abort failures are ignored so that Dispose does not throw.
                        try { _thread.Abort(); }
                        catch { }
                    }
                    _thread = null;
                }
                // Releases the buffer; Message reads it, so it should not be used after disposal.
                _message = null;
            }
        }
        #endregion
    }
}
