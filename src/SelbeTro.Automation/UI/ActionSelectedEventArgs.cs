using System;

namespace SelbeTro.Automation.UI
{
    /// <summary>
    /// Carries the selected action to event handlers.
    /// </summary>
    public class ActionSelectedEventArgs : EventArgs
    {
        private IAction _action;

        public ActionSelectedEventArgs(IAction action)
        {
            _action = action;
        }

        public IAction SelectedAction { get { return _action; } }
    }
}
