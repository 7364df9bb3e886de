using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelbeTro.Common.Repository;

namespace SelbeTro.Common.UI.Win.Controls
{
    /// <summary>
    /// Chooses where results go: one of the repository kinds it is given, a folder and a file
    /// name; gives them as a RepositoryProfile ("file/xml", "file/txt", ...).
    /// </summary>
    public class RepositoryProfileCtrl : UserControl
    {
        private readonly ComboBox _type = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox _folder = new TextBox();
        private readonly TextBox _file = new TextBox();

        public RepositoryProfileCtrl()
        {
            int top = 3;
            Button browse = new Button { Text = "Folder...", AutoSize = true };
            browse.Click += (s, e) =>
            {
                // The dialog opens at the folder already typed.
                using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = _folder.Text })
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        _folder.Text = dialog.SelectedPath;
            };
            foreach (Control[] row in new[] {
                new Control[] { new Label { Text = "Store as:" }, _type }, new Control[] { browse, _folder },
                new Control[] { new Label { Text = "File name:" }, _file } })
                LabeledRowLayout.AddRow(this, ref top, row[0], row[1]);
            // Only XML is offered until ResetRepositoryTypes is called again.
            ResetRepositoryTypes(RepositoryTypes.Xml);
        }

        public ComboBox RepositoryType { get { return _type; } }
        public TextBox Folder { get { return _folder; } }
        public TextBox FileName { get { return _file; } }

        /// <summary>
        /// Offers the single kinds the flags hold.
        /// </summary>
        public void ResetRepositoryTypes(RepositoryTypes types)
        {
            _type.Items.Clear();
            // Combined flags are tested one kind at a time, and only these four kinds are ever
            // listed, in this order.
            foreach (RepositoryTypes type in new[] { RepositoryTypes.Xml, RepositoryTypes.Txt, RepositoryTypes.Clipboard, RepositoryTypes.Database })
                if ((types & type) == type)
                    _type.Items.Add(type);
            // When no kind matches, nothing is selected and GetRepositoryProfile returns null.
            if (_type.Items.Count > 0)
                _type.SelectedIndex = 0;
        }

        private static string TypeString(RepositoryTypes type)
        {
            // Gives the Type string a profile holds, e.g. Txt gives "file/txt" and Database gives
            // "database/sqlserver". Display matches on the same strings, so both must change
            // together.
            return type == RepositoryTypes.Database ? "database/sqlserver" : type == RepositoryTypes.Clipboard ? "clipboard" : "file/" + type.ToString().ToLower();
        }

        /// <summary>
        /// Null until a file name is given.
        /// </summary>
        public RepositoryProfile GetRepositoryProfile()
        {
            // The folder may be empty; only the file name and a selected kind are required.
            if (_file.Text.Trim().Length == 0 || _type.SelectedItem == null)
                return null;
            return new RepositoryProfile(TypeString((RepositoryTypes)_type.SelectedItem), _folder.Text.Trim(), _file.Text.Trim());
        }

        public void Display(RepositoryProfile profile)
        {
            _folder.Text = profile == null ? string.Empty : profile.RawContainer;
            _file.Text = profile == null ? string.Empty : profile.RawSheet;
            // A profile whose type is not among the offered kinds leaves the current selection as
            // it is.
            object type = profile == null ? null : _type.Items.Cast<object>().FirstOrDefault(t => TypeString((RepositoryTypes)t) == profile.Type);
            if (type != null)
                _type.SelectedItem = type;
        }
    }
}
