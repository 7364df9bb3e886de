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
            int top = 3;
            foreach (Control[] row in new[] { new Control[] { new Label { Text = "Connection:" }, _connection }, new Control[] { new Label { Text = "Table:" }, _table } })
            {
                row[0].SetBounds(3, top + 3, 90, 20);
                row[1].SetBounds(96, top, Width - 99, row[1].Height);
                row[1].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                Controls.Add(row[0]);
                Controls.Add(row[1]);
                top += row[1].Height + 4;
            }
        }

        public TextBox ConnectionString { get { return _connection; } }
        public TextBox TableName { get { return _table; } }

        /// <summary>
        /// False, with the reason, while the connection string or the table is empty.
        /// </summary>
        public bool Check(out string reason)
        {
            reason = _connection.Text.Trim().Length == 0 ? "The connection string is empty."
                : _table.Text.Trim().Length == 0 ? "The table name is empty." : null;
            return reason == null;
        }

        public RepositoryProfile GetRepository()
        {
            string reason;
            return Check(out reason) ? new RepositoryProfile(TYPE, _connection.Text.Trim(), _table.Text.Trim()) : null;
        }

        public void Display(RepositoryProfile profile)
        {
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
            SetAsReadWrite();
            Display(null);
        }
    }
}
