using System;
using System.IO;

namespace SelbeTro.Automation
{
    /// <summary>
    /// Thrown when plans can't be loaded from their source. It is an IOException, as a plan file
    /// still being written is (DirectoryPlanWatcher tries again on those).
    /// </summary>
    public class PlanLoadFailedException : IOException
    {
        public PlanLoadFailedException(string operation, string source, string message, Exception innerException)
            : base(operation + " [" + source + "] failed. " + message + (innerException != null ? innerException.Message : string.Empty), innerException)
        {
        }
    }
}
