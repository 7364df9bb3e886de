using System;
using System.Runtime.CompilerServices;

namespace SelbeTro.Common.Exceptions
{
    public class OperationTimeoutException : ApplicationException
    {

/// <summary>
/// The message lists op first and module second.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
        public OperationTimeoutException(string module, string op, string message)
            : base("模块程序:" + op + ";发生超时:" + module + ";详细信息:" + message)
        {

        }
    }
}
