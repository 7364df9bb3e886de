/*
 * A WinForms control for building a single-page web data extract design in four steps: URL set,
 * raw data find rules, target data structure and storage. The link labels in the upper split panel
 * choose which of four stacked editors in the lower panel is shown. When focus leaves an editor,
 * its output is stored in the shared _design with SetStepReady, and the step's tick shows what
 * GetStepStatus then reports. Setting Design replaces _design and refreshes every editor through
 * Display. LinkWebBrowser connects two editors and a helper to a browser. The helper's update
 * event writes its target data and rule chain back into _design.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelbeTro.Automation.Actions;
using SelbeTro.Automation.Designer;
using SelbeTro.Common;
using SelbeTro.Common.Repository;
using SelbeTro.Common.UI;
using SelbeTro.Common.UI.Win.Controls;
using SelbeTro.WebBrowserX.IE.Controls;
using SelbeTro.WebDataExtract.Actions;
using SelbeTro.WebDataExtract.Design;

namespace SelbeTro.WebDataExtract.UI.Win.Controls
{
    /// <summary>
    /// Hosts four step editors in the lower panel. Only one is visible at a time, chosen by the
    /// links above. Each step is validated into the design when focus leaves its editor.
    /// </summary>
    public class WebdataSinglePageFlowDesignerCtrl : UserControl, IWebdataExtractWorkflowDesigner
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.LinkLabel lnkUriSet;
        private System.Windows.Forms.LinkLabel lnkRawFindRule;
        private System.Windows.Forms.LinkLabel lnkDataStruct;
        private System.Windows.Forms.LinkLabel lnkStorage;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.PictureBox picSetUriSetStatus;
        private System.Windows.Forms.PictureBox picSetRawFindRuleStatus;
        private System.Windows.Forms.PictureBox picSetDataSturctStatus;
        private System.Windows.Forms.PictureBox picSetStorageStatus;
        private WebUriSetCtrl webUriSetCtrl1;
        private DesignTargetDataCtrl designTargetDataCtrl1;
        private RepositoryProfileCtrl repositoryProfileCtrl1;
        private DesignTargetRawDataFindRulesCtrl designTargetRawDataFindRulesCtrl1;

        /// <summary>
        /// instance of a single web page extract designer which will be updated during designing progress
        /// </summary>
        WebDataSinglePageExtractDesign _design = new WebDataSinglePageExtractDesign(null);

        /// <summary>
        /// Bound to the browser in LinkWebBrowser. Its update callback,
        /// HandleTargetDataDesignUpdatedEvent, is how browser-side changes reach _design.
        /// </summary>
        WebDataCaldeZabrowserDesignHelper _designHelper = new WebDataCaldeZabrowserDesignHelper();

        /// <summary>
        /// The last URL sent through WebpageUrlChanged, or null before the first one.
        /// webUriSetCtrl1_Leave compares new URLs against it, ignoring case.
        /// </summary>
        string _webPageUrl;

        /// <summary>
        /// Exposed as IPlanDesign for the IWebdataExtractWorkflowDesigner interface, but the field
        /// always holds the single-page design type.
        /// </summary>
        public IPlanDesign Design
        {
            get { return _design; }
            set
            {
                // A design of any other type gives an empty design, so the handlers always have one.
                _design = value as WebDataSinglePageExtractDesign ?? new WebDataSinglePageExtractDesign(null);
                // Refreshes all four editors from the new design. The helper stays bound to
                // whatever TargetData it was given in LinkWebBrowser.
                this.Display();
            }
        }

        /// <summary>
        /// Raised only from webUriSetCtrl1_Leave, with the absolute URI of the first entry in the
        /// URI set.
        /// </summary>
        public event OnWebpageUrlChangedEventHandler WebpageUrlChanged;

        /// <summary>
        /// Passes no browser. LinkWebBrowser can be called later to attach one.
        /// </summary>
        public WebdataSinglePageFlowDesignerCtrl() : this(null) { }
        public WebdataSinglePageFlowDesignerCtrl(MarkableWebbrowserCtrl webBrowser)
        {
            // Must run first, because every line below uses child controls that it creates.
            InitializeComponent();

            //// init repository types to flat data only
            repositoryProfileCtrl1.ResetRepositoryTypes(RepositoryTypes.SupportFormalData);

            // Designing starts on the URI step. All ticks stay hidden until a step's editor is
            // left with valid input.
            webUriSetCtrl1.Visible = true;
            designTargetRawDataFindRulesCtrl1.Visible = false;
            designTargetDataCtrl1.Visible = false;
            repositoryProfileCtrl1.Visible = false;

            picSetDataSturctStatus.Visible = false;
            picSetRawFindRuleStatus.Visible = false;
            picSetStorageStatus.Visible = false;
            picSetUriSetStatus.Visible = false;

            LinkWebBrowser(webBrowser);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the link labels in column 0, rows 1 to 4, and the ticks in the 35-pixel column
        /// 1; row 0 is a 10-pixel spacer. The four editors overlap in the lower panel of a
        /// horizontal split. Each link's LinkClicked event and each editor's Leave event is wired
        /// here to a handler below.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lnkRawFindRule = new System.Windows.Forms.LinkLabel();
            this.lnkDataStruct = new System.Windows.Forms.LinkLabel();
            this.lnkStorage = new System.Windows.Forms.LinkLabel();
            this.lnkUriSet = new System.Windows.Forms.LinkLabel();
            this.picSetUriSetStatus = new System.Windows.Forms.PictureBox();
            this.picSetRawFindRuleStatus = new System.Windows.Forms.PictureBox();
            this.picSetDataSturctStatus = new System.Windows.Forms.PictureBox();
            this.picSetStorageStatus = new System.Windows.Forms.PictureBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.designTargetDataCtrl1 = new DesignTargetDataCtrl();
            this.repositoryProfileCtrl1 = new RepositoryProfileCtrl();
            this.designTargetRawDataFindRulesCtrl1 = new DesignTargetRawDataFindRulesCtrl();
            this.webUriSetCtrl1 = new WebUriSetCtrl();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSetUriSetStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetRawFindRuleStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetDataSturctStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetStorageStatus)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.Controls.Add(this.lnkRawFindRule, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lnkDataStruct, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lnkStorage, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lnkUriSet, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.picSetUriSetStatus, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.picSetRawFindRuleStatus, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.picSetDataSturctStatus, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.picSetStorageStatus, 1, 4);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(385, 134);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lnkRawFindRule
            // 
            this.lnkRawFindRule.AutoSize = true;
            this.lnkRawFindRule.Location = new System.Drawing.Point(3, 41);
            this.lnkRawFindRule.Name = "lnkRawFindRule";
            this.lnkRawFindRule.Size = new System.Drawing.Size(98, 13);
            this.lnkRawFindRule.TabIndex = 1;
            this.lnkRawFindRule.TabStop = true;
            this.lnkRawFindRule.Text = "RawDataFindRules";
            this.lnkRawFindRule.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkRawFindRule_LinkClicked);
            // 
            // lnkDataStruct
            // 
            this.lnkDataStruct.AutoSize = true;
            this.lnkDataStruct.Location = new System.Drawing.Point(3, 72);
            this.lnkDataStruct.Name = "lnkDataStruct";
            this.lnkDataStruct.Size = new System.Drawing.Size(108, 13);
            this.lnkDataStruct.TabIndex = 2;
            this.lnkDataStruct.TabStop = true;
            this.lnkDataStruct.Text = "TargetDataStructure";
            this.lnkDataStruct.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkDataStruct_LinkClicked);
            // 
            // lnkStorage
            // 
            this.lnkStorage.AutoSize = true;
            this.lnkStorage.Location = new System.Drawing.Point(3, 103);
            this.lnkStorage.Name = "lnkStorage";
            this.lnkStorage.Size = new System.Drawing.Size(44, 13);
            this.lnkStorage.TabIndex = 4;
            this.lnkStorage.TabStop = true;
            this.lnkStorage.Text = "Storage";
            this.lnkStorage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkStorage_LinkClicked);
            // 
            // lnkUriSet
            // 
            this.lnkUriSet.AutoSize = true;
            this.lnkUriSet.Location = new System.Drawing.Point(3, 10);
            this.lnkUriSet.Name = "lnkUriSet";
            this.lnkUriSet.Size = new System.Drawing.Size(70, 13);
            this.lnkUriSet.TabIndex = 0;
            this.lnkUriSet.TabStop = true;
            this.lnkUriSet.Text = "UrlSet";
            this.lnkUriSet.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkUriSet_LinkClicked);
            // 
            // picSetUriSetStatus
            // 
            this.picSetUriSetStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picSetUriSetStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picSetUriSetStatus.Image = global::SelbeTro.WebDataExtract.Properties.Resources.Apply;
            this.picSetUriSetStatus.Location = new System.Drawing.Point(353, 13);
            this.picSetUriSetStatus.Name = "picSetUriSetStatus";
            this.picSetUriSetStatus.Size = new System.Drawing.Size(29, 25);
            this.picSetUriSetStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picSetUriSetStatus.TabIndex = 5;
            this.picSetUriSetStatus.TabStop = false;
            this.picSetUriSetStatus.Visible = false;
            // 
            // picSetRawFindRuleStatus
            // 
            this.picSetRawFindRuleStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picSetRawFindRuleStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picSetRawFindRuleStatus.Image = global::SelbeTro.WebDataExtract.Properties.Resources.Apply;
            this.picSetRawFindRuleStatus.Location = new System.Drawing.Point(353, 44);
            this.picSetRawFindRuleStatus.Name = "picSetRawFindRuleStatus";
            this.picSetRawFindRuleStatus.Size = new System.Drawing.Size(29, 25);
            this.picSetRawFindRuleStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picSetRawFindRuleStatus.TabIndex = 5;
            this.picSetRawFindRuleStatus.TabStop = false;
            this.picSetRawFindRuleStatus.Visible = false;
            // 
            // picSetDataSturctStatus
            // 
            this.picSetDataSturctStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picSetDataSturctStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picSetDataSturctStatus.Image = global::SelbeTro.WebDataExtract.Properties.Resources.Apply;
            this.picSetDataSturctStatus.Location = new System.Drawing.Point(353, 75);
            this.picSetDataSturctStatus.Name = "picSetDataSturctStatus";
            this.picSetDataSturctStatus.Size = new System.Drawing.Size(29, 25);
            this.picSetDataSturctStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picSetDataSturctStatus.TabIndex = 5;
            this.picSetDataSturctStatus.TabStop = false;
            this.picSetDataSturctStatus.Visible = false;
            // 
            // picSetStorageStatus
            // 
            this.picSetStorageStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picSetStorageStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picSetStorageStatus.Image = global::SelbeTro.WebDataExtract.Properties.Resources.Apply;
            this.picSetStorageStatus.Location = new System.Drawing.Point(353, 106);
            this.picSetStorageStatus.Name = "picSetStorageStatus";
            this.picSetStorageStatus.Size = new System.Drawing.Size(29, 25);
            this.picSetStorageStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picSetStorageStatus.TabIndex = 5;
            this.picSetStorageStatus.TabStop = false;
            this.picSetStorageStatus.Visible = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.designTargetDataCtrl1);
            this.splitContainer1.Panel2.Controls.Add(this.repositoryProfileCtrl1);
            this.splitContainer1.Panel2.Controls.Add(this.designTargetRawDataFindRulesCtrl1);
            this.splitContainer1.Panel2.Controls.Add(this.webUriSetCtrl1);
            this.splitContainer1.Size = new System.Drawing.Size(387, 560);
            this.splitContainer1.SplitterDistance = 136;
            this.splitContainer1.TabIndex = 1;
            // 
            // designTargetDataCtrl1
            // 
            this.designTargetDataCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.designTargetDataCtrl1.HasFirstRowAsHeader = false;
            this.designTargetDataCtrl1.IsTabluar = false;
            this.designTargetDataCtrl1.Location = new System.Drawing.Point(2, 0);
            this.designTargetDataCtrl1.Name = "designTargetDataCtrl1";
            this.designTargetDataCtrl1.Size = new System.Drawing.Size(381, 415);
            this.designTargetDataCtrl1.TabIndex = 4;
            this.designTargetDataCtrl1.Leave += new System.EventHandler(this.designTargetDataCtrl1_Leave);
            // 
            // repositoryProfileCtrl1
            // 
            this.repositoryProfileCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.repositoryProfileCtrl1.Location = new System.Drawing.Point(2, 14);
            this.repositoryProfileCtrl1.Name = "repositoryProfileCtrl1";
            this.repositoryProfileCtrl1.Size = new System.Drawing.Size(381, 401);
            this.repositoryProfileCtrl1.TabIndex = 3;
            this.repositoryProfileCtrl1.Leave += new System.EventHandler(this.repositoryProfileCtrl1_Leave);
            // 
            // designTargetRawDataFindRulesCtrl1
            // 
            this.designTargetRawDataFindRulesCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.designTargetRawDataFindRulesCtrl1.Location = new System.Drawing.Point(6, 14);
            this.designTargetRawDataFindRulesCtrl1.Name = "designTargetRawDataFindRulesCtrl1";
            this.designTargetRawDataFindRulesCtrl1.Size = new System.Drawing.Size(367, 125);
            this.designTargetRawDataFindRulesCtrl1.TabIndex = 2;
            this.designTargetRawDataFindRulesCtrl1.Leave += new System.EventHandler(this.designTargetRawDataFindRulesCtrl1_Leave);
            // 
            // webUriSetCtrl1
            // 
            this.webUriSetCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webUriSetCtrl1.Location = new System.Drawing.Point(2, 14);
            this.webUriSetCtrl1.Name = "webUriSetCtrl1";
            this.webUriSetCtrl1.Size = new System.Drawing.Size(380, 188);
            this.webUriSetCtrl1.TabIndex = 0;
            this.webUriSetCtrl1.Leave += new System.EventHandler(this.webUriSetCtrl1_Leave);
            // 
            // WebdataSinglePageFlowDesignerCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "WebdataSinglePageFlowDesignerCtrl";
            this.Size = new System.Drawing.Size(387, 560);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSetUriSetStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetRawFindRuleStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetDataSturctStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetStorageStatus)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Gives the same browser to the data structure editor, the find rules editor and the
        /// helper.
        /// </summary>
        public void LinkWebBrowser(MarkableWebbrowserCtrl webBrowser)
        {
            designTargetDataCtrl1.LinkToWebbrowser(webBrowser);
            designTargetRawDataFindRulesCtrl1.LinkToWebbrowser(webBrowser);
            // The helper binds whatever TargetData the current design holds at this moment. The
            // constructor calls this with the initial design.
            _designHelper.Bind(webBrowser, _design.TargetData, HandleTargetDataDesignUpdatedEvent, null);
        }

        /// <summary>
        /// Pushes each part of the design into its editor. Does nothing while no design is set.
        /// </summary>
        public void Display()
        {
            if (_design != null)
            {
                // Each editor gets only its own part of the design. The editors do not share state
                // with each other.
                webUriSetCtrl1.Display(_design.UriSet);
                designTargetRawDataFindRulesCtrl1.Display(_design.RawFindRuleChain);
                designTargetDataCtrl1.Display(_design.TargetData);
                repositoryProfileCtrl1.Display(_design.Repository);
            }
        }

        /// <summary>
        /// handle event to update the target data chart and target raw data find rule chain for calibrating working procedure
        /// </summary>
        private void HandleTargetDataDesignUpdatedEvent(object sender, TargetDataDesignUpdatedEventArgs e)
        {
            // The helper's target data is taken with its find rule chain below, so the two always
            // match.
            _design.TargetData = _designHelper.TargetData;

            // Called right after the target data is replaced, so the helper builds the rule chain
            // from the data it was just given.
            _design.RawFindRuleChain = _designHelper.GetUpdatedTargetBlockFindRuleChain();

            // Redraws all four editors, including the URI set and storage editors, even though
            // only two parts changed.
            Display();
        }

        /// <summary>
        /// Each link handler shows exactly one editor and hides the other three. Adding a fifth
        /// editor means changing every handler and the constructor.
        /// </summary>
        private void lnkUriSet_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            webUriSetCtrl1.Visible = true;
            designTargetRawDataFindRulesCtrl1.Visible = false;
            designTargetDataCtrl1.Visible = false;
            repositoryProfileCtrl1.Visible = false;
        }

        private void lnkRawFindRule_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            webUriSetCtrl1.Visible = false;
            designTargetRawDataFindRulesCtrl1.Visible = true;
            designTargetDataCtrl1.Visible = false;
            repositoryProfileCtrl1.Visible = false;
        }

        private void lnkDataStruct_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            webUriSetCtrl1.Visible = false;
            designTargetRawDataFindRulesCtrl1.Visible = false;
            designTargetDataCtrl1.Visible = true;
            repositoryProfileCtrl1.Visible = false;
        }

        private void lnkPagingUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            webUriSetCtrl1.Visible = false;
            designTargetRawDataFindRulesCtrl1.Visible = false;
            designTargetDataCtrl1.Visible = false;
            repositoryProfileCtrl1.Visible = false;
        }

        private void lnkStorage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            webUriSetCtrl1.Visible = false;
            designTargetRawDataFindRulesCtrl1.Visible = false;
            designTargetDataCtrl1.Visible = false;
            repositoryProfileCtrl1.Visible = true;
        }

        private void webUriSetCtrl1_Leave(object sender, EventArgs e)
        {
            try
            {
                // Steps are numbered 1 to 4: URI set, raw find rules, data structure, storage. The
                // same numbers are used in the other Leave handlers.
                _design.SetStepReady(1, webUriSetCtrl1.GetUriSet());

                // The event fires only when someone listens, step 1 is ready and the first URI
                // differs, ignoring case, from the last one reported. _webPageUrl starts null, so
                // the first valid URI is always reported. With no listener, _webPageUrl is not
                // updated, so a listener added later still gets the current URI.
                if (WebpageUrlChanged != null && _design.GetStepStatus(1) 
                    && !String.Equals(_webPageUrl, _design.UriSet.GetFirst().AbsoluteUri, StringComparison.CurrentCultureIgnoreCase))
                {
                    // The field is updated before the event is raised, so a listener that reads
                    // the URL sees the new value.
                    _webPageUrl = _design.UriSet.GetFirst().AbsoluteUri;

                    // This call is inside the try block, so an exception thrown by a listener also
                    // sends step 1 to the catch below.
                    WebpageUrlChanged(this, new WebpageUrlChangedEventArgs(_webPageUrl));
                }

            }
            catch
            {
                // Any exception, whether from GetUriSet, SetStepReady, GetFirst or a listener,
                // leads here, and step 1 is set with null in place of a URI set.
                _design.SetStepReady(1, null);
            }

            // The tick reflects the design's step status after the attempt, not whether this
            // handler succeeded.
            picSetUriSetStatus.Visible = _design.GetStepStatus(1);
        }

        /// <summary>
        /// Step 3 stores the entity that the data structure editor builds. If building it throws,
        /// null is stored instead.
        /// </summary>
        private void designTargetDataCtrl1_Leave(object sender, EventArgs e)
        {
            try
            {
                _design.SetStepReady(3, designTargetDataCtrl1.CreateAsEntity());
            }
            catch
            {
                _design.SetStepReady(3, null);
            }

            // The tick shows the design's step 3 status as it stands after the try or the catch.
            picSetDataSturctStatus.Visible = _design.GetStepStatus(3);
        }

        /// <summary>
        /// Step 2 takes the editor's current rule chain as it is. Any exception while reading it or
        /// storing it leaves null for the step.
        /// </summary>
        private void designTargetRawDataFindRulesCtrl1_Leave(object sender, EventArgs e)
        {
            try
            {
                _design.SetStepReady(2, designTargetRawDataFindRulesCtrl1.RuleChain);
            }
            catch
            {
                _design.SetStepReady(2, null);
            }

            picSetRawFindRuleStatus.Visible = _design.GetStepStatus(2);
        }

        /// <summary>
        /// Step 4 stores the profile from the repository editor. The constructor limited that
        /// editor to the SupportFormalData repository types.
        /// </summary>
        private void repositoryProfileCtrl1_Leave(object sender, EventArgs e)
        {
            try
            {
                _design.SetStepReady(4, repositoryProfileCtrl1.GetRepositoryProfile());
            }
            catch
            {
                _design.SetStepReady(4, null);
            }

            // The storage tick follows GetStepStatus(4), just as the other handlers show their own
            // steps.
            picSetStorageStatus.Visible = _design.GetStepStatus(4);
        }
    }
}
