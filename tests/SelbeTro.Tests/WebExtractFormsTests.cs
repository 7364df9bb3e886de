using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SelbeTro.Automation;
using SelbeTro.Common.Helpers;
using SelbeTro.Common.UI.Win.Controls;
using SelbeTro.WebDataExtract.UI.Win.Controls;
using SelbeTro.WebDataExtract.UI.Win.Controls.Shared;
using SelbeTro.WebDataExtract.UI.Win.Forms;
using Xunit;

namespace SelbeTro.Tests
{
    public class WebExtractFormsTests
    {
        static void Store(Control designer, string folder)
        {
            RepositoryProfileCtrl store = TestSupport.Find<RepositoryProfileCtrl>(designer, "repositoryProfileCtrl1");
            store.Folder.Text = folder;
            store.FileName.Text = "goods.xml";
            TestSupport.Leave(store);
        }

        /// <summary>
        /// Saves the form's plan, loads it back and runs it; the rows of the XML file it writes.
        /// </summary>
        static string[] SaveLoadAndRun(WebExtractHostForm form, string folder)
        {
            string file = Path.Combine(folder, "plan.xml");
            form.SavePlan(file);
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
                WebDataExtractUITests.OpenPage(form.Designer, form.Browser, shop.Url(1));
                WebDataExtractUITests.MarkTable(form.Browser);
                Store(form.Designer, folder);
                Assert.StartsWith("URL:", form.Summary.Text);
                Assert.Equal(new[] { "apple1", "pear1" }, SaveLoadAndRun(form, folder));

                form.Test();
                string shown = null;
                TestSupport.WhenShown<Form>(box =>
                {
                    shown = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    box.Close();
                }, f => f.GetType().Name == "MessageBoxForm");
                typeof(SelbeTro.Automation.UI.Win.Controls.PlanExecutionOnProgressSimpleCtrl).GetMethod("lnkOp_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form.Progress, new object[] { null, null });
                Assert.Contains("License validate failure:", shown);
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
                form.Browser.ContextMenuStrip.Items[2].PerformClick();
                Store(form.Designer, folder);
                Assert.Equal(new[] { "apple1", "pear1", "apple2", "pear2", "apple3", "pear3" }, SaveLoadAndRun(form, folder));

                folder = TestSupport.NewTempDir();
                File.WriteAllLines(Path.Combine(folder, "urls.txt"), new[] { shop.Url(1), shop.Url(2), shop.Url(3) });
                form.Workflows.SelectedItem = WebpageDataExtractForm.UrlFilePaged;
                UrlFileCtrl urls = TestSupport.Find<UrlFileCtrl>(form.Designer, "urlFileCtrl1");
                urls.FileName.Text = Path.Combine(folder, "urls.txt");
                TestSupport.Leave(urls);
                DesignTargetRawDataFindRulesCtrl rules = TestSupport.Find<DesignTargetRawDataFindRulesCtrl>(form.Designer, "designTargetRawDataFindRulesCtrl1");
                rules.RuleString = Shop.TableRule;
                TestSupport.Leave(rules);
                DesignTargetDataCtrl data = TestSupport.Find<DesignTargetDataCtrl>(form.Designer, "designTargetDataCtrl1");
                data.Display(Shop.Goods());
                TestSupport.Leave(data);
                Store(form.Designer, folder);
                Assert.Equal(new[] { "apple1", "pear1", "apple2", "pear2", "apple3", "pear3" }, SaveLoadAndRun(form, folder));
            }
        }
    }
}
