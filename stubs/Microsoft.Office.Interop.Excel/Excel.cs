// Stand-in for Microsoft.Office.Interop.Excel (Excel's COM interop), which needs Windows and Office.
// Only the members the program calls are here; the workbooks are real .xls/.xlsx files, read and
// written through NPOI. There is no COM, so these objects are plain managed objects.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1,
        xlShared = 2,
        xlExclusive = 3
    }

    /// <summary>
    /// The Excel application; "new Application()" creates an ApplicationClass, as the interop's
    /// coclass does.
    /// </summary>
    [ComImport, Guid("000208D5-0000-0000-C000-000000000046"), CoClass(typeof(ApplicationClass))]
    public interface Application
    {
        /// <summary>
        /// These three flags are only stored here, unlike Excel, where setting them shows or hides
        /// the window or silences prompts.
        /// </summary>
        bool Visible { get; set; }

        bool DisplayInfoWindow { get; set; }

        bool DisplayAlerts { get; set; }

        Workbooks Workbooks { get; }

        Application Application { get; }

        void Quit();
    }

    public class ApplicationClass : Application
    {
        private readonly Workbooks _workbooks = new Workbooks();

        public bool Visible { get; set; }

        public bool DisplayInfoWindow { get; set; }

        public bool DisplayAlerts { get; set; }

        public Workbooks Workbooks { get { return _workbooks; } }

        public Application Application { get { return this; } }

        /// <summary>
        /// Quit only forgets the tracked workbooks, unlike Excel's Quit, which ends the Excel
        /// process.
        /// </summary>
        public void Quit()
        {
            _workbooks.Close();
        }
    }

    public class Workbooks
    {
        private readonly List<Workbook> _open = new List<Workbook>();

        /// <summary>
        /// Only Filename is used. Unlike Excel, ReadOnly, Password and the other arguments are
        /// ignored, and the file is read whole into memory, so later changes reach the disk only
        /// through SaveAs.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            IWorkbook book;
            using (FileStream stream = File.OpenRead(Filename))
                book = WorkbookFactory.Create(stream);
            return Track(new Workbook(book));
        }

        /// <summary>
        /// A new workbook with one sheet, "Sheet1".
        /// </summary>
        public Workbook Add(object Template)
        {
            // Template is ignored here, unlike Excel, which can base the new workbook on it.
            IWorkbook book = new XSSFWorkbook();
            book.CreateSheet("Sheet1");
            return Track(new Workbook(book));
        }

        private Workbook Track(Workbook book)
        {
            _open.Add(book);
            return book;
        }

        public void Close()
        {
            _open.Clear();
        }
    }

    public class Workbook
    {
        private IWorkbook _book;
        private readonly Sheets _sheets;

        internal Workbook(IWorkbook book)
        {
            _book = book;
            _sheets = new Sheets(this);
        }

        internal IWorkbook Book { get { return _book; } }

        public Sheets Sheets { get { return _sheets; } }

        public Sheets Worksheets { get { return _sheets; } }

        /// <summary>
        /// Writes the workbook to the file, as .xls (BIFF) or .xlsx by the file's extension.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage,
            object TextVisualLayout, object Local)
        {
            string file = (string)Filename;
            // FileFormat is ignored, unlike Excel, which writes the format it names; here only the
            // extension decides. Converting between .xls and .xlsx through CopyTo keeps only the
            // cell values and drops formulas, styles and pictures.
            bool xlsx = string.Equals(Path.GetExtension(file), ".xlsx", StringComparison.OrdinalIgnoreCase);
            if (xlsx != (_book is XSSFWorkbook))
                _book = CopyTo(xlsx ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook());
            using (MemoryStream memory = new MemoryStream())
            {
                _book.Write(memory, true);
                File.WriteAllBytes(file, memory.ToArray());
            }
        }

        private IWorkbook CopyTo(IWorkbook target)
        {
            for (int s = 0; s < _book.NumberOfSheets; s++)
            {
                ISheet from = _book.GetSheetAt(s);
                ISheet to = target.CreateSheet(from.SheetName);
                foreach (IRow row in from)
                    foreach (ICell cell in row)
                        Worksheet.SetValue(Worksheet.GetCell(to, row.RowNum, cell.ColumnIndex), Worksheet.GetValue(cell));
            }
            return target;
        }

        /// <summary>
        /// Close does nothing here, unlike Excel, which saves when SaveChanges is true and then
        /// closes the workbook.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
        }
    }

    public class Sheets
    {
        private readonly Workbook _workbook;

        internal Sheets(Workbook workbook)
        {
            _workbook = workbook;
        }

        public int Count { get { return _workbook.Book.NumberOfSheets; } }

        /// <summary>
        /// The sheet at a 1-based index, or of a name.
        /// </summary>
        public object this[object Index]
        {
            get
            {
                IWorkbook book = _workbook.Book;
                // A name with no sheet gives null here, unlike Excel, which throws.
                ISheet sheet = Index is string ? book.GetSheet((string)Index) : book.GetSheetAt(Convert.ToInt32(Index) - 1);
                return sheet != null ? new Worksheet(_workbook, sheet.SheetName) : null;
            }
        }

        /// <summary>
        /// Adds Count new sheets (1 when missing) after the After sheet, else before the Before sheet,
        /// else before the first sheet; returns the first one added.
        /// </summary>
        public object Add(object Before, object After, object Count, object Type)
        {
            IWorkbook book = _workbook.Book;
            int position = After is Worksheet ? book.GetSheetIndex(((Worksheet)After).Name) + 1
                : Before is Worksheet ? book.GetSheetIndex(((Worksheet)Before).Name) : 0;
            int count = Count is int ? (int)Count : 1;
            Worksheet first = null;
            for (int i = 0; i < count; i++)
            {
                string name = "Sheet" + (book.NumberOfSheets + 1);
                while (book.GetSheet(name) != null)
                    name += "_";
                book.CreateSheet(name);
                book.SetSheetOrder(name, position + i);
                if (first == null)
                    first = new Worksheet(_workbook, name);
            }
            return first;
        }
    }

    public class Worksheet
    {
        private readonly Workbook _workbook;
        private string _name;
        private Range _selection;

        internal Worksheet(Workbook workbook, string name)
        {
            _workbook = workbook;
            _name = name;
        }

        internal ISheet Sheet { get { return _workbook.Book.GetSheet(_name); } }

        public string Name
        {
            get { return _name; }
            set
            {
                _workbook.Book.SetSheetName(_workbook.Book.GetSheetIndex(_name), value);
                _name = value;
            }
        }

        public Range Cells { get { return new Range(this, 1, 1, 1048576, 16384); } }

        /// <summary>
        /// The range of the used cells, from the first used row and column to the last.
        /// </summary>
        public Range UsedRange
        {
            get
            {
                ISheet sheet = Sheet;
                int firstColumn = int.MaxValue, lastColumn = 0;
                foreach (IRow row in sheet)
                {
                    firstColumn = Math.Min(firstColumn, row.FirstCellNum);
                    lastColumn = Math.Max(lastColumn, row.LastCellNum);
                }
                if (lastColumn == 0)
                    return new Range(this, 1, 1, 1, 1);
                return new Range(this, sheet.FirstRowNum + 1, firstColumn + 1, sheet.LastRowNum + 1, lastColumn);
            }
        }

        public Range get_Range(object Cell1, object Cell2)
        {
            Range a = (Range)Cell1;
            Range b = Cell2 is Range ? (Range)Cell2 : a;
            return new Range(this, Math.Min(a.Row, b.Row), Math.Min(a.Column, b.Column), Math.Max(a.LastRow, b.LastRow), Math.Max(a.LastColumn, b.LastColumn));
        }

        internal void Select(Range range)
        {
            _selection = range;
        }

        /// <summary>
        /// Pastes the clipboard into the selected cell (or the Destination range): an image as a
        /// picture placed at the cell, anything else as its text.
        /// </summary>
        public void Paste(object Destination, object Link)
        {
            Range target = Destination as Range ?? _selection;
            if (target == null)
                throw new InvalidOperationException("Nothing is selected to paste into.");
            IDataObject data = Clipboard.GetDataObject();
            Image image = data != null ? data.GetData(DataFormats.Bitmap) as Image : null;
            if (image == null)
            {
                target.Value2 = data != null ? data.GetData(DataFormats.UnicodeText) : null;
                return;
            }
            using (MemoryStream png = new MemoryStream())
            {
                image.Save(png, ImageFormat.Png);
                IWorkbook book = _workbook.Book;
                int picture = book.AddPicture(png.ToArray(), PictureType.PNG);
                IClientAnchor anchor = book.GetCreationHelper().CreateClientAnchor();
                anchor.Row1 = target.Row - 1;
                anchor.Col1 = target.Column - 1;
                Sheet.CreateDrawingPatriarch().CreatePicture(anchor, picture).Resize();
            }
        }

        internal static ICell GetCell(ISheet sheet, int row, int column)
        {
            IRow r = sheet.GetRow(row) ?? sheet.CreateRow(row);
            return r.GetCell(column) ?? r.CreateCell(column);
        }

        internal static object GetValue(ICell cell)
        {
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric: return cell.NumericCellValue;
                case CellType.Boolean: return cell.BooleanCellValue;
                case CellType.String: return cell.StringCellValue;
                default: return null;
            }
        }

        internal static void SetValue(ICell cell, object value)
        {
            if (value == null || value is DBNull)
                cell.SetBlank();
            else if (value is bool)
                cell.SetCellValue((bool)value);
            else if (value is DateTime)
                cell.SetCellValue(((DateTime)value).ToOADate());
            else if (value is IConvertible && !(value is string) && !(value is char))
                cell.SetCellValue(Convert.ToDouble(value));
            else
                cell.SetCellValue(value.ToString());
        }
    }

    public class Range
    {
        private readonly Worksheet _sheet;
        private readonly int _row, _column, _lastRow, _lastColumn;
        private readonly bool _rows;

        internal Range(Worksheet sheet, int row, int column, int lastRow, int lastColumn, bool rows = false)
        {
            _sheet = sheet;
            _row = row;
            _column = column;
            _lastRow = lastRow;
            _lastColumn = lastColumn;
            _rows = rows;
        }

        public int Row { get { return _row; } }

        public int Column { get { return _column; } }

        internal int LastRow { get { return _lastRow; } }

        internal int LastColumn { get { return _lastColumn; } }

        /// <summary>
        /// The rows of this range; its Count is the number of rows.
        /// </summary>
        public Range Rows { get { return new Range(_sheet, _row, _column, _lastRow, _lastColumn, true); } }

        public int Count { get { return _rows ? _lastRow - _row + 1 : (_lastRow - _row + 1) * (_lastColumn - _column + 1); } }

        /// <summary>
        /// The cell at a 1-based row and column from this range's top left. Setting it sets the
        /// cell's value.
        /// </summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int row = _row + Convert.ToInt32(RowIndex) - 1, column = _column + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(_sheet, row, column, row, column);
            }
            set { ((Range)this[RowIndex, ColumnIndex]).Value2 = value is Range ? ((Range)value).Value2 : value; }
        }

        /// <summary>
        /// The value of the top-left cell: a double, bool or string, or null when it is empty.
        /// </summary>
        public object Value2
        {
            // Even for a multi-cell range, only the top-left cell is read or written here, unlike
            // Excel, whose Value2 gives and takes a two-dimensional array.
            get
            {
                IRow row = _sheet.Sheet.GetRow(_row - 1);
                ICell cell = row != null ? row.GetCell(_column - 1) : null;
                return cell != null ? Worksheet.GetValue(cell) : null;
            }
            set { Worksheet.SetValue(Worksheet.GetCell(_sheet.Sheet, _row - 1, _column - 1), value); }
        }

        public object Select()
        {
            _sheet.Select(this);
            return true;
        }
    }
}
