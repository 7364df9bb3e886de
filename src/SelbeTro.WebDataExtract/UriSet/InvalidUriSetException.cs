/*
 * Defines the exception for an invalid URI set, whose message is built from either an operation
 * name or the set itself, with an optional inner exception.
 */
using System;

namespace SelbeTro.WebDataExtract.UriSet
{
    public class InvalidUriSetException : ApplicationException
    {
        public InvalidUriSetException(string operation, string message)
            : this(operation, message, null)
        {
        }

        public InvalidUriSetException(string operation, string message, Exception innerException)
            : base("Invalid URI set in (" + operation + ") during operation. Messages: " + message, innerException)
        {
        }

        public InvalidUriSetException(IUriSet uriset, string message)
            : this(uriset, message, null)
        {
        }

        public InvalidUriSetException(IUriSet uriset, string message, Exception innerException)
            : base("Invalid URI set " + (uriset != null ? uriset.ToString() : "") + ". Messages: " + message, innerException)
        {
        }
    }
}
