/*
 * Runs each data-processing action on a small three-row goods table inside a one-action plan and
 * checks what it produces: filtered rows read back from the context, or files in XML, delimited
 * text, Excel and image form. Goods builds the table and Run wraps the action in a plan, writes
 * the table into a fresh ExecutionContext and runs both through TestSupport.RunActions;
 * SqlServerTests reuses both helpers. Every failing case is expected to come out as
 * ActionFailedException.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using SelbeTro.Automation;
using SelbeTro.Common.Repository;
using SelbeTro.DataProcess;
using SelbeTro.DataProcess.Actions;
using Xunit;

namespace SelbeTro.Tests
{
    public class DataProcessTests
    {
        /// <summary>
        /// Name is a string and Price a double; tests compare names in this row order, so
        /// reordering rows changes their expectations.
        /// </summary>
        internal static DataTable Goods()
        {
            DataTable table = new DataTable("Goods");
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Price", typeof(double));
            table.Rows.Add("red apple", 1.5);
            table.Rows.Add("green apple", 2.0);
            table.Rows.Add("red cherry", 7.25);
            return table;
        }

        /// <summary>
        /// The input table becomes the context's current value before the plan runs, and callers
        /// Read the returned context for the action's output. A null input is written as it is,
        /// which the XML store test uses to make the action fail.
        /// </summary>
        internal static ExecutionContext Run(IAction action, DataTable input)
        {
            Plan plan = new Plan("p");
            plan.InsertAction(action);
            ExecutionContext context = new ExecutionContext();
            context.Write(input);
            return TestSupport.RunActions(plan, context);
        }

        /// <summary>
        /// Keeps row order; the cast throws if the value read back is not a DataTable.
        /// </summary>
        static string[] Names(object table)
        {
            return ((DataTable)table).Rows.Cast<DataRow>().Select(r => (string)r["Name"]).ToArray();
        }

        [Fact]
        public void FilterDataTableActionFiltersWithEachQuery()
        {
            // Parameters are comma-separated words: any-word keeps both apples because pear
            // matches nothing, all-words needs red and apple in one name, and the regex keeps only
            // names starting with red c.
            Assert.Equal(new[] { "red apple", "green apple" }, Names(Run(new FilterDataTableAction("ColumnContainAnyWord", "Name", "apple,pear"), Goods()).Read()));
            Assert.Equal(new[] { "red apple" }, Names(Run(new FilterDataTableAction("ColumnContainAllWords", "Name", "red,apple"), Goods()).Read()));
            Assert.Equal(new[] { "red cherry" }, Names(Run(new FilterDataTableAction("ColumnRegxWordMatch", "Name", "^red c"), Goods()).Read()));

            // An unknown query name fails the action with its cause kept as InnerException; a
            // double column and an unbalanced regex fail the same way.
            ActionFailedException bad = Assert.Throws<ActionFailedException>(() => Run(new FilterDataTableAction("NoSuchQuery", "Name", "x"), Goods()));
            Assert.NotNull(bad.InnerException);
            Assert.Throws<ActionFailedException>(() => Run(new FilterDataTableAction("ColumnContainAnyWord", "Price", "1"), Goods()));
            Assert.Throws<ActionFailedException>(() => Run(new FilterDataTableAction("ColumnRegxWordMatch", "Name", "(red"), Goods()));
        }

        [Fact]
        public void StoreDataInXmlActionWritesWhatLoadXmlFileProcessReads()
        {
            string dir = TestSupport.NewTempDir();
            Run(new StoreDataInXmlAction(new RepositoryProfile(dir, "goods.xml")), Goods());

            // The builder makes the loader by name, and the cast to LoadXmlFileDataTableProcess is
            // how the test tells it which file to read.
            IDataTableProcess process = new DataTableProcessBuilder().Build("XmlFileLoadDataTableProcess");
            ((LoadXmlFileDataTableProcess)process).XmlFile = Path.Combine(dir, "goods.xml");
            DataTable back = new DataTable();
            // Process returns the row count, 3. Price comes back as a double holding 7.25, so the
            // written XML carries column types as well as values.
            Assert.Equal(3, process.Process(back));
            Assert.Equal(Names(Goods()), Names(back));
            Assert.Equal(typeof(double), back.Columns["Price"].DataType);
            Assert.Equal(7.25, back.Rows[2]["Price"]);

            Assert.Throws<ActionFailedException>(() => Run(new StoreDataInXmlAction(new RepositoryProfile(dir, "x.xml")), null));
        }

        [Fact]
        public void DataTableProcessBuilderBuildsKnownNamesOnly()
        {
            // Names must match exactly, case included: the lower-cased name throws
            // NoDataTableProcessFoundException.
            DataTableProcessBuilder builder = new DataTableProcessBuilder();
            Assert.IsType<LoadXmlFileDataTableProcess>(builder.Build("XmlFileLoadDataTableProcess"));
            Assert.IsType<ImportToSqlServerDataTableProcess>(builder.Build("SqlServerImportDataTableProcess"));
            Assert.Throws<NoDataTableProcessFoundException>(() => builder.Build("xmlfileloaddatatableprocess"));
        }

        [Fact]
        public void StoreDataInTextFileActionWritesDelimitedRows()
        {
            string dir = TestSupport.NewTempDir();
            Run(new StoreDataInTextFileAction(new RepositoryProfile("FileSystem", dir, "goods.txt"), ";"), Goods());
            // No header line, the delimiter between values and CRLF after every row including the
            // last; the price 2.0 is written as 2.
            Assert.Equal("red apple;1.5\r\ngreen apple;2\r\nred cherry;7.25\r\n", File.ReadAllText(Path.Combine(dir, "goods.txt")));
            Run(new StoreDataInTextFileAction(Path.Combine(dir, "plain.txt"), ";"), Goods());
            Assert.True(File.Exists(Path.Combine(dir, "plain.txt")));
        }

        [Fact]
        public void StoreDataInExcelActionWritesAWorkbookThatReadsBack()
        {
            string file = Path.Combine(TestSupport.NewTempDir(), "goods.xls");
            // With the flag set to true the sheet starts with a header row, so the goods fill rows
            // 1 to 3 and red cherry is on row 3.
            Run(new StoreDataInExcelAction(new RepositoryProfile("Excel", file, "Prices"), true), Goods());

            using (var stream = File.OpenRead(file))
            {
                var sheet = NPOI.SS.UserModel.WorkbookFactory.Create(stream).GetSheet("Prices");
                Assert.Equal("Name", sheet.GetRow(0).GetCell(0).StringCellValue);
                Assert.Equal("red cherry", sheet.GetRow(3).GetCell(0).StringCellValue);
                Assert.Equal(7.25, sheet.GetRow(3).GetCell(1).NumericCellValue);
            }
            // This path treats the written workbook as a folder, which cannot exist, so the store
            // fails.
            Assert.Throws<ActionFailedException>(() => Run(new StoreDataInExcelAction(new RepositoryProfile("Excel", Path.Combine(file, "none.xls"), "Prices"), true), Goods()));

            // The reader returns 4 because the header row is read as data, so Name heads the list
            // of names.
            DataTable read = new DataTable();
            read.Columns.Add("Name", typeof(string));
            using (ReadFromExcelDataTableProcess process = new ReadFromExcelDataTableProcess(file, "Prices"))
                Assert.Equal(4, process.Process(read));
            Assert.Equal(new[] { "Name", "red apple", "green apple", "red cherry" }, Names(read));
        }

        [Fact]
        public void StoreImageInFilesActionWritesAnImageFileARow()
        {
            // The images folder does not exist yet; finding files in it afterwards shows the
            // action creates it.
            string dir = Path.Combine(TestSupport.NewTempDir(), "images");
            DataTable table = new DataTable();
            table.Columns.Add("Id", typeof(string));
            table.Columns.Add("Picture", typeof(Image));
            table.Rows.Add("a", new Bitmap(4, 3));
            table.Rows.Add("b", new Bitmap(2, 2));
            // Arguments are folder, file-name expression, image column and name column: {0} takes
            // each row's Id, giving a.png and b.png.
            Run(new StoreImageInFilesAction(dir, "{0}.png", "Picture", "Id"), table);

            // Sorted because GetFiles gives no order; a width of 4 shows a.png holds the first
            // row's bitmap.
            Assert.Equal(new[] { "a.png", "b.png" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
            using (Image image = Image.FromFile(Path.Combine(dir, "a.png")))
                Assert.Equal(4, image.Width);
            // A missing image column fails, and so does an expression naming a subfolder that does
            // not exist, so only the base folder is created.
            Assert.Throws<ActionFailedException>(() => Run(new StoreImageInFilesAction(dir, "{0}.png", "Missing", "Id"), table));
            Assert.Throws<ActionFailedException>(() => Run(new StoreImageInFilesAction(dir, "none/{0}.png", "Picture", "Id"), table));
        }
    }
}
