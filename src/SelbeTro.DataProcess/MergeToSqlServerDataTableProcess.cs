/*
 * Updates rows of an existing SQL Server table from a DataTable, matching each row on one join
 * column. Process opens the destination connection and reads the table's columns through
 * SqlServerHelper. It then checks that columns came back and that the join column is set and
 * present both in the data and in the destination. Next it builds one statement with
 * GenerateUpdateSql and runs it once per data row, with that row's values as parameters. The
 * affected-row counts are summed in _rowscopied, which Process returns and InvokeProgressUpdated
 * reports. The checks and the update loop close the connection and then throw
 * DataTableProcessFailedException.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using SelbeTro.Common.Helpers;

namespace SelbeTro.DataProcess
{
    public class MergeToSqlServerDataTableProcess
        : AbstractDataTableProcess
    {
        public const int ROWS_COPY_NOTIFY = 100;

        #region Variables

        private string _destconnstr;
        private string _desttbl;
        private string _joinColumn;
        private DataColumnMapping[] _mappings;
        /// <summary>
        /// Running total of affected rows; reset at the start of each Process call and raised by
        /// each row's ExecuteNonQuery result.
        /// </summary>
        private int _rowscopied;
        #endregion

        #region Properties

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


        public DataColumnMapping[] ColumnMappings
        {
            get { return _mappings; }
            set { _mappings = value; }
        }

        public string JoinColumnName
        {
            get { return _joinColumn; }
            set { _joinColumn = value; }
        }

        #endregion

        #region Constructor

        public MergeToSqlServerDataTableProcess()
        { 
        }

        public MergeToSqlServerDataTableProcess(string connStr, string destTable, string joinColumn, DataColumnMapping[] mappings)
        {
            this._destconnstr = connStr;
            this._desttbl = destTable;
            this._joinColumn = joinColumn;
            this._mappings = mappings;
        }

        #endregion

        #region IDataTableProcess Members

        public override string Name
        {
            get { return "Merge data into SQL Server"; }
        }

        public override int Process(DataTable data)
        {
            // Null or empty input returns 0 before the connection settings are checked, so missing
            // settings go unreported for empty data.
            if (data == null || data.Rows.Count == 0)
                return 0;

            if (String.IsNullOrEmpty(_destconnstr) || String.IsNullOrEmpty(_desttbl))
                throw new DataTableProcessFailedException(this, "No destination db connectioString or table name specified", "");

            SqlConnection cn = new SqlConnection(this.DestDbConnectionString);
            try
            {
                cn.Open();
            }
            catch (Exception exp)
            {
                // The original open failure is kept as the inner exception.
                throw new DataTableProcessFailedException(this, "DestDbConnectionString is unable to connect", "", exp);
            }

            DataColumn[] cols = SqlServerHelper.GetColumns(cn, this.DestDbTableName);

            string msg;
            // Validate fails only when the column array is null or empty; its message is always
            // empty, so the appended text ends with nothing.
            if (!Validate(data, cols, this.ColumnMappings, out msg))
            {
                // Each early exit closes the connection and swallows any close error, so the
                // caller sees the validation failure rather than a close failure.
                try
                {
                    cn.Close();
                }
                catch { }
                throw new DataTableProcessFailedException(this, "Destination table don't exist", "Perhaps you use incorrect destination db connectionString. Error message:" + msg);
            }

            if (String.IsNullOrEmpty(this._joinColumn))
            {
                try
                {
                    cn.Close();
                }
                catch { }
                throw new DataTableProcessFailedException(this, "Join column isn't specified", "Some actual data columns data in merging table is required to filter in destination table. A join collumn cannot be empty.");
            }

            if (!SqlServerHelper.ContainsColumn(data.Columns, this._joinColumn, false))
            {
                try
                {
                    cn.Close();
                }
                catch { }
                throw new DataTableProcessFailedException(this, "Merging DataTable does not contain join column", "The Join column specified is not in merging DataTable");
            }

            //join column exist in destination table
            DataColumn joinDc;
            // Besides proving the column exists in the destination, this yields joinDc, the
            // destination column used as the match column below.
            if (!SqlServerHelper.GetColumn(cols, this._joinColumn, false, out joinDc))
            {
                try
                {
                    cn.Close();
                }
                catch { }
                throw new DataTableProcessFailedException(this, "Destination table does not contain join column", "The Join column specified is not in destination table");
            }

            this._rowscopied = 0;
            SqlCommand cmd = new SqlCommand();

            cmd.Connection = cn;
            try
            {
                // The statement is built once from the destination columns the data holds, with the
                // join column taken out and passed as the match column; only parameter values
                // change per row.
                DataColumn[] updated = Array.FindAll(cols, c => SqlServerHelper.ContainsColumn(data.Columns, c, false));
                // Example: data columns Id, Name, Extra; destination columns Id, Name, Age; join
                // column Id. updated is [Id, Name], excluding joinDc leaves [Name], and
                // GenerateUpdateSql receives Name as the set columns and Id as the match column.
                cmd.CommandText = SqlServerHelper.GenerateUpdateSql(SqlServerHelper.ExcludeColumn(updated, new DataColumn[] { joinDc }), joinDc, DestDbTableName);

                foreach (DataRow rw in data.Rows)
                {
                    // Cleared first so each row's parameters replace the previous row's instead of
                    // piling up beside them.
                    cmd.Parameters.Clear();
                    foreach (SqlParameter sp in SqlServerHelper.BuildRowAsSqlParameters(rw, data.Columns))
                        cmd.Parameters.Add(sp);
                    // A row whose join value matches nothing adds 0, and a value matching two
                    // destination rows adds 2, so the total can differ from data.Rows.Count.
                    this._rowscopied += cmd.ExecuteNonQuery();
                }
            }
            catch (Exception exp)
            {
                // Rows are executed one at a time with no transaction here, so rows before a
                // failing row stay updated.
                try
                {
                    cn.Close();
                }
                catch { }
                throw new DataTableProcessFailedException(this, "Error occurred during process", "", exp);
            }

            try
            {
                // A close failure is reported after all rows have already executed.
                cn.Close();
            }
            catch (Exception expt)
            {
                throw new DataTableProcessFailedException(this, "Error occur during committing data", "", expt);
            }
            return this._rowscopied;
        }

        public override void Cancel()
        {
            throw new NotSupportedException("unable to cancel import to excel process");
        }

        #endregion

        #region Utils

        /// <summary>
        /// Only nulls and an empty target column list are rejected; mappings do not affect the
        /// result.
        /// </summary>
        public bool Validate(DataTable source, DataColumn[] targetcols, DataColumnMapping[] mappings, out string message)
        {
            message = "";
            if (source == null || targetcols == null)
                return false;

            return targetcols.Length > 0 ;
        }


        #endregion

        /// <summary>
        /// Reports the current _rowscopied value, the affected-row total, not a count of rows read.
        /// </summary>
        protected override void InvokeProgressUpdated()
        {
            if (this._progresseventhandler != null)
                this._progresseventhandler(this, new DataTableProcessProgressUpdatedEventArgs(this._rowscopied));
        }

        protected override void Dispose(bool isdisposing)
        {
            
        }
    }
}
