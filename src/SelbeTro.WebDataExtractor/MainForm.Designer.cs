using ProcessMemoryTools;

namespace SelbeTro.WebDataExtractor
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem clientToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem runInBackgroundToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem dataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem autoServiceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem visitWebsiteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem setClientToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonStartAuto;
        private System.Windows.Forms.ToolStripButton toolStripButtonStopAuto;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton toolStripButtonExit;
        private System.Windows.Forms.ToolStripButton toolStripButtonHelp;
        private System.Windows.Forms.ToolStripButton toolStripButtonAbout;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton toolStripButtonSetClient;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton toolStripButtonHideInTaskBar;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStripMenuItem extractDataFromURLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem designAndExtractToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem executePlanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem advancedExtractToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem registerActionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selbeTroServiceConsoleToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem buyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateLicenseToolStripMenuItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.clientToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.runInBackgroundToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.setClientToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.extractDataFromURLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.advancedExtractToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.designAndExtractToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registerActionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.selbeTroServiceConsoleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoServiceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.executePlanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.visitWebsiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonStartAuto = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonStopAuto = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonHideInTaskBar = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSetClient = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAbout = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonExit = new System.Windows.Forms.ToolStripButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.updateLicenseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();

            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clientToolStripMenuItem,
            this.dataToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.autoServiceToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = ProcessMemory.LoadResourceString(1210);
            this.menuStrip1.Size = new System.Drawing.Size(1157, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = ProcessMemory.LoadResourceString(1234);

            this.clientToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.runInBackgroundToolStripMenuItem,
            this.toolStripSeparator3,
            this.setClientToolStripMenuItem,
            this.toolStripSeparator5,
            this.exitToolStripMenuItem});
            this.clientToolStripMenuItem.Name = ProcessMemory.LoadResourceString(1258);
            this.clientToolStripMenuItem.Size = new System.Drawing.Size(71, 20);
            this.clientToolStripMenuItem.Text = ProcessMemory.LoadResourceString(1308);

            this.runInBackgroundToolStripMenuItem.Name = ProcessMemory.LoadResourceString(1334);
            this.runInBackgroundToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.runInBackgroundToolStripMenuItem.Text = ProcessMemory.LoadResourceString(1402);
            this.runInBackgroundToolStripMenuItem.Click += new System.EventHandler(this.runInBackgroundToolStripMenuItem_Click);

            this.toolStripSeparator3.Name = ProcessMemory.LoadResourceString(1440);
            this.toolStripSeparator3.Size = new System.Drawing.Size(160, 6);

            this.setClientToolStripMenuItem.Name = ProcessMemory.LoadResourceString(1482);
            this.setClientToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.setClientToolStripMenuItem.Text = ProcessMemory.LoadResourceString(1538);
            this.setClientToolStripMenuItem.Click += new System.EventHandler(this.setClientToolStripMenuItem_Click);

            this.toolStripSeparator5.Name = ProcessMemory.LoadResourceString(1578);
            this.toolStripSeparator5.Size = new System.Drawing.Size(160, 6);

            this.exitToolStripMenuItem.Name = ProcessMemory.LoadResourceString(1620);
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.exitToolStripMenuItem.Text = ProcessMemory.LoadResourceString(1666);
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);

            this.dataToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.extractDataFromURLToolStripMenuItem,
            this.advancedExtractToolStripMenuItem,
            this.designAndExtractToolStripMenuItem});
            this.dataToolStripMenuItem.Name = ProcessMemory.LoadResourceString(1678);
            this.dataToolStripMenuItem.Size = new System.Drawing.Size(42, 20);
            this.dataToolStripMenuItem.Text = ProcessMemory.LoadResourceString(1724);

            this.extractDataFromURLToolStripMenuItem.Name = ProcessMemory.LoadResourceString(1736);
            this.extractDataFromURLToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.extractDataFromURLToolStripMenuItem.Text = ProcessMemory.LoadResourceString(1810);
            this.extractDataFromURLToolStripMenuItem.Click += new System.EventHandler(this.extractDataFromURLToolStripMenuItem_Click);

            this.advancedExtractToolStripMenuItem.Name = ProcessMemory.LoadResourceString(1834);
            this.advancedExtractToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.advancedExtractToolStripMenuItem.Text = ProcessMemory.LoadResourceString(1902);
            this.advancedExtractToolStripMenuItem.Click += new System.EventHandler(this.advancedExtractToolStripMenuItem_Click);

            this.designAndExtractToolStripMenuItem.Name = ProcessMemory.LoadResourceString(1944);
            this.designAndExtractToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.designAndExtractToolStripMenuItem.Text = ProcessMemory.LoadResourceString(2014);
            this.designAndExtractToolStripMenuItem.Click += new System.EventHandler(this.designAndExtractToolStripMenuItem_Click);

            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.registerActionsToolStripMenuItem,
            this.toolStripSeparator1,
            this.selbeTroServiceConsoleToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = ProcessMemory.LoadResourceString(2060);
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.toolsToolStripMenuItem.Text = ProcessMemory.LoadResourceString(2108);

            this.registerActionsToolStripMenuItem.Name = ProcessMemory.LoadResourceString(2122);
            this.registerActionsToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.registerActionsToolStripMenuItem.Text = ProcessMemory.LoadResourceString(2190);
            this.registerActionsToolStripMenuItem.Click += new System.EventHandler(this.registerActionsToolStripMenuItem_Click);

            this.toolStripSeparator1.Name = ProcessMemory.LoadResourceString(2250);
            this.toolStripSeparator1.Size = new System.Drawing.Size(209, 6);

            this.selbeTroServiceConsoleToolStripMenuItem.Name = ProcessMemory.LoadResourceString(2292);
            this.selbeTroServiceConsoleToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.selbeTroServiceConsoleToolStripMenuItem.Text = ProcessMemory.LoadResourceString(2376);
            this.selbeTroServiceConsoleToolStripMenuItem.Click += new System.EventHandler(this.selbeTroServiceConsoleToolStripMenuItem_Click);

            this.autoServiceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startToolStripMenuItem,
            this.stopToolStripMenuItem,
            this.toolStripSeparator4,
            this.executePlanToolStripMenuItem});
            this.autoServiceToolStripMenuItem.Name = ProcessMemory.LoadResourceString(2436);
            this.autoServiceToolStripMenuItem.Size = new System.Drawing.Size(74, 20);
            this.autoServiceToolStripMenuItem.Text = ProcessMemory.LoadResourceString(2496);

            this.startToolStripMenuItem.Name = ProcessMemory.LoadResourceString(2520);
            this.startToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.startToolStripMenuItem.Text = ProcessMemory.LoadResourceString(2568);
            this.startToolStripMenuItem.Click += new System.EventHandler(this.startToolStripMenuItem_Click);

            this.stopToolStripMenuItem.Name = ProcessMemory.LoadResourceString(2582);
            this.stopToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.stopToolStripMenuItem.Text = ProcessMemory.LoadResourceString(2628);
            this.stopToolStripMenuItem.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);

            this.toolStripSeparator4.Name = ProcessMemory.LoadResourceString(2640);
            this.toolStripSeparator4.Size = new System.Drawing.Size(145, 6);

            this.executePlanToolStripMenuItem.Name = ProcessMemory.LoadResourceString(2682);
            this.executePlanToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.executePlanToolStripMenuItem.Text = ProcessMemory.LoadResourceString(2742);
            this.executePlanToolStripMenuItem.Click += new System.EventHandler(this.executePlanToolStripMenuItem_Click);

            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.visitWebsiteToolStripMenuItem,
            this.buyToolStripMenuItem,
            this.updateLicenseToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = ProcessMemory.LoadResourceString(2776);
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = ProcessMemory.LoadResourceString(2822);

            this.visitWebsiteToolStripMenuItem.Name = ProcessMemory.LoadResourceString(2834);
            this.visitWebsiteToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.visitWebsiteToolStripMenuItem.Text = ProcessMemory.LoadResourceString(2896);
            this.visitWebsiteToolStripMenuItem.Click += new System.EventHandler(this.visitWebsiteToolStripMenuItem_Click);

            this.buyToolStripMenuItem.Name = ProcessMemory.LoadResourceString(2926);
            this.buyToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.buyToolStripMenuItem.Text = ProcessMemory.LoadResourceString(2970);
            this.buyToolStripMenuItem.Click += new System.EventHandler(this.buyToolStripMenuItem_Click);

            this.aboutToolStripMenuItem.Name = ProcessMemory.LoadResourceString(2980);
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.aboutToolStripMenuItem.Text = ProcessMemory.LoadResourceString(3028);
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);

            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 663);
            this.statusStrip1.Name = ProcessMemory.LoadResourceString(3048);
            this.statusStrip1.Size = new System.Drawing.Size(1157, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = ProcessMemory.LoadResourceString(3076);

            this.toolStripStatusLabel1.Name = ProcessMemory.LoadResourceString(3104);
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(120, 17);
            this.toolStripStatusLabel1.Text = ProcessMemory.LoadResourceString(3150);

            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject(ProcessMemory.LoadResourceString(3198))));
            this.notifyIcon1.Text = ProcessMemory.LoadResourceString(3234);
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);

            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonStartAuto,
            this.toolStripButtonStopAuto,
            this.toolStripSeparator6,
            this.toolStripButtonHideInTaskBar,
            this.toolStripButtonSetClient,
            this.toolStripSeparator8,
            this.toolStripButtonHelp,
            this.toolStripButtonAbout,
            this.toolStripSeparator7,
            this.toolStripButtonExit});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = ProcessMemory.LoadResourceString(3316);
            this.toolStrip1.Size = new System.Drawing.Size(1157, 25);
            this.toolStrip1.TabIndex = 4;
            this.toolStrip1.Text = ProcessMemory.LoadResourceString(3340);

            this.toolStripButtonStartAuto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStartAuto.Image = Resource1.Forward;
            this.toolStripButtonStartAuto.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStartAuto.Name = ProcessMemory.LoadResourceString(3364);
            this.toolStripButtonStartAuto.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonStartAuto.Text = ProcessMemory.LoadResourceString(3416);
            this.toolStripButtonStartAuto.Click += new System.EventHandler(this.toolStripButtonStartAuto_Click);

            this.toolStripButtonStopAuto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStopAuto.Image = Resource1.StopImage;
            this.toolStripButtonStopAuto.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStopAuto.Name = ProcessMemory.LoadResourceString(3452);
            this.toolStripButtonStopAuto.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonStopAuto.Text = ProcessMemory.LoadResourceString(3502);
            this.toolStripButtonStopAuto.Click += new System.EventHandler(this.toolStripButtonStopAuto_Click);

            this.toolStripSeparator6.Name = ProcessMemory.LoadResourceString(3536);
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);

            this.toolStripButtonHideInTaskBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonHideInTaskBar.Image = Resource1.arrow_down;
            this.toolStripButtonHideInTaskBar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonHideInTaskBar.Name = ProcessMemory.LoadResourceString(3578);
            this.toolStripButtonHideInTaskBar.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonHideInTaskBar.Text = ProcessMemory.LoadResourceString(3638);
            this.toolStripButtonHideInTaskBar.Click += new System.EventHandler(this.toolStripButtonHideInTaskBar_Click);

            this.toolStripButtonSetClient.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSetClient.Image = Resource1.ToolImage;
            this.toolStripButtonSetClient.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSetClient.Name = ProcessMemory.LoadResourceString(3674);
            this.toolStripButtonSetClient.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonSetClient.Text = ProcessMemory.LoadResourceString(3726);
            this.toolStripButtonSetClient.Click += new System.EventHandler(this.toolStripButtonSetClient_Click);

            this.toolStripSeparator8.Name = ProcessMemory.LoadResourceString(3750);
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);

            this.toolStripButtonHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonHelp.Image = Resource1.question;
            this.toolStripButtonHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonHelp.Name = ProcessMemory.LoadResourceString(3792);
            this.toolStripButtonHelp.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonHelp.Text = ProcessMemory.LoadResourceString(3834);
            this.toolStripButtonHelp.Click += new System.EventHandler(this.toolStripButtonHelp_Click);

            this.toolStripButtonAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAbout.Image = Resource1.about;
            this.toolStripButtonAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAbout.Name = ProcessMemory.LoadResourceString(3898);
            this.toolStripButtonAbout.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAbout.Text = ProcessMemory.LoadResourceString(3942);
            this.toolStripButtonAbout.Click += new System.EventHandler(this.toolStripButtonAbout_Click);

            this.toolStripSeparator7.Name = ProcessMemory.LoadResourceString(3992);
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);

            this.toolStripButtonExit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExit.Image = Resource1.power;
            this.toolStripButtonExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExit.Name = ProcessMemory.LoadResourceString(4034);
            this.toolStripButtonExit.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonExit.Text = ProcessMemory.LoadResourceString(4076);
            this.toolStripButtonExit.Click += new System.EventHandler(this.toolStripButtonExit_Click);

            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackgroundImage = Resource1.selbetro_logo;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox1.InitialImage = ((System.Drawing.Image)(resources.GetObject(ProcessMemory.LoadResourceString(4114))));
            this.pictureBox1.Location = new System.Drawing.Point(1009, 0);
            this.pictureBox1.Name = ProcessMemory.LoadResourceString(4166);
            this.pictureBox1.Size = new System.Drawing.Size(148, 49);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);

            this.updateLicenseToolStripMenuItem.Name = ProcessMemory.LoadResourceString(4192);
            this.updateLicenseToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.updateLicenseToolStripMenuItem.Text = ProcessMemory.LoadResourceString(4256);
            this.updateLicenseToolStripMenuItem.Click += new System.EventHandler(this.updateLicenseToolStripMenuItem_Click);

            this.ClientSize = new System.Drawing.Size(1157, 685);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(ProcessMemory.LoadResourceString(4288))));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = ProcessMemory.LoadResourceString(4312);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = ProcessMemory.LoadResourceString(4332);
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
