/*
 * Exception for a failed automation operation, whose message is a fixed engine prefix, the
 * operation name, " failed." and the given message, optionally wrapping the causing exception.
 */
using System;

namespace SelbeTro.Automation
{
    public class AutomationOperationFailedException : ApplicationException
    {
        public AutomationOperationFailedException(string operation, string message)
            : this( operation, message, null )
        {
        }

        public AutomationOperationFailedException(string operation, string message, Exception innerException)
            : base( "(Autonation Engine)" + operation + " failed." + message, innerException )
        {
        }
    }
}
