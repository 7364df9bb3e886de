/*
 * Exception for errors in action and plan designers. Every constructor prefixes the message:
 * "Action Designer Error: " without a designer, "Action Designer Error at <type>: " for an action
 * designer and "Plan Designer Error at <type>: " for a plan designer. "NULL" stands in for the
 * type when the designer is null, and the two-argument overloads pass a null inner exception.
 */
using System;
using System.Runtime.CompilerServices;

using SelbeTro.Automation;

namespace SelbeTro.Automation.Designer
{
    /// <summary>
    /// Exception type for action and plan designers
    /// </summary>
    public class AutomationDesignerErrorException : ApplicationException
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AutomationDesignerErrorException(string message)
            : this(message, null) 
        {
            ;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AutomationDesignerErrorException(string message, Exception innerException)
            : base("Action Designer Error: " + message, innerException)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AutomationDesignerErrorException(IActionDesigner designer, string message)
            : this(designer, message, null) 
        {
            ;
        }

        /// <summary>
        /// Overload resolution picks this form or the IPlanDesigner form by the argument's static
        /// type, so a bare null designer needs a cast to choose one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AutomationDesignerErrorException(IActionDesigner designer, string message, Exception innerException)
            : base("Action Designer Error at " + (designer != null ? designer.GetType().ToString() : "NULL") + ": " + message, innerException)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AutomationDesignerErrorException(IPlanDesigner designer, string message)
            : this(designer, message, null)
        {
            ;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AutomationDesignerErrorException(IPlanDesigner designer, string message, Exception innerException)
            : base("Plan Designer Error at " + (designer != null ? designer.GetType().ToString() : "NULL") + ": " + message, innerException)
        {
        }
    }
}
