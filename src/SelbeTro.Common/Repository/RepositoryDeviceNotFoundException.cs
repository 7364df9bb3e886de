/*
 * Defines two ApplicationException types for repository problems: one is built from a repository
 * object and keeps the default base message, and the other's message wraps the name of an
 * unsupported repository model.
 */
using System;
using System.Runtime.CompilerServices;

namespace SelbeTro.Common.Repository
{
    public class RepositoryDeviceNotFoundException : ApplicationException
    {
[MethodImpl(MethodImplOptions.NoInlining)]
        public RepositoryDeviceNotFoundException(IRepository repository)
        {

        }
    }

    public class NotSupportRepositoryException : ApplicationException
    {


[MethodImpl(MethodImplOptions.NoInlining)]
        public NotSupportRepositoryException(string repository)
            : base("不支持" + repository + "型号库")
        {
            
        }
    }
}
