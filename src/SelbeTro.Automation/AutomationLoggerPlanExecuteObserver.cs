/*
 * Plan execution observer that writes each start, end, cancel, progress and step event of one plan
 * to the shared automation log, prefixed with the plan's name. It also tracks whether the plan is
 * running between its start and its end or cancel.
 */
using System;

namespace SelbeTro.Automation
{
    /// <summary>
    /// Writes each event of a plan's run to the automation log.
    /// </summary>
    public class AutomationLoggerPlanExecuteObserver : IPlanExecuteObserver
    {
        private Plan _plan;
        /// <summary>
        /// Set true by UpdateStart and false by UpdateEnd or UpdateCancel; step events leave it
        /// unchanged.
        /// </summary>
        private bool _isrunning;

        public AutomationLoggerPlanExecuteObserver(Plan plan)
        {
            _plan = plan;
        }

        public bool IsRunning { get { return _isrunning; } }

        private void Log(string text)
        {
            AutomationLogger.Current.Write("Plan " + _plan.Name + ": " + text);
        }

        public void UpdateStart(DateTime time)
        {
            _isrunning = true;
            Log("started at " + time);
        }

        public void UpdateEnd(DateTime time)
        {
            _isrunning = false;
            Log("ended at " + time);
        }

        public void UpdateCancel(DateTime time)
        {
            _isrunning = false;
            Log("canceled at " + time);
        }

        public void UpdateProgress(DateTime time, string message)
        {
            Log(message + " at " + time);
        }

        public void UpdateProgress(DateTime time, IAction action)
        {
            Log("action " + action.Name + " in progress at " + time);
        }

        public void UpdateStepStart(DateTime time, IAction action)
        {
            Log("action " + action.Name + " started at " + time);
        }

        public void UpdateStepStop(DateTime time, IAction action)
        {
            Log("action " + action.Name + " ended at " + time);
        }

        public void UpdateStepError(DateTime time, IAction action, Exception err)
        {
            // The exception overload logs at Error level, so step failures still appear when the
            // minimum level is Error and the other events are filtered out; a null action is shown
            // as "?".
            AutomationLogger.Current.Write("Plan " + _plan.Name + ": action " + (action != null ? action.Name : "?") + " failed at " + time, err);
        }

        public object GetOutput()
        {
            // This observer collects no output, so both GetOutput overloads always return null.
            return null;
        }

        public object GetOutput(string name)
        {
            return null;
        }
    }
}
