/*
 * Imports the rows of an XML file into a SQL Server table as one automation action. The source
 * profile, the target profile and the column mappings can be set through the constructors or
 * properties. Any that are still null when Run starts are filled from runtime parameters, or else
 * from the shared context. Run resolves these settings, loads the file into a DataTable through
 * XmlHelper, and passes the table to ImportToSqlServerDataTableProcess along with the target's
 * connection string and table name. Each stage wraps its failure in an ActionFailedException with
 * its own message, so the error shows which stage failed.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using SelbeTro.Automation;
using SelbeTro.Common;
using SelbeTro.Common.Repository;
using SelbeTro.Common.Helpers;

namespace SelbeTro.DataProcess.Actions
{
	public class ImportXmlFileToSqlServerAction : AbstractAction
	{
		/// <summary>
		/// Source profile: Container holds the folder and Sheet holds the file name, and
		/// SourceXmlFile joins the two.
		/// </summary>
		private RepositoryProfile _xml;
		/// <summary>
		/// Target profile: Run passes Container as the connection string and Sheet as the table
		/// name.
		/// </summary>
		private RepositoryProfile _sqlDb;
		private DataColumnMapping[] _mappings;

		public RepositoryProfile XmlSourceRepository
		{
			get { return _xml; }
			set { _xml = value; }
		}

		public RepositoryProfile SqlDbTargetRepository
		{
			get { return _sqlDb; }
			set { _sqlDb = value; }
		}

		public DataColumnMapping[] ExportColumnMappings
		{
			get { return _mappings; }
			set { _mappings = value; }
		}

		public bool HasAnyExportColumnMapping
		{
			get
			{
				// A null array and an empty array both count as having no mappings.
				return _mappings != null && _mappings.Length > 0;
			}
		}

		public string SourceXmlFile
		{
			// For example, Container "C:\data" and Sheet "orders.xml" give "C:\data\orders.xml";
			// the result is null when no source profile is set.
			get { return _xml == null ? null : Path.Combine(_xml.Container, _xml.Sheet); }
		}

		public ImportXmlFileToSqlServerAction() : base()
		{
		}

		public ImportXmlFileToSqlServerAction(
			RepositoryProfile xml,
			RepositoryProfile sqlDb
		) : this()
		{
			_xml = xml;
			_sqlDb = sqlDb;
		}

		public ImportXmlFileToSqlServerAction(
			RepositoryProfile xml,
			RepositoryProfile sqlDb,
			DataColumnMapping[] mappings
		) : this()
		{
			_xml = xml;
			_sqlDb = sqlDb;
			_mappings = mappings;
		}

		public ImportXmlFileToSqlServerAction(
			string xmlFile,
			string sqlDbConnStr,
			string table,
			string mappingStr
		) : this()
		{
			// The path is split into folder and file name so that SourceXmlFile can rebuild it
			// later.
			_xml = new RepositoryProfile(Profile.XmlSource, Path.GetDirectoryName(xmlFile), Path.GetFileName(xmlFile));
			_sqlDb = new RepositoryProfile(Profile.SqlDb, sqlDbConnStr, table);
			_mappings = DataColumnMapping.CreateMappings(mappingStr);
		}

		public override string Name
		{
			get { return ActionNameStyle.REPOSITORY_SOURCE_DEST; }
		}

		protected override void Run()
		{
			// get the file and sql profiles from ctx or whatever they are.
			try
			{
				ReadDataFromContext();
			}
			catch (Exception e)
			{
				throw new ActionFailedException(
								this,
								Messages.ACTION_InvalidContextParameter,
								Messages.ACTION_UnableToRun,
								e
							);
			}

			// This check comes after the context read because fields given on the object are only
			// filled from the context while they are null.
			if (_xml == null || _sqlDb == null)
				throw new ActionFailedException(
								this,
								Messages.ACTION_InvalidContextParameter,
								Messages.ACTION_SourceOrDestRepositoryNotSpecified
							);

			// begin import data!
			DataTable data = null;
			try
			{
				// Any read or parse error is reported separately from the later import errors.
				data = XmlHelper.LoadData(SourceXmlFile);
			}
			catch (Exception e)
			{
				throw new ActionFailedException(
								this,
								Messages.ACTION_XmlReadException,
								Messages.ACTION_UnableToRun,
								e
							);
			}

			ImportToSqlServerDataTableProcess re = new ImportToSqlServerDataTableProcess();
			re.DestDbConnectionString = _sqlDb.Container;
			re.DestDbTableName = _sqlDb.Sheet;
			re.ColumnMappings = _mappings;
			try
			{
				re.Process(data);
			}
			catch (Exception e)
			{
				throw new ActionFailedException(
								this,
								Messages.ACTION_ImportAMessProcessException,
								Messages.ACTION_UnableToRun,
								e
							);
			}

			base.AppendMessage(Messages.ACTION_ImportAMessFinished);
		}

		/// <summary>
		/// Only fields that are still null are filled, so values set on the object win over the
		/// context. For each field, a runtime parameter takes precedence over the context entry of
		/// the same name. Profiles are parsed with FromString here, while ApplyBuiltInParameters
		/// uses FromXml.
		/// </summary>
		private void ReadDataFromContext()
		{
			if (_xml == null)
			{
				string str = HasRuntimeParameter(ParameterNames.DATASOURCE_XML) ? (string)GetRuntimeParameter(ParameterNames.DATASOURCE_XML) : (string)_context.Read(ParameterNames.DATASOURCE_XML);
				_xml = RepositoryProfile.FromString(str);
			}
			if (_sqlDb == null)
			{
				string str = HasRuntimeParameter(ParameterNames.DATASOURCE_SQLDB) ? (string)GetRuntimeParameter(ParameterNames.DATASOURCE_SQLDB) : (string)_context.Read(ParameterNames.DATASOURCE_SQLDB);
				_sqlDb = RepositoryProfile.FromString(str);
			}

			if (_mappings == null)
			{
				string str = HasRuntimeParameter(ParameterNames.DATACOLUMN_MAPPING) ? (string)GetRuntimeParameter(ParameterNames.DATACOLUMN_MAPPING) : (string)_context.Read(ParameterNames.DATACOLUMN_MAPPING);
				_mappings = DataColumnMapping.CreateMappings(str);
			}
		}

		public override bool DoesNeedInput
		{
			get
			{
				return false;
			}
		}

		public override bool HasOutput
		{
			get
			{
				return false;
			}
		}

		public override RuntimeParameter[] BuiltInParameters
		{
			get
			{
				System.Collections.Generic.List<RuntimeParameter> parameters = new System.Collections.Generic.List<RuntimeParameter>();
				// An entry is written only when its value exists (profiles may come from the
				// context at run time), so a reload without it keeps the current value.
				if (_xml != null)
					parameters.Add(new RuntimeParameter(ParameterNames.DATASOURCE_XML, _xml.ToXml()));
				if (_sqlDb != null)
					parameters.Add(new RuntimeParameter(ParameterNames.DATASOURCE_SQLDB, _sqlDb.ToXml()));
				if (_mappings != null)
					parameters.Add(new RuntimeParameter(ParameterNames.DATACOLUMN_MAPPING, DataColumnMapping.ToString(_mappings)));
				return parameters.ToArray();
			}
		}

		/// <summary>
		/// Overwrites every field whose stored parameter exists and returns how many were applied,
		/// from 0 to 3. The profiles are read back with FromXml, which pairs with ToXml in
		/// BuiltInParameters.
		/// </summary>
		public override int ApplyBuiltInParameters()
		{
			int count = 0;
			if (HasParameter(ParameterNames.DATASOURCE_XML))
			{
				_xml = RepositoryProfile.FromXml(GetParameter(ParameterNames.DATASOURCE_XML) as string);
				count++;
			}
			if (HasParameter(ParameterNames.DATASOURCE_SQLDB))
			{
				_sqlDb = RepositoryProfile.FromXml(GetParameter(ParameterNames.DATASOURCE_SQLDB) as string);
				count++;
			}
			if (HasParameter(ParameterNames.DATACOLUMN_MAPPING))
			{
				_mappings = DataColumnMapping.CreateMappings(GetParameter(ParameterNames.DATACOLUMN_MAPPING) as string);
				count++;
			}
			return count;
		}
	}
}
