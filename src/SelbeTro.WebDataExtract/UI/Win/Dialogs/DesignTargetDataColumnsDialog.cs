/*
 * Modal dialog for defining the target data columns extracted from one HTML element, with a tree
 * view of the element on the left and a column list and detail editor on the right. The list
 * control works over the dialog's own _columns list: SetDesignedColumns fills it before the dialog
 * is shown, and GetDesignedColumns reads the result back from the list control afterwards. The
 * _isCreatingNew flag decides whether Submit adds a new column or updates the selected one.
 * Opening the dialog and pressing New set it; a successful add, a delete or a list selection clear
 * it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using HtmlHelper = SelbeTro.WebDataExtract.Html.IE.HtmlElementHelper;

namespace SelbeTro.WebDataExtract.UI.Win.Dialogs
{
    public class DesignTargetDataColumnsDialog : Form
    {
        #region designer

        private SelbeTro.WebBrowserX.IE.Controls.HtmlElementViewerCtrl htmlElementViewerCtrl1;
        private SelbeTro.WebDataExtract.UI.Win.Controls.TargetDataColumnDetailCtrl targetDataColumnDetailCtrl1;
        private SelbeTro.WebDataExtract.UI.Win.Controls.TargetDataColumnsListCtrl targetDataColumnsListCtrl1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnAutoGenerate;
        private System.Windows.Forms.Button btnCancel;
        private Label lblSettings;
        private Button btnDeleteColumn;
        private Button btnNewColumn;
        private Button btnSubmitColumn;
        private IContainer components = null;
        #endregion

        #region members
        /// <summary>
        /// Root element the columns are designed for; it goes to auto-generation and to the detail
        /// control's AutoFill.
        /// </summary>
        HtmlElement _htmlnode;
        bool _istabular;
        bool _firstrowasheader;
        /// <summary>
        /// Column list shared with targetDataColumnsListCtrl1 through LinkColumnList in InitForm.
        /// </summary>
        List<TargetDataColumn> _columns;
        /// <summary>
        /// True when Submit should create and add a new column, false when it should update the
        /// list's selected column.
        /// </summary>
        bool _isCreatingNew;
        #endregion

        #region dispose

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Initialze
        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAutoGenerate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblSettings = new System.Windows.Forms.Label();
            this.btnDeleteColumn = new System.Windows.Forms.Button();
            this.btnNewColumn = new System.Windows.Forms.Button();
            this.btnSubmitColumn = new System.Windows.Forms.Button();
            this.targetDataColumnsListCtrl1 = new SelbeTro.WebDataExtract.UI.Win.Controls.TargetDataColumnsListCtrl();
            this.targetDataColumnDetailCtrl1 = new SelbeTro.WebDataExtract.UI.Win.Controls.TargetDataColumnDetailCtrl();
            this.htmlElementViewerCtrl1 = new SelbeTro.WebBrowserX.IE.Controls.HtmlElementViewerCtrl();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(665, 560);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnAutoGenerate
            // 
            this.btnAutoGenerate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAutoGenerate.Location = new System.Drawing.Point(534, 560);
            this.btnAutoGenerate.Name = "btnAutoGenerate";
            this.btnAutoGenerate.Size = new System.Drawing.Size(125, 23);
            this.btnAutoGenerate.TabIndex = 4;
            this.btnAutoGenerate.Text = "Auto generate";
            this.btnAutoGenerate.UseVisualStyleBackColor = true;
            this.btnAutoGenerate.Click += new System.EventHandler(this.btnAutoGenerate_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(746, 560);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblSettings
            // 
            this.lblSettings.AutoSize = true;
            this.lblSettings.Location = new System.Drawing.Point(10, 6);
            this.lblSettings.Name = "lblSettings";
            this.lblSettings.Size = new System.Drawing.Size(50, 13);
            this.lblSettings.TabIndex = 6;
            this.lblSettings.Text = "Settings:";
            // 
            // btnDeleteColumn
            // 
            this.btnDeleteColumn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteColumn.Location = new System.Drawing.Point(744, 135);
            this.btnDeleteColumn.Name = "btnDeleteColumn";
            this.btnDeleteColumn.Size = new System.Drawing.Size(75, 23);
            this.btnDeleteColumn.TabIndex = 7;
            this.btnDeleteColumn.Text = "Del";
            this.btnDeleteColumn.UseVisualStyleBackColor = true;
            this.btnDeleteColumn.Click += new System.EventHandler(this.btnDeleteColumn_Click);
            // 
            // btnNewColumn
            // 
            this.btnNewColumn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNewColumn.Location = new System.Drawing.Point(584, 135);
            this.btnNewColumn.Name = "btnNewColumn";
            this.btnNewColumn.Size = new System.Drawing.Size(75, 23);
            this.btnNewColumn.TabIndex = 8;
            this.btnNewColumn.Text = "+New";
            this.btnNewColumn.UseVisualStyleBackColor = true;
            this.btnNewColumn.Click += new System.EventHandler(this.btnNewColumn_Click);
            // 
            // btnSubmitColumn
            // 
            this.btnSubmitColumn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSubmitColumn.Location = new System.Drawing.Point(664, 135);
            this.btnSubmitColumn.Name = "btnSubmitColumn";
            this.btnSubmitColumn.Size = new System.Drawing.Size(75, 23);
            this.btnSubmitColumn.TabIndex = 9;
            this.btnSubmitColumn.Text = "Submit";
            this.btnSubmitColumn.UseVisualStyleBackColor = true;
            this.btnSubmitColumn.Click += new System.EventHandler(this.btnSubmitColumn_Click);
            // 
            // targetDataColumnsListCtrl1
            // 
            this.targetDataColumnsListCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.targetDataColumnsListCtrl1.Location = new System.Drawing.Point(333, 6);
            this.targetDataColumnsListCtrl1.Name = "targetDataColumnsListCtrl1";
            this.targetDataColumnsListCtrl1.Size = new System.Drawing.Size(487, 123);
            this.targetDataColumnsListCtrl1.TabIndex = 2;
            this.targetDataColumnsListCtrl1.TargetDataColumnSelected += new OnTargetDataColumnSelectedEventHandler(this.targetDataColumnsListCtrl1_TargetDataColumnSelected);
            // 
            // targetDataColumnDetailCtrl1
            // 
            this.targetDataColumnDetailCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.targetDataColumnDetailCtrl1.Location = new System.Drawing.Point(333, 164);
            this.targetDataColumnDetailCtrl1.Name = "targetDataColumnDetailCtrl1";
            this.targetDataColumnDetailCtrl1.Size = new System.Drawing.Size(486, 390);
            this.targetDataColumnDetailCtrl1.TabIndex = 1;
            // 
            // htmlElementViewerCtrl1
            // 
            this.htmlElementViewerCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.htmlElementViewerCtrl1.CurrentNode = null;
            this.htmlElementViewerCtrl1.Location = new System.Drawing.Point(2, 26);
            this.htmlElementViewerCtrl1.Name = "htmlElementViewerCtrl1";
            this.htmlElementViewerCtrl1.Size = new System.Drawing.Size(325, 552);
            this.htmlElementViewerCtrl1.TabIndex = 0;
            this.htmlElementViewerCtrl1.HtmlElementSelected += new SelbeTro.WebBrowserX.IE.OnHtmlElementSelectedEventHandler(this.htmlElementViewerCtrl1_HtmlElementSelected);
            // 
            // DesignTargetDataColumnsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(831, 590);
            this.Controls.Add(this.btnSubmitColumn);
            this.Controls.Add(this.btnNewColumn);
            this.Controls.Add(this.btnDeleteColumn);
            this.Controls.Add(this.lblSettings);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAutoGenerate);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.targetDataColumnsListCtrl1);
            this.Controls.Add(this.targetDataColumnDetailCtrl1);
            this.Controls.Add(this.htmlElementViewerCtrl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DesignTargetDataColumnsDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Design Target Data Columns";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

        #region ctors

        /// <summary>
        /// Fields are assigned before InitializeComponent and InitForm because InitForm reads the
        /// flags and hands _columns to the list control.
        /// </summary>
        public DesignTargetDataColumnsDialog(HtmlElement htmlnode, bool istabular, bool firstrowasheader)
        {
            _htmlnode = htmlnode;
            _istabular = istabular;
            _firstrowasheader = firstrowasheader;
            _columns = new List<TargetDataColumn>();


            InitializeComponent();
            InitForm();
        }
        #endregion

        #region public methods

        private void InitForm()
        {
            if (_istabular)
            {
                lblSettings.Text = "Settings: [This is a tabular layout,  col1 to coln should be from different td or th elements]  ";

                if (_firstrowasheader)
                    lblSettings.Text += "[This tabular will use the first row as header]";
            }

            else
                lblSettings.Text = "Settings: ";


            targetDataColumnDetailCtrl1.IsTabular = _istabular;
            htmlElementViewerCtrl1.SetToShowTreeViewOnly();
            // In tabular mode the tree shows the line that AutoChooseTabularLine picks from the
            // element and the header flag, rather than the whole element.
            htmlElementViewerCtrl1.View(_istabular ? HtmlHelper.AutoChooseTabularLine(_htmlnode, _firstrowasheader) : _htmlnode) ;

            targetDataColumnsListCtrl1.LinkColumnList(_columns);

            // The list was created empty in the constructor, so the dialog always opens in
            // create-new mode.
            if (_columns.Count == 0)
            {
                targetDataColumnDetailCtrl1.SetAsCreateNew();
                _isCreatingNew = true;
            }
        }

        /// <summary>
        /// Appends into the list linked to the list control, then refreshes it; _isCreatingNew
        /// stays true, so a Submit before any selection adds a column rather than updating one.
        /// </summary>
        public void SetDesignedColumns(TargetDataColumn[] columns)
        {
            foreach (var col in columns)
                _columns.Add(col);

            targetDataColumnsListCtrl1.RefreshColums();
        }

        /// <summary>
        /// Reads the columns from the list control, so the result reflects additions, edits and
        /// deletions made in the dialog.
        /// </summary>
        public TargetDataColumn[] GetDesignedColumns()
        {
            return targetDataColumnsListCtrl1.GetColumns();
        }

        #endregion

        #region event handler's 

        private void htmlElementViewerCtrl1_HtmlElementSelected(object sender, SelbeTro.WebBrowserX.IE.HtmlElementSelectedEventArgs args)
        {
            // Only after the user confirms, passes both the root element and the picked element so
            // the detail control can fill in the current column's rule.
            if (Common.UI.Win.UserMessage.ShowConfirm("#confim to apply the selected element's target data extract rule to current column within the detail panel"))
                targetDataColumnDetailCtrl1.AutoFill(_htmlnode,args.SelectedHtmlElement, _istabular);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With no columns the dialog closes as Cancel even when OK is pressed.
            if (targetDataColumnsListCtrl1.HasAnyColumn)
                DialogResult = DialogResult.OK;

            else
                DialogResult = DialogResult.Cancel;

            this.Close();
        }

        private void btnAutoGenerate_Click(object sender, EventArgs e)
        {
            // An empty list is regenerated without asking; a nonempty one is replaced only after
            // confirmation, since Clear discards the existing columns.
            if (!targetDataColumnsListCtrl1.HasAnyColumn)
            {
                targetDataColumnsListCtrl1.Clear();
                targetDataColumnsListCtrl1.Display(
                    Html.IE.HtmlTargetDataColumnGenerator.Generate(this._htmlnode, this._istabular, this._firstrowasheader));
                return;
            }

            if (Common.UI.Win.UserMessage.ShowConfirm("#target columns are not empty, Auto generate will re-collect all layout columns, \r\n#origin target columns inforamtion will be destoryed \r\n#do you indeed want to continue?"))
            {
                targetDataColumnsListCtrl1.Clear();
                targetDataColumnsListCtrl1.Display(
                    Html.IE.HtmlTargetDataColumnGenerator.Generate(this._htmlnode, this._istabular, this._firstrowasheader));
            }
        }

        private void btnNewColumn_Click(object sender, EventArgs e)
        {
            targetDataColumnsListCtrl1.ClearSelection();
            targetDataColumnDetailCtrl1.SetAsCreateNew();
            _isCreatingNew = true;
        }

        /// <summary>
        /// Both branches validate with CheckEntity first; on failure the error is shown and the
        /// method returns early, leaving the tree selection in place for correction.
        /// </summary>
        private void btnSubmitColumn_Click(object sender, EventArgs e)
        {
            if (_isCreatingNew)
            {
                string errormsg;
                if (targetDataColumnDetailCtrl1.CheckEntity(out errormsg))
                {
                    var entity = targetDataColumnDetailCtrl1.CreateEntity();
                    targetDataColumnsListCtrl1.AddColumn(entity);
                    _isCreatingNew = false;

                }
                else
                {
                    Common.UI.Win.UserMessage.ShowError("#create new entity failed, error message is : \r\n" + errormsg);
                    return;  // ignore clear mark
                }
            }

            else
            {
                string errmsg;
                if (targetDataColumnDetailCtrl1.CheckEntity(out errmsg))
                {

                    // Writes the editor's values into the selected column object, then refreshes
                    // the list so the change shows.
                    targetDataColumnDetailCtrl1.UpdateEntity(targetDataColumnsListCtrl1.SelectedColumn);
                    targetDataColumnsListCtrl1.RefreshColums();
                }
                else
                {
                    Common.UI.Win.UserMessage.ShowError("#update selected column failed, error message is : \r\n" + errmsg);
                    return;  // ignore clear mark
                }
            }

            // Reached only after a successful add or update.
            htmlElementViewerCtrl1.ClearSelection();
        }

        /// <summary>
        /// Leaves create-new mode, so the next Submit takes the update branch against whatever the
        /// list then has selected.
        /// </summary>
        private void btnDeleteColumn_Click(object sender, EventArgs e)
        {
            _isCreatingNew = false;
            targetDataColumnsListCtrl1.RemoveSelectedColumn();
        }

        /// <summary>
        /// Selecting a column switches to edit mode and loads that column into the detail control
        /// for Submit to update.
        /// </summary>
        private void targetDataColumnsListCtrl1_TargetDataColumnSelected(object sender, TargetDataColumnSelectedEventArgs args)
        {
            this._isCreatingNew = false;
            targetDataColumnDetailCtrl1.Edit(args.SelectedColumn);
        }


        #endregion

    }
}
