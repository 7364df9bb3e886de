/*
 * Drives the WinForms action designers the way a user would: fills named editor controls, takes
 * the designed action, and shows that action in a second designer to check the editors come back
 * the same. The browser tests serve a login page from TestSite, open it in a WebBrowser on a shown
 * Form, run click and submit actions on it and check the page title and the POST the site
 * received. The last test goes through PlanDesignForm end to end: add an action, mark the button
 * in the helper browser, generate a rule, save and reload the plan, then run it in the form's own
 * executor context.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SelbeTro.Automation;
using SelbeTro.Automation.Designer;
using SelbeTro.Automation.UI.Win.Forms;
using SelbeTro.Common.UI.Win.Controls;
using SelbeTro.DataProcess.Actions;
using SelbeTro.DataProcess.UI.Win.Controls;
using SelbeTro.Extensions.Actions;
using SelbeTro.Extensions.Actions.ActionDesigners;
using SelbeTro.WebBrowserX.IE.Actions;
using SelbeTro.WebBrowserX.IE.Controls;
using SelbeTro.WebDataExtract.UI.Win.Controls;
using Xunit;

namespace SelbeTro.Tests
{
    public class DesignerTests
    {
        /// <summary>
        /// Controls.Find with true searches every nested control and Single throws unless exactly
        /// one matches, so each editor name must be unique within its designer; Get relies on the
        /// same rule.
        /// </summary>
        static void Set(Control designer, string name, string text)
        {
            designer.Controls.Find(name, true).Single().Text = text;
        }

        static string Get(Control designer, string name)
        {
            return designer.Controls.Find(name, true).Single().Text;
        }

        /// <summary>
        /// Creates an action from the editors' values, views it back in a new designer and checks
        /// the editors show the same values.
        /// </summary>
        static IAction RoundTrip(Type designerType, Action<Control> fill, params string[] fields)
        {
            // The type must be both a Control and an IActionDesigner. After Create the designer
            // must not report complete until the fill callback has set the editors.
            Control designer = (Control)Activator.CreateInstance(designerType);
            IActionDesigner design = (IActionDesigner)designer;
            design.Create();
            Assert.False(design.IsCompleted);
            fill(designer);
            Assert.True(design.IsCompleted);
            IAction action = design.GetDesignedAction();
            Assert.IsType(design.ActionType, action);

            // A separate designer shows the action through View, and each named field must read
            // the same as in the designer that built it; with no fields passed, only creation and
            // View are checked.
            Control viewer = (Control)Activator.CreateInstance(designerType);
            ((IActionDesigner)viewer).View(action);
            foreach (string field in fields)
                Assert.Equal(Get(designer, field), Get(viewer, field));
            return action;
        }

        [Fact]
        public void DataProcessDesignersCreateAndViewTheirActions()
        {
            var xml = (StoreDataInXmlAction)RoundTrip(typeof(SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners.StoreDataInXmlActionDesignerCtrl),
                d => { Set(d, "Folder", "/data"); Set(d, "File", "out.xml"); }, "Folder", "File");
            Assert.Equal("out.xml", xml.XmlTargetRepository.Sheet);
            var text = (StoreDataInTextFileAction)RoundTrip(typeof(SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners.StoreDataInTextFileActionDesignerCtrl),
                d => { Set(d, "Folder", "/data"); Set(d, "File", "out.txt"); Set(d, "Delimiter", ";"); }, "Folder", "File", "Delimiter");
            Assert.Equal(";", text.ColumnDelimiter);
            var excel = (StoreDataInExcelAction)RoundTrip(typeof(SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners.StoreDataInExcelActionDesignerCtrl),
                d => { Set(d, "Workbook", "/data/out.xls"); Set(d, "Sheet", "Goods"); }, "Workbook", "Sheet");
            Assert.Equal("Goods", excel.XlsTargetRepository.Sheet);
            var images = (StoreImageInFilesAction)RoundTrip(typeof(SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners.StoreImageInFilesActionDesignerCtrl),
                d => { Set(d, "Folder", "/img"); Set(d, "FileNameExpression", "{0}.png"); Set(d, "ImageColumn", "Picture"); Set(d, "FileNameColumn", "Id"); },
                "Folder", "FileNameExpression", "ImageColumn", "FileNameColumn");
            Assert.Equal("Picture", images.ImageColumn);
            var filter = (FilterDataTableAction)RoundTrip(typeof(SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners.FilterDataTableActionDesignerCtrl),
                d => { Set(d, "txtColumn", "Name"); Set(d, "txtParameters", "apple"); }, "txtColumn", "txtParameters");
            // Edit loads an existing action, and a later Create must discard it, leaving the
            // designer incomplete.
            var filterDesigner = new SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners.FilterDataTableActionDesignerCtrl();
            filterDesigner.Edit(filter);
            filterDesigner.Create();
            Assert.False(filterDesigner.IsCompleted);

            // Fills the database editors nested in a designer; the mapping text Name=>Title maps
            // source column Name onto target column Title, which the store test finds as the
            // single mapping's TargetColumn.
            Action<Control> database = d =>
            {
                DatabaseRepositoryProfileCtrl db = d.Controls.Find("databaseRepositoryProfileCtrl1", true).OfType<DatabaseRepositoryProfileCtrl>().Single();
                db.ConnectionString.Text = "Server=127.0.0.1;User Id=sa;Password=x";
                db.TableName.Text = "Goods";
                d.Controls.Find("inputDataColumnMappingCtrl1", true).OfType<InputDataColumnMappingCtrl>().Single().Mappings.Text = "Name=>Title";
            };
            var store = (StoreDataInSqlServerAction)RoundTrip(typeof(SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners.StoreDataInSqlServerActionDesignerCtrl), database);
            Assert.Equal("Goods", store.SqlDbTargetRepository.Sheet);
            Assert.Equal("Title", store.ExportColumnMappings.Single().TargetColumn.ColumnName);
            // The merge designer has the same database editors plus a join column editor.
            var merge = (MergeDataToSqlServerAction)RoundTrip(typeof(SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners.MergeDataToSqlServerActionDesignerCtrl),
                d => { database(d); Set(d, "txtJoinColumn", "Id"); }, "txtJoinColumn");
            Assert.Equal("Id", merge.JoinColumn);
            // An empty profile editor fails its own Check.
            Assert.False(new DatabaseRepositoryProfileCtrl().Check(out string reason));
        }

        /// <summary>
        /// A one-field form that posts user=ann to welcome.html; the second input is its submit
        /// button, named go.
        /// </summary>
        const string Login = "<html><head><title>Login</title></head><body><form action=\"welcome.html\" method=\"post\">"
            + "<input type=\"text\" name=\"user\" value=\"ann\"/><input type=\"submit\" name=\"go\" value=\"Enter\"/></form></body></html>";

        /// <summary>
        /// The login page in the browser, which is on the form.
        /// </summary>
        static WebBrowser OpenLogin(Form form, TestSite site, WebBrowser browser, Action<string> open = null)
        {
            // Both pages are served before the page is opened, so the form's post target exists
            // when an action submits.
            site["login.html"] = Login;
            site["welcome.html"] = "<html><head><title>Welcome</title></head><body>hello</body></html>";
            // Shown first so the browser on the form is created; the page is then opened by plain
            // Navigate or by the caller's own opener, as the designer test does through the form's
            // address box.
            form.Show();
            (open ?? browser.Navigate)(site.Url("login.html"));
            Assert.True(TestSupport.WaitFor(() => browser.Document != null && browser.Document.Title == "Login"));
            return browser;
        }

        static void RunOn(WebBrowser browser, IAction action)
        {
            // Browser actions take their browser from the context under CONTEXT_WEBBROWSER;
            // Process is called directly, without a plan.
            ExecutionContext context = new ExecutionContext();
            context.Write(AbstractWebBrowserAction.CONTEXT_WEBBROWSER, browser);
            action.Process(context);
        }

        static IAction SubmitFormAction(string rule)
        {
            // Built from its type name and the extensions assembly, then handed its rule as the
            // ControlUnify parameter, which ApplyBuiltInParameters applies to the action.
            IAction action = ActionBuilder.Build("SelbeTro.Extensions.Actions.SubmitFormByPathWebBrowserAction", "SelbeTro.Extensions.dll");
            action.SetParameter(SelbeTro.Automation.Constants.RuntimeParaConstants.ControlUnify, rule);
            action.ApplyBuiltInParameters();
            return action;
        }

        [Fact]
        public void BrowserActionsClickAndSubmitThePagesForm()
        {
            foreach (IAction action in new IAction[] {
                new ClickButtonByPathAndSubmitWebBrowserAction("rootpath[tag=html]>population[INPUT=2]@"),
                SubmitFormAction("rootpath[tag=html]>population[FORM=1]@") })
            {
                // A fresh site, form and browser for each action, so both runs start on the login
                // page and Received holds only that run's requests.
                using (TestSite site = new TestSite())
                using (Form form = new Form())
                {
                    WebBrowser browser = OpenLogin(form, site, new WebBrowser { Parent = form });
                    RunOn(browser, action);
                    Assert.Equal("Welcome", browser.Document.Title);
                    Assert.Contains(site.Received, r => r.StartsWith("POST welcome.html user=ann"));
                }
            }
            // With no browser in the context the action fails.
            Assert.Throws<ActionFailedException>(() => new ClickButtonByPathAndSubmitWebBrowserAction("/INPUT[i=0]").Process(new ExecutionContext()));
        }

        [Fact]
        public void BrowserActionDesignedOnTheHelperPageTestRunsOnIt()
        {
            string file = System.IO.Path.Combine(TestSupport.NewTempDir(), "login.xml");
            using (TestSite site = new TestSite())
            using (PlanDesignForm form = new PlanDesignForm())
            {
                // Registered only with an Enterprise licence: the test hands the form its item.
                form.Designers.SelectedIndex = form.Designers.Items.Add(new DesignerRegisterItem(typeof(ClickButtonByPathAndSubmitWebBrowserAction),
                    typeof(ClickButtonByPathAndSubmitWebBrowserActionDesignerCtrl), typeof(MarkableWebbrowserCtrl)));
                form.AddAction();
                // Opens pages as a user would: the address typed into the URL box, then Go
                // clicked.
                Action<string> typeAndGo = url => { form.Url.Text = url; TestSupport.Find<Button>(form, "btnGo").PerformClick(); };
                MarkableWebbrowserCtrl browser = (MarkableWebbrowserCtrl)OpenLogin(form, site, (WebBrowser)form.Helper, typeAndGo);
                // Clicking the submit input in the helper browser marks it, which alone completes
                // the designer.
                browser.Document.GetElementsByTagName("input")[1].InvokeMember("click");
                Assert.True(form.Designer.IsCompleted);
                // Auto Generate's fourth rule is the element's name.
                for (int click = 0; click < 4; click++)
                    TestSupport.Find<Button>((Control)form.Designer, "btnAutoGenerate").PerformClick();
                // ApplyAction puts the designed action into the plan, which is saved and loaded
                // back as the file's only plan; the rule finds the input by its name, go.
                form.ApplyAction();
                form.SavePlan(file);
                Plan loaded = new XmlPlanLoader().Load(file).Single();
                Assert.Equal("/INPUT[name:go]", ((ClickButtonByPathAndSubmitWebBrowserAction)loaded.Actions.Single()).ControlFindRuleChain.ToString());

                // The login page is opened again so the run starts from the form, whatever state
                // the marking click left the browser in.
                OpenLogin(form, site, browser, typeAndGo);
                Button test = TestSupport.Find<Button>(form, "btnTest");
                Assert.True(test.Bottom <= test.Parent.Height, "Test is in the bar's shown part");
                test.PerformClick();
                // Reads the private _executor field of the progress control and that executor's
                // private _context by name, so renaming either breaks this test; after Test is
                // clicked that context holds the helper browser, which the loaded plan then
                // drives.
                ExecutionContext context = TestSupport.Field<ExecutionContext>(TestSupport.Field<PlanExecutor>(form.Progress, "_executor"), "_context");
                TestSupport.RunActions(loaded, context);
                Assert.Equal("Welcome", browser.Document.Title);
                Assert.Contains(site.Received, r => r.StartsWith("POST welcome.html user=ann"));
                // The extensions register still offers no designer items, so the one used above
                // exists only because the test added it.
                Assert.Empty(SelbeTro.Extensions.Actions.ActionsRegister.GetAllDesignerRegisterItems());
            }
        }
    }
}
