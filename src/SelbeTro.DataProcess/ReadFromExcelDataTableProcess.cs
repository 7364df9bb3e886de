/*
 * Fills a DataTable with cell values from a worksheet of an Excel workbook through Excel
 * automation. Process opens a hidden Excel instance and the workbook, then picks a sheet: the
 * named one (added at the end if absent) or otherwise the first. It copies cells row by row into
 * the table, growing the table to the sheet's used row count. Close then saves the workbook to the
 * same path, quits and releases Excel, and kills Excel processes that started within the window
 * Open recorded. Process returns the rows copied, which InvokeProgressUpdated also reports.
 */
using System;
using System.Linq;
using System.Data;
using Microsoft.Office.Interop.Excel;
using System.Diagnostics;
using SelbeTro.Common;
using System.Reflection;
using SelbeTro.DataProcess.Helpers;
using DT = System.Data;

namespace SelbeTro.DataProcess
{
    /// <summary>
    /// 从EXCEL工作表读取内容到数据表
    /// </summary>
    public class ReadFromExcelDataTableProcess : AbstractDataTableProcess
    {
        string _sourceexcelfile;
        string _sourcesheet;

        Application _app;
        Workbook _workbook;

        /// <summary>
        /// Times taken just before and just after creating the Excel instance; Close kills Excel
        /// processes that started between them.
        /// </summary>
        DateTime _openStartTime;
        DateTime _openEndTime;

        /// <summary>
        /// Rows filled by the current Process call; reset at its start and reported by
        /// InvokeProgressUpdated.
        /// </summary>
        int _rowscopied=0;

        #region  构造函数
        public ReadFromExcelDataTableProcess(string excelfile)
            :this(excelfile,null)
        {
            
        }
        public ReadFromExcelDataTableProcess(string excelfile,string sheet)
        {
            _sourceexcelfile = excelfile;
            _sourcesheet = sheet;
        }
        #endregion

        #region 读取属性
        public string SourceExcelFile
        {
            get { return _sourceexcelfile; }
        }
        public string SourceSheet
        {
            get { return _sourcesheet; }
        }
        public bool HasSourceSheetSpecified
        {
            get
            {
                return !string.IsNullOrEmpty(_sourcesheet);
            }
        }
        #endregion

        public override string Name
        {
            get { return "写入EXCEL"; }
        }

        /// <summary>
        /// Columns come from the table: table row n is read from sheet row n+1, and rows are added
        /// up to the sheet's used rows. The file is opened, saved and closed.
        /// </summary>
        public override int  Process(DT.DataTable data)
        {
            _rowscopied = 0;

            if (data == null)
                throw new ArgumentNullException("data");

            // If Open, the sheet lookup or Read throws, Close is skipped, so nothing is saved and
            // the Excel instance stays open until Dispose closes it.
            this.Open();

            Worksheet sheet=this.HasSourceSheetSpecified? this.GetWorkSheet(_sourcesheet, true):this.GetWorkSheet();

            this.Read(sheet, data);

            if (System.Runtime.InteropServices.Marshal.IsComObject(sheet)) System.Runtime.InteropServices.Marshal.ReleaseComObject(sheet);

            this.Close();

            return _rowscopied;
        }

        protected override void InvokeProgressUpdated()
        {
            if (_progresseventhandler != null)
                _progresseventhandler(this, new DataTableProcessProgressUpdatedEventArgs(_rowscopied));
        }

        /// <summary>
        /// Cancellation is not offered; every call throws.
        /// </summary>
        public override void Cancel()
        {
            throw new System.NotSupportedException("不支持此功能");
        }

        #region  内部逻辑
        private Worksheet GetWorkSheet()
        {
            return this.GetWorkSheet(1);
        }
        /// <summary>
        /// Sheets is 1-based. An index past the count returns null, and any failure, such as a
        /// non-worksheet at that index, is wrapped in DataTableProcessFailedException.
        /// </summary>
        private Worksheet GetWorkSheet(int pageindex)
        {
            try
            {
                return _workbook.Sheets.Count >= pageindex? (Worksheet)_workbook.Sheets[pageindex]:null;
            }
            catch(Exception e)
            {
                throw new DataTableProcessFailedException(this,"获取Excel工作表 失败!","获取Excel工作表时出现异常!",e);
            }
        }

        /// <summary>
        /// Matches names by exact string comparison. When none matches and creation is allowed, a
        /// new sheet is added after the last one and given the name, so Read then works on an empty
        /// sheet.
        /// </summary>
        private Worksheet GetWorkSheet(string sheetName, bool withCreateTag)
        {
            Worksheet sheet = null;
            for (int i = 1; i <= _workbook.Worksheets.Count; i++)
            {
                sheet = (Worksheet)_workbook.Worksheets[i];
                if (sheet.Name == sheetName)
                    return sheet;
            }
            if (withCreateTag)
            {
                sheet = (Worksheet)_workbook.Worksheets.Add(Missing.Value, _workbook.Worksheets[_workbook.Worksheets.Count], Missing.Value, Missing.Value);
                sheet.Name = sheetName;
                return sheet;
            }
            return null;
        }

        private void Open()
        {
            // An already open workbook is closed first, which saves it through Close.
            if (_workbook != null)
                Close();

            try
            {
                _openStartTime=System.DateTime.Now;
                _app = new ApplicationClass();
                _openEndTime = System.DateTime.Now;
                // Hiding Excel and turning off alerts keeps the instance from showing windows or
                // prompts, including when Close saves over the existing file.
                _app.Visible = false;
                _app.DisplayInfoWindow = false;
                _app.DisplayAlerts = false;

                _workbook = _app.Workbooks.Open(_sourceexcelfile, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                   Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
            }
            catch (Exception e)
            {
                throw new DataTableProcessFailedException(this, "Excel 打开不成功!", "Excel 打开时出现异常, 路径是:" + this._sourceexcelfile,e);
            }
        }
        private void Close()
        {
            // Any exception in this block, including a failed save, is swallowed and skips the
            // remaining steps, so Process still returns its count.
            try
            {
                // Saves to the path the workbook was opened from, then closes the workbook and
                // quits Excel.
                _workbook.SaveAs(_sourceexcelfile, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                                    Missing.Value, XlSaveAsAccessMode.xlExclusive, Missing.Value, Missing.Value, Missing.Value,
                Missing.Value, Missing.Value);
                _workbook.Close(null, null, null);
                _app.Workbooks.Close();
                _app.Application.Quit();
                _app.Quit();
                // The references are released and the fields nulled, so a later Open starts a new
                // instance and Dispose skips them.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(_workbook);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(_app);
                _workbook = null;
                _app = null;
                // force final cleanup!
                GC.Collect();

                // Kills every process named Excel whose start time lies strictly between the
                // timestamps taken around starting this instance, not around opening the workbook.
                System.Diagnostics.Process[] apps = System.Diagnostics.Process.GetProcessesByName("Excel");
                DateTime startTime;
                foreach (System.Diagnostics.Process app in apps)
                {
                    startTime = app.StartTime;
                    if (startTime > _openStartTime && startTime < _openEndTime)
                        app.Kill();
                }
            }
            catch
            { }
        }

        private void Read(Worksheet sheet, DT.DataTable data)
        {
            Read(sheet, data, null);
        }
        /// <summary>
        /// With a map, cells start at Top and Left, and table column i is read from mapped column
        /// indexs[i] offset by Left. A header row is skipped, and only existing rows are filled.
        /// For example, with Top 2 and a header included, the first table row reads sheet row 3.
        /// </summary>
        private void Read(Worksheet sheet, DT.DataTable data, ExcelDataTableWriteMap writemap)
        {
            int step = 0;
            int top = 1;
            int left=1;
            if (writemap != null)
            {
                top=writemap.Top;
                left=writemap.Left;
                int[] indexs = writemap.GetTargetColumnIndexs(data.Columns.Count);
                if (writemap.DoesIncludeHeader)
                {
                    step++;
                }
                foreach (DataRow row in data.Rows)
                {
                    for (int i = 0; i < row.ItemArray.Length; i++)
                        row[i] = ((Range)sheet.Cells[step+top,indexs[i]+left]).Value2;
                    step++;
                    _rowscopied++;
                }
            }
            else
            {
                // Rows are added for every used row of the sheet, so an empty table is filled.
                while (data.Rows.Count < sheet.UsedRange.Rows.Count)
                    data.Rows.Add(data.NewRow());
                // Cells are addressed from A1 no matter where the used range begins. For example,
                // an empty 3-column table and a 5-row used range give 5 rows read from A1:C5 and a
                // count of 5.
                foreach (DataRow row in data.Rows)
                {
                    for (int i = 0; i < row.ItemArray.Length; i++)
                        row[i] = ((Range)sheet.Cells[step + 1, i + 1]).Value2;
                    step++;
                    _rowscopied++;
                }
            }
            if (System.Runtime.InteropServices.Marshal.IsComObject(sheet)) System.Runtime.InteropServices.Marshal.ReleaseComObject(sheet);
        }
        #endregion
 
        /// <summary>
        /// Releases whatever Close left open, without the SaveAs and process kill that Close
        /// performs. Each step has its own try, so a failure closing the workbook still lets the
        /// Excel instance quit.
        /// </summary>
        protected override void Dispose(bool isdisposing)
        {
            if (isdisposing)
            {
                if (_workbook != null)
                {
                    try
                    {
                        _workbook.Close(null, null, null);
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(_workbook);
                    }
                    catch { }
                    _workbook = null;
                }

                if (_app != null)
                {
                    try
                    {
                        _app.Workbooks.Close();
                        _app.Application.Quit();
                        _app.Quit();
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(_app);
                    }
                    catch { }
                    _app = null;
                }
            }
        }
    }
}
