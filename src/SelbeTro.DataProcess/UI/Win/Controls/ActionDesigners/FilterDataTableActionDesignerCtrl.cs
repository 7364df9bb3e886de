/*
 * Lets a user design a FilterDataTableAction by choosing a query name from
 * DataTableQueryBuilder.GetAllQueries and typing a column and a parameter string. The host calls
 * Create, View or Edit to set the editing mode, and View and Edit also load the given action's
 * values. The host checks IsCompleted before it takes the result from GetDesignedAction.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using SelbeTro.Automation;
using SelbeTro.Automation.Designer;
using SelbeTro.DataProcess.Actions;
using SelbeTro.DataProcess.DataQuery;

namespace SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners
{
    public partial class FilterDataTableActionDesignerCtrl : UserControl, IActionDesigner 
    {
        public FilterDataTableActionDesignerCtrl()
        {
            InitializeComponent();

            // The first query is preselected, so a new control already has a filter chosen.
            cmbFilters.DataSource = DataTableQueryBuilder.GetAllQueries();

            if (cmbFilters.Items.Count > 0) cmbFilters.SelectedIndex = 0;
        }

        #region IActionDesigner 成员

        public Type ActionType
        {
            get { return typeof(FilterDataTableAction); }
        }

        public bool IsCompleted
        {
            // The parameter text may stay empty; only a selected filter and a non-empty column are
            // required.
            get { return (cmbFilters.SelectedIndex > -1 && string.IsNullOrEmpty(txtColumn.Text) == false); }
        }

        public void LinkHelper(Object helper)
        {
            // do nothing.
        }

        public IAction GetDesignedAction()
        {
            // Builds a new action from the current control values on each call.
            return new FilterDataTableAction((cmbFilters.SelectedItem as string), txtColumn.Text, txtParameters.Text);
        }

        public void Create()
        {
            SetAsCreateNew();
        }

        public void View(IAction action)
        {
            SetAsReadOnly();

            Display(action);
        }

        public void Edit(IAction action)
        {
            SetAsReadWrite();

            Display(action);
        }

        #endregion

        private void SetAsReadOnly()
        {
            cmbFilters.Enabled = false;
            txtColumn.ReadOnly = true;
            txtParameters.ReadOnly = true;
        }

        private void SetAsReadWrite()
        {
            cmbFilters.Enabled = true;
            txtColumn.ReadOnly = false;
            txtParameters.ReadOnly = false;
        }

        private void SetAsCreateNew()
        {
            cmbFilters.Enabled = true;
            txtColumn.ReadOnly = false;
            txtParameters.ReadOnly = false;
            // A new action starts as a new designer does, not with an earlier action's values.
            if (cmbFilters.Items.Count > 0) cmbFilters.SelectedIndex = 0;
            txtColumn.Text = string.Empty;
            txtParameters.Text = string.Empty;
        }

        private void Display(IAction action)
        {
            // Any other action type leaves the fields as they were.
            if (action != null && action is FilterDataTableAction)
            {
                FilterDataTableAction fdt = (action as FilterDataTableAction);
                txtColumn.Text = fdt.ColumnName;
                // A filter name that is not in the list gives -1, which clears the selection and
                // makes IsCompleted false.
                cmbFilters.SelectedIndex = cmbFilters.Items.IndexOf(fdt.FilterName);
                txtParameters.Text = fdt.ParameterString;
            }
        }
    }
}
