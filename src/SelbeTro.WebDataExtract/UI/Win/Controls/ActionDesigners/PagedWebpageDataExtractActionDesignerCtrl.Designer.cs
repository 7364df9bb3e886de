
namespace SelbeTro.WebDataExtract.UI.Win.Controls.ActionDesigners
{
    partial class PagedWebpageDataExtractActionDesignerCtrl
    {
        private System.ComponentModel.IContainer components = null;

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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lnkRawFindRule = new System.Windows.Forms.LinkLabel();
            this.lnkDataStruct = new System.Windows.Forms.LinkLabel();
            this.lnkPagingUrl = new System.Windows.Forms.LinkLabel();
            this.lnkUriSet = new System.Windows.Forms.LinkLabel();
            this.picSetUriSetStatus = new System.Windows.Forms.PictureBox();
            this.picSetRawFindRuleStatus = new System.Windows.Forms.PictureBox();
            this.picSetDataSturctStatus = new System.Windows.Forms.PictureBox();
            this.picSetPagingLinkStatus = new System.Windows.Forms.PictureBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.designWebpagePagingCtrl1 = new DesignWebpagePagingCtrl();
            this.designTargetRawDataFindRulesCtrl1 = new DesignTargetRawDataFindRulesCtrl();
            this.webUriSetCtrl1 = new WebUriSetCtrl();
            this.designTargetDataCtrl1 = new DesignTargetDataCtrl();
            this.lblNote = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSetUriSetStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetRawFindRuleStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetDataSturctStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetPagingLinkStatus)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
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
            this.tableLayoutPanel1.Controls.Add(this.lnkUriSet, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.picSetUriSetStatus, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.picSetRawFindRuleStatus, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.picSetDataSturctStatus, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.picSetPagingLinkStatus, 1, 4);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(441, 140);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lnkRawFindRule
            // 
            this.lnkRawFindRule.AutoSize = true;
            this.lnkRawFindRule.Location = new System.Drawing.Point(3, 42);
            this.lnkRawFindRule.Name = "lnkRawFindRule";
            this.lnkRawFindRule.Text = "2. Raw Data Finds";
            this.lnkRawFindRule.Size = new System.Drawing.Size(98, 13);
            this.lnkRawFindRule.TabIndex = 1;
            this.lnkRawFindRule.TabStop = true;
            this.lnkRawFindRule.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkRawFindRule_LinkClicked);
            // 
            // lnkDataStruct
            // 
            this.lnkDataStruct.AutoSize = true;
            this.lnkDataStruct.Location = new System.Drawing.Point(3, 74);
            this.lnkDataStruct.Name = "lnkDataStruct";
            this.lnkDataStruct.Text = "3. Data Structure";
            this.lnkDataStruct.Size = new System.Drawing.Size(108, 13);
            this.lnkDataStruct.TabIndex = 2;
            this.lnkDataStruct.TabStop = true;
            this.lnkDataStruct.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkDataStruct_LinkClicked);
            // 
            // lnkPagingUrl
            // 
            this.lnkPagingUrl.AutoSize = true;
            this.lnkPagingUrl.Location = new System.Drawing.Point(3, 106);
            this.lnkPagingUrl.Name = "lnkPagingUrl";
            this.lnkPagingUrl.Text = "4. Paging Link";
            this.lnkPagingUrl.Size = new System.Drawing.Size(112, 13);
            this.lnkPagingUrl.TabIndex = 3;
            this.lnkPagingUrl.TabStop = true;
            this.lnkPagingUrl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkPagingUrl_LinkClicked);
            // 
            // lnkUriSet
            // 
            this.lnkUriSet.AutoSize = true;
            this.lnkUriSet.Location = new System.Drawing.Point(3, 10);
            this.lnkUriSet.Name = "lnkUriSet";
            this.lnkUriSet.Text = "1. Query Set";
            this.lnkUriSet.Size = new System.Drawing.Size(70, 13);
            this.lnkUriSet.TabIndex = 0;
            this.lnkUriSet.TabStop = true;
            this.lnkUriSet.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkUriSet_LinkClicked);
            // 
            // picSetUriSetStatus
            // 
            this.picSetUriSetStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picSetUriSetStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picSetUriSetStatus.Image = Properties.Resources.Apply;
            this.picSetUriSetStatus.Location = new System.Drawing.Point(409, 13);
            this.picSetUriSetStatus.Name = "picSetUriSetStatus";
            this.picSetUriSetStatus.Size = new System.Drawing.Size(29, 26);
            this.picSetUriSetStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picSetUriSetStatus.TabIndex = 5;
            this.picSetUriSetStatus.TabStop = false;
            this.picSetUriSetStatus.Visible = false;
            // 
            // picSetRawFindRuleStatus
            // 
            this.picSetRawFindRuleStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picSetRawFindRuleStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picSetRawFindRuleStatus.Image = Properties.Resources.Apply;
            this.picSetRawFindRuleStatus.Location = new System.Drawing.Point(409, 45);
            this.picSetRawFindRuleStatus.Name = "picSetRawFindRuleStatus";
            this.picSetRawFindRuleStatus.Size = new System.Drawing.Size(29, 26);
            this.picSetRawFindRuleStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picSetRawFindRuleStatus.TabIndex = 5;
            this.picSetRawFindRuleStatus.TabStop = false;
            this.picSetRawFindRuleStatus.Visible = false;
            // 
            // picSetDataSturctStatus
            // 
            this.picSetDataSturctStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picSetDataSturctStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picSetDataSturctStatus.Image = Properties.Resources.Apply;
            this.picSetDataSturctStatus.Location = new System.Drawing.Point(409, 77);
            this.picSetDataSturctStatus.Name = "picSetDataSturctStatus";
            this.picSetDataSturctStatus.Size = new System.Drawing.Size(29, 26);
            this.picSetDataSturctStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picSetDataSturctStatus.TabIndex = 5;
            this.picSetDataSturctStatus.TabStop = false;
            this.picSetDataSturctStatus.Visible = false;
            // 
            // picSetPagingLinkStatus
            // 
            this.picSetPagingLinkStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picSetPagingLinkStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picSetPagingLinkStatus.Image = Properties.Resources.Apply;
            this.picSetPagingLinkStatus.Location = new System.Drawing.Point(409, 109);
            this.picSetPagingLinkStatus.Name = "picSetPagingLinkStatus";
            this.picSetPagingLinkStatus.Size = new System.Drawing.Size(29, 28);
            this.picSetPagingLinkStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picSetPagingLinkStatus.TabIndex = 5;
            this.picSetPagingLinkStatus.TabStop = false;
            this.picSetPagingLinkStatus.Visible = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(443, 588);
            this.splitContainer1.SplitterDistance = 142;
            this.splitContainer1.TabIndex = 1;
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.designWebpagePagingCtrl1);
            this.splitContainer2.Panel1.Controls.Add(this.designTargetRawDataFindRulesCtrl1);
            this.splitContainer2.Panel1.Controls.Add(this.webUriSetCtrl1);
            this.splitContainer2.Panel1.Controls.Add(this.designTargetDataCtrl1);
            this.splitContainer2.Panel2.Controls.Add(this.lblNote);
            this.splitContainer2.Size = new System.Drawing.Size(443, 442);
            this.splitContainer2.SplitterDistance = 360;
            this.splitContainer2.TabIndex = 0;
            // 
            // designWebpagePagingCtrl1
            // 
            this.designWebpagePagingCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.designWebpagePagingCtrl1.Location = new System.Drawing.Point(0, 0);
            this.designWebpagePagingCtrl1.Name = "designWebpagePagingCtrl1";
            this.designWebpagePagingCtrl1.RuleString = "";
            this.designWebpagePagingCtrl1.Size = new System.Drawing.Size(441, 358);
            this.designWebpagePagingCtrl1.TabIndex = 5;
            this.designWebpagePagingCtrl1.Leave += new System.EventHandler(this.designWebpagePagingCtrl1_Leave);
            // 
            // designTargetRawDataFindRulesCtrl1
            // 
            this.designTargetRawDataFindRulesCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.designTargetRawDataFindRulesCtrl1.Location = new System.Drawing.Point(0, 0);
            this.designTargetRawDataFindRulesCtrl1.Name = "designTargetRawDataFindRulesCtrl1";
            this.designTargetRawDataFindRulesCtrl1.RuleString = "";
            this.designTargetRawDataFindRulesCtrl1.Size = new System.Drawing.Size(441, 358);
            this.designTargetRawDataFindRulesCtrl1.TabIndex = 1;
            this.designTargetRawDataFindRulesCtrl1.Leave += new System.EventHandler(this.designTargetRawDataFindRulesCtrl1_Leave);
            // 
            // webUriSetCtrl1
            // 
            this.webUriSetCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webUriSetCtrl1.Location = new System.Drawing.Point(0, 0);
            this.webUriSetCtrl1.Name = "webUriSetCtrl1";
            this.webUriSetCtrl1.Size = new System.Drawing.Size(441, 358);
            this.webUriSetCtrl1.TabIndex = 0;
            this.webUriSetCtrl1.Leave += new System.EventHandler(this.webUriSetCtrl1_Leave);
            // 
            // designTargetDataCtrl1
            // 
            this.designTargetDataCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.designTargetDataCtrl1.HasFirstRowAsHeader = false;
            this.designTargetDataCtrl1.IsTabluar = false;
            this.designTargetDataCtrl1.Location = new System.Drawing.Point(0, 0);
            this.designTargetDataCtrl1.Name = "designTargetDataCtrl1";
            this.designTargetDataCtrl1.Size = new System.Drawing.Size(441, 358);
            this.designTargetDataCtrl1.TabIndex = 4;
            this.designTargetDataCtrl1.Leave += new System.EventHandler(this.designTargetDataCtrl1_Leave);
            // 
            // lblNote
            // 
            this.lblNote.AutoSize = true;
            this.lblNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNote.Location = new System.Drawing.Point(0, 0);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(38, 13);
            this.lblNote.TabIndex = 0;
            // 
            // PagedWebpageDataExtractActionDesignerCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "PagedWebpageDataExtractActionDesignerCtrl";
            this.Size = new System.Drawing.Size(443, 588);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSetUriSetStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetRawFindRuleStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetDataSturctStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetPagingLinkStatus)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.LinkLabel lnkUriSet;
        private System.Windows.Forms.LinkLabel lnkRawFindRule;
        private System.Windows.Forms.LinkLabel lnkDataStruct;
        private System.Windows.Forms.LinkLabel lnkPagingUrl;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.PictureBox picSetUriSetStatus;
        private System.Windows.Forms.PictureBox picSetRawFindRuleStatus;
        private System.Windows.Forms.PictureBox picSetDataSturctStatus;
        private System.Windows.Forms.PictureBox picSetPagingLinkStatus;
        private WebUriSetCtrl webUriSetCtrl1;
        private DesignTargetDataCtrl designTargetDataCtrl1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Label lblNote;
        private DesignTargetRawDataFindRulesCtrl designTargetRawDataFindRulesCtrl1;
        private DesignWebpagePagingCtrl designWebpagePagingCtrl1;
    }
}
