namespace SelbeTro.WebDataExtract.UI.Win.Controls {
    partial class WebdataPagedExtractFlowDesignerCtrl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebdataPagedExtractFlowDesignerCtrl));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lnkRawFindRule = new System.Windows.Forms.LinkLabel();
            this.lnkDataStruct = new System.Windows.Forms.LinkLabel();
            this.lnkPagingUrl = new System.Windows.Forms.LinkLabel();
            this.lnkStorage = new System.Windows.Forms.LinkLabel();
            this.lnkUriSet = new System.Windows.Forms.LinkLabel();
            this.picSetUriSetStatus = new System.Windows.Forms.PictureBox();
            this.picSetRawFindRuleStatus = new System.Windows.Forms.PictureBox();
            this.picSetDataSturctStatus = new System.Windows.Forms.PictureBox();
            this.picSetPagingLinkStatus = new System.Windows.Forms.PictureBox();
            this.picSetStorageStatus = new System.Windows.Forms.PictureBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.designTargetDataCtrl1 = new SelbeTro.WebDataExtract.UI.Win.Controls.DesignTargetDataCtrl();
            this.repositoryProfileCtrl1 = new SelbeTro.Common.UI.Win.Controls.RepositoryProfileCtrl();
            this.designTargetRawDataFindRulesCtrl1 = new SelbeTro.WebDataExtract.UI.Win.Controls.DesignTargetRawDataFindRulesCtrl();
            this.designWebpagePagingCtrl1 = new SelbeTro.WebDataExtract.UI.Win.Controls.DesignWebpagePagingCtrl();
            this.webUriSetCtrl1 = new SelbeTro.WebDataExtract.UI.Win.Controls.WebUriSetCtrl();
            this.tableLayoutPanel1.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.picSetUriSetStatus ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.picSetRawFindRuleStatus ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.picSetDataSturctStatus ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.picSetPagingLinkStatus ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.picSetStorageStatus ) ).BeginInit();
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
            this.tableLayoutPanel1.Controls.Add(this.lnkPagingUrl, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lnkStorage, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.lnkUriSet, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.picSetUriSetStatus, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.picSetRawFindRuleStatus, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.picSetDataSturctStatus, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.picSetPagingLinkStatus, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.picSetStorageStatus, 1, 5);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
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
            this.lnkRawFindRule.Text = "RawDataFindRules";
            this.lnkRawFindRule.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.lnkRawFindRule_LinkClicked );
            // 
            // lnkDataStruct
            // 
            this.lnkDataStruct.AutoSize = true;
            this.lnkDataStruct.Location = new System.Drawing.Point(3, 58);
            this.lnkDataStruct.Name = "lnkDataStruct";
            this.lnkDataStruct.Size = new System.Drawing.Size(108, 13);
            this.lnkDataStruct.TabIndex = 2;
            this.lnkDataStruct.TabStop = true;
            this.lnkDataStruct.Text = "TargetDataStructure";
            this.lnkDataStruct.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.lnkDataStruct_LinkClicked );
            // 
            // lnkPagingUrl
            // 
            this.lnkPagingUrl.AutoSize = true;
            this.lnkPagingUrl.Location = new System.Drawing.Point(3, 82);
            this.lnkPagingUrl.Name = "lnkPagingUrl";
            this.lnkPagingUrl.Size = new System.Drawing.Size(112, 13);
            this.lnkPagingUrl.TabIndex = 3;
            this.lnkPagingUrl.TabStop = true;
            this.lnkPagingUrl.Text = "Page Navigation Rules";
            this.lnkPagingUrl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.lnkPagingUrl_LinkClicked );
            // 
            // lnkStorage
            // 
            this.lnkStorage.AutoSize = true;
            this.lnkStorage.Location = new System.Drawing.Point(3, 106);
            this.lnkStorage.Name = "lnkStorage";
            this.lnkStorage.Size = new System.Drawing.Size(44, 13);
            this.lnkStorage.TabIndex = 4;
            this.lnkStorage.TabStop = true;
            this.lnkStorage.Text = "RawLib";
            this.lnkStorage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.lnkStorage_LinkClicked );
            // 
            // lnkUriSet
            // 
            this.lnkUriSet.AutoSize = true;
            this.lnkUriSet.Location = new System.Drawing.Point(3, 10);
            this.lnkUriSet.Name = "lnkUriSet";
            this.lnkUriSet.Size = new System.Drawing.Size(70, 13);
            this.lnkUriSet.TabIndex = 0;
            this.lnkUriSet.TabStop = true;
            this.lnkUriSet.Text = "WebpageUrl";
            this.lnkUriSet.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.lnkUriSet_LinkClicked );
            // 
            // picSetUriSetStatus
            // 
            this.picSetUriSetStatus.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "picSetUriSetStatus.BackgroundImage" ) ) );
            this.picSetUriSetStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picSetUriSetStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picSetUriSetStatus.Location = new System.Drawing.Point(353, 13);
            this.picSetUriSetStatus.Name = "picSetUriSetStatus";
            this.picSetUriSetStatus.Size = new System.Drawing.Size(29, 18);
            this.picSetUriSetStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picSetUriSetStatus.TabIndex = 5;
            this.picSetUriSetStatus.TabStop = false;
            this.picSetUriSetStatus.Visible = false;
            // 
            // picSetRawFindRuleStatus
            // 
            this.picSetRawFindRuleStatus.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "picSetRawFindRuleStatus.BackgroundImage" ) ) );
            this.picSetRawFindRuleStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picSetRawFindRuleStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picSetRawFindRuleStatus.Location = new System.Drawing.Point(353, 37);
            this.picSetRawFindRuleStatus.Name = "picSetRawFindRuleStatus";
            this.picSetRawFindRuleStatus.Size = new System.Drawing.Size(29, 18);
            this.picSetRawFindRuleStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picSetRawFindRuleStatus.TabIndex = 5;
            this.picSetRawFindRuleStatus.TabStop = false;
            this.picSetRawFindRuleStatus.Visible = false;
            // 
            // picSetDataSturctStatus
            // 
            this.picSetDataSturctStatus.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "picSetDataSturctStatus.BackgroundImage" ) ) );
            this.picSetDataSturctStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picSetDataSturctStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picSetDataSturctStatus.Location = new System.Drawing.Point(353, 61);
            this.picSetDataSturctStatus.Name = "picSetDataSturctStatus";
            this.picSetDataSturctStatus.Size = new System.Drawing.Size(29, 18);
            this.picSetDataSturctStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picSetDataSturctStatus.TabIndex = 5;
            this.picSetDataSturctStatus.TabStop = false;
            this.picSetDataSturctStatus.Visible = false;
            // 
            // picSetPagingLinkStatus
            // 
            this.picSetPagingLinkStatus.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "picSetPagingLinkStatus.BackgroundImage" ) ) );
            this.picSetPagingLinkStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picSetPagingLinkStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picSetPagingLinkStatus.Location = new System.Drawing.Point(353, 85);
            this.picSetPagingLinkStatus.Name = "picSetPagingLinkStatus";
            this.picSetPagingLinkStatus.Size = new System.Drawing.Size(29, 18);
            this.picSetPagingLinkStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picSetPagingLinkStatus.TabIndex = 5;
            this.picSetPagingLinkStatus.TabStop = false;
            this.picSetPagingLinkStatus.Visible = false;
            // 
            // picSetStorageStatus
            // 
            this.picSetStorageStatus.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "picSetStorageStatus.BackgroundImage" ) ) );
            this.picSetStorageStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picSetStorageStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picSetStorageStatus.Location = new System.Drawing.Point(353, 109);
            this.picSetStorageStatus.Name = "picSetStorageStatus";
            this.picSetStorageStatus.Size = new System.Drawing.Size(29, 22);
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
            this.splitContainer1.Panel2.Controls.Add(this.designWebpagePagingCtrl1);
            this.splitContainer1.Panel2.Controls.Add(this.webUriSetCtrl1);
            this.splitContainer1.Size = new System.Drawing.Size(387, 560);
            this.splitContainer1.SplitterDistance = 136;
            this.splitContainer1.TabIndex = 1;
            // 
            // designTargetDataCtrl1
            // 
            this.designTargetDataCtrl1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.designTargetDataCtrl1.HasFirstRowAsHeader = false;
            this.designTargetDataCtrl1.IsTabluar = false;
            this.designTargetDataCtrl1.Location = new System.Drawing.Point(2, 0);
            this.designTargetDataCtrl1.Name = "designTargetDataCtrl1";
            this.designTargetDataCtrl1.Size = new System.Drawing.Size(381, 415);
            this.designTargetDataCtrl1.TabIndex = 4;
            this.designTargetDataCtrl1.Leave += new System.EventHandler( this.designTargetDataCtrl1_Leave );
            // 
            // repositoryProfileCtrl1
            // 
            this.repositoryProfileCtrl1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.repositoryProfileCtrl1.Location = new System.Drawing.Point(2, 3);
            this.repositoryProfileCtrl1.Name = "repositoryProfileCtrl1";
            this.repositoryProfileCtrl1.Size = new System.Drawing.Size(381, 412);
            this.repositoryProfileCtrl1.TabIndex = 3;
            this.repositoryProfileCtrl1.Leave += new System.EventHandler( this.repositoryProfileCtrl1_Leave );
            // 
            // designTargetRawDataFindRulesCtrl1
            // 
            this.designTargetRawDataFindRulesCtrl1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.designTargetRawDataFindRulesCtrl1.Location = new System.Drawing.Point(6, 14);
            this.designTargetRawDataFindRulesCtrl1.Name = "designTargetRawDataFindRulesCtrl1";
            this.designTargetRawDataFindRulesCtrl1.Size = new System.Drawing.Size(367, 125);
            this.designTargetRawDataFindRulesCtrl1.TabIndex = 2;
            this.designTargetRawDataFindRulesCtrl1.Leave += new System.EventHandler( this.designTargetRawDataFindRulesCtrl1_Leave );
            // 
            // designWebpagePagingCtrl1
            // 
            this.designWebpagePagingCtrl1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.designWebpagePagingCtrl1.Location = new System.Drawing.Point(3, 14);
            this.designWebpagePagingCtrl1.Name = "designWebpagePagingCtrl1";
            this.designWebpagePagingCtrl1.Size = new System.Drawing.Size(373, 133);
            this.designWebpagePagingCtrl1.TabIndex = 1;
            this.designWebpagePagingCtrl1.Leave += new System.EventHandler( this.designWebpagePagingCtrl1_Leave );
            // 
            // webUriSetCtrl1
            // 
            this.webUriSetCtrl1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.webUriSetCtrl1.Location = new System.Drawing.Point(2, 14);
            this.webUriSetCtrl1.Name = "webUriSetCtrl1";
            this.webUriSetCtrl1.Size = new System.Drawing.Size(380, 188);
            this.webUriSetCtrl1.TabIndex = 0;
            this.webUriSetCtrl1.Leave += new System.EventHandler( this.webUriSetCtrl1_Leave );
            // 
            // WebdataPagedExtractFlowDesignerCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "WebdataPagedExtractFlowDesignerCtrl";
            this.Size = new System.Drawing.Size(387, 560);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.picSetUriSetStatus ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.picSetRawFindRuleStatus ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.picSetDataSturctStatus ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.picSetPagingLinkStatus ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.picSetStorageStatus ) ).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.LinkLabel lnkUriSet;
        private System.Windows.Forms.LinkLabel lnkRawFindRule;
        private System.Windows.Forms.LinkLabel lnkDataStruct;
        private System.Windows.Forms.LinkLabel lnkPagingUrl;
        private System.Windows.Forms.LinkLabel lnkStorage;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.PictureBox picSetUriSetStatus;
        private System.Windows.Forms.PictureBox picSetRawFindRuleStatus;
        private System.Windows.Forms.PictureBox picSetDataSturctStatus;
        private System.Windows.Forms.PictureBox picSetPagingLinkStatus;
        private System.Windows.Forms.PictureBox picSetStorageStatus;
        private WebUriSetCtrl webUriSetCtrl1;
        private DesignTargetDataCtrl designTargetDataCtrl1;
        private SelbeTro.Common.UI.Win.Controls.RepositoryProfileCtrl repositoryProfileCtrl1;
        private DesignTargetRawDataFindRulesCtrl designTargetRawDataFindRulesCtrl1;
        private DesignWebpagePagingCtrl designWebpagePagingCtrl1;
    }
}
