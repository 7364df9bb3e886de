namespace SelbeTro.Automation
{
    /// <summary>
    /// Base of the plan watchers: the plans a watcher finds go to the scheduler.
    /// </summary>
    public abstract class AbstractPlanWatcher : IPlanWatcher
    {
        protected bool _iswatching;

        public abstract string Name { get; }

        public bool IsWatching { get { return _iswatching; } }

        public abstract void Start();

        public abstract void Stop();

        protected void HandlePlanCreated(Plan[] plans)
        {
            int inserted = AutoAgent.Current.InsertPlans(plans);
            AutomationLogger.Current.Write(Name + " inserted " + inserted + " of " + plans.Length + " plans.");
        }
    }
}
