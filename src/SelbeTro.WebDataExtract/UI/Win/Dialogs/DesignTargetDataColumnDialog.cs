/*
 * A form hosting a TargetDataColumnDetailCtrl that either edits a given TargetDataColumn or builds
 * a new one, optionally prefilled from an HtmlElement. Callers supply the column through the
 * constructor or SetColumn, and the HTML node through SetHtmlNode. On OK the control updates the
 * held column or creates one, and DialogResult becomes OK only when that succeeds. GetColumn then
 * returns the column held by the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SelbeTro.WebDataExtract.UI.Win.Controls;

namespace SelbeTro.WebDataExtract.UI.Win.Dialogs
{
    public class DesignTargetDataColumnDialog : Form
    {
        /// <summary>
        /// Null means OK or GetColumn will create a new entity instead of updating one.
        /// </summary>
        private TargetDataColumn _column;
        private HtmlElement _html;

        public DesignTargetDataColumnDialog()
        {
            InitializeComponent();
        }

        public DesignTargetDataColumnDialog(TargetDataColumn column)
        {
            InitializeComponent();
            SetColumn(column);
        }

        public void SetColumnIndicatorAvailableTypes(int value)
        {
            // Passes the value unchanged to the indicator control.
            targetDataColumnDetailCtrl1.ColumnIndicatorCtrl.SetIndicatorType(value);
        }

        /// <summary>
        /// only set the background dom tree
        /// </summary>
        /// <param name="column"></param>
        public void SetColumn(TargetDataColumn column)
        {
            // Passing null drops any held column without touching the control, so the next OK or
            // GetColumn creates a new entity.
            _column = column;
            if (_column != null)
                targetDataColumnDetailCtrl1.Edit(_column);
        }

        public void SetHtmlNode(HtmlElement html)
        {
            _html = html;
            if (_html != null)
                targetDataColumnDetailCtrl1.AutoFill(null, _html, false);
        }

        public void SetHtmlNode(HtmlElement html, string recommendColName)
        {
            _html = html;
            if (_html != null)
                targetDataColumnDetailCtrl1.AutoFill(null, _html, false, recommendColName);
        }

        /// <summary>
        /// After OK has created a column, _column is no longer null, so this call updates that same
        /// column instead of creating a second one; the result of UpdateEntity is ignored here.
        /// </summary>
        public TargetDataColumn GetColumn()
        {
            if (_column != null)
                targetDataColumnDetailCtrl1.UpdateEntity(_column);
            else _column = targetDataColumnDetailCtrl1.CreateEntity();

            return _column;
        }



        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without setting DialogResult.
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (_column != null)
                {
                    // A false result leaves DialogResult unset, so the form stays open; assigning
                    // OK closes a form shown with ShowDialog.
                    if (targetDataColumnDetailCtrl1.UpdateEntity(_column))
                        DialogResult = DialogResult.OK;
                }
                else
                {
                    _column = targetDataColumnDetailCtrl1.CreateEntity();
                    // If CreateEntity returns null, _column stays null and the form stays open.
                    if (_column != null)
                        DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                // The dialog stays open and tells why the column was not saved.
                SelbeTro.Common.UI.Win.UserMessage.ShowError(ex.Message);
            }
        }

        private IContainer components = null;
        private TargetDataColumnDetailCtrl targetDataColumnDetailCtrl1;
        private Button btnOK;
        private Button btnCancel;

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
            this.targetDataColumnDetailCtrl1 = new TargetDataColumnDetailCtrl();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // targetDataColumnDetailCtrl1
            // 
            this.targetDataColumnDetailCtrl1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                | AnchorStyles.Left)
                | AnchorStyles.Right)));
            this.targetDataColumnDetailCtrl1.IsTabular = false;
            this.targetDataColumnDetailCtrl1.Location = new Point(12, 12);
            this.targetDataColumnDetailCtrl1.Name = "targetDataColumnDetailCtrl1";
            this.targetDataColumnDetailCtrl1.Size = new Size(485, 400);
            this.targetDataColumnDetailCtrl1.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom;
            this.btnOK.Location = new Point(176, 418);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom;
            this.btnCancel.Location = new Point(257, 418);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // DesignTargetDataColumnDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(509, 453);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.targetDataColumnDetailCtrl1);
            this.Name = "DesignTargetDataColumnDialog";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Target Data Column Designer";
            this.ResumeLayout(false);
        }
    }
}
