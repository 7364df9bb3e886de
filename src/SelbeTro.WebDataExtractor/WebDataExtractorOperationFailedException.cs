/*
 * Exception for a named WebDataExtractor operation that failed; the two-argument constructor
 * passes a null inner exception to the three-argument one.
 */
using System;
using System.Runtime.CompilerServices;

namespace SelbeTro.WebDataExtractor
{
    public class WebDataExtractorOperationFailedException : ApplicationException
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebDataExtractorOperationFailedException(string operation, string message) : this(operation, message, null)
        {
        }

        /// <summary>
        /// The message is built as "WebDataExtractor: " + operation + " failed (" + message, so
        /// operation "Save" with message "disk full" gives "WebDataExtractor: Save failed (disk
        /// full".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebDataExtractorOperationFailedException(string operation, string message, Exception innerException) : base("WebDataExtractor: " + operation + " failed (" + message, innerException)
        {
        }
    }
}
