/*
 * Lists the columns of a target data by ColumnName and returns the one picked; a null target data
 * gives an empty list.
 */
using System.Windows.Forms;

namespace SelbeTro.WebDataExtract.UI.Win.Dialogs
{
    /// <summary>
    /// Picks one of the columns of a target data.
    /// </summary>
    public class SelectTargetDataColumnDialog : Form
    {
        private readonly ListBox _columns = new ListBox();

        public SelectTargetDataColumnDialog(TargetData targetData)
        {
            Text = "Select Target Data Column";
            StartPosition = FormStartPosition.CenterParent;
            _columns.Dock = DockStyle.Fill;
            _columns.DisplayMember = "ColumnName";
            if (targetData != null)
                _columns.Items.AddRange(targetData.Columns);
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(_columns);
            // The OK button carries DialogResult.OK, so clicking it or pressing Enter closes the
            // dialog with that result.
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public ListBox Columns { get { return _columns; } }

        public TargetDataColumn SelectedTargetDataColumn
        {
            // Null when nothing is selected.
            get { return _columns.SelectedItem as TargetDataColumn; }
        }
    }
}
