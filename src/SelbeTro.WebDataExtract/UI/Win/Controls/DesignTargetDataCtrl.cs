/*
 * Edits one target data through two check boxes, a design button and a columns list. Columns are
 * designed in a DesignTargetDataColumnsDialog opened on the element currently selected in the
 * linked browser. _columnList is the one list that the columns list control, DesignColumns and
 * CreateAsEntity all share. Display loads an existing TargetData into the editors, and
 * CreateAsEntity builds a new one from them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelbeTro.WebBrowserX.IE.Controls;
using SelbeTro.WebDataExtract.UI.Win.Dialogs;

namespace SelbeTro.WebDataExtract.UI.Win.Controls
{
    /// <summary>
    /// Edits a target data: whether it is tabular, whether its first row is a header, and its
    /// columns, designed in the columns dialog on the element selected in the linked browser.
    /// </summary>
    public class DesignTargetDataCtrl : UserControl
    {
        private readonly CheckBox _tabular = new CheckBox { Text = "Tabular", AutoSize = true };
        private readonly CheckBox _header = new CheckBox { Text = "First row as header", AutoSize = true };
        private readonly Button _design = new Button { Text = "Design columns...", AutoSize = true };
        private readonly TargetDataColumnsListCtrl _columns = new TargetDataColumnsListCtrl();
        /// <summary>
        /// Handed to the columns list control by LinkColumnList. This control never adds to it
        /// itself, but reads it when opening the dialog and when building the entity.
        /// </summary>
        private readonly List<TargetDataColumn> _columnList = new List<TargetDataColumn>();
        private MarkableWebbrowserCtrl _webbrowser;

        public DesignTargetDataCtrl()
        {
            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            top.Controls.AddRange(new Control[] { _tabular, _header, _design });
            _columns.Dock = DockStyle.Fill;
            _columns.LinkColumnList(_columnList);
            _design.Click += (s, e) => DesignColumns();
            // WinForms docks the last-added control first, so the top panel takes its strip before
            // the fill-docked list takes the rest.
            Controls.Add(_columns);
            Controls.Add(top);
        }

        public bool IsTabluar
        {
            get { return _tabular.Checked; }
            set { _tabular.Checked = value; }
        }

        public bool HasFirstRowAsHeader
        {
            get { return _header.Checked; }
            set { _header.Checked = value; }
        }

        public TargetDataColumnsListCtrl ColumnsList { get { return _columns; } }

        public void LinkToWebbrowser(MarkableWebbrowserCtrl webbrowser)
        {
            _webbrowser = webbrowser;
        }

        /// <summary>
        /// Opens the columns dialog on the selected element; its columns replace these on OK.
        /// </summary>
        public void DesignColumns()
        {
            // Without a linked browser, or with nothing selected, the dialog gets a null element.
            HtmlElement element = _webbrowser != null ? _webbrowser.HtmlSelector.SelectedElement : null;
            using (DesignTargetDataColumnsDialog dialog = new DesignTargetDataColumnsDialog(element, IsTabluar, HasFirstRowAsHeader))
            {
                // A copy of the current columns is passed, so cancelling the dialog leaves them as
                // they were.
                dialog.SetDesignedColumns(_columnList.ToArray());
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // On OK the list is cleared first so the dialog's columns replace the old ones
                    // rather than add to them.
                    _columns.Clear();
                    _columns.Display(dialog.GetDesignedColumns());
                }
            }
        }

        public TargetData CreateAsEntity()
        {
            // The entity name is always "TargetData", and columns are added in list order.
            TargetData data = new TargetData("TargetData", IsTabluar);
            data.HasFirstRowAsHeader = HasFirstRowAsHeader;
            foreach (TargetDataColumn column in _columnList)
                data.AddColumn(column);
            return data;
        }

        public void Display(TargetData data)
        {
            // The columns are cleared even when data is null, but the check boxes then keep their
            // previous state.
            _columns.Clear();
            if (data == null)
                return;
            IsTabluar = data.IsTabular;
            HasFirstRowAsHeader = data.HasFirstRowAsHeader;
            _columns.Display(data.Columns);
        }

        public void SetAsReadonly()
        {
            // Only the check boxes and the design button are disabled; the columns list control
            // keeps its own state.
            _tabular.Enabled = _header.Enabled = _design.Enabled = false;
        }

        public void SetAsReadWrite()
        {
            _tabular.Enabled = _header.Enabled = _design.Enabled = true;
        }

        public void SetAsCreateNew()
        {
            SetAsReadWrite();
            // The chained assignment sets HasFirstRowAsHeader to false and then IsTabluar to that
            // same false.
            IsTabluar = HasFirstRowAsHeader = false;
            _columns.Clear();
        }
    }
}
