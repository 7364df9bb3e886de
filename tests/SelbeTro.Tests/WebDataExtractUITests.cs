/*
 * Drives the extraction designers, dialogs and editors the way a user would, against the pages a
 * Shop serves, and checks what they build by running it or by comparing it with what was put in. A
 * test usually places a designer beside a marking browser (Host), opens the first page (OpenPage),
 * marks its table through clicks and answered dialogs (MarkTable), then wraps the designed action
 * in a plan and reads back the table it yields (Run). The browser's document is shared across
 * these steps and is fetched again after each dialog through Page. Later tests fill designers by
 * hand (DesignGoodsTable, Store) or check editors by round-tripping values.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelbeTro.Automation;
using SelbeTro.Automation.Designer;
using SelbeTro.Common.Repository;
using SelbeTro.Common.UI.Win.Controls;
using SelbeTro.WebBrowserX.IE.Controls;
using SelbeTro.WebDataExtract;
using SelbeTro.WebDataExtract.Actions;
using SelbeTro.WebDataExtract.UI.Win.Controls;
using SelbeTro.WebDataExtract.UI.Win.Controls.ActionDesigners;
using SelbeTro.WebDataExtract.UI.Win.Controls.Shared;
using SelbeTro.WebDataExtract.UI.Win.Dialogs;
using SelbeTro.WebDataExtract.UriSet;
using Xunit;

namespace SelbeTro.Tests
{
    using WebDataExtractor = SelbeTro.WebDataExtract.WebDataExtractor;

    public class WebDataExtractUITests
    {
        /// <summary>
        /// A form with a marking browser beside a designer.
        /// </summary>
        internal static MarkableWebbrowserCtrl Host(Form form, Control designer)
        {
            // The Fill browser is added before the Left-docked designer so that the designer takes
            // its 450-pixel strip and the browser fills the rest; WinForms lays out docked
            // controls by their order in the collection.
            MarkableWebbrowserCtrl browser = new MarkableWebbrowserCtrl { Dock = DockStyle.Fill };
            designer.Dock = DockStyle.Left;
            designer.Width = 450;
            form.Controls.Add(browser);
            form.Controls.Add(designer);
            // The form is shown so that the controls are live for the clicks and waits the tests
            // make on them.
            form.Show();
            return browser;
        }

        internal static void OpenPage(Control uriSetHost, MarkableWebbrowserCtrl browser, string url)
        {
            // The URL is typed into the named text box of the URI set editor found inside the
            // host, and Leave makes the editor take it up, which loads the page.
            WebUriSetCtrl uris = TestSupport.Find<WebUriSetCtrl>(uriSetHost, "webUriSetCtrl1");
            TestSupport.Find<TextBox>(uris, "txtDefaultURL").Text = url;
            TestSupport.Leave(uris);
            // The wait ends only once the goods element exists, so the later cell lookups have a
            // table to index; the test fails if the wait gives up.
            Assert.True(TestSupport.WaitFor(() => browser.Document != null && browser.Document.GetElementById("goods") != null));
        }

        /// <summary>
        /// The page's document: closing a dialog reloads the page, and the document is back once
        /// that load ends.
        /// </summary>
        internal static HtmlDocument Page(MarkableWebbrowserCtrl browser)
        {
            Assert.True(TestSupport.WaitFor(() => browser.Document != null));
            return browser.Document;
        }

        static HtmlElement Cell(MarkableWebbrowserCtrl browser, int row, int column)
        {
            // Row and column index the goods element's children and their children directly, so
            // row 0 is its first child; MarkTable starts its first row at 1.
            return Page(browser).GetElementById("goods").Children[row].Children[column];
        }

        /// <summary>
        /// Marks the table as the user does: the two cells of the first row as new columns (the
        /// suggested name, which breaks the name rule, is refused first), then the next row's first
        /// cell added to the first column.
        /// </summary>
        internal static void MarkTable(MarkableWebbrowserCtrl browser)
        {
            foreach (var column in new[] { new { Cell = 0, Name = "Name" }, new { Cell = 1, Name = "Price" } })
            {
                // Clicking the cell selects it in the marking browser, so the context menu item
                // that follows acts on it.
                Cell(browser, 1, column.Cell).InvokeMember("click");
                DialogResult suggested = DialogResult.OK;
                // The handler is set up before the menu click because the dialog opens inside that
                // click.
                TestSupport.WhenShown<DesignTargetDataColumnDialog>(dialog =>
                {
                    // The first OK keeps the suggested name; the dialog refuses it, so its
                    // DialogResult stays None, which is recorded here and checked after the dialog
                    // closes.
                    TestSupport.Find<Button>(dialog, "btnOK").PerformClick();
                    suggested = dialog.DialogResult;
                    TestSupport.Find<TargetDataColumnDetailCtrl>(dialog, "targetDataColumnDetailCtrl1").ColumnName.Text = column.Name;
                    TestSupport.Find<Button>(dialog, "btnOK").PerformClick();
                });
                // In these tests the first menu item makes a new column from the selected cell,
                // the second adds it to an existing column and the third marks a next link.
                browser.ContextMenuStrip.Items[0].PerformClick();
                Assert.Equal(DialogResult.None, suggested);
            }
            Cell(browser, 2, 0).InvokeMember("click");
            TestSupport.WhenShown<SelectTargetDataColumnDialog>(dialog =>
            {
                // Index 0 picks the first column made above ("Name"), and setting DialogResult
                // closes the dialog.
                dialog.Columns.SelectedIndex = 0;
                dialog.DialogResult = DialogResult.OK;
            });
            browser.ContextMenuStrip.Items[1].PerformClick();
        }

        /// <summary>
        /// The designer beside a marking browser on the form, with the first page's table marked.
        /// </summary>
        static MarkableWebbrowserCtrl MarkedBeside(Form form, IActionDesigner designer, Shop shop)
        {
            MarkableWebbrowserCtrl browser = Host(form, (Control)designer);
            // The designer is linked to the browser before Create, and the page is then opened
            // through the designer's own URI set editor.
            designer.LinkHelper(browser);
            designer.Create();
            OpenPage((Control)designer, browser, shop.Url(1));
            MarkTable(browser);
            return browser;
        }

        /// <summary>
        /// Fills a flow designer's table steps by hand: the table's rule and the goods columns.
        /// </summary>
        internal static void DesignGoodsTable(Control designer)
        {
            DesignTargetRawDataFindRulesCtrl rules = TestSupport.Find<DesignTargetRawDataFindRulesCtrl>(designer, "designTargetRawDataFindRulesCtrl1");
            // Each part is committed by Leave before the next one is filled, the same way OpenPage
            // commits its URL.
            rules.RuleString = Shop.TableRule;
            TestSupport.Leave(rules);
            DesignTargetDataCtrl data = TestSupport.Find<DesignTargetDataCtrl>(designer, "designTargetDataCtrl1");
            data.Display(Shop.Goods());
            TestSupport.Leave(data);
        }

        /// <summary>
        /// Fills a flow designer's store step: goods.xml in the folder.
        /// </summary>
        internal static void Store(Control designer, string folder)
        {
            RepositoryProfileCtrl store = TestSupport.Find<RepositoryProfileCtrl>(designer, "repositoryProfileCtrl1");
            store.Folder.Text = folder;
            store.FileName.Text = "goods.xml";
            TestSupport.Leave(store);
        }

        static DataTable Run(IAction action)
        {
            Plan plan = new Plan("p");
            plan.InsertAction(action);
            // The plan runs its single action, and the value it yields is read back as the
            // extracted table.
            return (DataTable)TestSupport.RunActions(plan).Read();
        }

        [Fact]
        public void SimpleDesignerMakesAnActionThatExtractsTheMarkedTable()
        {
            using (Shop shop = new Shop())
            using (Form form = new Form { Width = 1000, Height = 700 })
            {
                SimpleWebpageDataExtractActionDesignerCtrl designer = new SimpleWebpageDataExtractActionDesignerCtrl();
                MarkableWebbrowserCtrl browser = MarkedBeside(form, designer, shop);

                Assert.True(designer.IsCompleted);
                DataTable table = Run(designer.GetDesignedAction());
                // One page holds two goods, so the marked table gives two rows; the price cell
                // comes through as the page's full text, not as a bare number.
                Assert.Equal(new[] { "apple1", "pear1" }, Shop.Names(table));
                Assert.Equal("Price: 2 EUR", table.Rows[1]["Price"]);

                // An action opened for editing and left as it is gives itself back.
                SimpleWebpageDataExtractActionDesignerCtrl editor = new SimpleWebpageDataExtractActionDesignerCtrl();
                // The editor gets an action made by the first designer and must count as completed
                // without any change.
                editor.Edit(designer.GetDesignedAction());
                Assert.True(editor.IsCompleted);
            }
        }

        [Fact]
        public void PagedDesignerMakesAnActionThatFollowsTheMarkedNextLink()
        {
            using (Shop shop = new Shop())
            using (Form form = new Form { Width = 1000, Height = 700 })
            {
                PagedWebpageDataExtractActionDesignerCtrl designer = new PagedWebpageDataExtractActionDesignerCtrl();
                MarkableWebbrowserCtrl browser = MarkedBeside(form, designer, shop);
                // The link is selected and marked before the page it leads to loads.
                Page(browser).GetElementById("next").InvokeMember("click");
                browser.ContextMenuStrip.Items[2].PerformClick();

                // Three pages of two goods each give six names, in page order, when the action
                // follows the next link.
                Assert.Equal(new[] { "apple1", "pear1", "apple2", "pear2", "apple3", "pear3" }, Shop.Names(Run(designer.GetDesignedAction())));

                PagedWebpageDataExtractActionDesignerCtrl editor = new PagedWebpageDataExtractActionDesignerCtrl();
                editor.Edit(designer.GetDesignedAction());
                // The editor given the paged action must still follow the link, giving the same
                // six rows.
                Assert.Equal(6, Run(editor.GetDesignedAction()).Rows.Count);
            }
        }

        [Fact]
        public void FlowDesignerTakesTheTableMarkedInTheBrowser()
        {
            using (Shop shop = new Shop())
            using (Form form = new Form { Width = 1000, Height = 700 })
            {
                WebdataPagedExtractFlowDesignerCtrl designer = new WebdataPagedExtractFlowDesignerCtrl();
                MarkableWebbrowserCtrl browser = Host(form, designer);
                designer.LinkWebBrowser(browser);
                // A table design holding one column named Old is set through reflection, so the
                // check below shows that marking replaces it rather than adding to it.
                TargetData old = new TargetData("old", true);
                old.AddColumn(new TargetDataColumn("Old"));
                System.Reflection.PropertyInfo targetData = designer.Design.GetType().GetProperty("TargetData");
                targetData.SetValue(designer.Design, old);
                // The page is set on the browser directly, since this designer has no URI set
                // editor wired to it here.
                browser.SetUrl(shop.Url(1));
                Assert.True(TestSupport.WaitFor(() => browser.Document != null && browser.Document.GetElementById("goods") != null));
                MarkTable(browser);
                // Only the two marked columns remain; the preset Old column is gone.
                Assert.Equal(new[] { "Name", "Price" }, ((TargetData)targetData.GetValue(designer.Design)).Columns.Select(c => c.ColumnName));
            }
        }

        [Fact]
        public void TextRefineEditorGivesBackTheRefinerItShows()
        {
            using (Form form = new Form())
            {
                DesignTextRefineCtrl refine = new DesignTextRefineCtrl();
                form.Controls.Add(refine);
                form.Show();
                // Each string shown in the editor must come back unchanged, including one made of
                // several parts.
                refine.Display("Word:\\d+:\\d+");
                Assert.Equal("Word:\\d+:\\d+", refine.TextRefinerString);
                refine.Display("Integer");
                Assert.Equal("Integer", refine.TextRefinerString);
            }
        }

        [Fact]
        public void ReadUrlListDesignerMakesItsAction()
        {
            ReadUrlListFromTextActionDesignerCtrl designer = new ReadUrlListFromTextActionDesignerCtrl();
            designer.Create();
            // Right after Create there is no file name, so the design is not complete.
            Assert.False(designer.IsCompleted);
            TestSupport.Find<UrlFileCtrl>(designer, "urlFileCtrl1").FileName.Text = "/data/urls.txt";
            ReadUrlListFromTextFileAction action = (ReadUrlListFromTextFileAction)designer.GetDesignedAction();
            // The path is split into its folder and its file name.
            Assert.Equal("/data", action.TextFileRepository.Container);
            Assert.Equal("urls.txt", action.TextFileRepository.Sheet);
        }

        [Fact]
        public void FlowDesignersFillTheirDesigns()
        {
            string dir = TestSupport.NewTempDir();
            // Each flow designer is paired with the type names of the actions its plan must
            // contain, in order.
            foreach (var flow in new[] {
                new { Designer = (Control)new WebdataSinglePageFlowDesignerCtrl(), Actions = "SimpleWebpageDataExtractAction,StoreDataInXmlAction" },
                new { Designer = (Control)new WebdataPagedExtractFlowDesignerCtrl(), Actions = "PagedWebpageDataExtractAction,StoreDataInXmlAction" },
                new { Designer = (Control)new WebdataUrlFilePagedExtractFlowDesignerCtrl(), Actions = "ReadUrlListFromTextFileAction,SimpleWebpageDataExtractAction,StoreDataInXmlAction" } })
            {
                using (Form form = new Form())
                {
                    form.Controls.Add(flow.Designer);
                    form.Show();
                    Control[] found = flow.Designer.Controls.Find("webUriSetCtrl1", true);
                    // Flows that read a single page have a URI set editor; the URL-file flow has
                    // none, so it gets a file path instead. The URL is never loaded, because the
                    // plans are only built and not run.
                    if (found.Length > 0)
                    {
                        TestSupport.Find<TextBox>(found[0], "txtDefaultURL").Text = "http://127.0.0.1/goods1.html";
                        TestSupport.Leave(found[0]);
                    }
                    else
                    {
                        UrlFileCtrl file = TestSupport.Find<UrlFileCtrl>(flow.Designer, "urlFileCtrl1");
                        file.FileName.Text = Path.Combine(dir, "urls.txt");
                        TestSupport.Leave(file);
                    }
                    DesignGoodsTable(flow.Designer);
                    Store(flow.Designer, dir);

                    // The Design property is reached through reflection because the three designer
                    // types are held here only as Control.
                    IPlanDesign design = (IPlanDesign)flow.Designer.GetType().GetProperty("Design").GetValue(flow.Designer);
                    Plan plan = design.BuildAsExecPlan("flow");
                    // The plan's actions are compared by type name, so both their order and their
                    // count are checked.
                    Assert.Equal(flow.Actions, string.Join(",", plan.Actions.Select(a => a.GetType().Name)));

                    // A design of no kind of its own leaves the steps an empty design to fill.
                    flow.Designer.GetType().GetProperty("Design").SetValue(flow.Designer, null);
                    // Filling the table steps again must still work once the design has been
                    // cleared.
                    DesignGoodsTable(flow.Designer);
                }
            }
        }

        [Fact]
        public void UriSetEditorGivesBackEachKindItShows()
        {
            using (Form form = new Form())
            {
                WebUriSetCtrl editor = new WebUriSetCtrl();
                form.Controls.Add(editor);
                form.Show();
                ListUriSet list = new ListUriSet();
                list.AddUrl("http://127.0.0.1/a.html");
                list.AddUrl("http://127.0.0.1/b.html");
                // One set of each kind: a single URL, an integer range, a plain list and a value
                // list read from XML.
                foreach (IUriSet set in new IUriSet[] {
                    UriSetBuilder.Build("http://127.0.0.1/one.html"), new IntRangeUriSet("http://127.0.0.1/p{0}.html", "00", 1, 3, 1), list,
                    UriSetBuilder.BuildFromXml("<v type=\"ValueList\"><UriText>http://127.0.0.1/q?k={0}</UriText><ValueList><Value>x</Value><Value>y</Value></ValueList></v>") })
                {
                    editor.Edit(set);
                    IUriSet back = editor.GetUriSet();
                    // The editor must give back the same kind of set and the same URLs that set
                    // produces, not only a set that looks alike.
                    Assert.Equal(set.GetType(), back.GetType());
                    Assert.Equal(UriSetBuilder.GenerateAllUris(set), UriSetBuilder.GenerateAllUris(back));
                }
            }
        }

        [Fact]
        public void NodeFindRuleDialogBuildsARuleThatFindsTheChosenNode()
        {
            using (Shop shop = new Shop())
            using (Form form = new Form())
            {
                WebBrowser browser = shop.Open(form);
                HtmlElement table = browser.Document.GetElementById("goods");

                using (DesignTargetNodeFindRuleDialog dialog = new DesignTargetNodeFindRuleDialog(browser.Document.Body, null))
                {
                    dialog.Show();
                    TreeView tree = TestSupport.Find<HtmlElementViewerCtrl>(dialog, "htmlElementViewerCtrl1").Tree;
                    // The node is found among the root's children by the element stored in its
                    // Tag, so the rule is built for the table itself.
                    tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Tag.Equals(table));
                    // A rule that matches by id with the value goods is appended to the rule
                    // string.
                    TestSupport.Find<RadioButton>(dialog, "rbtByIdOption").Checked = true;
                    TestSupport.Find<TextBox>(dialog, "txtByNodeIdAttrValue").Text = "goods";
                    TestSupport.Find<Button>(dialog, "btnAppendB").PerformClick();
                    // The rule string is turned back into a rule chain and run on the page, and it
                    // must find that same table.
                    Assert.Equal(table, SelbeTro.WebDataExtract.Html.IE.HtmlElementFinder.TrytoFindFirst(browser, TargetFindRuleBuilder.BuildRuleChain(dialog.RuleString)));
                }
            }
        }

        [Fact]
        public void ColumnsDialogGeneratesTheColumnsOfATable()
        {
            using (Shop shop = new Shop())
            using (Form form = new Form())
            {
                WebBrowser browser = shop.Open(form);
                HtmlElement table = browser.Document.GetElementById("goods");

                using (DesignTargetDataColumnsDialog dialog = new DesignTargetDataColumnsDialog(table, true, true))
                {
                    dialog.Show();
                    // The columns are generated from the table itself instead of being marked cell
                    // by cell.
                    TestSupport.Find<Button>(dialog, "btnAutoGenerate").PerformClick();
                    TargetData data = new TargetData("goods", true) { HasFirstRowAsHeader = true };
                    foreach (TargetDataColumn column in dialog.GetDesignedColumns())
                        data.AddColumn(column);
                    Assert.Equal(2, data.Columns.Length);
                    // The first generated column is renamed to Name, and the table is then
                    // extracted from the first page with the same table rule the flow tests use.
                    Assert.Equal(new[] { "apple1", "pear1" }, Shop.Names(WebDataExtractor.Extract("html2", shop.Url(1), Shop.TableRule, Rename(data))));
                }
            }
        }

        static TargetData Rename(TargetData data)
        {
            // The rename goes through the design's XML form: the first column's name element is
            // replaced by one reading Name, and the result is read back as a new design.
            string xml = TargetData.ToXml(new System.Xml.XmlDocument(), data).OuterXml;
            return TargetData.FromXml(xml.Replace("<col>" + data.Columns[0].ColumnName + "</col>", "<col>Name</col>"));
        }
    }
}
