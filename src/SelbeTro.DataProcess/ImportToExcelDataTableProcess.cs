/*
 * Exports a DataTable into an Excel workbook through COM automation and counts the rows it writes.
 * Process opens a hidden Excel instance on the target file, or on a new workbook when the file is
 * absent. It then picks a worksheet, writes the header and cells, and saves and shuts Excel down.
 * Open must run first because every sheet helper reads _workbook. _rowscopied is reset on each
 * run, raised by Write, and is both the return value and the figure InvokeProgressUpdated reports.
 */
using System;
using SelbeTro.Automation;
using SelbeTro.DataProcess.Helpers;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Data;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace SelbeTro.DataProcess
{
	/// <summary>
	/// 导出到Excel的数据处理流程
	/// </summary>
	public class ImportToExcelDataTableProcess : AbstractDataTableProcess
	{
		private string _destexcelfile;
		private string _destsheet;
		private Excel.Application _app;
		private Excel.Workbook _workbook;
		/// <summary>
		/// _openStartTime and _openEndTime bracket the creation of the Excel Application in Open,
		/// and Close uses this window to choose which Excel processes to kill.
		/// </summary>
		private DateTime _openStartTime;
		private DateTime _openEndTime;
		/// <summary>
		/// Counts the data rows written by the current Process call, not counting the header row.
		/// </summary>
		private int _rowscopied;

		public ImportToExcelDataTableProcess(string excelfile):this(excelfile,null)
		{
		}

		/// <summary>
		/// A null or empty sheet makes Process write to the first worksheet instead of a named one.
		/// </summary>
		public ImportToExcelDataTableProcess(string excelfile,string sheet)
		{
			_destexcelfile=excelfile;
			_destsheet=sheet;
		}

		/// <summary>
		/// 目标Excel文件
		/// </summary>
		public string DestExcelFile
		{
			get{return _destexcelfile;}
		}

		/// <summary>
		/// 目标Excel文件工作页
		/// </summary>
		public string DestSheet
		{
			get{return _destsheet;}
		}

		public bool HasDestSheetSpecified
		{
			get{return !string.IsNullOrEmpty(_destsheet);}
		}

		/// <summary>
		/// Applies only when Write gets no write map, because a map carries its own header flag.
		/// </summary>
		private bool _includeHeader=true;

		/// <summary>
		/// 是否输出标题行
		/// </summary>
		public bool DoesIncludeHeader
		{
			get{return _includeHeader;}
			set{_includeHeader=value;}
		}

		/// <summary>
		/// 处理过程的名字
		/// </summary>
		public override string Name
		{
			get{return "导出到Excel";}
		}

		/// <summary>
		/// 处理数据
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public override int Process(DataTable data)
		{
			// Reset before the null check, so a failed call never reports rows from a previous
			// run.
			_rowscopied=0;
			if(data == null)
				throw new ArgumentNullException("data");

			this.Open();
			// A named sheet is found or appended; otherwise the first worksheet is used, which is
			// null if the workbook has none.
			Excel.Worksheet s=HasDestSheetSpecified?GetWorkSheet(_destsheet,true):GetWorkSheet();
			Write(s,data);
			if(Marshal.IsComObject(s)) Marshal.ReleaseComObject(s);
			// Close saves to the destination path, so the file is written even when the table has
			// no rows.
			this.Close();

			return _rowscopied;
		}

		protected override void InvokeProgressUpdated()
		{
			if(_progresseventhandler !=null)
				_progresseventhandler(this,new DataTableProcessProgressUpdatedEventArgs(_rowscopied));
		}

		/// <summary>
		/// 取消处理流程
		/// </summary>
		public override void Cancel()
		{
			// Cancellation is not offered, so an export runs until Process returns or throws.
			throw new NotSupportedException("不支持Cancel方法");
		}

		/// <summary>
		/// 获取工作页
		/// </summary>
		/// <returns></returns>
		private Excel.Worksheet GetWorkSheet()
		{
			return GetWorkSheet(1);
		}

		/// <summary>
		/// 获取工作页
		/// </summary>
		/// <param name="pageindex">工作页索引</param>
		/// <returns></returns>
		private Excel.Worksheet GetWorkSheet(int pageindex)
		{
			try
			{
				// Sheet indexes are 1-based: with 2 sheets, index 1 returns the first sheet and
				// index 3 returns null rather than throwing.
				return _workbook.Sheets.Count>=pageindex? (Excel.Worksheet)_workbook.Sheets[pageindex]:null;
			}
			catch(Exception e)
			{
				throw new DataTableProcessFailedException(this,"获取工作表失败","获取打开的excel工作表失败",e);
			}
		}

		/// <summary>
		/// 获取工作页
		/// </summary>
		/// <param name="sheetName">工作页名称</param>
		/// <param name="withCreateTag">获取不到工作页时是否自动创建</param>
		/// <returns></returns>
		private Excel.Worksheet GetWorkSheet(string sheetName,bool withCreateTag)
		{
			Excel.Worksheet targetsheet=null;

			// Names are compared with ==, so "Data" does not match an existing "data".
			for(int i=1;i<=_workbook.Worksheets.Count;i++)
			{
				targetsheet=(Excel.Worksheet)_workbook.Worksheets[i];
				if(targetsheet.Name == sheetName)
					return targetsheet;
			}

			if(withCreateTag)
			{
				// The new sheet is inserted after the current last worksheet, so it appends at the
				// end.
				targetsheet=(Excel.Worksheet)_workbook.Worksheets.Add(Type.Missing,_workbook.Worksheets[_workbook.Worksheets.Count],Type.Missing,Type.Missing);
				targetsheet.Name=sheetName;
				return targetsheet;
			}
			
			return null;
		}

		private void Open()
		{
			// A workbook still open from an earlier run is saved and closed first, so each Open
			// holds one Application and one workbook.
			if(_workbook !=null)
				this.Close();
			try
			{
				_openStartTime=DateTime.Now;
				_app=new Excel.Application();
				_openEndTime=DateTime.Now;
				
				// Hidden and with alerts off, so SaveAs over an existing file does not stop for a
				// prompt.
				_app.Visible=false;
				_app.DisplayInfoWindow=false;
				_app.DisplayAlerts=false;

				// An existing file is opened so new cells go into its sheets; otherwise a blank
				// workbook is created and later saved under the same path.
				if(File.Exists(_destexcelfile))
					_workbook=_app.Workbooks.Open(_destexcelfile,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing);
				else
					_workbook=_app.	Workbooks.Add(Type.Missing);
			}
			catch(Exception e)
			{
				throw new DataTableProcessFailedException(this,"打开类EXCEL应用程序失败","尝试打开Excel文件"+_destexcelfile+"失败",e);
			}
		}

		private void Close()
		{
			try
			{
				_workbook.SaveAs(_destexcelfile,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Excel.XlSaveAsAccessMode.xlExclusive,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing);
				_workbook.Close(null,null,null);
				_app.Workbooks.Close();
				_app.Application.Quit();
				_app.Quit();
				// COM references are released and nulled before GC.Collect, so the runtime
				// wrappers holding Excel can be finalized.
				if(Marshal.IsComObject(_workbook)) Marshal.ReleaseComObject(_workbook);
				if(Marshal.IsComObject(_app)) Marshal.ReleaseComObject(_app);
				_workbook=null;
				_app=null;
				GC.Collect();

				System.Diagnostics.Process[] ps=System.Diagnostics.Process.GetProcessesByName("Excel");
				DateTime processStartTime;
				foreach(System.Diagnostics.Process p in ps)
				{
					processStartTime=p.StartTime;
					// Only Excel processes started strictly inside the Open window are killed. A
					// process started 300 ms after _openStartTime but before _openEndTime is
					// killed, while one started before _openStartTime keeps running.
					if(processStartTime>_openStartTime && processStartTime<_openEndTime)
						p.Kill();
				}
			}
			catch(Exception e)
			{
				throw new DataTableProcessFailedException(this,"保存Excel文件失败","尝试保存Excel文件"+_destexcelfile+"失败",e);
			}
		}

		/// <summary>
		/// Writes without a map, so the header follows DoesIncludeHeader and cells start at A1.
		/// </summary>
		private void Write(Excel.Worksheet sheet,System.Data.DataTable data)
		{
			Write(sheet,data,null);
		}

		/// <summary>
		/// With a map, cells are offset by Top and Left, and each source column goes to the index
		/// from GetTargetColumnIndexs. For example, Top 3, Left 2 and a target index of 0 put the
		/// header in row 3, column 2, and the first data row in row 4.
		/// </summary>
		private void Write(Excel.Worksheet sheet,System.Data.DataTable data,ExcelDataTableWriteMap writemap)
		{
			int rowIndex=0;

			int rowTop=1;
			int colLeft=1;
			int[] colsorts;

			if(writemap!=null)
			{
				rowTop=writemap.Top;
				colLeft=writemap.Left;
				colsorts=writemap.GetTargetColumnIndexs(data.Columns.Count);

				if(writemap.DoesIncludeHeader)
				{
					for(int col=0;col<data.Columns.Count;col++)
						sheet.Cells[rowIndex+rowTop,colsorts[col]+colLeft]=string.IsNullOrEmpty(data.Columns[col].Caption)?data.Columns[col].ColumnName:data.Columns[col].Caption;
					rowIndex++;
				}
				
				// Null and DBNull values leave the cell empty, but the row still counts.
				foreach(DataRow row in data.Rows)
				{
					for(int col=0;col<row.ItemArray.Length;col++)
						if(row[col]!=null && !Convert.IsDBNull(row[col]))
							if(row[col].GetType().IsValueType || row[col].GetType()==typeof(string))
								sheet.Cells[rowIndex+rowTop,colsorts[col]+colLeft]=row[col];
							else
							{
								try
								{
									// Values that are neither value types nor strings are pasted
									// through the clipboard into the target cell; any failure
									// writes [ERR] and the message into that cell instead.
									Clipboard.SetDataObject(row[col]);			
									Excel.Range rg=sheet.get_Range(sheet.Cells[rowIndex+rowTop,colsorts[col]+colLeft],sheet.Cells[rowIndex+rowTop,colsorts[col]+colLeft]);
									rg.Select();
									sheet.Paste(Missing.Value,Missing.Value);
								}
								catch(Exception e)
								{
									sheet.Cells[rowIndex+rowTop,colsorts[col]+colLeft]="[ERR]"+e.Message;
								}
							}
					rowIndex++;
					_rowscopied++;
				}
			}
			else
			{
				// The header text is the column Caption, falling back to ColumnName when Caption
				// is empty.
				if(_includeHeader)
				{
					for(int col=0;col<data.Columns.Count;col++)
						sheet.Cells[rowIndex+1,col+1]=string.IsNullOrEmpty(data.Columns[col].Caption)?data.Columns[col].ColumnName:data.Columns[col].Caption;
					rowIndex++;
				}

				// Uses the same cell rules as the mapped branch, with the first data row landing
				// on sheet row 1, or on row 2 when a header is written.
				foreach(DataRow row in data.Rows)
				{
					for(int col=0;col<row.ItemArray.Length;col++)
						if(row[col]!=null && !Convert.IsDBNull(row[col]))
							if(row[col].GetType().IsValueType || row[col].GetType()==typeof(string))
								sheet.Cells[rowIndex+1,col+1]=row[col];
							else
							{
								try
								{
									Clipboard.SetDataObject(row[col]);			
									Excel.Range rg=sheet.get_Range(sheet.Cells[rowIndex+1,col+1],sheet.Cells[rowIndex+1,col+1]);
									rg.Select();
									sheet.Paste(Missing.Value,Missing.Value);
								}
								catch(Exception e)
								{
									sheet.Cells[rowIndex+1,col+1]="[ERR]"+e.Message;
								}
							}
					rowIndex++;
					_rowscopied++;
				}
			}

			// The sheet is released here, once its cells are written.
			if(Marshal.IsComObject(sheet)) Marshal.ReleaseComObject(sheet);
		}

		/// <summary>
		/// Closes the workbook without saving and quits Excel, swallowing COM errors; unlike Close,
		/// it kills no process.
		/// </summary>
		protected override void  Dispose(bool isdisposing)
		{
			if(isdisposing)
			{
				if(_workbook!=null)
				{
					try
					{
						_workbook.Close(null,null,null);
						Marshal.ReleaseComObject(_workbook);
					}
					catch
					{
					}
					_workbook=null;
				}

				if(_app!=null)
				{
					try
					{
						_app.Workbooks.Close();
						_app.Application.Quit();
						_app.Quit();
						Marshal.ReleaseComObject(_app);
					}
					catch
					{
					}
					_app=null;
				}
			}
		}

	}
}
