/*
 * Shows target data columns in a three-column details view and keeps it in step with a List the
 * caller supplies. Every change goes to that list, and RefreshColums then rebuilds all rows, each
 * row's Tag holding its column so the selection maps back to it. Choosing a row raises
 * TargetDataColumnSelected.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelbeTro.WebDataExtract.UI.Win.Controls
{
    /// <summary>
    /// Lists the columns of a list the caller owns (LinkColumnList); selecting one raises
    /// TargetDataColumnSelected.
    /// </summary>
    public class TargetDataColumnsListCtrl : UserControl
    {
        private readonly ListView _list = new ListView();
        /// <summary>
        /// A private empty list until LinkColumnList replaces it with the caller's own list.
        /// </summary>
        private List<TargetDataColumn> _columns = new List<TargetDataColumn>();

        public event OnTargetDataColumnSelectedEventHandler TargetDataColumnSelected;

        public TargetDataColumnsListCtrl()
        {
            _list.Dock = DockStyle.Fill;
            _list.View = View.Details;
            _list.FullRowSelect = true;
            _list.HideSelection = false;
            _list.MultiSelect = false;
            _list.Columns.Add("Column", 120);
            _list.Columns.Add("Type", 100);
            _list.Columns.Add("Indicator", 200);
            _list.SelectedIndexChanged += (s, e) =>
            {
                // SelectedIndexChanged also fires when a row is deselected or the rows are
                // cleared; the null check raises the event only for an actual selection.
                if (SelectedColumn != null && TargetDataColumnSelected != null)
                    TargetDataColumnSelected(this, new TargetDataColumnSelectedEventArgs(SelectedColumn));
            };
            Controls.Add(_list);
        }

        public ListView List { get { return _list; } }

        public bool HasAnyColumn { get { return _columns.Count > 0; } }

        public TargetDataColumn SelectedColumn
        {
            get { return _list.SelectedItems.Count > 0 ? (TargetDataColumn)_list.SelectedItems[0].Tag : null; }
        }

        public void LinkColumnList(List<TargetDataColumn> columns)
        {
            // The reference is kept, not copied: AddColumn, Display, Clear and
            // RemoveSelectedColumn change the caller's list too.
            _columns = columns;
            RefreshColums();
        }

        public void RefreshColums()
        {
            // Rebuilding every row drops the current selection.
            _list.Items.Clear();
            foreach (TargetDataColumn column in _columns)
            {
                ListViewItem item = new ListViewItem(new string[] { column.ColumnName, column.DataTypeString, column.HasIndicator ? column.Indicator.ToString() : string.Empty });
                item.Tag = column;
                _list.Items.Add(item);
            }
        }

        public TargetDataColumn[] GetColumns()
        {
            // A new array, so changing it does not change the list.
            return _columns.ToArray();
        }

        public void AddColumn(TargetDataColumn column)
        {
            _columns.Add(column);
            RefreshColums();
        }

        /// <summary>
        /// Adds the columns to the list and shows them.
        /// </summary>
        public void Display(TargetDataColumn[] columns)
        {
            // Appends to the columns already there; Clear must come first to replace them.
            _columns.AddRange(columns);
            RefreshColums();
        }

        public void Clear()
        {
            _columns.Clear();
            RefreshColums();
        }

        public void ClearSelection()
        {
            _list.SelectedItems.Clear();
        }

        public void RemoveSelectedColumn()
        {
            if (SelectedColumn == null)
                return;
            // List.Remove takes out the first entry equal to the selected column.
            _columns.Remove(SelectedColumn);
            RefreshColums();
        }
    }
}
