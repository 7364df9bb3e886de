/*
 * Checks the SQL Server actions and designers against a server process that StandIn launches under
 * mono on a free loopback port, with its data in a fresh temporary folder. Each test holds one
 * StandIn in a using block, so its process is killed when the test ends. Actions run through the
 * DataProcessTests helpers, and results are read back with plain ADO.NET queries, then compared as
 * sorted rows of values joined with |, so the order the server returns rows in does not matter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using SelbeTro.Automation;
using SelbeTro.Common.Repository;
using SelbeTro.DataProcess;
using SelbeTro.DataProcess.Actions;
using Xunit;

namespace SelbeTro.Tests
{
    /// <summary>
    /// The SQL Server stand-in, started on a free port of 127.0.0.1 and stopped at the end.
    /// </summary>
    sealed class StandIn : IDisposable
    {
        private readonly Process _process;
        public readonly string ConnectionString;

        public StandIn()
        {
            // Port 0 lets the system choose a free port; the listener stops right away so the
            // server process can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SqlServerStandIn.exe");
            // Starts SqlServerStandIn.exe from the test output folder with the port, a login name
            // and password, and a database file path.
            _process = Process.Start(new ProcessStartInfo("mono", exe + " " + port + " sa secret " + Path.Combine(TestSupport.NewTempDir(), "db.sqlite"))
            { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the server writes its first line, so no test connects before the server
            // has announced itself.
            _process.StandardOutput.ReadLine();
            // Pooling=false gives every SqlConnection its own connection, so none stays pooled
            // against a server that Dispose kills.
            ConnectionString = "Server=127.0.0.1," + port + ";Database=shop;User Id=sa;Password=secret;Pooling=false";
        }

        /// <summary>
        /// The profile's container is the connection string and its sheet the table name; a
        /// different connection string can be passed, as the wrong-login test does.
        /// </summary>
        public RepositoryProfile Table(string name, string connection = null)
        {
            return new RepositoryProfile("SqlServer", connection ?? ConnectionString, name);
        }

        /// <summary>
        /// Fill opens and closes the connection itself and runs any command, so the merge test also
        /// uses this to create a table.
        /// </summary>
        public DataTable Select(string sql)
        {
            DataTable table = new DataTable();
            using (SqlConnection connection = new SqlConnection(ConnectionString))
                new SqlDataAdapter(sql, connection).Fill(table);
            return table;
        }

        public void Dispose()
        {
            // Waits after Kill so the process has ended before the next test starts its own
            // server.
            _process.Kill();
            _process.WaitForExit();
        }
    }

    public class SqlServerTests
    {
        static DataTable Goods() => DataProcessTests.Goods();

        static void Run(IAction action, DataTable input) => DataProcessTests.Run(action, input);

        /// <summary>
        /// A database null joins as empty text, which is why merged rows end in a bare |.
        /// </summary>
        static string[] Rows(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).OrderBy(r => r).ToArray();
        }

        [Fact]
        public void StoreActionCreatesTheTableAndCopiesTheRows()
        {
            using (StandIn server = new StandIn())
            {
                // Goods does not exist yet; the action creates it and copies all three rows.
                Run(new StoreDataInSqlServerAction(server.Table("Goods")), Goods());
                Assert.Equal(new[] { "green apple|2", "red apple|1.5", "red cherry|7.25" }, Rows(server.Select("select * from Goods")));

                // Explicit mappings, listed in reverse order, append three more rows for 6 in all.
                Run(new StoreDataInSqlServerAction(server.Table("Goods"), DataColumnMapping.CreateMappings("Price=>Price,Name=>Name")), Goods());
                Assert.Equal(6, server.Select("select * from Goods").Rows.Count);

                // Without mappings, columns pair by name, not by position.
                DataTable swapped = Goods();
                // With Price moved first, red apple still appears once from each of the three
                // runs, 3 in total.
                swapped.Columns["Price"].SetOrdinal(0);
                Run(new StoreDataInSqlServerAction(server.Table("Goods")), swapped);
                Assert.Equal(3, server.Select("select * from Goods where Name = 'red apple'").Rows.Count);

                // The columns read from a connection string give their connection back: a pool of one serves twice.
                string pooled = server.ConnectionString.Replace("Pooling=false", "Max Pool Size=1;Connect Timeout=3");
                // With Max Pool Size=1 and a 3-second connect timeout, the second GetColumns call
                // only gets a connection if the first gave its own back. Goods has two columns.
                for (int i = 0; i < 2; i++)
                    Assert.Equal(2, SelbeTro.Common.Helpers.SqlServerHelper.GetColumns(pooled, "Goods").Length);
                Assert.Equal("decimal", SelbeTro.Common.Helpers.SqlServerHelper.GetCSharpDataType("numeric"));
            }
        }

        [Fact]
        public void MergeActionUpdatesTheRowsOfTheJoinColumn()
        {
            using (StandIn server = new StandIn())
            {
                // The destination has a column the merged data lacks.
                server.Select("create table Goods (Name nvarchar(50), Price float, Stock int)");
                // Storing into the existing table fills Name and Price and leaves Stock null.
                Run(new StoreDataInSqlServerAction(server.Table("Goods")), Goods());
                DataTable prices = Goods();
                // Green apple's price becomes 9.5 and plum is new; merging on Name updates green
                // apple, leaves the other rows as they were and inserts no plum.
                prices.Rows[1]["Price"] = 9.5;
                prices.Rows.Add("plum", 4.0);
                Run(new MergeDataToSqlServerAction(server.Table("Goods"), null, "Name"), prices);
                Assert.Equal(new[] { "green apple|9.5|", "red apple|1.5|", "red cherry|7.25|" }, Rows(server.Select("select * from Goods")));
            }
        }

        [Fact]
        public void ImportActionLoadsAnXmlFileIntoATable()
        {
            using (StandIn server = new StandIn())
            {
                string dir = TestSupport.NewTempDir();
                Run(new StoreDataInXmlAction(new RepositoryProfile(dir, "goods.xml")), Goods());
                // The source profile names an XML folder and file; the Imported table receives the
                // three rows the XML holds.
                new ImportXmlFileToSqlServerAction(new RepositoryProfile(Profile.XmlSource, dir, "goods.xml"), server.Table("Imported"))
                    .Process(new ExecutionContext());
                Assert.Equal(new[] { "green apple|2", "red apple|1.5", "red cherry|7.25" }, Rows(server.Select("select * from Imported")));

                // A plain file path, and the mappings' own text form, which leaves out an unmapped column.
                string mappings = DataColumnMapping.GetMappingsParsableString(new[] { DataColumnMapping.Create("Name", "Name"),
                    DataColumnMapping.Create("Price", "Price"), new DataColumnMapping(new DataColumn("Id"), null) });
                // Overload taking file path, connection string, table name and mapping text; the
                // Id mapping has no target and is left out of that text, and three more rows make
                // 6.
                new ImportXmlFileToSqlServerAction(Path.Combine(dir, "goods.xml"), server.ConnectionString, "Imported", mappings)
                    .Process(new ExecutionContext());
                Assert.Equal(6, server.Select("select * from Imported").Rows.Count);
                Assert.Empty(new ImportXmlFileToSqlServerAction().BuiltInParameters);
            }
        }

        [Fact]
        public void WrongTableOrLoginFailsTheAction()
        {
            using (StandIn server = new StandIn())
            {
                // A merge into a missing table and a store with the wrong password both fail as
                // ActionFailedException.
                Assert.Throws<ActionFailedException>(() => Run(new MergeDataToSqlServerAction(server.Table("Missing"), null, "Name"), Goods()));
                Assert.Throws<ActionFailedException>(() => Run(new StoreDataInSqlServerAction(
                    server.Table("Goods", server.ConnectionString.Replace("secret", "wrong"))), Goods()));
            }
        }

        [Fact]
        public void SqlDesignersMakeActionsThatRun()
        {
            using (StandIn server = new StandIn())
            {
                foreach (Type type in new[] { typeof(SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners.StoreDataInSqlServerActionDesignerCtrl),
                    typeof(SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners.MergeDataToSqlServerActionDesignerCtrl) })
                {
                    System.Windows.Forms.Control designer = (System.Windows.Forms.Control)Activator.CreateInstance(type);
                    ((SelbeTro.Automation.Designer.IActionDesigner)designer).Create();
                    var db = designer.Controls.Find("databaseRepositoryProfileCtrl1", true).OfType<SelbeTro.Common.UI.Win.Controls.DatabaseRepositoryProfileCtrl>().Single();
                    db.ConnectionString.Text = server.ConnectionString;
                    db.TableName.Text = "Goods";
                    // Only the merge designer has a join column editor; for the store designer
                    // Find returns an empty array, so it gets plain Goods.
                    System.Windows.Forms.Control[] join = designer.Controls.Find("txtJoinColumn", true);
                    if (join.Length > 0)
                        join[0].Text = "Name";
                    DataTable input = Goods();
                    // The merge designer's input has red apple at 3.0, joined on Name.
                    input.Rows[0]["Price"] = 3.0;
                    Run(((SelbeTro.Automation.Designer.IActionDesigner)designer).GetDesignedAction(), join.Length > 0 ? input : Goods());
                }
                // The store run created three rows first and the merge then changed only red
                // apple's price, adding none.
                Assert.Equal(new[] { "green apple|2", "red apple|3", "red cherry|7.25" }, Rows(server.Select("select * from Goods")));
            }
        }
    }
}
