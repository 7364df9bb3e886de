/*
 * Runs a named row filter over the DataTable held in an automation action's execution context. The
 * filter name, target column and parameter string come from the constructor, the properties or
 * ApplyBuiltInParameters. Any of them still null when Run starts is read from runtime parameters
 * or the context. Run then checks that a filter name, column and table are present, has
 * DataTableQueryBuilder build the query and runs it on the table. Failures in reading, checking
 * and querying become ActionFailedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using SelbeTro.Automation;
using SelbeTro.Common;
using SelbeTro.DataProcess.DataQuery;

namespace SelbeTro.DataProcess.Actions
{
    public class FilterDataTableAction : AbstractAction
    {
        /// <summary>
        /// Once ReadDataFromContext fills one of these three fields, it keeps that value on later
        /// runs, because only null fields are looked up again.
        /// </summary>
        private string _filterName;
        private string _paras;
        private string _columnName;
        /// <summary>
        /// Input table, read from the context again on every Run.
        /// </summary>
        private DataTable _data;

        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }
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

        public FilterDataTableAction() { }

        public FilterDataTableAction(string filterNam, string column, string paras)
        {
            _columnName = column;
            _filterName = filterNam;
            _paras = paras;
        }

        public override string Name
        {
            get { return "条件处理"; }
        }

        protected override void Run()
        {
            try
            {
                this.ReadDataFromContext();
            }
            catch (Exception e)
            {
                throw new ActionFailedException(this,"读入执行上下文数据表格失败","数据表格执行条件处理动作需要正确的上下文数据!",e);
            }

            // Only the filter name and column are required; a null parameter string is passed on
            // to the builder unchanged.
            if (_filterName == null || _columnName == null)
                throw new ActionFailedException(this,"没有设置条件处理的筛选方法名称和筛选参数!", "条件处理的筛选方法名称和筛选参数设置不完整!");

            if (_data == null)
                throw new ActionFailedException(this,"没有获取到数据表格!", "数据表格执行条件处理动作需要正确的上下文数据!");

            try
            {
                IDataTableQuery query = DataTableQueryBuilder.BuildQuery(_filterName, _columnName, _paras);
                // The copy flag is passed as false here, while FilterDataTableProcess passes its
                // WithCopy setting.
                query.Query(_data, false);
            }
            catch(Exception e)
            {
                throw new ActionFailedException(this, "数据表格条件刷选构造失败!", "数据表格条件刷选失败!", e);
            }

            this.AppendMessage("执行了条件数据刷选动作!");
        }

        /// <summary>
        /// A runtime parameter wins over a context value under the same key. The string casts throw
        /// for non-string values, which Run wraps. The table is read with as, so a non-table
        /// context value leaves _data null for Run's later check.
        /// </summary>
        private void ReadDataFromContext()
        {
            if (_columnName == null)
                _columnName = this.HasRuntimeParameter("目标字段名称") ? (string)this.GetRuntimeParameter("目标字段名称") : (string)_context.Read("目标字段名称");
            if (_filterName == null)
                _filterName = this.HasRuntimeParameter("条件筛选名称") ? (string)this.GetRuntimeParameter("条件筛选名称") : (string)_context.Read("条件筛选名称");
            if (_paras == null)
                _paras = this.HasRuntimeParameter("筛选参数") ? (string)this.GetRuntimeParameter("筛选参数") : (string)_context.Read("筛选参数");

            _data = _context.Read() as DataTable;
        }

        public override bool DoesNeedInput
        {
            get { return true; }
        }
        public override bool HasOutput
        {
            get { return false; }
        }

        /// <summary>
        /// Exposes the current field values, possibly null, under the same three keys that
        /// ApplyBuiltInParameters and ReadDataFromContext look up.
        /// </summary>
        public override RuntimeParameter[] BuiltInParameters
        {
            get
            {
                List<RuntimeParameter> list = new List<RuntimeParameter>();
                list.Add(new RuntimeParameter("目标字段名称", this._columnName));
                list.Add(new RuntimeParameter("条件筛选名称", this._filterName));
                list.Add(new RuntimeParameter("筛选参数", this._paras));
                return list.ToArray();
            }
        }

        /// <summary>
        /// Overwrites each field whose key is present, even over constructor values. A non-string
        /// value becomes null and is then looked up again by ReadDataFromContext. Returns how many
        /// of the three keys were found, from 0 to 3.
        /// </summary>
        public override int ApplyBuiltInParameters()
        {
            int count = 0;
            if (this.HasParameter("目标字段名称"))
            {
                _columnName = this.GetParameter("目标字段名称") as string;
                count++;
            }
            if (this.HasParameter("条件筛选名称"))
            {
                _filterName = this.GetParameter("条件筛选名称") as string;
                count++;
            }
            if (this.HasParameter("筛选参数"))
            {
                _paras = this.GetParameter("筛选参数") as string;
                count++;
            }

            return count;
        }
    }
}
