/*
 * Reports an unsupported type by appending the given type text to a fixed English message.
 */
namespace SelbeTro.WebDataExtract 
{
    using System;
    using Resources = SelbeTro.WebDataExtract.Properties.Resources;

    public class NoSupportedExtractorException : ApplicationException
    {
        public NoSupportedExtractorException(string type)
            : base("The type is not supported by WebDataExtractor: " + type) { }
    }
}
