/*
 * Defines an automation action that takes a DataTable from the context and merges it into a SQL
 * Server table through MergeToSqlServerDataTableProcess, with the profile's Container as the
 * connection string, its Sheet as the table, the join column to match rows and optional column
 * mappings. Its settings travel as built-in parameters: BuiltInParameters writes the profile as
 * XML and the join column and mappings as text, and ApplyBuiltInParameters reads back whichever of
 * them are present. Run checks the settings and the input, and wraps any merge failure in
 * ActionFailedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SelbeTro.Automation;
using SelbeTro.Common.Repository;

namespace SelbeTro.DataProcess.Actions
{
    /// <summary>
    /// Updates the rows of a SQL Server table (Container = connection string, Sheet = table) from
    /// the input table, matching rows by the join column.
    /// </summary>
    public class MergeDataToSqlServerAction : AbstractAction
    {
        private RepositoryProfile _sqlDb;
        private DataColumnMapping[] _mappings;
        private string _joinColumn;

        public RepositoryProfile SqlDbTargetRepository
        {
            get { return _sqlDb; }
        }

        public DataColumnMapping[] ExportColumnMappings
        {
            get { return _mappings; }
        }

        public string JoinColumn
        {
            get { return _joinColumn; }
        }

        /// <summary>
        /// Leaves every setting null; they must be supplied by ApplyBuiltInParameters before Run,
        /// which otherwise throws.
        /// </summary>
        public MergeDataToSqlServerAction()
        {
        }

        public MergeDataToSqlServerAction(RepositoryProfile sqlDb, DataColumnMapping[] mappings, string joinColumn)
        {
            _sqlDb = sqlDb;
            _mappings = mappings;
            _joinColumn = joinColumn;
        }

        public override string Name
        {
            get { return "MergeDataToSqlServerAction"; }
        }

        protected override void Run()
        {
            // The as cast yields null when the context holds something other than a DataTable;
            // that case is caught just below.
            DataTable data = _context.Read() as DataTable;
            // Settings are checked before the input, so a missing target is reported even when the
            // data is missing too.
            if (_sqlDb == null || string.IsNullOrEmpty(_joinColumn))
                throw new ActionFailedException(this, "Invalid parameter value: null SqlDbTargetRepository or join column.", "Target database is not specified.");
            if (data == null)
                throw new ActionFailedException(this, "Reading DataTable from context failed.", "Reading DataTable from context failed.");
            MergeToSqlServerDataTableProcess process = new MergeToSqlServerDataTableProcess(_sqlDb.Container, _sqlDb.Sheet, _joinColumn, _mappings);
            try
            {
                process.Process(data);
            }
            catch (Exception exc)
            {
                // The merge's own exception is kept as the inner exception.
                throw new ActionFailedException(this, "MergeDataToSqlServerAction", "Merging the data failed.", exc);
            }
            this.AppendMessage("Merge DataTable into SqlServer successfully.");
        }

        public override bool DoesNeedInput
        {
            get { return true; }
        }

        public override bool HasOutput
        {
            get { return false; }
        }

        public override RuntimeParameter[] BuiltInParameters
        {
            get
            {
                List<RuntimeParameter> arrRps = new List<RuntimeParameter>();
                // The profile and the mappings are left out when null, while the join column is
                // always written, even when null.
                if (_sqlDb != null)
                    arrRps.Add(new RuntimeParameter("sqlDbTargetRepositoryXml", _sqlDb.ToXml()));
                arrRps.Add(new RuntimeParameter("joinColumn", _joinColumn));
                if (_mappings != null)
                    arrRps.Add(new RuntimeParameter("exportColumnMappingStr", DataColumnMapping.ToString(_mappings)));
                return arrRps.ToArray();
            }
        }

        public override int ApplyBuiltInParameters()
        {
            // Counts the parameters applied, from 0 to 3; with only joinColumn present it returns
            // 1 and leaves the profile and mappings unchanged.
            int nRtm = 0;
            if (this.HasParameter("sqlDbTargetRepositoryXml"))
            {
                _sqlDb = RepositoryProfile.FromXml(this.GetParameter("sqlDbTargetRepositoryXml") as string);
                nRtm++;
            }
            if (this.HasParameter("joinColumn"))
            {
                _joinColumn = this.GetParameter("joinColumn") as string;
                nRtm++;
            }
            if (this.HasParameter("exportColumnMappingStr"))
            {
                _mappings = DataColumnMapping.CreateMappings(this.GetParameter("exportColumnMappingStr") as string);
                nRtm++;
            }
            return nRtm;
        }
    }
}
