/*
 * Writes a DataTable taken from the automation context into a SQL Server table through
 * ImportToSqlServerDataTableProcess. The target is a RepositoryProfile: its Container is used as
 * the connection string and its Sheet as the table name. The column mappings are passed to the
 * process as they are. The target and the mappings come from a constructor, the properties or
 * ApplyBuiltInParameters, and whichever is still null when Run starts is read from a runtime
 * parameter or else from a context key. BuiltInParameters and ApplyBuiltInParameters use the same
 * two parameter names, so a saved action can be restored with its target and mappings.
 */
using System;
using System.Collections.Generic;

using System.Data;
using SelbeTro.Automation;
using SelbeTro.Common.Repository;

namespace SelbeTro.DataProcess.Actions
{
    /// <summary>
    /// 将 IContext 的信息保存到 RepositoryProfile 中. 如果在 TaskConfiguration 中用到, 可以考虑换成一个专用的 Global Repository. 
    /// </summary>
    public class StoreDataInSqlServerAction : AbstractAction
    {
        /// <summary>
        /// Target repository; stays null until a constructor, the property, ApplyBuiltInParameters
        /// or the lookup in ReadDataFromContext sets it.
        /// </summary>
        private RepositoryProfile _sqlDb;
        /// <summary>
        /// Any non-null array, even an empty one, stops ReadDataFromContext from looking the
        /// mappings up.
        /// </summary>
        private DataColumnMapping[] _mappings;
        /// <summary>
        /// Input table, read again from the context at each Run; it is null when the context value
        /// is not a DataTable.
        /// </summary>
        private DataTable _data;

        /// <summary>
        /// Gets or sets the repository profile.
        /// </summary>
        /// <value>The repository profile.</value>
        public RepositoryProfile SqlDbTargetRepository
        {
            get { return _sqlDb; }
            set { _sqlDb = value; }
        }

        /// <summary>
        /// Gets or sets the export column mapping.
        /// </summary>
        /// <value>The export column mapping.</value>
        public DataColumnMapping[] ExportColumnMappings
        {
            get { return _mappings; }
            set { _mappings = value; }
        }

        public bool HasAnyExportColumnMapping
        {
            // False for both a null and an empty array, so callers need no separate null check.
            get { return _mappings == null ? false : _mappings.Length > 0; }
        }

        public StoreDataInSqlServerAction()
        {
        }

        public StoreDataInSqlServerAction(RepositoryProfile sqlDb)
        {
            _sqlDb = sqlDb;
        }

        public StoreDataInSqlServerAction(RepositoryProfile sqlDb, DataColumnMapping[] mappings)
        {
            _sqlDb = sqlDb;
            _mappings = mappings;
        }

        public StoreDataInSqlServerAction(string sqlDbConnStr, string table, string mappingStr)
        {
            // The connection string becomes the profile's Container and the table name its Sheet;
            // Run later passes these to the process as DestDbConnectionString and DestDbTableName.
            _sqlDb = new RepositoryProfile("SqlServer", sqlDbConnStr, table);
            _mappings = DataColumnMapping.CreateMappings(mappingStr);
        }

        public override string Name
        {
            get { return "StoreDataInSqlServerAction"; }
        }

        protected override void Run()
        {
            try
            {
                // This runs before the null checks below so that a null target or null mappings
                // get filled in first. Any exception while reading, such as a failed cast of a
                // parameter value to string, is wrapped as ActionFailedException.
                ReadDataFromContext();
            }
            catch (Exception exc)
            {
                throw new ActionFailedException(this, "StoreDataInSqlServerAction", "Reading data from context failed.", exc);
            }

            // Reached only when the lookup in ReadDataFromContext left no profile.
            if (_sqlDb == null)
            {
                throw new ActionFailedException(this, "Invalid parameter value: null SqlDbTargetRepository.", "Target database is not specified.");
            }

            if (_data == null)
            {
                throw new ActionFailedException(this, "Reading DataTable from context failed.", "Reading DataTable from context failed.");
            }

            ImportToSqlServerDataTableProcess process = new ImportToSqlServerDataTableProcess();
            process.DestDbConnectionString = _sqlDb.Container;
            process.DestDbTableName = _sqlDb.Sheet;
            process.ColumnMappings = _mappings;

            try
            {
                // A failing import is wrapped with its exception as the inner exception, so the
                // success message below is added only after Process returns.
                process.Process(_data);
            }
            catch (Exception exc)
            {
                throw new ActionFailedException(this, "StoreDataInSqlServerAction", "Encountered connot-handled exception!", exc);
            }

            this.AppendMessage("Store DataTable in SqlServer successfully.");
        }

        /// <summary>
        /// 读取数据.
        /// </summary>
        private void ReadDataFromContext()
        {
            if (_sqlDb == null)
            {
                // A runtime parameter takes precedence over the context key; for example, when
                // sqlDbTargetRepositoryXml is set, SqlDbTargetXmlString is not read from the
                // context.
                string strRepository = this.HasRuntimeParameter("sqlDbTargetRepositoryXml") ?
                    (string)this.GetRuntimeParameter("sqlDbTargetRepositoryXml") : (string)_context.Read("SqlDbTargetXmlString");

                _sqlDb = RepositoryProfile.FromString(strRepository);
            }

            if (_mappings == null)
            {
                // Same precedence as for the target: the runtime parameter exportColumnMappingStr
                // wins over the context key ExportColumnMappingString.
                string strMappings = this.HasRuntimeParameter("exportColumnMappingStr") ?
                    (string)this.GetRuntimeParameter("exportColumnMappingStr") : (string)_context.Read("ExportColumnMappingString");

                _mappings = DataColumnMapping.CreateMappings(strMappings);
            }

            // The keyless Read result is taken as the input table; the as-cast turns any other
            // value into null, which Run then reports.
            _data = _context.Read() as DataTable;
        }

        /// <summary>
        /// 获得一个值, 该值指示 Action 是否依赖于数据输入.
        /// </summary>
        public override bool DoesNeedInput
        {
            // True because Run takes its table from the context.
            get { return true; }
        }

        /// <summary>
        /// 获得一个值， 该值指示 Action 的运行是否产生输出.
        /// </summary>
        public override bool HasOutput
        {
            // False: Run writes to SQL Server and adds a message, but puts no data into the
            // context.
            get { return false; }
        }

        /// <summary>
        /// 获取内建的运行时设定参数.
        /// </summary>
        /// <value></value>
        public override RuntimeParameter[] BuiltInParameters
        {
            // These parameter names must match the ones read in ReadDataFromContext and
            // ApplyBuiltInParameters. The target and the mappings are left out while null.
            get
            {
                // Holds zero, one or two entries; for example, only sqlDbTargetRepositoryXml when
                // the mappings are null.
                List<RuntimeParameter> arrRps = new List<RuntimeParameter>();
                if (_sqlDb != null)
                    arrRps.Add(new RuntimeParameter("sqlDbTargetRepositoryXml", _sqlDb.ToXml()));

                if (_mappings != null)
                {
                    arrRps.Add(new RuntimeParameter("exportColumnMappingStr", DataColumnMapping.ToString(_mappings)));
                }

                return arrRps.ToArray();
            }
        }

        /// <summary>
        /// 从 Parameters 中恢复 BuiltInParameters, 以便save时用.
        /// </summary>
        /// <returns>返回恢复的 BuiltInParameter 的数目.</returns>
        public override int ApplyBuiltInParameters()
        {
            // Counts the restored values, from 0 to 2; a value found in Parameters replaces
            // whatever a constructor or property set.
            int nRtm = 0;

            if (this.HasParameter("sqlDbTargetRepositoryXml"))
            {
                _sqlDb = RepositoryProfile.FromXml(this.GetParameter("sqlDbTargetRepositoryXml") as string);
                nRtm += 1;
            }

            if (this.HasParameter("exportColumnMappingStr"))
            {
                _mappings = DataColumnMapping.CreateMappings(this.GetParameter("exportColumnMappingStr") as string);
                nRtm += 1;
            }

            return nRtm;
        }
    }


}
