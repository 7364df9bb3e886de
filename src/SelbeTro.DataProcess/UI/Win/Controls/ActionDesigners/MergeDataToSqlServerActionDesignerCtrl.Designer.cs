namespace SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners
{
    partial class MergeDataToSqlServerActionDesignerCtrl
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
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtJoinColumn = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.inputDataColumnMappingCtrl1 = new SelbeTro.DataProcess.UI.Win.Controls.InputDataColumnMappingCtrl();
            this.databaseRepositoryProfileCtrl1 = new SelbeTro.Common.UI.Win.Controls.DatabaseRepositoryProfileCtrl();
            this.lblNote = new System.Windows.Forms.Label();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.lnkSetJoinColumn = new System.Windows.Forms.LinkLabel();
            this.lnkColumnMapping = new System.Windows.Forms.LinkLabel();
            this.lnkSqlDbConn = new System.Windows.Forms.LinkLabel();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            this.splitContainer1.Panel1.Controls.Add(this.inputDataColumnMappingCtrl1);
            this.splitContainer1.Panel1.Controls.Add(this.databaseRepositoryProfileCtrl1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.lblNote);
            this.splitContainer1.Size = new System.Drawing.Size(653, 364);
            this.splitContainer1.SplitterDistance = 289;
            this.splitContainer1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.txtJoinColumn);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(0, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(650, 44);
            this.panel1.TabIndex = 1;
            // 
            // txtJoinColumn
            // 
            this.txtJoinColumn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtJoinColumn.Location = new System.Drawing.Point(73, 11);
            this.txtJoinColumn.Name = "txtJoinColumn";
            this.txtJoinColumn.Size = new System.Drawing.Size(574, 20);
            this.txtJoinColumn.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Join Column";
            // 
            // inputDataColumnMappingCtrl1
            // 
            this.inputDataColumnMappingCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputDataColumnMappingCtrl1.Location = new System.Drawing.Point(0, 0);
            this.inputDataColumnMappingCtrl1.Name = "inputDataColumnMappingCtrl1";
            this.inputDataColumnMappingCtrl1.Size = new System.Drawing.Size(653, 289);
            this.inputDataColumnMappingCtrl1.TabIndex = 1;
            // 
            // databaseRepositoryProfileCtrl1
            // 
            this.databaseRepositoryProfileCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.databaseRepositoryProfileCtrl1.Location = new System.Drawing.Point(3, 3);
            this.databaseRepositoryProfileCtrl1.Name = "databaseRepositoryProfileCtrl1";
            this.databaseRepositoryProfileCtrl1.Size = new System.Drawing.Size(650, 194);
            this.databaseRepositoryProfileCtrl1.TabIndex = 0;
            // 
            // lblNote
            // 
            this.lblNote.AutoSize = true;
            this.lblNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNote.Location = new System.Drawing.Point(0, 0);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(242, 65);
            this.lblNote.TabIndex = 0;
            this.lblNote.Text = "The action requires join column\'s data to be in the import data table. The join clause uses \'=\' as join operation." +
                "";
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.lnkSetJoinColumn);
            this.splitContainer2.Panel1.Controls.Add(this.lnkColumnMapping);
            this.splitContainer2.Panel1.Controls.Add(this.lnkSqlDbConn);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer1);
            this.splitContainer2.Size = new System.Drawing.Size(653, 442);
            this.splitContainer2.SplitterDistance = 74;
            this.splitContainer2.TabIndex = 1;
            // 
            // lnkSetJoinColumn
            // 
            this.lnkSetJoinColumn.AutoSize = true;
            this.lnkSetJoinColumn.Location = new System.Drawing.Point(3, 53);
            this.lnkSetJoinColumn.Name = "lnkSetJoinColumn";
            this.lnkSetJoinColumn.Size = new System.Drawing.Size(83, 13);
            this.lnkSetJoinColumn.TabIndex = 2;
            this.lnkSetJoinColumn.TabStop = true;
            this.lnkSetJoinColumn.Text = "Set Join Column";
            this.lnkSetJoinColumn.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSetDbConnectionString_LinkClicked);
            // 
            // lnkColumnMapping
            // 
            this.lnkColumnMapping.AutoSize = true;
            this.lnkColumnMapping.Location = new System.Drawing.Point(3, 27);
            this.lnkColumnMapping.Name = "lnkColumnMapping";
            this.lnkColumnMapping.Size = new System.Drawing.Size(86, 13);
            this.lnkColumnMapping.TabIndex = 1;
            this.lnkColumnMapping.TabStop = true;
            this.lnkColumnMapping.Text = "Column Mapping";
            this.lnkColumnMapping.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkInputMapping_LinkClicked);
            // 
            // lnkSqlDbConn
            // 
            this.lnkSqlDbConn.AutoSize = true;
            this.lnkSqlDbConn.Location = new System.Drawing.Point(3, 5);
            this.lnkSqlDbConn.Name = "lnkSqlDbConn";
            this.lnkSqlDbConn.Size = new System.Drawing.Size(119, 13);
            this.lnkSqlDbConn.TabIndex = 0;
            this.lnkSqlDbConn.TabStop = true;
            this.lnkSqlDbConn.Text = "SQL Server DB Connection";
            this.lnkSqlDbConn.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkDbConnectionConfiguration_LinkClicked);
            // 
            // MergeDataToSqlServerActionDesignerCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer2);
            this.Name = "MergeDataToSqlServerActionDesignerCtrl";
            this.Size = new System.Drawing.Size(653, 442);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private SelbeTro.Common.UI.Win.Controls.DatabaseRepositoryProfileCtrl databaseRepositoryProfileCtrl1;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.LinkLabel lnkColumnMapping;
        private System.Windows.Forms.LinkLabel lnkSqlDbConn;
        private InputDataColumnMappingCtrl inputDataColumnMappingCtrl1;
        private System.Windows.Forms.LinkLabel lnkSetJoinColumn;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtJoinColumn;
        private System.Windows.Forms.Label label1;


    }
}
