using System;

namespace SelbeTro.Common.License
{
    /// <summary>
    /// Thrown when the public key of a licence is missing or invalid.
    /// </summary>
    public class InvalidLicenseException : ApplicationException
    {
        public InvalidLicenseException(string message) : base(message) { }
    }
}
