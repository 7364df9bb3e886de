/*
 * Tests the two host forms from start to finish: a plan is designed through the form with the
 * helpers from WebDataExtractUITests, saved to an XML file, loaded back and run. The rows are then
 * read from the goods.xml file its store step wrote into the test's folder.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelbeTro.Automation;
using SelbeTro.Common.Helpers;
using SelbeTro.WebDataExtract.UI.Win.Controls.Shared;
using SelbeTro.WebDataExtract.UI.Win.Forms;
using Xunit;

namespace SelbeTro.Tests
{
    public class WebExtractFormsTests
    {
        /// <summary>
        /// Saves the form's plan, loads it back and runs it; the rows of the XML file it writes.
        /// </summary>
        static string[] SaveLoadAndRun(WebExtractHostForm form, string folder)
        {
            string file = Path.Combine(folder, "plan.xml");
            form.SavePlan(file);
            // The saved file must hold exactly one plan, which is run as loaded from the file
            // rather than as the form holds it.
            TestSupport.RunActions(new XmlPlanLoader().Load(file).Single());
            return Shop.Names(XmlHelper.LoadData(Path.Combine(folder, "goods.xml")));
        }

        [Fact]
        public void ExtractFromUrlFormSavesAPlanThatStoresTheMarkedTable()
        {
            string folder = TestSupport.NewTempDir();
            using (Shop shop = new Shop())
            using (WebpageDataExtract3Form form = new WebpageDataExtract3Form())
            {
                form.Show();
                // Before any design, both testing and saving refuse with the same message.
                Assert.Equal("The action's design is not completed.", TestSupport.MessageShownBy(form.Test));
                Assert.Equal("The action's design is not completed.", TestSupport.MessageShownBy(TestSupport.Find<Button>(form, "btnSave").PerformClick));
                WebDataExtractUITests.OpenPage(form.Designer, form.Browser, shop.Url(1));
                WebDataExtractUITests.MarkTable(form.Browser);
                WebDataExtractUITests.Store(form.Designer, folder);
                // Once the page is open and the table is marked, the form's summary starts with
                // the URL line.
                Assert.StartsWith("URL:", form.Summary.Text);
                Assert.Equal(new[] { "apple1", "pear1" }, SaveLoadAndRun(form, folder));

                form.Test();
                // Running Test again and clicking the link in the progress control shows a message
                // about license validation.
                Assert.Contains("License validate failure:", TestSupport.MessageShownByLink(form.Progress, "lnkOp_LinkClicked"));
            }
        }

        [Fact]
        public void AdvancedFormDesignsPagedAndUrlFilePlans()
        {
            using (Shop shop = new Shop())
            using (WebpageDataExtractForm form = new WebpageDataExtractForm())
            {
                form.Show();
                string folder = TestSupport.NewTempDir();
                WebDataExtractUITests.OpenPage(form.Designer, form.Browser, shop.Url(1));
                WebDataExtractUITests.MarkTable(form.Browser);
                WebDataExtractUITests.Page(form.Browser).GetElementById("next").InvokeMember("click");
                // The third menu item marks the next link, so the saved plan walks all three pages
                // and gives six rows.
                form.Browser.ContextMenuStrip.Items[2].PerformClick();
                WebDataExtractUITests.Store(form.Designer, folder);
                Assert.Equal(new[] { "apple1", "pear1", "apple2", "pear2", "apple3", "pear3" }, SaveLoadAndRun(form, folder));

                folder = TestSupport.NewTempDir();
                File.WriteAllLines(Path.Combine(folder, "urls.txt"), new[] { shop.Url(1), shop.Url(2), shop.Url(3) });
                // The URL-file workflow swaps in its own designer, so its file control is looked
                // up from form.Designer only after the switch.
                form.Workflows.SelectedItem = WebpageDataExtractForm.UrlFilePaged;
                UrlFileCtrl urls = TestSupport.Find<UrlFileCtrl>(form.Designer, "urlFileCtrl1");
                urls.FileName.Text = Path.Combine(folder, "urls.txt");
                TestSupport.Leave(urls);
                // The table steps of this flow are filled by hand, and the file lists the same
                // three pages, so the result matches the paged run.
                WebDataExtractUITests.DesignGoodsTable(form.Designer);
                WebDataExtractUITests.Store(form.Designer, folder);
                Assert.Equal(new[] { "apple1", "pear1", "apple2", "pear2", "apple3", "pear3" }, SaveLoadAndRun(form, folder));
            }
        }
    }
}
