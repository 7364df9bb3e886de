namespace SelbeTro.Common.UI.Win
{
    /// <summary>
    /// Texts the plan execution controls show.
    /// </summary>
    public class CommonMessage
    {
        /// <summary>
        /// Leading and trailing spaces are part of these texts, e.g. name + ExecutionProgress +
        /// time reads "x in progress at 10:00".
        /// </summary>
        public const string NullPlanError = "No plan to execute.";
        public const string NullString = "(none)";
        public const string LinkOperator = ": ";
        public const string ExecutionStart = "Start ";
        public const string ExecutionStop = "Stop";
        public const string ExecutionComplete = "Completed at ";
        public const string ExecutionCanceled = "Canceled at ";
        public const string ExecutionProgress = " in progress at ";
        public const string ActionExecuteStart = "Action ";
        public const string ExecutionError = "failed: ";
        public const string ExecutionInRunning = "The plan is still running.";
        public const string ExecutionStatus = "Status: ";
        /// <summary>
        /// Starts with a newline so the output goes on its own line under the status.
        /// </summary>
        public const string ExecutionOutput = "\nOutput: ";
    }
}
