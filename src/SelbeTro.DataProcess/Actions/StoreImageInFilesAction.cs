/*
 * Writes each image found in the incoming DataTable to its own file in a folder. The folder, the
 * file name expression, the image column and the file-name column come from the constructor or
 * properties. When unset, they fall back to runtime parameters and then to context entries. The
 * data table itself is read from the context on every run. Run checks these inputs, creates the
 * folder if needed, finds both columns and checks the image column's type. It then saves each
 * non-null image under a name built from that row's file-name value. The first failed save ends
 * the run.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using SelbeTro.Automation;
using SelbeTro.Common;
using SelbeTro.Common.Helpers;

namespace SelbeTro.DataProcess.Actions
{
	public class StoreImageInFilesAction : AbstractAction
	{
		private string _folder;
		/// <summary>
		/// A composite format string in which {0} is replaced by the row's file-name value; for
		/// example, "{0}.png" with the value "A17" gives "A17.png".
		/// </summary>
		private string _filename;
		private string _imageColumn;
		private string _fileNameValueColumn;
		/// <summary>
		/// Not settable from outside; ReadDataFromContext refreshes it on every Run.
		/// </summary>
		private DataTable _data;

		public string Folder
		{
			get { return _folder; }
			set { _folder = value; }
		}

		public string FileNameExpr
		{
			get { return _filename; }
			set { _filename = value; }
		}

		public string ImageColumn
		{
			get { return _imageColumn; }
			set { _imageColumn = value; }
		}

		public string ImageFileNameValueColumn
		{
			get { return _fileNameValueColumn; }
			set { _fileNameValueColumn = value; }
		}

		public StoreImageInFilesAction() : base()
		{
		}

		public StoreImageInFilesAction(
			string folder,
			string fileNameExpr,
			string imageColumn,
			string imageFileNameValueColumn
		) : this()
		{
			_folder = folder;
			_filename = fileNameExpr;
			_imageColumn = imageColumn;
			_fileNameValueColumn = imageFileNameValueColumn;
		}

		public override string Name
		{
			get { return ActionNameStyle.DATAPROCESS_TOFILE; }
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

			// The expression only has to be non-null, while both column names must be non-empty.
			if (_filename == null || string.IsNullOrEmpty(_imageColumn) || string.IsNullOrEmpty(_fileNameValueColumn))
				throw new ActionFailedException(
								this,
								Messages.ACTION_InvalidContextParameter,
								Messages.ACTION_UnableToOperateWithoutParameters
							);

			if (_data == null)
				throw new ActionFailedException(
								this,
								Messages.ACTION_InvalidContextParameter,
								Messages.ACTION_UnableToFindValidData
							);

			// CreateDirectory also creates any missing parent folders.
			if (!Directory.Exists(_folder))
			{
				try
				{
					Directory.CreateDirectory(_folder);
				}
				catch (Exception e)
				{
					throw new ActionFailedException(
									this,
									Messages.ACTION_FailedToOperateFolderException,
									Messages.ACTION_UnableToRun + "Try to create folder: " + _folder,
									e
								);
				}
			}

			DataColumn imgCol, fnCol;
			// Both columns must be found, and a single message names both because the failing one
			// is not singled out.
			if (!SqlServerHelper.GetColumn(_data.Columns, _imageColumn, false, out imgCol)
				|| !SqlServerHelper.GetColumn(_data.Columns, _fileNameValueColumn, false, out fnCol))
				throw new ActionFailedException(
								this,
								Messages.ACTION_FailedToOperateDataException,
								Messages.ACTION_UnableToRun + "Specified column " + _imageColumn + " or column " + _fileNameValueColumn
							);
			// The column must be typed exactly as System.Drawing.Image. A value that is not an
			// Image, such as DBNull, becomes null through the cast below and its row is skipped.
			if (imgCol.DataType != typeof(Image))
				throw new ActionFailedException(
								this,
								Messages.ACTION_FailedToOperateDataException,
								Messages.ACTION_UnableToRun + " Data Type of image column setting is wrong"
							);
			foreach (DataRow row in _data.Rows)
			{
				Image image = row[imgCol] as Image;
				if (image != null)
				{
					try
					{
						// A file-name value that is not a string becomes null, and string.Format
						// turns a null argument into an empty string for {0}.
						image.Save(Path.Combine(_folder, string.Format(_filename, (row[fnCol] as string))));
					}
					catch (Exception e)
					{
						// Files already saved for earlier rows remain on disk after this failure.
						throw new ActionFailedException(
										this,
										Messages.ACTION_FailedToOperateDataException,
										Messages.ACTION_UnableToRun + " Saving image to folder " + _folder,
										e
									);
					}
				}
			}

			base.AppendMessage(Messages.ACTION_StoreImageFinished);
		}
		/// <summary>
		/// Runtime parameters are looked up under the DATAPUT_ keys, while the context fallback
		/// reads the DATASOURCE_ keys. The folder and the expression are filled only when null; the
		/// column names are filled when null or empty.
		/// </summary>
		private void ReadDataFromContext()
		{
			if (_folder == null)
				_folder = HasRuntimeParameter(ParameterNames.DATAPUT_FOLDER) ? (string)GetRuntimeParameter(ParameterNames.DATAPUT_FOLDER) : (string)_context.Read(ParameterNames.DATASOURCE_FOLDER);
			if (_filename == null)
				_filename = HasRuntimeParameter(ParameterNames.DATAPUT_FILENAMEEXPRESSION) ? (string)GetRuntimeParameter(ParameterNames.DATAPUT_FILENAMEEXPRESSION) : (string)_context.Read(ParameterNames.DATASOURCE_FILENAMEEXPRESSION);
			if (string.IsNullOrEmpty(_imageColumn))
				_imageColumn = HasRuntimeParameter(ParameterNames.DATAPUT_IMGCOLUMN) ? (string)GetRuntimeParameter(ParameterNames.DATAPUT_IMGCOLUMN) : (string)_context.Read(ParameterNames.DATASOURCE_IMGCOLUMN);
			if (string.IsNullOrEmpty(_fileNameValueColumn))
				_fileNameValueColumn = HasRuntimeParameter(ParameterNames.DATAPUT_FILENAMECOLUMN) ? (string)GetRuntimeParameter(ParameterNames.DATAPUT_FILENAMECOLUMN) : (string)_context.Read(ParameterNames.DATASOURCE_FILENAMECOLUMN);

			// Reads the context's current data. Anything that is not a DataTable leaves null,
			// which Run rejects.
			_data = _context.Read() as DataTable;
		}

		public override bool DoesNeedInput
		{
			get
			{
				return true;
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
				// All four settings are written even when they are null.
				parameters.Add(new RuntimeParameter(ParameterNames.DATAPUT_FOLDER, _folder));
				parameters.Add(new RuntimeParameter(ParameterNames.DATAPUT_FILENAMEEXPRESSION, _filename));
				parameters.Add(new RuntimeParameter(ParameterNames.DATAPUT_IMGCOLUMN, _imageColumn));
				parameters.Add(new RuntimeParameter(ParameterNames.DATAPUT_FILENAMECOLUMN, _fileNameValueColumn));
				return parameters.ToArray();
			}
		}

		/// <summary>
		/// Overwrites each setting whose parameter exists and returns the number applied, from 0 to
		/// 4.
		/// </summary>
		public override int ApplyBuiltInParameters()
		{
			int count = 0;
			if (HasParameter(ParameterNames.DATAPUT_FOLDER))
			{
				_folder = GetParameter(ParameterNames.DATAPUT_FOLDER) as string;
				++count;
			}
			if (HasParameter(ParameterNames.DATAPUT_FILENAMEEXPRESSION))
			{
				_filename = GetParameter(ParameterNames.DATAPUT_FILENAMEEXPRESSION) as string;
				++count;
			}
			if (HasParameter(ParameterNames.DATAPUT_IMGCOLUMN))
			{
				_imageColumn = GetParameter(ParameterNames.DATAPUT_IMGCOLUMN) as string;
				++count;
			}
			if (HasParameter(ParameterNames.DATAPUT_FILENAMECOLUMN))
			{
				_fileNameValueColumn = GetParameter(ParameterNames.DATAPUT_FILENAMECOLUMN) as string;
				++count;
			}
			return count;
		}
	}
}
