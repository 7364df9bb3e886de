/*
 * Exercises the automation windows by calling the methods their buttons run and checking what
 * lands in their lists and in the files they write. Those methods include LoadPlanFile,
 * RunSelectedPlan, AddAction, ApplyAction, SavePlan, LoadAssembly and RegisterChecked. Plans are
 * written to temporary folders and read back with XmlPlanLoader. The design test also runs its
 * saved plan against a page from Shop and checks the filtered rows. The designer register is
 * process-wide, so the design test registers the items it needs before opening its form, and the
 * register test deletes the configuration file before and after.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using SelbeTro.Automation;
using SelbeTro.Automation.Actions;
using SelbeTro.Automation.Designer;
using SelbeTro.Automation.UI.Win.Forms;
using SelbeTro.WebBrowserX.IE.Controls;
using Xunit;

namespace SelbeTro.Tests
{
    public class AutomationFormsTests
    {
        [Fact]
        public void ExecuteFormListsThePlansAndShowsTheExecutorsRefusal()
        {
            string file = Path.Combine(TestSupport.NewTempDir(), "plans.xml");
            File.WriteAllText(file, "<Plans><Plan><Name>first</Name><Schedule><Hour>1</Hour><Minute>0</Minute><Second>0</Second></Schedule></Plan>"
                + "<Plan><Name>second</Name><Schedule><Hour>2</Hour><Minute>0</Minute><Second>0</Second></Schedule></Plan></Plans>");
            using (PlanFromFileExecuteForm form = new PlanFromFileExecuteForm())
            {
                form.Show();
                form.LoadPlanFile(file);
                Assert.Equal(new[] { "first", "second" }, form.Plans.Items.Cast<Plan>().Select(p => p.Name));
                // No licence is installed, so the first run is refused. The refusal text is read
                // from the message that the progress control's view-output link shows.
                form.RunSelectedPlan();

                Assert.Contains("License validate failure:", TestSupport.MessageShownByLink(form.Progress, "lnkViewOutput_LinkClicked"));
                // Running again with the second plan selected must replace the executor held by
                // the progress control with one for that plan.
                form.Plans.SelectedIndex = 1;
                form.RunSelectedPlan();
                Assert.Equal("PlanExecutor{Name=second}", TestSupport.Field<PlanExecutor>(form.Progress, "_executor").ToString());
            }
        }

        /// <summary>
        /// An action of an add-on assembly outside the program folder.
        /// </summary>
        static IAction AddonAction()
        {
            string dir = TestSupport.NewTempDir();
            // The assembly is saved to its own temp folder and loaded from there with LoadFrom, so
            // a plan holding this action refers to a DLL outside the program folder. The type only
            // derives from OutputDatetimeAction and adds the public parameterless constructor that
            // Activator.CreateInstance needs.
            AssemblyBuilder addon = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("Addon"), AssemblyBuilderAccess.Save, dir);
            TypeBuilder type = addon.DefineDynamicModule("Addon", "Addon.dll").DefineType("Addon.AddonAction", TypeAttributes.Public, typeof(OutputDatetimeAction));
            type.DefineDefaultConstructor(MethodAttributes.Public);
            type.CreateType();
            addon.Save("Addon.dll");
            return (IAction)Activator.CreateInstance(Assembly.LoadFrom(Path.Combine(dir, "Addon.dll")).GetType("Addon.AddonAction"));
        }

        [Fact]
        public void DesignFormBuildsSavesAndReloadsAPlanThatExtractsAndFilters()
        {
            // The designer items of both UI assemblies are registered first, or the designers list
            // has no extract or filter entry to select.
            DesignerRegister.Register(SelbeTro.DataProcess.UI.ActionRegister.GetAllDesignerRegisterItems());
            DesignerRegister.Register(SelbeTro.WebDataExtract.UI.ActionsRegister.GetAllDesignerRegisterItems());
            string file = Path.Combine(TestSupport.NewTempDir(), "designed.xml");
            using (Shop shop = new Shop())
            {
                using (PlanDesignForm form = new PlanDesignForm())
                {
                    form.Show();
                    form.PlanName.Text = "shop";
                    form.Designers.SelectedItem = DesignerRegister.GetItem(typeof(SelbeTro.WebDataExtract.Actions.SimpleWebpageDataExtractAction));
                    Assert.Equal("SimpleWebpageDataExtractAction", form.Designers.GetItemText(form.Designers.SelectedItem));
                    form.AddAction();
                    // The extract designer's helper is the markable browser. The page is opened
                    // and its table marked through WebDataExtractUITests before the action is
                    // applied.
                    MarkableWebbrowserCtrl browser = (MarkableWebbrowserCtrl)form.Helper;
                    WebDataExtractUITests.OpenPage((Control)form.Designer, browser, shop.Url(1));
                    WebDataExtractUITests.MarkTable(browser);
                    form.ApplyAction();

                    form.Designers.SelectedItem = DesignerRegister.GetItem(typeof(SelbeTro.DataProcess.Actions.FilterDataTableAction));
                    form.AddAction();
                    ((Control)form.Designer).Controls.Find("txtColumn", true)[0].Text = "Name";
                    ((Control)form.Designer).Controls.Find("txtParameters", true)[0].Text = "pear";
                    form.ApplyAction();
                    // Inserting straight into the list puts the add-on action first. Saving must
                    // cope with an action from an outside assembly, and reloading must give back
                    // all three actions in this order.
                    form.Actions.Items.Insert(0, AddonAction());
                    form.SavePlan(file);
                }

                Plan plan = new XmlPlanLoader().Load(file).Single();
                Assert.Equal("shop", plan.Name);
                Assert.Equal(new[] { "AddonAction", "SimpleWebpageDataExtractAction", "FilterDataTableAction" }, plan.Actions.Select(a => a.GetType().Name));
                // The reloaded plan fetches the page again and filters it, and its final context
                // output is the table.
                DataTable table = (DataTable)TestSupport.RunActions(plan).Read();
                Assert.Equal(new[] { "pear1" }, Shop.Names(table));
            }
        }

        [Fact]
        public void RegisterFormWritesTheDesignersTheConfigurationRegistersAgain()
        {
            // The configuration file is deleted first, so the form and Register see only what this
            // test writes. It is deleted again in finally.
            File.Delete(DesignerRegister.ConfigFile);
            try
            {
                using (RegisterActionForm form = new RegisterActionForm())
                {
                    form.LoadAssembly(typeof(SelbeTro.DataProcess.Actions.FilterDataTableAction).Assembly.Location);
                    Assert.Contains("SelbeTro.DataProcess.Actions.FilterDataTableAction", form.Actions.Items.Cast<string>());
                    // Seven action and designer pairs are found for the loaded assembly and come
                    // out checked without any clicks. RegisterChecked must then write one line per
                    // checked pair, hence seven lines.
                    Assert.Equal(7, form.Pairs.CheckedItems.Count);
                    Assert.Contains("FilterDataTableAction <- FilterDataTableActionDesignerCtrl", form.Pairs.Items.Cast<object>().Select(form.Pairs.GetItemText));
                    form.RegisterChecked();
                }
                Assert.Equal(7, File.ReadAllLines(DesignerRegister.ConfigFile).Length);
                DesignerRegister.Register();
                Assert.Equal(typeof(SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners.FilterDataTableActionDesignerCtrl),
                    DesignerRegister.GetItem(typeof(SelbeTro.DataProcess.Actions.FilterDataTableAction)).DesignerType);
                // A line in the configuration's "action | designer" form that names nonexistent
                // types must make the next Register throw rather than skip the line.
                File.AppendAllText(DesignerRegister.ConfigFile, "No.Such.Action, nowhere.dll | No.Such.Designer, nowhere.dll\n");
                Assert.Throws<DesignerRegisterException>(() => DesignerRegister.Register());
            }
            finally
            {
                File.Delete(DesignerRegister.ConfigFile);
            }
        }
    }
}
