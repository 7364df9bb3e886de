/*
 * Signals that a requested feature is unsupported, putting the given feature name into the
 * message.
 */
namespace SelbeTro.Common
{
    using System;

    public class NotSupportedFeatureException : ApplicationException
    {
        public NotSupportedFeatureException(string feature)
            : base("This commad is not supported yet. (" + feature + ")")
        {
        }
    }
}
