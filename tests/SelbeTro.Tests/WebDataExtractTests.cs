/*
 * Exercises the web data extraction library end to end against a three-page shop that TestSite
 * serves on loopback. The tests cover extractors reading tables, single values, XML, images and
 * dates; URI sets built from ranges, lists and value lists; find-rule texts and their round trips;
 * text refiners; extraction actions run through a one-action plan; URL lists read from text and
 * Excel files; and plan designs. Shop supplies the pages together with the shared Goods column
 * layout and TableRule, and most results are compared through Shop.Names. Tests that need a live
 * document open the first page in a WebBrowser and wait for its table.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using SelbeTro.Automation;
using SelbeTro.Automation.Designer;
using SelbeTro.Common.Exceptions;
using SelbeTro.Common.Repository;
using SelbeTro.WebDataExtract;
using SelbeTro.WebDataExtract.Actions;
using SelbeTro.WebDataExtract.Html.IE;
using SelbeTro.WebDataExtract.TextRefine;
using SelbeTro.WebDataExtract.UriSet;
using Xunit;

namespace SelbeTro.Tests
{
    using WebDataExtractor = SelbeTro.WebDataExtract.WebDataExtractor;

    /// <summary>
    /// A shop of three linked pages of goods on 127.0.0.1.
    /// </summary>
    sealed class Shop : IDisposable
    {
        /// <summary>
        /// Site is public so that tests can add pages such as bad.html and reach goods.xml or URL
        /// templates directly.
        /// </summary>
        public readonly TestSite Site = new TestSite();

        public Shop()
        {
            // Every page has a header row, two goods rows whose names end in the page number
            // (apple2, pear2 on page 2) and a total paragraph. Only pages 1 and 2 get a Next link
            // to the following page, so following Next from page 1 stops after page 3.
            for (int page = 1; page <= 3; page++)
                Site["goods" + page + ".html"] = "<html><head><title>Shop " + page + "</title></head><body>"
                    + "<div id=\"menu\"><a href=\"/\">home</a></div>"
                    + "<table id=\"goods\"><tr><th>Name</th><th>Price</th></tr>"
                    + "<tr><td>apple" + page + "</td><td>Price: 1.5 EUR</td></tr><tr><td>pear" + page + "</td><td>Price: 2 EUR</td></tr></table>"
                    + "<p class=\"total\">Total: 2 items</p>"
                    + (page < 3 ? "<a id=\"next\" href=\"goods" + (page + 1) + ".html\">Next</a>" : "")
                    + "</body></html>";
            // The XML page has a title element, a comment node, then an items list of two item
            // elements, plum and kiwi.
            Site["goods.xml"] = "<?xml version=\"1.0\"?><shop><title>XML shop</title><!-- goods --><items>"
                + "<item><name>plum</name><price>3</price></item><item><name>kiwi</name><price>4</price></item></items></shop>";
            Site["urls.txt"] = "";
        }

        public string Url(int page) { return Site.Url("goods" + page + ".html"); }

        /// <summary>
        /// A plain browser on the form, once it shows the first page's table.
        /// </summary>
        public WebBrowser Open(Form form)
        {
            WebBrowser browser = new WebBrowser();
            form.Controls.Add(browser);
            form.Show();
            browser.Navigate(Url(1));
            // The wait polls until the goods element is reachable and fails the test after
            // WaitFor's default of 20 seconds.
            Assert.True(TestSupport.WaitFor(() => browser.Document != null && browser.Document.GetElementById("goods") != null));
            return browser;
        }

        public void Dispose() { Site.Dispose(); }

        /// <summary>
        /// Index path to the only table on a goods page; i=0 selects the first match at each step.
        /// </summary>
        public const string TableRule = "/HTML[i=0]/BODY[i=0]/TABLE[i=0]";

        /// <summary>
        /// Maps each table row to two columns by child index: cell 0 becomes the Name string, and
        /// cell 1 passes through the Decimal refiner into a float Price, so "Price: 1.5 EUR"
        /// becomes 1.5f. HasFirstRowAsHeader keeps the Name/Price header row out of the results.
        /// </summary>
        public static TargetData Goods()
        {
            return TargetData.FromXml("<TargetData DataName=\"goods\" IsTabular=\"True\" HasFirstRowAsHeader=\"True\">"
                + "<column><col>Name</col><datatype>System.String</datatype>"
                + "<NodeSelectIndicator type=\"ChildNodeIndex\"><Index>0</Index><Position>InnerText</Position></NodeSelectIndicator></column>"
                + "<column><col>Price</col><datatype>System.Single</datatype><textrefiner>Decimal</textrefiner>"
                + "<NodeSelectIndicator type=\"ChildNodeIndex\"><Index>1</Index></NodeSelectIndicator></column></TargetData>");
        }

        /// <summary>
        /// Reads the Name column as strings; a cell that holds no string becomes null.
        /// </summary>
        public static string[] Names(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(r => r["Name"] as string).ToArray();
        }
    }

    public class WebDataExtractTests
    {
        [Fact]
        public void ExtractorsReadTablesAndValuesFromPages()
        {
            using (Shop shop = new Shop())
            {
                // Both HTML extractor types must give the same results for the same rules.
                foreach (string type in new[] { "html", "html2" })
                {
                    DataTable table = WebDataExtractor.Extract(type, shop.Url(1), Shop.TableRule, Shop.Goods());
                    Assert.Equal(new[] { "apple1", "pear1" }, Shop.Names(table));
                    Assert.Equal(1.5f, table.Rows[0]["Price"]);

                    TargetData single = new TargetData("total", false);
                    single.AddColumn(new TargetDataColumn("Total"));
                    // Rules can also match by attribute: class:total finds the total paragraph and
                    // id:next finds the Next link. A non-tabular TargetData puts the matched text
                    // into its single column on row 0.
                    Assert.Equal("Total: 2 items", WebDataExtractor.Extract(type, shop.Url(1), "/p[class:total]", single).Rows[0]["Total"]);
                    Assert.Equal("Next", WebDataExtractor.ExtractInnerText(type, shop.Url(1), "/a[id:next]"));
                    // The href is expected exactly as written in the markup, goods2.html, not
                    // resolved to an absolute URL.
                    Assert.Equal("goods2.html", WebDataExtractor.ExtractAttributeText(type, shop.Url(1), "/a[id:next]", "href"));
                    // Only TABLE index 0 exists, so this rule matches nothing and the result is
                    // null rather than an exception.
                    Assert.Null(WebDataExtractor.ExtractInnerText(type, shop.Url(1), "/TABLE[i=3]"));
                }

                // With no header row and no datatype, both item elements become string rows, plum
                // then kiwi.
                TargetData items = TargetData.FromXml("<TargetData DataName=\"items\" IsTabular=\"True\" HasFirstRowAsHeader=\"False\">"
                    + "<column><col>Name</col><NodeSelectIndicator type=\"ChildNodeIndex\"><Index>0</Index></NodeSelectIndicator></column></TargetData>");
                Assert.Equal(new[] { "plum", "kiwi" }, Shop.Names(WebDataExtractor.Extract("xml", shop.Site.Url("goods.xml"), "/items", items)));
                Assert.Equal("XML shop", WebDataExtractor.ExtractInnerText("xml", shop.Site.Url("goods.xml"), "/title"));
                using (IWebDataExtractor xml = WebDataExtractor.GetExtractor("xml"))
                {
                    // A document with no address can't start a session and leaves the open one as it is;
                    // a page that fails to load closes it.
                    ITargetFindRule[] title = TargetFindRuleBuilder.BuildRules("/title");
                    // This Open starts the session that the later ExtractInnerText(title) reads
                    // from.
                    xml.Open(new Uri(shop.Site.Url("goods.xml")));
                    XmlDocument other = new XmlDocument();
                    other.LoadXml("<shop><title>other</title></shop>");
                    Assert.ThrowsAny<UriFormatException>(() => xml.Open(other));
                    Assert.Equal("XML shop", xml.ExtractInnerText(title));
                    Assert.ThrowsAny<Exception>(() => xml.ExtractInnerText(new Uri(shop.Site.Url("none.xml")), title));
                    Assert.False(xml.IsSessionReady);
                }
                // No extractor is registered under "pdf".
                Assert.Throws<NoSupportedExtractorException>(() => WebDataExtractor.GetExtractor("pdf"));
            }

            // The image and date cases read local files through file URIs instead of the shop
            // site.
            string dir = TestSupport.NewTempDir();
            // A blank 3 by 2 PNG; the Image position is expected to load it back as an Image, so
            // its width of 3 can be checked.
            using (Bitmap picture = new Bitmap(3, 2))
                picture.Save(Path.Combine(dir, "a.png"), ImageFormat.Png);
            File.WriteAllText(Path.Combine(dir, "pictures.html"), "<html><body><img src=\"a.png\"/></body></html>");
            TargetData pictures = TargetData.FromXml("<TargetData DataName=\"pictures\" IsTabular=\"False\"><column><col>Picture</col><datatype>System.Drawing.Image</datatype>"
                + "<NodeSelectIndicator type=\"Default\"><Position>Image</Position></NodeSelectIndicator></column></TargetData>");
            Image image = (Image)WebDataExtractor.Extract("html", new Uri(Path.Combine(dir, "pictures.html")).AbsoluteUri, "/IMG[i=0]", pictures).Rows[0]["Picture"];
            Assert.Equal(3, image.Width);

            // A DateTime column type is expected to turn "5 March 2024 14:30" into that date and
            // time.
            File.WriteAllText(Path.Combine(dir, "when.html"), "<html><body><p>5 March 2024 14:30</p></body></html>");
            TargetData when = new TargetData("when", false);
            when.AddColumn(new TargetDataColumn("When", null, typeof(DateTime)));
            Assert.Equal(new DateTime(2024, 3, 5, 14, 30, 0), WebDataExtractor.Extract("html", new Uri(Path.Combine(dir, "when.html")).AbsoluteUri, "/P[i=0]", when).Rows[0]["When"]);
        }

        [Fact]
        public void ExtractionRunsOverEachKindOfUriSet()
        {
            using (Shop shop = new Shop())
            {
                TargetFindRuleChain rules = TargetFindRuleBuilder.BuildRuleChain(Shop.TableRule);
                // The template goods{0}.html over 1 to 3 with step 2 expands to pages 1 and 3, so
                // page 2's goods are absent from the result.
                IUriSet range = new IntRangeUriSet(shop.Site.Url("goods{0}.html"), 1, 3, 2);
                Assert.Equal(new[] { "apple1", "pear1", "apple3", "pear3" }, Shop.Names(WebDataExtractor.Extract("html2", range, rules, Shop.Goods())));

                ListUriSet list = new ListUriSet();
                list.AddUrl(shop.Url(2));
                // The blank entry is expected to be ignored, which leaves only page 2.
                list.AddUrl("  ");
                Assert.Equal(new[] { "apple2", "pear2" }, Shop.Names(WebDataExtractor.Extract("html2", list, rules, Shop.Goods())));

                // Values are substituted in the order listed, so page 3 comes before page 1.
                IUriSet values = UriSetBuilder.BuildFromXml("<ValueListUriSet type=\"ValueList\"><UriText>" + shop.Site.Url("goods{0}.html")
                    + "</UriText><ValueList><Value>3</Value><Value>1</Value></ValueList></ValueListUriSet>");
                Assert.Equal(new[] { "apple3", "pear3", "apple1", "pear1" }, Shop.Names(WebDataExtractor.Extract("html2", values, rules, Shop.Goods())));

                foreach (IUriSet set in new[] { range, list, values })
                {
                    // Writing each set to XML and reading it back must give the same URIs, which
                    // shows that no setting is lost.
                    IUriSet back = UriSetBuilder.BuildFromXml(set.ToXml(new XmlDocument()).OuterXml);
                    Assert.Equal(UriSetBuilder.GenerateAllUris(set), UriSetBuilder.GenerateAllUris(back));
                }
                Assert.Throws<InvalidUriSetException>(() => UriSetBuilder.BuildFromXml("<x type=\"Nothing\"/>"));
            }
        }

        [Fact]
        public void TargetDataRoundTripsThroughXmlWithIndicatorsAndRefiner()
        {
            TargetData data = Shop.Goods();
            // Adds three more selector kinds: a find rule reading the href attribute, the default
            // indicator reading all inner text, and an attribute-mapping indicator matching id p1.
            data.AddColumn(TargetDataColumn.FromXml("<column><col>Link</col><NodeSelector type=\"TargetFindRule\"><Rules>/a[id:next]</Rules>"
                + "<Position>Attribute</Position><Keyword>href</Keyword></NodeSelector></column>"));
            data.AddColumn(TargetDataColumn.FromXml("<column><col>Whole</col><NodeSelectIndicator type=\"Default\"><Position>AllInnerText</Position></NodeSelectIndicator></column>"));
            data.AddColumn(TargetDataColumn.FromXml("<column><col>Code</col><NodeSelectIndicator type=\"AttributeMapping\"><AttributeName>id</AttributeName>"
                + "<AttributeValue>p1</AttributeValue></NodeSelectIndicator></column>"));

            XmlDocument doc = new XmlDocument();
            string xml = TargetData.ToXml(doc, data).OuterXml;
            TargetData back = TargetData.FromXml(xml);
            Assert.Equal(new[] { "Name", "Price", "Link", "Whole", "Code" }, back.Columns.Select(c => c.ColumnName));
            // Writing the parsed copy must give the very same XML text, so no column, setting or
            // order is lost on the round trip.
            Assert.Equal(xml, TargetData.ToXml(new XmlDocument(), back).OuterXml);
            Assert.Equal("Decimal", back.Columns[1].TextRefinerName);
            Assert.Equal(typeof(float), back.Columns[1].DataType);
            Assert.Equal(TargetDataPosition.Attribute, back.Columns[2].Indicator.Position);
            // An unknown indicator type is rejected, but an unknown datatype is expected to fall
            // back to string.
            Assert.Throws<TargetDataException>(() => TargetDataColumn.FromXml("<column><col>X</col><NodeSelectIndicator type=\"Unknown\"/></column>"));
            Assert.Equal(typeof(string), TargetDataColumn.FromXml("<column><col>X</col><datatype>No.Such.Type</datatype></column>").ToDataColumn().DataType);
        }

        [Fact]
        public void RuleTextsParseBackAndFindTheSameElement()
        {
            using (Shop shop = new Shop())
            using (Form form = new Form())
            {
                WebBrowser browser = shop.Open(form);
                // Children[2] of the table is taken as the second goods row and Children[1] as its
                // price cell; the next assert pins this down.
                HtmlElement price = browser.Document.GetElementById("goods").Children[2].Children[1];
                Assert.Equal("Price: 2 EUR", price.InnerText);

                // Three rule forms are generated: an index path and a counter path to the price
                // cell, and an attribute match to the Next link.
                foreach (string rule in new[] {
                    HtmlFindRuleBuilder.GenerateIndexPathString(price),
                    HtmlFindRuleBuilder.GenerateCounterPathString(price),
                    HtmlFindRuleBuilder.GenerateAttrMatchPathString(browser.Document.GetElementById("next"), "id", "next") })
                {
                    // The loop expects only the attribute-match text to contain "attr.", and uses
                    // that to choose which element the rule must find.
                    HtmlElement target = rule.Contains("attr.") ? browser.Document.GetElementById("next") : price;
                    TargetFindRuleChain chain = TargetFindRuleBuilder.BuildRuleChain(rule);
                    Assert.Equal(target, HtmlElementFinder.TrytoFindFirst(browser, chain));
                    // Parsing the chain's ToString text again must find the same element, so the
                    // text form round-trips.
                    Assert.Equal(target, HtmlElementFinder.TrytoFindFirst(browser, TargetFindRuleBuilder.BuildRuleChain(chain.ToString())));
                }
                string paging = HtmlFindRuleBuilder.GenerateIndexPagingPathString(browser.Document.GetElementById("next"));
                // The generated tag may be upper case, so "/A[" is folded to "/a[" before
                // comparing; the paging rule matches the link by its text.
                Assert.Equal("/a[innertext:Next]", paging.Replace("/A[", "/a["));
                Assert.Equal("goods2.html", HtmlElementFinder.TrytoFindFirst(browser, TargetFindRuleBuilder.BuildRuleChain(paging)).GetAttribute("href"));

                // A path through elements that don't exist gives null, and an empty rule text
                // gives a null chain, both without throwing.
                Assert.Null(HtmlElementFinder.TrytoFindFirst(browser, TargetFindRuleBuilder.BuildRuleChain("/DIV[i=0]/SPAN[i=4]")));
                Assert.Null(TargetFindRuleBuilder.BuildRuleChain(""));
                Assert.Throws<TargetFindRuleBuildFailedException>(() => TargetFindRuleBuilder.BuildRules("/div[[oops"));
                Assert.Throws<TargetFindRuleBuildFailedException>(() => TargetFindRuleBuilder.BuildRules("/td[attr.title=\"x\"]"));
            }
        }

        [Fact]
        public void TextRefinersCleanText()
        {
            // A refiner name may carry an argument after a colon: Word takes a pattern, and
            // WordReplace takes old=>new, so "a:b=>-" applied to "xa:by" gives "x-y".
            Assert.Equal("abc", TextRefiner.Refine("Mock", "abc"));
            Assert.Equal("X-42", TextRefiner.Refine("Word:X-\\d+", "code X-42 here"));
            // Integer keeps the sign and the thousands separator (-1,234) and stops at the first
            // character that is not part of the number, so "42*3" gives 42.
            Assert.Equal("-1,234", TextRefiner.Refine("Integer", "Total: -1,234 rows"));
            Assert.Equal("12.50", TextRefiner.Refine("Decimal", "Price 12.50 EUR"));
            Assert.Equal("2024-03-05 14:30", TextRefiner.Refine("DateTime", "Posted 2024-03-05 14:30 by me"));
            // The argument may also be passed separately, here replacing dog with cat.
            Assert.Equal("cat", TextRefiner.Refine("WordReplace", "dog=>cat", "dog"));
            // DateTime and Decimal return an empty string when they find no value; Decimal skips
            // text before the number, so "a, 12" gives 12.
            Assert.Equal("", TextRefiner.Refine("DateTime", "no date"));
            Assert.Equal("x-y", TextRefiner.Refine("WordReplace:a:b=>-", "xa:by"));
            Assert.Equal("12", TextRefiner.Refine("Decimal", "a, 12"));
            Assert.Equal("", TextRefiner.Refine("Decimal", "a, b"));
            Assert.Equal("42", TextRefiner.Refine("Integer", "42*3"));
            // A WordReplace argument with nothing before => is rejected, and so is an unknown
            // refiner name.
            Assert.Throws<ArgumentException>(() => TextRefiner.GetTextRefiner("WordReplace", "=>x"));
            Assert.Throws<InvalidTextRefineException>(() => TextRefiner.GetTextRefiner("Nothing", null));
        }

        /// <summary>
        /// Wraps one action in a plan named p and runs it through TestSupport.RunActions; Read on
        /// the returned context gives the action's output.
        /// </summary>
        static ExecutionContext Run(IAction action, ExecutionContext context = null)
        {
            Plan plan = new Plan("p");
            plan.InsertAction(action);
            return TestSupport.RunActions(plan, context);
        }

        [Fact]
        public void ExtractionActionsRunAndFollowNextPages()
        {
            using (Shop shop = new Shop())
            {
                TargetFindRuleChain rules = TargetFindRuleBuilder.BuildRuleChain(Shop.TableRule);
                // UriSetBuilder.Build turns one URL into a URI set for the action.
                DataTable simple = (DataTable)Run(new SimpleWebpageDataExtractAction(UriSetBuilder.Build(shop.Url(2)), rules, Shop.Goods())).Read();
                Assert.Equal(new[] { "apple2", "pear2" }, Shop.Names(simple));

                // Following the /a[id:next] link from page 1 visits pages 1, 2 and 3, and the run
                // ends at page 3, which has no Next link.
                IAction paged = new PagedWebpageDataExtractAction(UriSetBuilder.Build(shop.Url(1)), rules, Shop.Goods(), TargetFindRuleBuilder.BuildRuleChain("/a[id:next]"));
                DataTable all = (DataTable)Run(paged).Read();
                Assert.Equal(new[] { "apple1", "pear1", "apple2", "pear2", "apple3", "pear3" }, Shop.Names(all));
                Assert.Equal("File", ((PagedWebpageDataExtractAction)paged).SourceType);
                // A next link that can't be followed fails the run with its own error, at once.
                shop.Site["bad.html"] = "<html><body><table id=\"goods\"><tr><th>Name</th></tr><tr><td>fig</td></tr></table><a id=\"next\" href=\"http://[x\">Next</a></body></html>";
                ActionFailedException failed = Assert.Throws<ActionFailedException>(() => Run(new PagedWebpageDataExtractAction(
                    UriSetBuilder.Build(shop.Site.Url("bad.html")), rules, Shop.Goods(), TargetFindRuleBuilder.BuildRuleChain("/a[id:next]"))));
                // The failure must come from the malformed link itself, not from a timeout while
                // waiting on the next page.
                Assert.IsNotType<OperationTimeoutException>(failed.InnerException);

                // Reads the Next href of page 2 as written in its markup, goods3.html.
                ExecutionContext context = Run(new WebpageNextPageUrlExtractAction("auto", shop.Url(2), "/a[id:next]"));
                Assert.Equal("goods3.html", context.Read());
            }
        }

        [Fact]
        public void UrlListsAreReadFromTextAndExcelFiles()
        {
            string dir = TestSupport.NewTempDir();
            // The blank middle line is expected to be skipped, which leaves two URLs.
            File.WriteAllLines(Path.Combine(dir, "urls.txt"), new[] { "http://127.0.0.1/a.html", "", "http://127.0.0.1/b.html" });
            ListUriSet fromText = (ListUriSet)Run(new ReadUrlListFromTextFileAction(new RepositoryProfile(dir, "urls.txt"))).Read();
            Assert.Equal(new[] { "http://127.0.0.1/a.html", "http://127.0.0.1/b.html" }, fromText.Uris.Select(u => u.AbsoluteUri));
            // The overload taking a plain path reads the same two URLs as the RepositoryProfile
            // form.
            Assert.Equal(2, ((ListUriSet)Run(new ReadUrlListFromTextFileAction(Path.Combine(dir, "urls.txt"))).Read()).Uris.Length);

            string xls = Path.Combine(dir, "urls.xls");
            // Builds a legacy .xls workbook with NPOI: sheet Urls holds one URL per row in its
            // first column.
            var book = new NPOI.HSSF.UserModel.HSSFWorkbook();
            var sheet = book.CreateSheet("Urls");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("http://127.0.0.1/c.html");
            sheet.CreateRow(1).CreateCell(0).SetCellValue("http://127.0.0.1/d.html");
            using (FileStream stream = File.Create(xls))
                book.Write(stream);
            ListUriSet fromExcel = (ListUriSet)Run(new ReadUrlListFromExcelAction(xls, "Urls")).Read();
            Assert.Equal(new[] { "http://127.0.0.1/c.html", "http://127.0.0.1/d.html" }, fromExcel.Uris.Select(u => u.AbsoluteUri));

            // A missing file surfaces from the run as ActionFailedException.
            Assert.Throws<ActionFailedException>(() => Run(new ReadUrlListFromTextFileAction(new RepositoryProfile(dir, "missing.txt"))));
        }

        static IPlanDesign Design(string name)
        {
            // Design types are created by name through reflection from the extraction assembly;
            // passing true allows a non-public constructor.
            return (IPlanDesign)Activator.CreateInstance(typeof(WebDataExtractor).Assembly.GetType("SelbeTro.WebDataExtract.Design." + name), true);
        }

        [Fact]
        public void DesignsBuildThePlansOfTheirKind()
        {
            TargetFindRuleChain rules = TargetFindRuleBuilder.BuildRuleChain(Shop.TableRule);
            RepositoryProfile store = new RepositoryProfile("/tmp", "goods.xml");

            IPlanDesign single = Design("WebDataSinglePageExtractDesign");
            single.SetStepReady(1, UriSetBuilder.Build("http://127.0.0.1/goods1.html"));
            single.SetStepReady(2, rules);
            // After steps 1 and 2 the single-page design is not yet complete; steps 3 and 4
            // complete it.
            Assert.False(single.IsCompleted);
            single.SetStepReady(3, Shop.Goods());
            single.SetStepReady(4, store);
            Assert.Equal(new[] { "SimpleWebpageDataExtractAction", "StoreDataInXmlAction" }, single.BuildAsExecPlan("p").Actions.Select(a => a.GetType().Name));
            // The test plan leaves out the store step and holds only the extraction action.
            Assert.Equal(new[] { "SimpleWebpageDataExtractAction" }, single.BuildAsTestExecPlan("p").Actions.Select(a => a.GetType().Name));

            IPlanDesign urlFile = Design("WebDataUrlFilePagedExtractDesign");
            urlFile.SetStepReady(1, new RepositoryProfile("/tmp", "urls.txt"));
            urlFile.SetStepReady(2, rules);
            urlFile.SetStepReady(3, Shop.Goods());
            urlFile.SetStepReady(4, TargetFindRuleBuilder.BuildRuleChain("/a[id:next]"));
            urlFile.SetStepReady(5, store);
            Assert.Equal(new[] { "ReadUrlListFromTextFileAction", "PagedWebpageDataExtractAction", "StoreDataInXmlAction" },
                urlFile.BuildAsExecPlan("p").Actions.Select(a => a.GetType().Name));

            IPlanDesign paged = Design("WebDataPagedExtractDesign");
            // Building before any step is set throws.
            Assert.Throws<Exception>(() => paged.BuildAsExecPlan("p"));
            paged.SetStepReady(1, UriSetBuilder.Build("http://127.0.0.1/goods1.html"));
            paged.SetStepReady(2, rules);
            paged.SetStepReady(3, Shop.Goods());
            // Step 4, the next-link rule, is left unset, and the plan still builds with the paged
            // action and the store action.
            paged.SetStepReady(5, store);
            Plan plan = paged.BuildAsExecPlan("paged");
            Assert.Equal(new[] { "PagedWebpageDataExtractAction", "StoreDataInXmlAction" }, plan.Actions.Select(a => a.GetType().Name));
            // The built plan carries the tag of the paged extraction workflow.
            Assert.Equal(DesignerTags.DataExtractOnPagedWebpageWorkflow, plan.WorkflowTag);
        }
    }
}
