using System;

namespace SelbeTro.DataProcess.DataQuery
{
    /// <summary>
    /// Thrown when a filter can't be applied to a table.
    /// </summary>
    public class DataTableQueryFailedException : ApplicationException
    {
        public DataTableQueryFailedException(IDataTableQuery query, string message)
            : base("数据表格条件过滤器：" + (query != null ? query.Name : "null") + "执行失败!" + "原因是:" + message)
        { }
    }
}
