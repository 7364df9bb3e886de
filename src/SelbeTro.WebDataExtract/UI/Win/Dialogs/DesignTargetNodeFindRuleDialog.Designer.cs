namespace SelbeTro.WebDataExtract.UI.Win.Dialogs
{
    partial class DesignTargetNodeFindRuleDialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtByCounterTagName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtByNodeIdAttrValue = new System.Windows.Forms.TextBox();
            this.lblByNodeAttrTitle = new System.Windows.Forms.Label();
            this.txtByNodeIdTagName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtRuleString = new System.Windows.Forms.TextBox();
            this.btnAppend = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.txtByNodeIndexTagName = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.nudNodeCountIndex = new System.Windows.Forms.NumericUpDown();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbtInnerTextLikeOption = new System.Windows.Forms.RadioButton();
            this.rbtInnerHTMLLikeOption = new System.Windows.Forms.RadioButton();
            this.rbtByRegxOption = new System.Windows.Forms.RadioButton();
            this.rbtByIdOption = new System.Windows.Forms.RadioButton();
            this.rbtByClassOption = new System.Windows.Forms.RadioButton();
            this.btnAppendB = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.nudNodeIndex = new System.Windows.Forms.NumericUpDown();
            this.btnAppendA = new System.Windows.Forms.Button();
            this.htmlElementViewerCtrl1 = new SelbeTro.WebBrowserX.IE.Controls.HtmlElementViewerCtrl();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNodeCountIndex)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNodeIndex)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(480, 465);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(561, 465);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 55);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Count Index:";
            // 
            // txtByCounterTagName
            // 
            this.txtByCounterTagName.Location = new System.Drawing.Point(99, 19);
            this.txtByCounterTagName.Name = "txtByCounterTagName";
            this.txtByCounterTagName.Size = new System.Drawing.Size(203, 20);
            this.txtByCounterTagName.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(29, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Tag Name:";
            // 
            // txtByNodeIdAttrValue
            // 
            this.txtByNodeIdAttrValue.Location = new System.Drawing.Point(172, 57);
            this.txtByNodeIdAttrValue.Name = "txtByNodeIdAttrValue";
            this.txtByNodeIdAttrValue.Size = new System.Drawing.Size(172, 20);
            this.txtByNodeIdAttrValue.TabIndex = 3;
            // 
            // lblByNodeAttrTitle
            // 
            this.lblByNodeAttrTitle.AutoSize = true;
            this.lblByNodeAttrTitle.Location = new System.Drawing.Point(7, 60);
            this.lblByNodeAttrTitle.Name = "lblByNodeAttrTitle";
            this.lblByNodeAttrTitle.Size = new System.Drawing.Size(148, 13);
            this.lblByNodeAttrTitle.TabIndex = 2;
            this.lblByNodeAttrTitle.Text = "Attribute Value / Expression:";
            // 
            // txtByNodeIdTagName
            // 
            this.txtByNodeIdTagName.Location = new System.Drawing.Point(147, 22);
            this.txtByNodeIdTagName.Name = "txtByNodeIdTagName";
            this.txtByNodeIdTagName.Size = new System.Drawing.Size(197, 20);
            this.txtByNodeIdTagName.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(29, 25);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(108, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "HTML Tag Name:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(374, 367);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(84, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Rule String:";
            // 
            // txtRuleString
            // 
            this.txtRuleString.Location = new System.Drawing.Point(374, 383);
            this.txtRuleString.Multiline = true;
            this.txtRuleString.Name = "txtRuleString";
            this.txtRuleString.Size = new System.Drawing.Size(357, 68);
            this.txtRuleString.TabIndex = 9;
            // 
            // btnAppend
            // 
            this.btnAppend.Location = new System.Drawing.Point(269, 77);
            this.btnAppend.Name = "btnAppend";
            this.btnAppend.Size = new System.Drawing.Size(75, 23);
            this.btnAppend.TabIndex = 10;
            this.btnAppend.Text = "Append";
            this.btnAppend.UseVisualStyleBackColor = true;
            this.btnAppend.Click += new System.EventHandler(this.btnAppend_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(44, 58);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(36, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "Index:";
            // 
            // txtByNodeIndexTagName
            // 
            this.txtByNodeIndexTagName.Location = new System.Drawing.Point(86, 25);
            this.txtByNodeIndexTagName.Name = "txtByNodeIndexTagName";
            this.txtByNodeIndexTagName.Size = new System.Drawing.Size(149, 20);
            this.txtByNodeIndexTagName.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(20, 28);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(60, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Tag Name:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.nudNodeCountIndex);
            this.groupBox1.Controls.Add(this.txtByCounterTagName);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btnAppend);
            this.groupBox1.Location = new System.Drawing.Point(378, 238);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(353, 106);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Find by Counter";
            // 
            // nudNodeCountIndex
            // 
            this.nudNodeCountIndex.Location = new System.Drawing.Point(102, 55);
            this.nudNodeCountIndex.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nudNodeCountIndex.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNodeCountIndex.Name = "nudNodeCountIndex";
            this.nudNodeCountIndex.Size = new System.Drawing.Size(120, 20);
            this.nudNodeCountIndex.TabIndex = 11;
            this.nudNodeCountIndex.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rbtInnerTextLikeOption);
            this.groupBox2.Controls.Add(this.rbtInnerHTMLLikeOption);
            this.groupBox2.Controls.Add(this.rbtByRegxOption);
            this.groupBox2.Controls.Add(this.rbtByIdOption);
            this.groupBox2.Controls.Add(this.rbtByClassOption);
            this.groupBox2.Controls.Add(this.btnAppendB);
            this.groupBox2.Controls.Add(this.txtByNodeIdAttrValue);
            this.groupBox2.Controls.Add(this.txtByNodeIdTagName);
            this.groupBox2.Controls.Add(this.lblByNodeAttrTitle);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Location = new System.Drawing.Point(378, 99);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(353, 133);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Find by Attribute";
            // 
            // rbtInnerTextLikeOption
            // 
            this.rbtInnerTextLikeOption.AutoSize = true;
            this.rbtInnerTextLikeOption.Location = new System.Drawing.Point(121, 109);
            this.rbtInnerTextLikeOption.Name = "rbtInnerTextLikeOption";
            this.rbtInnerTextLikeOption.Size = new System.Drawing.Size(92, 17);
            this.rbtInnerTextLikeOption.TabIndex = 9;
            this.rbtInnerTextLikeOption.Text = "InnerText Like";
            this.rbtInnerTextLikeOption.UseVisualStyleBackColor = true;
            this.rbtInnerTextLikeOption.Click += new System.EventHandler(this.rbtInnerTextLikeOption_Click);
            // 
            // rbtInnerHTMLLikeOption
            // 
            this.rbtInnerHTMLLikeOption.AutoSize = true;
            this.rbtInnerHTMLLikeOption.Location = new System.Drawing.Point(15, 109);
            this.rbtInnerHTMLLikeOption.Name = "rbtInnerHTMLLikeOption";
            this.rbtInnerHTMLLikeOption.Size = new System.Drawing.Size(101, 17);
            this.rbtInnerHTMLLikeOption.TabIndex = 8;
            this.rbtInnerHTMLLikeOption.Text = "InnerHTML Like";
            this.rbtInnerHTMLLikeOption.UseVisualStyleBackColor = true;
            this.rbtInnerHTMLLikeOption.Click += new System.EventHandler(this.rbtInnerHTMLLikeOption_Click);
            // 
            // rbtByRegxOption
            // 
            this.rbtByRegxOption.AutoSize = true;
            this.rbtByRegxOption.Location = new System.Drawing.Point(147, 85);
            this.rbtByRegxOption.Name = "rbtByRegxOption";
            this.rbtByRegxOption.Size = new System.Drawing.Size(67, 17);
            this.rbtByRegxOption.TabIndex = 7;
            this.rbtByRegxOption.Text = "By Regex";
            this.rbtByRegxOption.UseVisualStyleBackColor = true;
            this.rbtByRegxOption.Click += new System.EventHandler(this.rbtByRegxOption_Click);
            // 
            // rbtByIdOption
            // 
            this.rbtByIdOption.AutoSize = true;
            this.rbtByIdOption.Location = new System.Drawing.Point(87, 85);
            this.rbtByIdOption.Name = "rbtByIdOption";
            this.rbtByIdOption.Size = new System.Drawing.Size(49, 17);
            this.rbtByIdOption.TabIndex = 6;
            this.rbtByIdOption.Text = "By Id";
            this.rbtByIdOption.UseVisualStyleBackColor = true;
            this.rbtByIdOption.Click += new System.EventHandler(this.rbtByIdOption_Click);
            // 
            // rbtByClassOption
            // 
            this.rbtByClassOption.AutoSize = true;
            this.rbtByClassOption.Checked = true;
            this.rbtByClassOption.Location = new System.Drawing.Point(15, 85);
            this.rbtByClassOption.Name = "rbtByClassOption";
            this.rbtByClassOption.Size = new System.Drawing.Size(65, 17);
            this.rbtByClassOption.TabIndex = 5;
            this.rbtByClassOption.TabStop = true;
            this.rbtByClassOption.Text = "By Class";
            this.rbtByClassOption.UseVisualStyleBackColor = true;
            this.rbtByClassOption.Click += new System.EventHandler(this.rbtByClassOption_Click);
            // 
            // btnAppendB
            // 
            this.btnAppendB.Location = new System.Drawing.Point(269, 103);
            this.btnAppendB.Name = "btnAppendB";
            this.btnAppendB.Size = new System.Drawing.Size(75, 23);
            this.btnAppendB.TabIndex = 4;
            this.btnAppendB.Text = "Append";
            this.btnAppendB.UseVisualStyleBackColor = true;
            this.btnAppendB.Click += new System.EventHandler(this.btnAppendB_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.nudNodeIndex);
            this.groupBox3.Controls.Add(this.btnAppendA);
            this.groupBox3.Controls.Add(this.txtByNodeIndexTagName);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Location = new System.Drawing.Point(378, 5);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(353, 88);
            this.groupBox3.TabIndex = 14;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Find by Node Index";
            // 
            // nudNodeIndex
            // 
            this.nudNodeIndex.Location = new System.Drawing.Point(86, 58);
            this.nudNodeIndex.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nudNodeIndex.Name = "nudNodeIndex";
            this.nudNodeIndex.Size = new System.Drawing.Size(120, 20);
            this.nudNodeIndex.TabIndex = 5;
            // 
            // btnAppendA
            // 
            this.btnAppendA.Location = new System.Drawing.Point(269, 55);
            this.btnAppendA.Name = "btnAppendA";
            this.btnAppendA.Size = new System.Drawing.Size(75, 23);
            this.btnAppendA.TabIndex = 4;
            this.btnAppendA.Text = "Append";
            this.btnAppendA.UseVisualStyleBackColor = true;
            this.btnAppendA.Click += new System.EventHandler(this.btnAppendA_Click);
            // 
            // htmlElementViewerCtrl1
            // 
            this.htmlElementViewerCtrl1.CurrentNode = null;
            this.htmlElementViewerCtrl1.Location = new System.Drawing.Point(12, 12);
            this.htmlElementViewerCtrl1.Name = "htmlElementViewerCtrl1";
            this.htmlElementViewerCtrl1.Size = new System.Drawing.Size(337, 476);
            this.htmlElementViewerCtrl1.TabIndex = 11;
            this.htmlElementViewerCtrl1.HtmlElementSelected += new SelbeTro.WebBrowserX.IE.OnHtmlElementSelectedEventHandler(this.htmlElementViewerCtrl1_HtmlElementSelected);
            // 
            // DesignTargetNodeFindRuleDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(743, 500);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.htmlElementViewerCtrl1);
            this.Controls.Add(this.txtRuleString);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DesignTargetNodeFindRuleDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Design Target Node Find Rule";
            this.Load += new System.EventHandler(this.DesignTargetNodeFindRuleDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNodeCountIndex)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNodeIndex)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtByCounterTagName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtRuleString;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnAppend;
        private System.Windows.Forms.TextBox txtByNodeIdTagName;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtByNodeIndexTagName;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtByNodeIdAttrValue;
        private System.Windows.Forms.Label lblByNodeAttrTitle;
        private SelbeTro.WebBrowserX.IE.Controls.HtmlElementViewerCtrl htmlElementViewerCtrl1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton rbtByRegxOption;
        private System.Windows.Forms.RadioButton rbtByIdOption;
        private System.Windows.Forms.RadioButton rbtByClassOption;
        private System.Windows.Forms.Button btnAppendB;
        private System.Windows.Forms.Button btnAppendA;
        private System.Windows.Forms.NumericUpDown nudNodeIndex;
        private System.Windows.Forms.RadioButton rbtInnerTextLikeOption;
        private System.Windows.Forms.RadioButton rbtInnerHTMLLikeOption;
        private System.Windows.Forms.NumericUpDown nudNodeCountIndex;
    }
}
