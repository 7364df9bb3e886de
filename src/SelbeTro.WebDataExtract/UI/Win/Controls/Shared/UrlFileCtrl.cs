/*
 * Lets the user type or browse for a text file of URLs and turns that path into a repository
 * profile of type "file/txt", split into folder and file name, and back again for display. The
 * read-only, read-write and create-new setters switch between viewing a stored profile and
 * choosing a new one.
 */
using System.IO;
using System.Windows.Forms;
using SelbeTro.Common.Repository;

namespace SelbeTro.WebDataExtract.UI.Win.Controls.Shared
{
    /// <summary>
    /// Chooses the text file of URLs (one a line); gives it as a profile of folder and file.
    /// </summary>
    public class UrlFileCtrl : UserControl
    {
        private readonly TextBox _file = new TextBox();
        private readonly Button _browse = new Button { Text = "...", Width = 30, Dock = DockStyle.Right };

        public UrlFileCtrl()
        {
            _file.Dock = DockStyle.Fill;
            _browse.Click += (s, e) =>
            {
                using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Text files|*.txt|All files|*.*" })
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        _file.Text = dialog.FileName;
            };
            Controls.Add(_file);
            // The browse button is added after the text box, and WinForms docks the last-added
            // control first, so the button takes the right edge and the filling text box gets the
            // rest.
            Controls.Add(_browse);
            Height = _file.Height;
        }

        public TextBox FileName { get { return _file; } }

        public bool HasFileNameSpecified { get { return _file.Text.Trim().Length > 0; } }

        public RepositoryProfile GetEntity()
        {
            // A blank or whitespace-only path gives no profile.
            if (!HasFileNameSpecified)
                return null;
            string path = Path.GetFullPath(_file.Text.Trim());
            return new RepositoryProfile("file/txt", Path.GetDirectoryName(path), Path.GetFileName(path));
        }

        public void Display(RepositoryProfile file)
        {
            // A null folder or file name counts as empty.
            _file.Text = file == null ? string.Empty : Path.Combine(file.Container ?? string.Empty, file.Sheet ?? string.Empty);
        }

        public void SetAsReadOnly()
        {
            _file.ReadOnly = true;
            _browse.Enabled = false;
        }

        public void SetAsReadWrite()
        {
            _file.ReadOnly = false;
            _browse.Enabled = true;
        }

        public void SetAsCreateNew()
        {
            SetAsReadWrite();
            _file.Clear();
        }
    }
}
