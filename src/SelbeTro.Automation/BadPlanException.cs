/*
 * Builds plan errors behind a fixed prefix. The Plan forms embed the plan's name, so a plan named
 * Daily with the message no steps reads Plan(Daily) --> no steps after the prefix.
 */
using System;

namespace SelbeTro.Automation
{
    public class BadPlanException : ApplicationException
    {
        public BadPlanException(string message)
            : this(message, null)
        {
        }
        public BadPlanException(string message, Exception innerException)
            : base("Plan Building BadPlanException：" + message, innerException)
        {
        }
        public BadPlanException(Plan p, string message)
            : this(p, message, null)
        {
        }
        public BadPlanException(Plan p, string message, Exception innerException)
            : base("BadPlanException：Plan(" + p.Name + ") --> " + message, innerException)
        {
        }
    }
}
