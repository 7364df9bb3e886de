/*
 * Defines the exception thrown when a DataTable process fails; its message is built from the
 * process name, or "null" when none is given, the failed operation and the reason, and the process
 * is kept for callers to inspect.
 */
using System;

namespace SelbeTro.DataProcess
{
    /// <summary>
    /// Thrown when a table process fails; names the process and the operation.
    /// </summary>
    public class DataTableProcessFailedException : ApplicationException
    {
        private IDataTableProcess _process;

        public DataTableProcessFailedException(IDataTableProcess process, string operation, string message)
            : this(process, operation, message, null)
        { }

        public DataTableProcessFailedException(IDataTableProcess process, string operation, string message, Exception innerException)
            : base("数据处理过程[" + (process != null ? process.Name : "null") + "]在 " + operation + " 失败: " + message, innerException)
        {
            _process = process;
        }

        public IDataTableProcess SourceProcess
        {
            get { return _process; }
        }
    }
}
