/*
 * Writes a DataTable into a SQL Server table through SqlBulkCopy as one data table process step.
 * Process opens the connection, creates the destination table from the source schema if it is
 * missing, and reads the destination columns back. It then checks them with Validate, sets column
 * mappings and copies all rows, closing the connection on each failure path before throwing
 * DataTableProcessFailedException. Mappings come from ColumnMappings when it has entries,
 * otherwise from name matching against the destination columns. Progress flows through
 * SqlRowsCopied, which updates the copied-row counter and raises the base class progress event.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using SelbeTro.Common.Helpers;

namespace SelbeTro.DataProcess
{
    public class ImportToSqlServerDataTableProcess : AbstractDataTableProcess
    {
        // 每收集100行数据通知一次

        public const int ROWS_COPY_NOTIFY = 100;
               
        // 目标数据库
        private string _destconnstr;       

        // 目标表
        private string _desttbl;

        // User customize column mapping infomation
        // Use auto column name mapping if mappings is null
        private SelbeTro.DataProcess.DataColumnMapping[] mappings;
        /// <summary>
        /// Holds the rows copied so far in the current Process call. It is reset to 0 before each
        /// bulk copy.
        /// </summary>
        private long _rowscopied;
      
        public string DestDbConnectionString
        {
            get { return _destconnstr; }
            set { _destconnstr = value; }
        }

        public string DestDbTableName
        {
            get { return _desttbl; }
            set { _desttbl = value; }
        }

        public SelbeTro.DataProcess.DataColumnMapping[] ColumnMappings
        {
            get { return mappings; }
            set { mappings = value; }
        }

        public ImportToSqlServerDataTableProcess() { }

        public override string Name
        {
            get { return "Sql Server导入工具"; }
        }

        public override int Process(DataTable data)
        {
            // Null or empty input returns 0 before any connection is opened.
            if (data == null || data.Rows.Count == 0) return 0;

            SqlConnection conn = new SqlConnection(DestDbConnectionString);
            try { conn.Open(); }
            catch (Exception ex) { throw new DataTableProcessFailedException(this, "目标数据库连接不成功：", "目标数据库连接失败！", ex); }                       
         
            // ensure dest table exist
            if (!SqlServerHelper.CheckTableExist(conn, _desttbl))
            {
                try
                {
                    // The new table's columns are generated from the source DataTable's columns.
                    SqlCommand cmd = new SqlCommand(SqlServerHelper.GenerateCreateTableSql(_desttbl, data.Columns), conn);
                    cmd.ExecuteNonQuery();
                }                
                catch (Exception ex)
                {                 
                    // Close errors are swallowed so that the creation error is the one reported.
                    try { conn.Close(); } catch { }
                    throw new DataTableProcessFailedException(this, "查询或创建目标数据表“" + _desttbl + "”失败！从数据源获取的数据表某个字段的无效数据类型可能导致此错误，建议通过数据表过滤器取消不能转换的字段数据表。错误信息：", "创建目标数据表失败！", ex);               
                }
            }
               
            // Read after the optional creation, so the columns of a newly created table are
            // included.
            DataColumn[] targetcolumns = SqlServerHelper.GetColumns(conn, DestDbTableName);

            // validate 源数据和目标数据以及映射关系
            string msg;
            // Fails only when the destination reports no columns, and msg is empty in that case.
            if (!Validate(data, targetcolumns, ColumnMappings, out msg))
            {
                try { conn.Close(); }
                catch { }
                throw new DataTableProcessFailedException(this, "目标数据表和源数据表之间字段不匹配：", "目标数据表和源数据表之间字段不匹配！" + msg);
            }

            SqlBulkCopy bulkcopy = new SqlBulkCopy(conn);
            bulkcopy.DestinationTableName = DestDbTableName;
            // With 100, SqlRowsCopied fires after rows 100, 200 and so on. A 250-row table gives
            // events at 100 and 200, and none for the last 50 rows.
            bulkcopy.NotifyAfter = ROWS_COPY_NOTIFY;
            SetColumnMappings(bulkcopy, SqlServerHelper.GetColumns(data), targetcolumns);
            bulkcopy.SqlRowsCopied += new SqlRowsCopiedEventHandler(OnRowsCopied);

            try
            {
                _rowscopied = 0;
                bulkcopy.WriteToServer(data);                
            }
            catch (Exception ex)
            {
                try { conn.Close(); }
                catch { }
                throw new DataTableProcessFailedException(this, "导入数据失败！", "导入数据失败！", ex);               
            }

            try { conn.Close(); }
            catch (Exception ex) { throw new DataTableProcessFailedException(this, "关闭目标数据库连接失败：", "关闭数据库连接失败！", ex); }
         
            // Returns the source row count, not the event-driven counter.
            return data.Rows.Count;
        }

        public override void Cancel()
        {
            // Cancellation is unsupported, so callers cannot stop a running copy through this
            // method.
            throw new System.NotSupportedException("在当前版本中，尚未实现取消功能。在以下的版本中将添加此功能。");
        }
        
        // Only checks that the target column list is not empty
        public bool Validate(DataTable source, DataColumn[] targetcols, DataColumnMapping[] mappings, out string message)
        {
            // Nothing else assigns message, so callers always get an empty detail text.
            message = string.Empty;

            // 数据和目标表都不为空，并且目标表的字段列表不为空则视为匹配
            if (source != null && targetcols != null) return targetcols.Length > 0;
            // A null source or a null column array counts as a mismatch.
            return false;
        }

        /// <summary>
        /// Without user mappings, auto mapping ignores data types and matches names
        /// case-sensitively. Source columns without a same-named destination column get no mapping
        /// entry.
        /// </summary>
        private void SetColumnMappings(SqlBulkCopy bulkcopy, DataColumn[] src, DataColumn[] tgt)
        {
            // set mappings; the actions hand on an empty array when none are given
            if (ColumnMappings != null && ColumnMappings.Length > 0)
                foreach (DataColumnMapping m in ColumnMappings)
                    bulkcopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(m.SourceColumn.ColumnName, m.TargetColumn.ColumnName));
            else
            {// if no user customize mappings then do auto default column name mappings
                foreach (DataColumnMapping m in DataColumnMapping.AutoMapWithColumnName(src, tgt, true))
                    bulkcopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(m.SourceColumn.ColumnName, m.TargetColumn.ColumnName));
            }
        }

        private void OnRowsCopied(object sender, SqlRowsCopiedEventArgs args)
        {
            // RowsCopied already counts every row copied so far.
            _rowscopied = args.RowsCopied;
            // SqlRowsCopied is raised during WriteToServer, so progress subscribers run inside the
            // Process call.
            InvokeProgressUpdated();
        }

        protected override void InvokeProgressUpdated()
        {
            // The long counter is cast to int for the event args.
            if (_progresseventhandler != null)
                _progresseventhandler(this, new DataTableProcessProgressUpdatedEventArgs((int)_rowscopied));         
        }

        protected override void Dispose(bool isdisposing)
        {
        }
    }
}
