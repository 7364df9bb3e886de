/*
 * Defines the exceptions for a failed rule build and for TargetData operations; each builds its
 * message from a fixed prefix and the given rule or operation name.
 */
using System;

namespace SelbeTro.WebDataExtract
{
    public class TargetFindRuleBuildFailedException:ApplicationException
    {
        public TargetFindRuleBuildFailedException(string message):this(message,(Exception)null)
        {
        }

        public TargetFindRuleBuildFailedException(string message, Exception innerException):base("„ç∫◊ ň∆‹·«" + message, innerException)
        {

        }

        public TargetFindRuleBuildFailedException(string rulename,string message):this(rulename,message,null)
        {
        }

        /// <summary>
        /// The message joins the prefix, the rule name, a separator and the message.
        /// </summary>
        public TargetFindRuleBuildFailedException(string rulename,string message, Exception innerException):base(
            "„ç®◊ ň∆‹·«" + rulename+"·ſ"+ message, innerException)
        {

        }
    }

    public class TargetDataException:ApplicationException
    {
        public TargetDataException(string operation,string message) : this(operation, message, null)
        {
        }

        /// <summary>
        /// Example: operation "FromXml" and message "Wrong xml format" give
        /// "TargetData[FromXml]:Wrong xml format".
        /// </summary>
        public TargetDataException(string operation, string message, Exception innerException) : base("TargetData[" + operation + "]:" + message, innerException)
        {

        }
    }
}
