/*
 * Lets a user configure a MergeDataToSqlServerAction in three editors: the database connection
 * profile, the column mappings and the join column. Link labels switch between the editors so that
 * one is shown at a time. Create, View and Edit set the read/write state of all three editors.
 * View and Edit then fill them from an existing action, and GetDesignedAction builds a new action
 * from their current contents.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SelbeTro.Automation;
using SelbeTro.Automation.Designer;
using SelbeTro.DataProcess.Actions;
using SelbeTro.Common;
using SelbeTro.Common.UI.Win.Controls;

namespace SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners
{
    public partial class MergeDataToSqlServerActionDesignerCtrl : UserControl
        , IActionDesigner
    {
        public MergeDataToSqlServerActionDesignerCtrl()
        {
            InitializeComponent();

            // Starts on the connection editor, matching what the connection link shows.
            this.databaseRepositoryProfileCtrl1.Visible = true;
            this.inputDataColumnMappingCtrl1.Visible = false;
            this.panel1.Visible = false;
        }

        #region IActionDesigner Members

        public Type ActionType
        {
            get { return typeof(MergeDataToSqlServerAction); }
        }

        /// <summary>
        /// Complete only when the connection profile passes its Check and the join column is
        /// non-empty; its message is discarded and the column mappings are not checked.
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                string msg;
                if (this.databaseRepositoryProfileCtrl1.Check(out msg))
                    return !String.IsNullOrEmpty(this.txtJoinColumn.Text);
                return false;
            }
        }

        public void LinkHelper(object helper)
        {
        }

        public IAction GetDesignedAction()
        {
            // Reads all three editors whether or not they are visible; the join column text is
            // passed exactly as typed.
            return new MergeDataToSqlServerAction(this.databaseRepositoryProfileCtrl1.GetRepository()
                , inputDataColumnMappingCtrl1.GetColumnMappings()
                , this.txtJoinColumn.Text);
        }

        public void Create()
        {
            // Unlike View and Edit, this also clears the join column text.
            this.SetAsCreateNew();
        }

        public void View(IAction action)
        {
            this.SetAsReadOnly();
            Display(action);
        }

        public void Edit(IAction action)
        {
            this.SetAsReadWrite();
            Display(action);
        }

        #endregion

        #region Utils

        private void SetAsReadOnly()
        {
            this.databaseRepositoryProfileCtrl1.SetAsReadonly();
            this.inputDataColumnMappingCtrl1.SetAsReadOnly();
            this.txtJoinColumn.ReadOnly = true;
        }

        private void SetAsReadWrite()
        {
            this.databaseRepositoryProfileCtrl1.SetAsReadWrite();
            this.inputDataColumnMappingCtrl1.SetAsReadWrite();
            this.txtJoinColumn.ReadOnly = false;
        }

        private void SetAsCreateNew()
        {
            this.databaseRepositoryProfileCtrl1.SetAsCreateNew();
            this.inputDataColumnMappingCtrl1.SetAsCreateNew();
            this.txtJoinColumn.ReadOnly = false;
            this.txtJoinColumn.Clear();
        }

        private void Display(IAction action)
        {
            // A null or different action type leaves the editors as the mode switch left them.
            if (action != null && action is MergeDataToSqlServerAction)
            {
                MergeDataToSqlServerAction act = action as MergeDataToSqlServerAction;
                this.databaseRepositoryProfileCtrl1.Display(act.SqlDbTargetRepository);
                this.inputDataColumnMappingCtrl1.BindMappings(act.ExportColumnMappings);
                this.txtJoinColumn.Text = act.JoinColumn;
            }
        }
        #endregion

        /// <summary>
        /// Shows only the join column panel; each of the three handlers leaves exactly one editor
        /// visible.
        /// </summary>
        private void lnkSetDbConnectionString_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.databaseRepositoryProfileCtrl1.Visible = false;
            this.inputDataColumnMappingCtrl1.Visible = false;
            this.panel1.Visible = true;
        }

        private void lnkDbConnectionConfiguration_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.databaseRepositoryProfileCtrl1.Visible = true;
            this.inputDataColumnMappingCtrl1.Visible = false;
            this.panel1.Visible = false;
        }

        private void lnkInputMapping_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.databaseRepositoryProfileCtrl1.Visible = false;
            this.inputDataColumnMappingCtrl1.Visible = true;
            this.panel1.Visible = false;
        }
    }
}
