using System;
using System.Runtime.CompilerServices;

namespace SelbeTro.Automation
{
    /// <summary>
    /// Error type for a failed action load. The message reads "Failed to load Action " + actionName
    /// + ": " + message, so "Copy" and "missing" give "Failed to load Action Copy: missing".
    /// </summary>
    public class ActionLoadFailedException : ApplicationException
    {
        /// <param name="actionName">action name to load</param>
        /// <param name="message">error message</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ActionLoadFailedException(string actionName, string message)
            : this(actionName, message, null) 
        {
            ;
        }

        /// <param name="actionName">action name to load</param>
        /// <param name="message">error message</param>
        /// <param name="innerException">inner exception</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ActionLoadFailedException(string actionName, string message, Exception innerException)
            : base("Failed to load Action " + actionName + ": " + message, innerException)
        {
        }
    }
}
