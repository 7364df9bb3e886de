using System;

namespace SelbeTro.WebDataExtract
{
    /// <summary>
    /// Thrown when a session extraction runs before a page is open.
    /// </summary>
    public class WebDataExtractSessionNotOpenException : ApplicationException
    {
        public WebDataExtractSessionNotOpenException(IWebDataExtractor extractor, string message)
            : base((extractor != null ? extractor.Name : "WebDataExtractor") + ": " + message)
        {
        }
    }

    /// <summary>
    /// Thrown when an extractor can't read the page.
    /// </summary>
    public class WebDataExtractFailedException : ApplicationException
    {
        public WebDataExtractFailedException(IWebDataExtractor extractor, string message, string detail, Exception innerException)
            : base((extractor != null ? extractor.Name : "WebDataExtractor") + ": " + message + " " + detail, innerException)
        {
        }
    }
}
