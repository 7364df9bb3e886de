using System;

namespace SelbeTro.Automation
{
    /// <summary>
    /// Thrown when an operation on a plan's execution fails.
    /// </summary>
    public class PlanExecutionException : ApplicationException
    {
        public PlanExecutionException(PlanExecutor executor, string message, Exception innerException)
            : base(executor + ": " + message, innerException)
        {
        }
    }
}
