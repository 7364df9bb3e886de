/*
 * Filters a DataTable with a query that DataTableQueryBuilder builds from a filter name, column
 * name and parameter string. Process builds a fresh query on each call and passes the WithCopy
 * flag through to it. It returns the input row count minus the row count of the table the query
 * returns, and wraps any build or query failure in DataTableProcessFailedException. Cancel,
 * progress reporting and Dispose do nothing.
 */
using System;
using SelbeTro.DataProcess.DataQuery;
using System.Data;

namespace SelbeTro.DataProcess
{
    /// <summary>
    /// 数据表格条件过滤过程
    /// </summary>
    public class FilterDataTableProcess : AbstractDataTableProcess
    {
        string _filterName;
        string _paras;
        string _columName;
        bool _withCopy;

        public string FilterName
        {
            get { return _filterName; }
            set { _filterName = value; }
        }
        public string ParameterString
        {
            get { return _paras; }
            set { _paras = value; }
        }
        public string ColumnName
        {
            get { return _columName; }
            set { _columName = value; }
        }

        /// <summary>
        /// 指定返回数据复制
        /// </summary>
        public bool WithCopy
        {
            get { return _withCopy; }
            set { _withCopy = value; }
        }

        public override string Name
        {
            get 
            {
                return "条件过滤";
            }
        }

        public FilterDataTableProcess(string filterName, string paras,string column,bool withCopy)
        {
            // Filter name and column must be non-empty; the parameter string may be null.
            if (string.IsNullOrEmpty(filterName) || string.IsNullOrEmpty(column))
                throw new ArgumentException("没有提供有效过滤名称");
            _filterName = filterName;
            _paras = paras;
            _columName = column;
            _withCopy = withCopy;
        }

        public override int  Process(DataTable data)
        {
            // A null or empty table returns 0 before any query is built.
            if(data == null || data.Rows.Count==0)
                return 0;

            // For example, 10 rows in and 7 in the table the query returns gives 3.
            int step=data.Rows.Count;

            try
            {
                IDataTableQuery query = DataTableQueryBuilder.BuildQuery(_filterName, _columName, _paras);
                DataTable result=query.Query(data, _withCopy);
                return step-result.Rows.Count;
            }
            catch(Exception e)
            {
                throw new DataTableProcessFailedException(this, "执行数据表格条件过滤时内部出现错误!","执行数据表格条件过滤时内部出现错误!",e);
            }
        }
        public override void Cancel()
        {}

        protected override void InvokeProgressUpdated()
        {}
        protected override void Dispose(bool isdisposing)
        {
        }
    }
}
