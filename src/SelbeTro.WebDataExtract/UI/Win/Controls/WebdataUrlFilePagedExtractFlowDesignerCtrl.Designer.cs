using System;
using System.IO;
using System.Windows.Forms;
using SelbeTro.Common;
using SelbeTro.Common.Repository;
using SelbeTro.WebDataExtract.UI.Win.Controls.Shared;
using SelbeTro.Common.UI.Win.Controls;
using SelbeTro.WebBrowserX.IE.Controls;
using SelbeTro.WebDataExtract.Design;
using Automation = SelbeTro.Automation;

namespace SelbeTro.WebDataExtract.UI.Win.Controls
{
    public class WebdataUrlFilePagedExtractFlowDesignerCtrl : UserControl, IWebdataExtractWorkflowDesigner
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lnkRawFindRule = new LinkLabel();
            this.lnkDataStruct = new LinkLabel();
            this.lnkPagingUrl = new LinkLabel();
            this.lnkStorage = new LinkLabel();
            this.lnkUriSet = new LinkLabel();
            this.picSetUriSetStatus = new PictureBox();
            this.picSetRawFindRuleStatus = new PictureBox();
            this.picSetDataSturctStatus = new PictureBox();
            this.picSetPagingLinkStatus = new PictureBox();
            this.picSetStorageStatus = new PictureBox();
            this.splitContainer1 = new SplitContainer();
            this.repositoryProfileCtrl1 = new RepositoryProfileCtrl();
            this.urlFileCtrl1 = new UrlFileCtrl();
            this.designTargetDataCtrl1 = new DesignTargetDataCtrl();
            this.designTargetRawDataFindRulesCtrl1 = new DesignTargetRawDataFindRulesCtrl();
            this.designWebpagePagingCtrl1 = new DesignWebpagePagingCtrl();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSetUriSetStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetRawFindRuleStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetDataSturctStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetPagingLinkStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetStorageStatus)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 35F));
            this.tableLayoutPanel1.Controls.Add(this.lnkRawFindRule, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lnkDataStruct, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lnkPagingUrl, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lnkStorage, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.lnkUriSet, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.picSetUriSetStatus, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.picSetRawFindRuleStatus, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.picSetDataSturctStatus, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.picSetPagingLinkStatus, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.picSetStorageStatus, 1, 5);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(385, 134);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lnkRawFindRule
            // 
            this.lnkRawFindRule.AutoSize = true;
            this.lnkRawFindRule.Location = new System.Drawing.Point(3, 34);
            this.lnkRawFindRule.Name = "lnkRawFindRule";
            this.lnkRawFindRule.Size = new System.Drawing.Size(98, 13);
            this.lnkRawFindRule.TabIndex = 1;
            this.lnkRawFindRule.TabStop = true;
            this.lnkRawFindRule.Text = "Raw Data Finder";
            this.lnkRawFindRule.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkRawFindRule_LinkClicked);
            // 
            // lnkDataStruct
            // 
            this.lnkDataStruct.AutoSize = true;
            this.lnkDataStruct.Location = new System.Drawing.Point(3, 58);
            this.lnkDataStruct.Name = "lnkDataStruct";
            this.lnkDataStruct.Size = new System.Drawing.Size(108, 13);
            this.lnkDataStruct.TabIndex = 2;
            this.lnkDataStruct.TabStop = true;
            this.lnkDataStruct.Text = "Target Data Struct";
            this.lnkDataStruct.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkDataStruct_LinkClicked);
            // 
            // lnkPagingUrl
            // 
            this.lnkPagingUrl.AutoSize = true;
            this.lnkPagingUrl.Location = new System.Drawing.Point(3, 82);
            this.lnkPagingUrl.Name = "lnkPagingUrl";
            this.lnkPagingUrl.Size = new System.Drawing.Size(112, 13);
            this.lnkPagingUrl.TabIndex = 3;
            this.lnkPagingUrl.TabStop = true;
            this.lnkPagingUrl.Text = "Next Page Link Finder";
            this.lnkPagingUrl.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkPagingUrl_LinkClicked);
            // 
            // lnkStorage
            // 
            this.lnkStorage.AutoSize = true;
            this.lnkStorage.Location = new System.Drawing.Point(3, 106);
            this.lnkStorage.Name = "lnkStorage";
            this.lnkStorage.Size = new System.Drawing.Size(44, 13);
            this.lnkStorage.TabIndex = 4;
            this.lnkStorage.TabStop = true;
            this.lnkStorage.Text = "Storage";
            this.lnkStorage.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkStorage_LinkClicked);
            // 
            // lnkUriSet
            // 
            this.lnkUriSet.AutoSize = true;
            this.lnkUriSet.Location = new System.Drawing.Point(3, 10);
            this.lnkUriSet.Name = "lnkUriSet";
            this.lnkUriSet.Size = new System.Drawing.Size(72, 13);
            this.lnkUriSet.TabIndex = 0;
            this.lnkUriSet.TabStop = true;
            this.lnkUriSet.Text = "Entry Url List";
            this.lnkUriSet.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkUriSet_LinkClicked);
            // 
            // picSetUriSetStatus
            // 
            this.picSetUriSetStatus.BackgroundImageLayout = ImageLayout.Zoom;
            this.picSetUriSetStatus.Dock = DockStyle.Fill;
            this.picSetUriSetStatus.Image = global::SelbeTro.WebDataExtract.Properties.Resources.Apply;
            this.picSetUriSetStatus.Location = new System.Drawing.Point(353, 13);
            this.picSetUriSetStatus.Name = "picSetUriSetStatus";
            this.picSetUriSetStatus.Size = new System.Drawing.Size(29, 18);
            this.picSetUriSetStatus.SizeMode = PictureBoxSizeMode.Zoom;
            this.picSetUriSetStatus.TabIndex = 5;
            this.picSetUriSetStatus.TabStop = false;
            this.picSetUriSetStatus.Visible = false;
            // 
            // picSetRawFindRuleStatus
            // 
            this.picSetRawFindRuleStatus.BackgroundImageLayout = ImageLayout.Zoom;
            this.picSetRawFindRuleStatus.Dock = DockStyle.Fill;
            this.picSetRawFindRuleStatus.Image = global::SelbeTro.WebDataExtract.Properties.Resources.Apply;
            this.picSetRawFindRuleStatus.Location = new System.Drawing.Point(353, 37);
            this.picSetRawFindRuleStatus.Name = "picSetRawFindRuleStatus";
            this.picSetRawFindRuleStatus.Size = new System.Drawing.Size(29, 18);
            this.picSetRawFindRuleStatus.SizeMode = PictureBoxSizeMode.Zoom;
            this.picSetRawFindRuleStatus.TabIndex = 5;
            this.picSetRawFindRuleStatus.TabStop = false;
            this.picSetRawFindRuleStatus.Visible = false;
            // 
            // picSetDataSturctStatus
            // 
            this.picSetDataSturctStatus.BackgroundImageLayout = ImageLayout.Zoom;
            this.picSetDataSturctStatus.Dock = DockStyle.Fill;
            this.picSetDataSturctStatus.Image = global::SelbeTro.WebDataExtract.Properties.Resources.Apply;
            this.picSetDataSturctStatus.Location = new System.Drawing.Point(353, 61);
            this.picSetDataSturctStatus.Name = "picSetDataSturctStatus";
            this.picSetDataSturctStatus.Size = new System.Drawing.Size(29, 18);
            this.picSetDataSturctStatus.SizeMode = PictureBoxSizeMode.Zoom;
            this.picSetDataSturctStatus.TabIndex = 5;
            this.picSetDataSturctStatus.TabStop = false;
            this.picSetDataSturctStatus.Visible = false;
            // 
            // picSetPagingLinkStatus
            // 
            this.picSetPagingLinkStatus.BackgroundImageLayout = ImageLayout.Zoom;
            this.picSetPagingLinkStatus.Dock = DockStyle.Fill;
            this.picSetPagingLinkStatus.Image = global::SelbeTro.WebDataExtract.Properties.Resources.Apply;
            this.picSetPagingLinkStatus.Location = new System.Drawing.Point(353, 85);
            this.picSetPagingLinkStatus.Name = "picSetPagingLinkStatus";
            this.picSetPagingLinkStatus.Size = new System.Drawing.Size(29, 18);
            this.picSetPagingLinkStatus.SizeMode = PictureBoxSizeMode.Zoom;
            this.picSetPagingLinkStatus.TabIndex = 5;
            this.picSetPagingLinkStatus.TabStop = false;
            this.picSetPagingLinkStatus.Visible = false;
            // 
            // picSetStorageStatus
            // 
            this.picSetStorageStatus.BackgroundImageLayout = ImageLayout.Zoom;
            this.picSetStorageStatus.Dock = DockStyle.Fill;
            this.picSetStorageStatus.Image = global::SelbeTro.WebDataExtract.Properties.Resources.Apply;
            this.picSetStorageStatus.Location = new System.Drawing.Point(353, 109);
            this.picSetStorageStatus.Name = "picSetStorageStatus";
            this.picSetStorageStatus.Size = new System.Drawing.Size(29, 22);
            this.picSetStorageStatus.SizeMode = PictureBoxSizeMode.Zoom;
            this.picSetStorageStatus.TabIndex = 5;
            this.picSetStorageStatus.TabStop = false;
            this.picSetStorageStatus.Visible = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = BorderStyle.FixedSingle;
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.urlFileCtrl1);
            this.splitContainer1.Panel2.Controls.Add(this.designTargetDataCtrl1);
            this.splitContainer1.Panel2.Controls.Add(this.repositoryProfileCtrl1);
            this.splitContainer1.Panel2.Controls.Add(this.designTargetRawDataFindRulesCtrl1);
            this.splitContainer1.Panel2.Controls.Add(this.designWebpagePagingCtrl1);
            this.splitContainer1.Size = new System.Drawing.Size(387, 560);
            this.splitContainer1.SplitterDistance = 136;
            this.splitContainer1.TabIndex = 1;
            // 
            // repositoryProfileCtrl1
            // 
            this.repositoryProfileCtrl1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.repositoryProfileCtrl1.Location = new System.Drawing.Point(2, 3);
            this.repositoryProfileCtrl1.Name = "repositoryProfileCtrl1";
            this.repositoryProfileCtrl1.Size = new System.Drawing.Size(381, 412);
            this.repositoryProfileCtrl1.TabIndex = 3;
            this.repositoryProfileCtrl1.Leave += new System.EventHandler(this.repositoryProfileCtrl1_Leave);
            // 
            // urlFileCtrl1
            // 
            this.urlFileCtrl1.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.urlFileCtrl1.Location = new System.Drawing.Point(-1, 0);
            this.urlFileCtrl1.Name = "urlFileCtrl1";
            this.urlFileCtrl1.Size = new System.Drawing.Size(383, 23);
            this.urlFileCtrl1.TabIndex = 5;
            this.urlFileCtrl1.Leave += new System.EventHandler(this.urlFileCtrl1_Leave);
            // 
            // designTargetDataCtrl1
            // 
            this.designTargetDataCtrl1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.designTargetDataCtrl1.HasFirstRowAsHeader = false;
            this.designTargetDataCtrl1.IsTabluar = false;
            this.designTargetDataCtrl1.Location = new System.Drawing.Point(2, 0);
            this.designTargetDataCtrl1.Name = "designTargetDataCtrl1";
            this.designTargetDataCtrl1.Size = new System.Drawing.Size(381, 415);
            this.designTargetDataCtrl1.TabIndex = 4;
            this.designTargetDataCtrl1.Leave += new System.EventHandler(this.designTargetDataCtrl1_Leave);
            // 
            // designTargetRawDataFindRulesCtrl1
            // 
            this.designTargetRawDataFindRulesCtrl1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.designTargetRawDataFindRulesCtrl1.Location = new System.Drawing.Point(6, 14);
            this.designTargetRawDataFindRulesCtrl1.Name = "designTargetRawDataFindRulesCtrl1";
            this.designTargetRawDataFindRulesCtrl1.Size = new System.Drawing.Size(367, 125);
            this.designTargetRawDataFindRulesCtrl1.TabIndex = 2;
            this.designTargetRawDataFindRulesCtrl1.Leave += new System.EventHandler(this.designTargetRawDataFindRulesCtrl1_Leave);
            // 
            // designWebpagePagingCtrl1
            // 
            this.designWebpagePagingCtrl1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.designWebpagePagingCtrl1.Location = new System.Drawing.Point(3, 14);
            this.designWebpagePagingCtrl1.Name = "designWebpagePagingCtrl1";
            this.designWebpagePagingCtrl1.Size = new System.Drawing.Size(373, 133);
            this.designWebpagePagingCtrl1.TabIndex = 1;
            this.designWebpagePagingCtrl1.Leave += new System.EventHandler(this.designWebpagePagingCtrl1_Leave);
            // 
            // WebdataUrlFilePagedExtractFlowDesignerCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "WebdataUrlFilePagedExtractFlowDesignerCtrl";
            this.Size = new System.Drawing.Size(387, 560);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSetUriSetStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetRawFindRuleStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetDataSturctStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetPagingLinkStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetStorageStatus)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private TableLayoutPanel tableLayoutPanel1;
        private LinkLabel lnkUriSet;
        private LinkLabel lnkRawFindRule;
        private LinkLabel lnkDataStruct;
        private LinkLabel lnkPagingUrl;
        private LinkLabel lnkStorage;
        private SplitContainer splitContainer1;
        private DesignTargetDataCtrl designTargetDataCtrl1;
        private RepositoryProfileCtrl repositoryProfileCtrl1;
        private DesignTargetRawDataFindRulesCtrl designTargetRawDataFindRulesCtrl1;
        private DesignWebpagePagingCtrl designWebpagePagingCtrl1;
        private UrlFileCtrl urlFileCtrl1;
        private WebDataUrlFilePagedExtractDesign _design = new WebDataUrlFilePagedExtractDesign((ISummaryShower)null);
        private WebDataCaldeZabrowserDesignHelper _designHelper = new WebDataCaldeZabrowserDesignHelper();
        private PictureBox picSetUriSetStatus;
        private PictureBox picSetRawFindRuleStatus;
        private PictureBox picSetDataSturctStatus;
        private PictureBox picSetPagingLinkStatus;
        private PictureBox picSetStorageStatus;

        public WebdataUrlFilePagedExtractFlowDesignerCtrl()
            : this(null)
        {
        }

        private string _webPageUrl;

        public event OnWebpageUrlChangedEventHandler WebpageUrlChanged;

        public WebdataUrlFilePagedExtractFlowDesignerCtrl(MarkableWebbrowserCtrl webBrowser)
        {
            InitializeComponent();
            repositoryProfileCtrl1.ResetRepositoryTypes(RepositoryTypes.Txt | RepositoryTypes.Xml | RepositoryTypes.Clipboard | RepositoryTypes.Database);

            this.urlFileCtrl1.Visible = true;
            this.designTargetRawDataFindRulesCtrl1.Visible = false;
            this.designTargetDataCtrl1.Visible = false;
            this.designWebpagePagingCtrl1.Visible = false;
            this.repositoryProfileCtrl1.Visible = false;

            picSetDataSturctStatus.Visible = false;
            picSetPagingLinkStatus.Visible = false;
            picSetRawFindRuleStatus.Visible = false;
            picSetStorageStatus.Visible = false;
            picSetUriSetStatus.Visible = false;
            LinkWebBrowser(webBrowser);
        }

        public Automation.Designer.IPlanDesign Design
        {
            get { return _design; }
            set
            {
                _design = value as WebDataUrlFilePagedExtractDesign ?? new WebDataUrlFilePagedExtractDesign((ISummaryShower)null);
                Display();
            }
        }

        public void LinkWebBrowser(MarkableWebbrowserCtrl webBrowser)
        {
            designTargetDataCtrl1.LinkToWebbrowser(webBrowser);
            designTargetRawDataFindRulesCtrl1.LinkToWebbrowser(webBrowser);
            designWebpagePagingCtrl1.LinkToWebbrowser(webBrowser);

            _designHelper.Bind(webBrowser, _design.TargetData,
                HandleTargetDataDesignUpdatedEvent,
                HandleNextPageLinkUpdatedEvent);
        }

        public void Display()
        {
            if (_design != null)
            {
                urlFileCtrl1.Display(_design.UrlFile);
                designTargetRawDataFindRulesCtrl1.Display(_design.RawFindRuleChain);
                designTargetDataCtrl1.Display(_design.TargetData);
                designWebpagePagingCtrl1.Display(_design.NextPageLinkFindRuleChain);
                repositoryProfileCtrl1.Display(_design.Repository);
            }
        }

        private void HandleTargetDataDesignUpdatedEvent(object sender, TargetDataDesignUpdatedEventArgs e)
        {
            _design.TargetData = _designHelper.TargetData;
            _design.RawFindRuleChain = _designHelper.GetUpdatedTargetBlockFindRuleChain();
            Display();
        }

        private void HandleNextPageLinkUpdatedEvent(object sender, NextPageLinkNodeUpdatedEventArgs e)
        {
            _design.NextPageLinkFindRuleChain = _designHelper.GetUpdatedNextPageLinkFindRuleChain();
            Display();
        }

        private void lnkUriSet_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.urlFileCtrl1.Visible = true;
            this.designTargetRawDataFindRulesCtrl1.Visible = false;
            this.designTargetDataCtrl1.Visible = false;
            this.designWebpagePagingCtrl1.Visible = false;
            this.repositoryProfileCtrl1.Visible = false;
        }

        private void lnkRawFindRule_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.urlFileCtrl1.Visible = false;
            this.designTargetRawDataFindRulesCtrl1.Visible = true;
            this.designTargetDataCtrl1.Visible = false;
            this.designWebpagePagingCtrl1.Visible = false;
            this.repositoryProfileCtrl1.Visible = false;

        }

        private void lnkDataStruct_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.urlFileCtrl1.Visible = false;
            this.designTargetRawDataFindRulesCtrl1.Visible = false;
            this.designTargetDataCtrl1.Visible = true;
            this.designWebpagePagingCtrl1.Visible = false;
            this.repositoryProfileCtrl1.Visible = false;

        }

        private void lnkPagingUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.urlFileCtrl1.Visible = false;
            this.designTargetRawDataFindRulesCtrl1.Visible = false;
            this.designTargetDataCtrl1.Visible = false;
            this.designWebpagePagingCtrl1.Visible = true;
            this.repositoryProfileCtrl1.Visible = false;
        }

        private void lnkStorage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.urlFileCtrl1.Visible = false;
            this.designTargetRawDataFindRulesCtrl1.Visible = false;
            this.designTargetDataCtrl1.Visible = false;
            this.designWebpagePagingCtrl1.Visible = false;
            this.repositoryProfileCtrl1.Visible = true;
        }

        private void urlFileCtrl1_Leave(object sender, EventArgs e)
        {
            try
            {
                _design.SetStepReady(1, urlFileCtrl1.GetEntity());
                picSetUriSetStatus.Visible = _design.GetStepStatus(1);

                var url = ReadFirstLine(Path.Combine(_design.UrlFile.Container, _design.UrlFile.Sheet));
                if (url != null
                    && WebpageUrlChanged != null
                    && _design.GetStepStatus(1) 
                    && !string.Equals(_webPageUrl, url, StringComparison.CurrentCultureIgnoreCase))
                {
                    _webPageUrl = url;
                    WebpageUrlChanged(this, new WebpageUrlChangedEventArgs(_webPageUrl));
                }
            }
            catch
            {
            }
        }

        private void designTargetDataCtrl1_Leave(object sender, EventArgs e)
        {
            try
            {
                _design.SetStepReady(3, designTargetDataCtrl1.CreateAsEntity());
                picSetDataSturctStatus.Visible = _design.GetStepStatus(3);
            }
            catch
            {
            }
        }

        private void designTargetRawDataFindRulesCtrl1_Leave(object sender, EventArgs e)
        {
            try
            {
                _design.SetStepReady(2, designTargetRawDataFindRulesCtrl1.RuleChain);
                picSetRawFindRuleStatus.Visible = _design.GetStepStatus(2);
            }
            catch
            {
            }
        }

        private void designWebpagePagingCtrl1_Leave(object sender, EventArgs e)
        {
            try
            {
                _design.SetStepReady(4, designWebpagePagingCtrl1.RuleChain);
                picSetPagingLinkStatus.Visible = _design.GetStepStatus(4);
            }
            catch
            {
            }
        }

        private void repositoryProfileCtrl1_Leave(object sender, EventArgs e)
        {
            try
            {
                _design.SetStepReady(5, repositoryProfileCtrl1.GetRepositoryProfile());
                picSetStorageStatus.Visible = _design.GetStepStatus(5);
            }
            catch
            {
            }
        }

        private string ReadFirstLine(string filePath)
        {
            if (File.Exists(filePath))
            {
                string firstLine = null;
                using (StreamReader sr = new StreamReader(File.OpenRead(filePath)))
                {
                    firstLine = sr.ReadLine();
                    sr.Close();
                }
                return firstLine;
            }
            return null;
        }
    }
}
