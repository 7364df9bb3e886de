/*
 * Designer registration error whose message is the given text after a fixed prefix; the
 * one-argument form sets no inner exception.
 */
using System;

namespace SelbeTro.Automation.Designer
{
    public class DesignerRegisterException : ApplicationException
    {
        public DesignerRegisterException(string message)
            : this(message, null)
        {
        }
        public DesignerRegisterException(string message, Exception innerException)
            : base("DesignerRegisterException：" + message, innerException)
        {
        }
    }
}
