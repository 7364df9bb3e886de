using System.Windows.Forms;
using SelbeTro.Common.Repository;

namespace SelbeTro.Common.UI.Win.Controls
{
    /// <summary>
    /// Edits a SQL Server repository: the connection string (Container) and the table (Sheet).
    /// </summary>
    public class DatabaseRepositoryProfileCtrl : UserControl
    {
        public const string TYPE = "SqlServer";

        private readonly TextBox _connection = new TextBox();
        private readonly TextBox _table = new TextBox();

        public DatabaseRepositoryProfileCtrl()
        {
            // Rows start 3 pixels down; top is passed by ref so each row is placed under the one
            // before.
            int top = 3;
            foreach (Control[] row in new[] { new Control[] { new Label { Text = "Connection:" }, _connection }, new Control[] { new Label { Text = "Table:" }, _table } })
                LabeledRowLayout.AddRow(this, ref top, row[0], row[1]);
        }

        public TextBox ConnectionString { get { return _connection; } }
        public TextBox TableName { get { return _table; } }

        /// <summary>
        /// False, with the reason, while the connection string or the table is empty.
        /// </summary>
        public bool Check(out string reason)
        {
            // The connection string is checked first, so when both are empty the reason names the
            // connection string.
            reason = _connection.Text.Trim().Length == 0 ? "The connection string is empty."
                : _table.Text.Trim().Length == 0 ? "The table name is empty." : null;
            return reason == null;
        }

        public RepositoryProfile GetRepository()
        {
            string reason;
            // Null whenever Check fails; the profile holds the trimmed texts.
            return Check(out reason) ? new RepositoryProfile(TYPE, _connection.Text.Trim(), _table.Text.Trim()) : null;
        }

        public void Display(RepositoryProfile profile)
        {
            // A null profile clears both boxes.
            _connection.Text = profile == null ? string.Empty : profile.Container;
            _table.Text = profile == null ? string.Empty : profile.Sheet;
        }

        public void SetAsReadonly()
        {
            _connection.ReadOnly = _table.ReadOnly = true;
        }

        public void SetAsReadWrite()
        {
            _connection.ReadOnly = _table.ReadOnly = false;
        }

        public void SetAsCreateNew()
        {
            // Made editable first, then cleared, so a new profile can be typed at once.
            SetAsReadWrite();
            Display(null);
        }
    }
}
