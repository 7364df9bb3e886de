/*
 * Defines an ApplicationException for a failed license update, carrying a message and optionally
 * an inner exception.
 */
using System;
using System.Runtime.CompilerServices;

namespace SelbeTro.Common.License
{
    public class LicenseUpdateFailedException : ApplicationException
    {
/// <summary>
/// Forwards to the two-argument constructor with a null inner exception.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
        public LicenseUpdateFailedException(string message) : this(message, null) { }

[MethodImpl(MethodImplOptions.NoInlining)]
        public LicenseUpdateFailedException(string message, Exception innerException)
            : base(message, innerException)
        { }

    }
}
