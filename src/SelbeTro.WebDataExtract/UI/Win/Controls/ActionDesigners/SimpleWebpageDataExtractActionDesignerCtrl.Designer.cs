namespace SelbeTro.WebDataExtract.UI.Win.Controls.ActionDesigners
{
    partial class SimpleWebpageDataExtractActionDesignerCtrl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lnkRawFindRule = new System.Windows.Forms.LinkLabel();
            this.lnkDataStruct = new System.Windows.Forms.LinkLabel();
            this.lnkUriSet = new System.Windows.Forms.LinkLabel();
            this.picSetUriSetStatus = new System.Windows.Forms.PictureBox();
            this.picSetRawFindRuleStatus = new System.Windows.Forms.PictureBox();
            this.picSetDataSturctStatus = new System.Windows.Forms.PictureBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.designTargetDataCtrl1 = new DesignTargetDataCtrl();
            this.designTargetRawDataFindRulesCtrl1 = new DesignTargetRawDataFindRulesCtrl();
            this.webUriSetCtrl1 = new WebUriSetCtrl();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSetUriSetStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetRawFindRuleStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetDataSturctStatus)).BeginInit();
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
            this.tableLayoutPanel1.Controls.Add(this.lnkUriSet, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.picSetUriSetStatus, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.picSetRawFindRuleStatus, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.picSetDataSturctStatus, 1, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(385, 134);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lnkRawFindRule
            // 
            this.lnkRawFindRule.AutoSize = true;
            this.lnkRawFindRule.Location = new System.Drawing.Point(3, 51);
            this.lnkRawFindRule.Name = "lnkRawFindRule";
            this.lnkRawFindRule.Size = new System.Drawing.Size(98, 13);
            this.lnkRawFindRule.TabIndex = 1;
            this.lnkRawFindRule.TabStop = true;
            this.lnkRawFindRule.Text = "2. Raw Data Finds";
            this.lnkRawFindRule.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkRawFindRule_LinkClicked);
            // 
            // lnkDataStruct
            // 
            this.lnkDataStruct.AutoSize = true;
            this.lnkDataStruct.Location = new System.Drawing.Point(3, 92);
            this.lnkDataStruct.Name = "lnkDataStruct";
            this.lnkDataStruct.Size = new System.Drawing.Size(108, 13);
            this.lnkDataStruct.TabIndex = 2;
            this.lnkDataStruct.TabStop = true;
            this.lnkDataStruct.Text = "3. Data Structure";
            this.lnkDataStruct.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkDataStruct_LinkClicked);
            // 
            // lnkUriSet
            // 
            this.lnkUriSet.AutoSize = true;
            this.lnkUriSet.Location = new System.Drawing.Point(3, 10);
            this.lnkUriSet.Name = "lnkUriSet";
            this.lnkUriSet.Size = new System.Drawing.Size(70, 13);
            this.lnkUriSet.TabIndex = 0;
            this.lnkUriSet.TabStop = true;
            this.lnkUriSet.Text = "1. Query Set";
            this.lnkUriSet.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkUriSet_LinkClicked);
            // 
            // picSetUriSetStatus
            // 
            this.picSetUriSetStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picSetUriSetStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picSetUriSetStatus.Image = global::SelbeTro.WebDataExtract.Properties.Resources.Apply;
            this.picSetUriSetStatus.Location = new System.Drawing.Point(353, 13);
            this.picSetUriSetStatus.Name = "picSetUriSetStatus";
            this.picSetUriSetStatus.Size = new System.Drawing.Size(29, 35);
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
            this.picSetRawFindRuleStatus.Location = new System.Drawing.Point(353, 54);
            this.picSetRawFindRuleStatus.Name = "picSetRawFindRuleStatus";
            this.picSetRawFindRuleStatus.Size = new System.Drawing.Size(29, 35);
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
            this.picSetDataSturctStatus.Location = new System.Drawing.Point(353, 95);
            this.picSetDataSturctStatus.Name = "picSetDataSturctStatus";
            this.picSetDataSturctStatus.Size = new System.Drawing.Size(29, 36);
            this.picSetDataSturctStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picSetDataSturctStatus.TabIndex = 5;
            this.picSetDataSturctStatus.TabStop = false;
            this.picSetDataSturctStatus.Visible = false;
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
            // designTargetRawDataFindRulesCtrl1
            // 
            this.designTargetRawDataFindRulesCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.designTargetRawDataFindRulesCtrl1.Location = new System.Drawing.Point(6, 14);
            this.designTargetRawDataFindRulesCtrl1.Name = "designTargetRawDataFindRulesCtrl1";
            this.designTargetRawDataFindRulesCtrl1.RuleString = "";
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
            // SimpleWebpageDataExtractActionDesignerCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "SimpleWebpageDataExtractActionDesignerCtrl";
            this.Size = new System.Drawing.Size(387, 560);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSetUriSetStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetRawFindRuleStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetDataSturctStatus)).EndInit();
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
        private System.Windows.Forms.SplitContainer splitContainer1;
        private WebUriSetCtrl webUriSetCtrl1;
        private DesignTargetRawDataFindRulesCtrl designTargetRawDataFindRulesCtrl1;
        private System.Windows.Forms.PictureBox picSetUriSetStatus;
        private System.Windows.Forms.PictureBox picSetRawFindRuleStatus;
        private System.Windows.Forms.PictureBox picSetDataSturctStatus;
        private DesignTargetDataCtrl designTargetDataCtrl1;
    }
}
