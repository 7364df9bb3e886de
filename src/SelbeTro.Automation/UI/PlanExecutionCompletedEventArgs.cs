/*
 * Event data for a finished plan run: the plan, the time, and a success flag, all fixed when the
 * object is constructed.
 */
using System;

namespace SelbeTro.Automation.UI
{
    /// <summary>
    /// Tells which plan completed, when, and whether every step succeeded.
    /// </summary>
    public class PlanExecutionCompletedEventArgs : EventArgs
    {
        private Plan _plan;
        private DateTime _time;
        private bool _isSuccessful;

        public PlanExecutionCompletedEventArgs(Plan plan, DateTime time, bool isSuccessful)
        {
            _plan = plan;
            _time = time;
            _isSuccessful = isSuccessful;
        }

        public Plan Plan { get { return _plan; } }

        public DateTime Time { get { return _time; } }

        public bool IsSuccessful { get { return _isSuccessful; } }
    }
}
