/*
 * Builds repository failure exceptions whose message prefix depends on the context supplied: a
 * message only, a repository, or a repository plus an operation name. The shorter overloads chain
 * to the fuller ones, passing a null inner exception.
 */
namespace SelbeTro.Common.Repository
{
    using System;

    /// <summary>
    /// Represents data repository exception.
    /// </summary>
    public class RepositoryException : ApplicationException
    {
        public RepositoryException(string message)
            : this(message, null)
        {
        }
        public RepositoryException(string message, Exception innerException)
            : base("Repository operation failed with error : " + message, innerException)
        {
        }

        /// <summary>
        /// The cast to Exception selects the inner-exception overload, because a bare null would
        /// match the string-operation overload too and make the call ambiguous.
        /// </summary>
        public RepositoryException(IRepository repository, string message)
            : this(repository, message, (Exception)null)
        {
        }
        /// <summary>
        /// A null repository is shown as [null] in the message rather than causing a throw.
        /// </summary>
        public RepositoryException(IRepository repository, string message, Exception innerException)
            : base("Operation failed on repository [" + (repository != null ? repository.Name : "null" ) + "] with error : " + message, innerException)
        {
        }

        public RepositoryException(IRepository repository, string operation, string message)
            : this(repository, operation, message, null)
        {
        }
        public RepositoryException(IRepository repository, string operation, string message, Exception innerException)
            : base("Repository [" + ( repository != null ? repository.Name : "null") + "] failed on operation '" + operation + "' with error : " + message, innerException)
        {
        }
    }
}
