using System;
using System.Runtime.CompilerServices;

namespace SelbeTro.Common.Exceptions
{
    public class OperationTimeoutException : ApplicationException
    {

/// <summary>
/// The message lists the module first and the operation second.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
        public OperationTimeoutException(string module, string op, string message)
            : base("模块程序:" + module + ";发生超时:" + op + ";详细信息:" + message)
        {

        }
    }
}
