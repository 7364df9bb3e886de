/*
 * Drives the program's WinForms surface the way a user would: it boots the application, changes
 * client settings through SetClientForm and saves them, and clicks toolbar buttons. It reads the
 * results back from private fields through TestSupport.Field. The tests share process-wide state:
 * AutoAgent.Current, AutomationLogger.Current, the saved client settings and the licence file.
 * Boot must run before EntryForm is read. The plan folder setting must be saved before Start is
 * clicked, so that the agent finds the two plans written there.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SelbeTro.Automation;
using SelbeTro.Automation.Designer;
using SelbeTro.Common.UI.Win.Forms;
using SelbeTro.WebDataExtractor;
using Xunit;

namespace SelbeTro.Tests
{
    public class AppTests
    {
        /// <summary>
        /// Opens the settings form, lets the caller change one of its controls, and saves. The form
        /// is disposed afterwards, so any effect a test checks must come from Save itself, as the
        /// logger test shows.
        /// </summary>
        static void SaveSetting(Action<SetClientForm> change)
        {
            using (SetClientForm form = new SetClientForm())
            {
                change(form);
                form.Save();
            }
        }

        [Fact]
        public void BootRegistersTheDesignersAndTheMainWindowRunsAutomation()
        {
            WebDataExtractorApp.Boot();
            Type[] actions = DesignerRegister.Items.Select(i => i.ActionType).ToArray();
            Assert.Contains(typeof(SelbeTro.DataProcess.Actions.FilterDataTableAction), actions);
            Assert.Contains(typeof(SelbeTro.WebDataExtract.Actions.SimpleWebpageDataExtractAction), actions);
            // Boot registers designers selectively: the extensions' click-and-submit browser
            // action must stay out of the list.
            Assert.DoesNotContain(typeof(SelbeTro.Extensions.Actions.ClickButtonByPathAndSubmitWebBrowserAction), actions);

            string folder = TestSupport.NewTempDir();
            // Two plans, scheduled at 02:00 and 03:00, so starting the agent must add exactly two.
            File.WriteAllText(Path.Combine(folder, "daily.xml"), "<Plans>"
                + "<Plan><Name>a</Name><Schedule><Hour>2</Hour><Minute>0</Minute><Second>0</Second></Schedule></Plan>"
                + "<Plan><Name>b</Name><Schedule><Hour>3</Hour><Minute>0</Minute><Second>0</Second></Schedule></Plan></Plans>");
            // The true argument makes Controls.Find search nested containers, so the folder box is
            // found wherever the form places it.
            SaveSetting(f => f.Controls.Find("PlanFolder", true)[0].Text = folder);

            MainForm main = WebDataExtractorApp.EntryForm;
            main.Show();
            Assert.True(main.Visible);
            // The agent is shared with other tests, so the start is checked relative to the
            // earlier count, while stopping must empty it completely, down to 0.
            int before = AutoAgent.Current.PlanNum;
            TestSupport.Field<ToolStripButton>(main, "toolStripButtonStartAuto").PerformClick();
            Assert.Equal(before + 2, AutoAgent.Current.PlanNum);
            Assert.Equal("Automation agent started with 2 plan(s) definition loaded.", TestSupport.Field<ToolStripStatusLabel>(main, "toolStripStatusLabel1").Text);
            TestSupport.Field<ToolStripButton>(main, "toolStripButtonStopAuto").PerformClick();
            Assert.Equal(0, AutoAgent.Current.PlanNum);
            Assert.True(TestSupport.Field<ToolStripButton>(main, "toolStripButtonStartAuto").Enabled);

            TestSupport.Field<ToolStripButton>(main, "toolStripButtonHideInTaskBar").PerformClick();
            Assert.True(WebDataExtractorApp.IsRunInBackground);
            Assert.True(TestSupport.Field<NotifyIcon>(main, "notifyIcon1").Visible);
            Assert.NotNull(TestSupport.Field<NotifyIcon>(main, "notifyIcon1").Icon);
            // The tray icon's double-click handler is private, so it is invoked by reflection with
            // no sender and a left-button double click (clicks = 2). It must bring the window back
            // out of background mode.
            typeof(MainForm).GetMethod("notifyIcon1_MouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(main, new object[] { null, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) });
            Assert.False(WebDataExtractorApp.IsRunInBackground);
            main.Hide();
        }

        [Fact]
        public void ClientSettingsAreSavedAndTakeEffect()
        {
            // Unchecking the box and saving must switch the shared logger off at once, and a
            // freshly opened form must read the saved value back. The last step turns logging on
            // again for the tests that follow.
            SaveSetting(f => ((CheckBox)f.Controls.Find("EnableLogger", true)[0]).Checked = false);
            Assert.False(AutomationLogger.Current.IsEnabled);
            using (SetClientForm form = new SetClientForm())
                Assert.False(((CheckBox)form.Controls.Find("EnableLogger", true)[0]).Checked);
            SaveSetting(f => ((CheckBox)f.Controls.Find("EnableLogger", true)[0]).Checked = true);
            Assert.True(AutomationLogger.Current.IsEnabled);
        }

        [Fact]
        public void LicenceFormsShowTheEditionAndRefuseWhatDoesNotValidate()
        {
            using (AboutForm about = new AboutForm())
                Assert.Contains("Evaluation Edition", about.About.Text);

            // The form writes the licence file even when validation fails. Its path is therefore
            // kept, so the finally block can delete the file and reload the licence info.
            string file = SelbeTro.Common.License.AppLicense.Default.LicenseFileFullPath;
            try
            {
                using (UpdateLicenseForm form = new UpdateLicenseForm())
                {
                    form.ProductCode.Text = "P2600010ABC0100000000020991231000";
                    // The key pair made here signed nothing, so this licence text can't validate
                    // against its public key. The test expects the refusal message, while the
                    // product code is still written to the file.
                    form.LicenseText.Text = Convert.ToBase64String(new byte[128]);
                    using (var rsa = new System.Security.Cryptography.RSACryptoServiceProvider(1024))
                        form.PublicKey.Text = rsa.ToXmlString(false);
                    form.UpdateLicense();
                    Assert.StartsWith("The license does not validate", form.Result.Text);
                    Assert.Contains("<ProductCode>P2600010ABC0100000000020991231000</ProductCode>", File.ReadAllText(file));
                }
            }
            finally
            {
                File.Delete(file);
                SelbeTro.Common.License.AppLicense.Default.RefreshLicenseInfo();
            }
        }

        [Fact]
        public void ServiceFormReportsTheServiceState()
        {
            using (WindowsServiceOperateForm form = new WindowsServiceOperateForm())
            {
                form.ServiceName = "SelbeTroService";
                form.LockServiceBasicInfo();
                // Any of the three outcomes passes, since machines differ in whether a service
                // manager exists or the service can be reached. The state text itself becomes the
                // failure message.
                Assert.True(form.State.Text.StartsWith("State: ") || form.State.Text.StartsWith("This machine has no Windows service manager")
                    || form.State.Text.StartsWith("The service can't be reached"), form.State.Text);
            }
        }
    }
}
