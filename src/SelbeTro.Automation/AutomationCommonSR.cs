namespace SelbeTro.Automation
{
    /// <summary>
    /// Message texts of the automation core.
    /// </summary>
    public class AutomationCommonSR
    {
        public const string ArgumentNull = "The argument can not be null.";
        public const string ExecutionStopFail = "The execution can not be stopped.";
    }
}
