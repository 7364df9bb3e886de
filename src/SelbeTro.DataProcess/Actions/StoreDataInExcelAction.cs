/*
 * Writes the DataTable held in the action context into a sheet of an Excel file. The target
 * profile and the header flag can come from a constructor, from the properties, or from the
 * built-in parameters. At run time they can also come from a runtime parameter or from a context
 * value. Run first resolves these settings through ReadDataFromContext, then validates them, and
 * then hands the table to ImportToExcelDataTableProcess. Every failure surfaces as
 * ActionFailedException. BuiltInParameters and ApplyBuiltInParameters store the profile as XML and
 * the flag as a bool string, and read them back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SelbeTro.Automation;
using SelbeTro.Common.Repository;

namespace SelbeTro.DataProcess.Actions
{
	/// <summary>
	/// This action stores the <see cref="DataTable"/> into the Excel file.
	/// </summary>
	public class StoreDataInExcelAction : AbstractAction
	{
		public const string RUNTIME_EXCEPTION = "StoreDataInExcelAction";
		public const string PARAM_KEY_XLS = "xlsTargetRepositoryXml";
		public const string CONTEXT_READ_XLS = "XlsTargetXmlString";
		public const string PARAM_KEY_HDR = "writeHeader";
		public const string CONTEXT_READ_HDR = "WriteHeader";

		private RepositoryProfile _xls;
		/// <summary>
		/// Defaults to true. A constructor, ApplyBuiltInParameters or a parsable header string read
		/// at run time can override it.
		/// </summary>
		private bool _writeHeader = true;	// sometimes we don't need write header into the output excel file.
		private DataTable _data;

		/// <summary>
		/// Excel file name which this action writes the data into
		/// </summary>
		public string ExcelFileName
		{
			get
			{
				// Returns null instead of throwing while no target profile is configured.
				if (_xls == null) { return null; }
				return _xls.Container;
			}
		}

		/// <summary>
		/// Sheet name of the Excel file
		/// </summary>
		public string ExcelSheet
		{
			get
			{
				if (_xls == null) { return null; }
				return _xls.Sheet;
			}
		}

		/// <summary>
		/// You must assign the value before process is running
		/// </summary>
		public bool DoesWriteHeader
		{
			get { return _writeHeader; }
			set { _writeHeader = value; }
		}

		public RepositoryProfile XlsTargetRepository
		{
			get { return _xls; }
			set { _xls = value; }
		}

		public StoreDataInExcelAction()
		{
		}

		public StoreDataInExcelAction(string xlsfile, string xlssheet)
		{
			_xls = new RepositoryProfile("Excel", xlsfile, xlssheet);
		}

		public StoreDataInExcelAction(RepositoryProfile xls)
		{
			_xls = xls;
		}


		public StoreDataInExcelAction(string xlsfile, string xlssheet, bool writeHeader)
		{
			_xls = new RepositoryProfile("Excel", xlsfile, xlssheet);
			_writeHeader = writeHeader;
		}

		public StoreDataInExcelAction(RepositoryProfile xls, bool writeHeader)
		{
			_xls = xls;
			_writeHeader = writeHeader;
		}

		public override string Name
		{
			get { return "Stores data into Excel file."; }
		}

		/// <summary>
		/// Settings must be resolved before validation, because the target may only arrive through
		/// a runtime parameter or the context. The sheet name is not checked and is passed on as
		/// is.
		/// </summary>
		protected override void Run()
		{
			try
			{
				this.ReadDataFromContext();
			}
			catch (Exception err)
			{
				throw new ActionFailedException(this, StoreDataInExcelAction.RUNTIME_EXCEPTION, "Failed to read the action settings.", err);
			}

			if (_xls == null)
			{ throw new ActionFailedException(this, StoreDataInExcelAction.RUNTIME_EXCEPTION, "Excel configuration is not set."); }
			if (string.IsNullOrEmpty(_xls.Container))
			{ throw new ActionFailedException(this, StoreDataInExcelAction.RUNTIME_EXCEPTION, "Excel file must be set."); }
			if (_data == null)
			{ throw new ActionFailedException(this, StoreDataInExcelAction.RUNTIME_EXCEPTION, "Input data table is not valid."); }

			try
			{
				// The using block disposes the process even when Process throws. The catch then
				// wraps that error together with the file name.
				using (SelbeTro.DataProcess.ImportToExcelDataTableProcess p = new ImportToExcelDataTableProcess(_xls.Container, _xls.Sheet))
				{
					p.DoesIncludeHeader = _writeHeader;
					p.Process(_data);
				}
			}
			catch (Exception err)
			{
				throw new ActionFailedException(this, StoreDataInExcelAction.RUNTIME_EXCEPTION, "Failed to write data into Excel file: " + _xls.Container, err);
			}

			this.AppendMessage("Done well!");
		}

		/// <summary>
		/// A profile that is already set takes precedence. Only a null profile is resolved here,
		/// with the runtime parameter preferred over the context key.
		/// </summary>
		private void ReadDataFromContext()
		{
			string xls;
			if (_xls == null)
			{
				xls = this.HasRuntimeParameter(StoreDataInExcelAction.PARAM_KEY_XLS)
					  ? (string)(this.GetRuntimeParameter(StoreDataInExcelAction.PARAM_KEY_XLS))
					  : (string)(_context.Read(StoreDataInExcelAction.CONTEXT_READ_XLS));
				_xls = RepositoryProfile.FromString(xls);
			}

			// The header flag is re-read on every run, so it can override the constructor value. A
			// null or empty string keeps the current value. An unparsable string such as "yes" is
			// silently ignored and also keeps it.
			string hdr = this.HasRuntimeParameter(StoreDataInExcelAction.PARAM_KEY_HDR)
						 ? (string)(this.GetRuntimeParameter(StoreDataInExcelAction.PARAM_KEY_HDR))
						 : (string)(_context.Read(StoreDataInExcelAction.CONTEXT_READ_HDR));
			if (!string.IsNullOrEmpty(hdr))
			{
				try { _writeHeader = bool.Parse(hdr); }
				catch { }
			}

			// Reads the unnamed context value. If that value is not a DataTable, the cast gives
			// null, and Run then rejects it.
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

		public override RuntimeParameter[] BuiltInParameters
		{
			get
			{
				List<RuntimeParameter> ps = new List<RuntimeParameter>();
				// The profile is serialized with ToXml and the flag with bool.ToString
				// ("True"/"False"). ApplyBuiltInParameters reads them back with FromXml and
				// bool.Parse.
				ps.Add(new RuntimeParameter(StoreDataInExcelAction.PARAM_KEY_XLS, _xls.ToXml()));
				ps.Add(new RuntimeParameter(StoreDataInExcelAction.PARAM_KEY_HDR, _writeHeader.ToString()));
				return ps.ToArray();
			}
		}

		public override int ApplyBuiltInParameters()
		{
			// Counts the settings actually applied. A header value counts only if it parses. For
			// example, both keys present with the header value "yes" returns 1.
			int cnt = 0;
			if (this.HasParameter(StoreDataInExcelAction.PARAM_KEY_XLS))
			{
				_xls = RepositoryProfile.FromXml(this.GetParameter(StoreDataInExcelAction.PARAM_KEY_XLS) as string);
				cnt++;
			}
			if (this.HasParameter(StoreDataInExcelAction.PARAM_KEY_HDR))
			{
				try
				{
					_writeHeader = bool.Parse(this.GetParameter(StoreDataInExcelAction.PARAM_KEY_HDR) as string);
					cnt++;
				}
				catch { }
			}

			return cnt;
		}
	}
}
