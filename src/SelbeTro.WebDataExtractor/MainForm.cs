/*
 * Main MDI window that hosts the extraction, plan design, plan execution, licensing and service
 * tool forms, and runs an in-process automation agent. StartAutomation reads plan files through
 * LoadPlans, hands them to the shared AutoAgent.Current, and flips the paired start/stop menu
 * items and toolbar buttons. StopAutomation and Shutdown close that same agent. Load and Shown
 * read two settings that can start automation and hide the window without user action. Closing the
 * form by any route asks for confirmation first, and only then shuts the agent down.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

using SelbeTro.Common.UI.Win;
using SelbeTro.Common.Helpers;
using SelbeTro.Common.UI.Win.Forms;

using SelbeTro.Extensions;
using SelbeTro.DataProcess;

using SelbeTro.WebDataExtract.UI.Win.Forms;

using SelbeTro.Automation;
using SelbeTro.Automation.UI.Win.Forms;


namespace SelbeTro.WebDataExtractor
{
    public partial class MainForm : Form
    {
        public MainForm()
        {
            // The designer setup runs first because every control set below is created inside
            // InitializeComponent.
            InitializeComponent();

            // Start enabled with stop disabled is the same idle state that StopAutomation leaves
            // behind, so the two buttons never start out both enabled.
            this.startToolStripMenuItem.Enabled = true;
            this.toolStripButtonStartAuto.Enabled = true;
            this.stopToolStripMenuItem.Enabled = false;
            this.toolStripButtonStopAuto.Enabled = false;

            // The buy item is shown only in the trial edition.
            if (Global.IsTrialEdition)
                this.buyToolStripMenuItem.Visible = true;
            else
                this.buyToolStripMenuItem.Visible = false;

            // Action registration is enabled only in the enterprise and develope editions, and
            // greyed out in every other edition.
            if(Global.IsEnterpriseEdition || Global.IsDevelopeEdition)
            {
                this.registerActionsToolStripMenuItem.Enabled = true;
            }
            else
            {
                this.registerActionsToolStripMenuItem.Enabled = false;
            }
        }


        private void Shutdown()
        {
            SelbeTro.Automation.AutoAgent.Current.Close(true);
        }


        /// <summary>
        /// Hiding the form leaves the tray icon as the only way back in, through a double-click
        /// that calls RestoreFromTaskbar.
        /// </summary>
        private void HideInTaskbar()
        {
            this.Hide();
            this.notifyIcon1.Visible = true;
        }


        private void RestoreFromTaskbar()
        {
            this.notifyIcon1.Visible = false;
            this.Show();
        }


        private void StartAutomation()
        {
            // If the named Windows service is installed and running, the user must confirm before
            // a second agent starts in this process. Declining returns with no state change.
            if (WindowsHelper.CheckServiceExistAndStarted(Global.CONST_Automation_TDService_ServiceName))
            {
                if (!UserMessage.ShowConfirm("This Service is managed by Automation Service. Using this function will lead automation function error in Automation Service. Are you sure to use this function?"))
                    return;
            }
            // The button swap sits after InsertPlans inside the try. If loading or inserting
            // throws, the controls stay in the idle state and only the status label changes.
            try
            {
                this.toolStripStatusLabel1.Text = "Plan loading...";
                Plan[] plans = LoadPlans();
                AutoAgent.Current.InsertPlans(plans);
                
                this.startToolStripMenuItem.Enabled = false;
                this.toolStripButtonStartAuto.Enabled = false;
                this.stopToolStripMenuItem.Enabled = true;
                this.toolStripButtonStopAuto.Enabled = true;
                // The count comes from the loaded array, so an empty or unreadable plan folder
                // still reports success, for example "started with 0 plan(s)".
                this.toolStripStatusLabel1.Text = "Automation agent started with " + plans.Length.ToString() + " plan(s) definition loaded.";

            }
            catch (Exception ex)
            {
                this.toolStripStatusLabel1.Text = "Automation agent start failed.";

                UserMessage.ShowException("Automation agent start failed.", ex);
            }
        }


        private void StopAutomation()
        {
            // The buttons are reset to idle only after Close returns. If Close throws, stop stays
            // enabled so the user can retry.
            try
            {
                this.toolStripStatusLabel1.Text = "Automation agent closing...";

                AutoAgent.Current.Close(true);
                
                this.startToolStripMenuItem.Enabled = true;
                this.toolStripButtonStartAuto.Enabled = true;
                this.stopToolStripMenuItem.Enabled = false;
                this.toolStripButtonStopAuto.Enabled = false;
                this.toolStripStatusLabel1.Text = "Automation agent closed.";


            }
            catch (Exception ex)
            {
                this.toolStripStatusLabel1.Text = "Automation agent close failed.";

                UserMessage.ShowException("Automation agent close failed.", ex);
            }
        }


        /// <summary>
        /// Collects every plan from every file in the plan folder. A single file may yield several
        /// plans, and files that fail to parse add nothing.
        /// </summary>
        private Plan[] LoadPlans()
        {
            string folder;

            // An absolute setting is used as is. A relative one, such as "Plans", is resolved
            // under the application's base directory rather than the current working directory.
            if(Path.IsPathRooted(Settings.Default.PlanFolder))
                folder = Settings.Default.PlanFolder;
            else
                folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Settings.Default.PlanFolder);

            List<Plan> listPlans = new List<Plan>();
            // A creation error is ignored here. If the folder still does not exist,
            // Directory.GetFiles throws, and the catch in StartAutomation reports the failure.
            if (!Directory.Exists(folder))
            {
                try
                {
                    Directory.CreateDirectory(folder);
                }
                catch
                {
                    
                }
            }

            IPlanLoader planLoader = new XmlPlanLoader();
            // Only top-level files are read, and every file is passed to the XML loader whatever
            // its extension.
            foreach (string file in Directory.GetFiles(folder))
            {
                try
                {
                    foreach (Plan plan in planLoader.Load(file))
                    {
                        listPlans.Add(plan);
                    }
                }
                catch
                {

                }
            }

            return listPlans.ToArray();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutForm form = new AboutForm();
            // The About form is not given an MDI parent, so it opens as its own top-level window.
            form.Show();
        }

        private void runInBackgroundToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HideInTaskbar();
        }

        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            RestoreFromTaskbar();
        }

        private void visitWebsiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens a web page in the default browser through the shell.
            System.Diagnostics.Process.Start("http://vendor.example");
        }

        private void setClientToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetClientForm form = new SetClientForm();
            // MDI children require IsMdiContainer, which the designer sets on this form.
            form.MdiParent = this;
            form.Show();
        }

        private void startToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StartAutomation();
        }

        private void stopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StopAutomation();
        }

        private void toolStripButtonExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void toolStripButtonAbout_Click(object sender, EventArgs e)
        {
            AboutForm form = new AboutForm();
            form.Show();
        }

        private void toolStripButtonStartAuto_Click(object sender, EventArgs e)
        {
            StartAutomation();
        }

        private void toolStripButtonStopAuto_Click(object sender, EventArgs e)
        {
            StopAutomation();
        }

        private void toolStripButtonHelp_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://vendor.example");
        }

        private void toolStripButtonSetClient_Click(object sender, EventArgs e)
        {
            SetClientForm form = new SetClientForm();
            form.MdiParent = this;
            form.Show();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The exit menu item, the exit toolbar button and the window's close box all land
            // here. Cancelling leaves the form and the agent running.
            if (UserMessage.ShowConfirm("Are you sure to close the application?"))
            {
                Shutdown();
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Load runs before the form is first shown, so any confirmation dialog from
            // StartAutomation appears before the main window does.
            if(Settings.Default.AutoAutomation)
            {
                this.StartAutomation();
            }
        }

        private void toolStripButtonHideInTaskBar_Click(object sender, EventArgs e)
        {
            HideInTaskbar();
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Shown fires after Load, so auto-hide applies after any automatic start has already
            // run.
            if(Settings.Default.AutoHideInTaskbar)
            {
                HideInTaskbar();
            }
        }

        private void extractDataFromURLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Data extraction windows open as MDI children centred on this form. A new instance is
            // created on every click.
            WebpageDataExtract3Form form = new WebpageDataExtract3Form();
            form.MdiParent = this;
            form.StartPosition = FormStartPosition.CenterParent;
            form.Show();
        }

        private void designAndExtractToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PlanDesignForm form = new PlanDesignForm();
            form.MdiParent = this;
            form.StartPosition = FormStartPosition.CenterParent;
            form.Show();
        }

        private void executePlanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PlanFromFileExecuteForm form = new PlanFromFileExecuteForm();
            form.MdiParent = this;
            form.StartPosition = FormStartPosition.CenterParent;
            form.Show();
        }

        private void advancedExtractToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WebpageDataExtractForm form = new WebpageDataExtractForm();
            form.MdiParent = this;
            form.StartPosition = FormStartPosition.CenterParent;
            form.Show();
        }

        private void registerActionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RegisterActionForm form = new RegisterActionForm();
            form.MdiParent = this;
            form.Show();
        }

        private void selbeTroServiceConsoleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WindowsServiceOperateForm form = new WindowsServiceOperateForm();
            // Targets the same service name that StartAutomation checks, and sets it before
            // LockServiceBasicInfo is called.
            form.ServiceName = Global.CONST_Automation_TDService_ServiceName;
            form.LockServiceBasicInfo();

            form.MdiParent = this;
            form.Show();
        }

        private void buyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens a different page from the help and website items.
            System.Diagnostics.Process.Start("http://vendor.example/featured-dataset/");
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example");
        }

        private void updateLicenseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpdateLicenseForm form = new UpdateLicenseForm();
            form.MdiParent = this;
            form.Show();
        }
    }
}
