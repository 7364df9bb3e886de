namespace SelbeTro.WebDataExtract.UI.Win.Controls.ActionDesigners
{
    partial class ReadUrlListFromTextActionDesignerCtrl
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
            if (disposing && (components != null)) {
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
            this.label1 = new System.Windows.Forms.Label();
            this.lnkSelectURLFile = new System.Windows.Forms.LinkLabel();
            this.urlFileCtrl1 = new SelbeTro.WebDataExtract.UI.Win.Controls.Shared.UrlFileCtrl();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lnkSelectURLFile, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.urlFileCtrl1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(287, 464);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(4, 423);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(279, 40);
            this.label1.TabIndex = 0;
            this.label1.Text = "提示：从文本文件读入URL时，要求文本文件中每行只能有一个有效的URL。";
            // 
            // lnkSelectURLFile
            // 
            this.lnkSelectURLFile.AutoSize = true;
            this.lnkSelectURLFile.Location = new System.Drawing.Point(4, 1);
            this.lnkSelectURLFile.Name = "lnkSelectURLFile";
            this.lnkSelectURLFile.Size = new System.Drawing.Size(78, 13);
            this.lnkSelectURLFile.TabIndex = 1;
            this.lnkSelectURLFile.TabStop = true;
            this.lnkSelectURLFile.Text = "选择URL文件";
            // 
            // urlFileCtrl1
            // 
            this.urlFileCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.urlFileCtrl1.Location = new System.Drawing.Point(4, 25);
            this.urlFileCtrl1.Name = "urlFileCtrl1";
            this.urlFileCtrl1.Size = new System.Drawing.Size(279, 23);
            this.urlFileCtrl1.TabIndex = 2;
            // 
            // ReadUrlListFromTextActionDesignerCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ReadUrlListFromTextActionDesignerCtrl";
            this.Size = new System.Drawing.Size(287, 464);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel lnkSelectURLFile;
        private SelbeTro.WebDataExtract.UI.Win.Controls.Shared.UrlFileCtrl urlFileCtrl1;
    }
}
