/*
 * Exception for a failed data table filter build, whose message joins the filter name and the
 * given reason into one text, with an optional inner exception.
 */
using System;

namespace SelbeTro.DataProcess.DataQuery
{
    public class DataTableQueryBuildFailedException : ApplicationException
    {
        public DataTableQueryBuildFailedException(string name, string message)
            : this(name, message, null)
        { }

        public DataTableQueryBuildFailedException(string name, string message, Exception innerException)
            : base("构造数据表格条件过滤器：" + name + "失败!" + "原因是:" + message, innerException)
        { }
    }
}
