namespace SelbeTro.Extensions.Actions.ActionDesigners
{
    partial class ClickButtonByPathAndSubmitWebBrowserActionDesignerCtrl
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
            if (disposing && _helper != null)
                _helper.HtmlElementSelectedEvent -= helper_HtmlElementSelectedEvent;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.designTargetRawDataFindRulesCtrl1 = new SelbeTro.WebDataExtract.UI.Win.Controls.DesignTargetRawDataFindRulesCtrl();
            this.label1 = new System.Windows.Forms.Label();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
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
            this.splitContainer1.Panel1.Controls.Add(this.designTargetRawDataFindRulesCtrl1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.label1);
            this.splitContainer1.Size = new System.Drawing.Size(308, 382);
            this.splitContainer1.SplitterDistance = 335;
            this.splitContainer1.TabIndex = 0;
            // 
            // designTargetRawDataFindRulesCtrl1
            // 
            this.designTargetRawDataFindRulesCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.designTargetRawDataFindRulesCtrl1.Location = new System.Drawing.Point(0, 0);
            this.designTargetRawDataFindRulesCtrl1.Name = "designTargetRawDataFindRulesCtrl1";
            this.designTargetRawDataFindRulesCtrl1.RuleString = "";
            this.designTargetRawDataFindRulesCtrl1.Size = new System.Drawing.Size(308, 335);
            this.designTargetRawDataFindRulesCtrl1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(231, 26);
            this.label1.TabIndex = 0;
            this.label1.Text = "在左上面，与此同时，在浏览器控件中选中要点击的按钮。";
            // 
            // ClickButtonByPathAndSubmitWebBrowserActionDesignerCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ClickButtonByPathAndSubmitWebBrowserActionDesignerCtrl";
            this.Size = new System.Drawing.Size(308, 382);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public ClickButtonByPathAndSubmitWebBrowserActionDesignerCtrl()
        {
            InitializeComponent();
        }
        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private WebDataExtract.UI.Win.Controls.DesignTargetRawDataFindRulesCtrl designTargetRawDataFindRulesCtrl1;
        private System.Windows.Forms.Label label1;
    }
}
