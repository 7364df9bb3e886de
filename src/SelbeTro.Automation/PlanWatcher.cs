namespace SelbeTro.Automation
{
	/// <summary>
	/// Watch new plans was insert into somewhere, and automatically execute these plans.
	/// </summary>
	public class PlanWatcher
	{
        /// <summary>
        /// The single process-wide current watcher.
        /// </summary>
        private static PlanWatcher _curwatcher;

        private IPlanWatcher _watcher;

        /// <summary>
        /// The old watcher is stopped only when autoStopOld is set. The new one starts only when
        /// autoStartNew is set and the PlanWatcherEnabled setting is true. Stop and start
        /// exceptions are ignored. Passing null just clears the current watcher.
        /// </summary>
        public static void SetAsCurrent(PlanWatcher watcher, bool autoStopOld, bool autoStartNew)
        {
            if (_curwatcher != null)
            {
                if (autoStopOld)
                {
                    try
                    {
                        _curwatcher._watcher.Stop();
                    }
                    catch { }
                }
            }
            _curwatcher = watcher;
            if (_curwatcher != null && AutomationSettings.Default.PlanWatcherEnabled)
            {
                if (autoStartNew)
                {
                    try
                    {
                        _curwatcher._watcher.Start();
                    }
                    catch { }
                }
            }
        }

        public static PlanWatcher Current { get { return _curwatcher; } }

        /// <summary>
        /// create a directory watcher to watch if new plans added into the specified dir.
        /// </summary>
        /// <param name="dir">the directory to watch</param>
        public static PlanWatcher CreateFileWatcher(string dir)
        {
            PlanWatcher rtn = new PlanWatcher();
            rtn._watcher = new DirectoryPlanWatcher(dir);
            return rtn;
        }

        /// <summary>
        /// Protected, so instances come from factories such as CreateFileWatcher that set _watcher.
        /// </summary>
        protected PlanWatcher()
        {
        }

        public override string ToString()
        {
            if (_watcher == null)
                return base.ToString();
            return _watcher.Name;
        }
	}
}
