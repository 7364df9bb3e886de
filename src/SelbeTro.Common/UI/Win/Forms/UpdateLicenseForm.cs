/*
 * Builds a licence dialog around AppLicense.Default: a label at the top shows the current product
 * type, code and expiry, and three text boxes take a new product code, licence and public key.
 * Pressing Update runs UpdateLicense, which backs up any existing licence file, writes the trimmed
 * values, reloads and validates them, puts the outcome in the result label and then refreshes the
 * top label. The controls are exposed as properties so that callers can fill or read them
 * directly.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SelbeTro.Common.License;

namespace SelbeTro.Common.UI.Win.Forms
{
    /// <summary>
    /// Shows the current licence and takes a new one: the product code, the licence and the public
    /// key are written to license.xml (the old file backed up) and validated.
    /// </summary>
    public class UpdateLicenseForm : Form
    {
        private readonly Label _current = new Label { Dock = DockStyle.Top, Height = 60 };
        private readonly TextBox _productCode = new TextBox();
        private readonly TextBox _license = new TextBox();
        private readonly TextBox _publicKey = new TextBox { Multiline = true, Height = 80 };
        private readonly Label _result = new Label { AutoSize = true };

        public UpdateLicenseForm()
        {
            Text = "Update License";
            Size = new System.Drawing.Size(560, 360);
            Panel fields = new Panel { Dock = DockStyle.Fill };
            // Running y offset of the next row; each row advances it by its editor's height plus 4
            // pixels, so the 80-pixel public key box moves the next row down by 84.
            int top = 3;
            foreach (Control[] row in new[] { new Control[] { new Label { Text = "Product code:" }, _productCode },
                new Control[] { new Label { Text = "License:" }, _license }, new Control[] { new Label { Text = "Public key:" }, _publicKey } })
            {
                // The label sits 3 pixels lower than its editor so the texts line up; labels are
                // 100 wide and editors start at x 106.
                row[0].SetBounds(3, top + 3, 100, 20);
                row[1].SetBounds(106, top, 420, row[1].Height);
                fields.Controls.AddRange(row);
                top += row[1].Height + 4;
            }
            Button update = new Button { Text = "Update", Name = "btnUpdate" };
            update.SetBounds(106, top, 100, 25);
            update.Click += (s, e) => UpdateLicense();
            // The result label sits to the right of the button and 5 pixels lower, on the row
            // below the last field.
            _result.Location = new System.Drawing.Point(210, top + 5);
            fields.Controls.Add(update);
            fields.Controls.Add(_result);
            // The fill panel is added before the top-docked label; docking is laid out from the
            // last control in the collection, so the label takes its strip first and the panel
            // fills what remains.
            Controls.Add(fields);
            Controls.Add(_current);
            ShowCurrent();
        }

        public TextBox ProductCode { get { return _productCode; } }
        public TextBox LicenseText { get { return _license; } }
        public TextBox PublicKey { get { return _publicKey; } }
        public Label Result { get { return _result; } }
        public Label Current { get { return _current; } }

        private void ShowCurrent()
        {
            // Read fresh on every call, so the label reflects whatever licence is loaded at that
            // moment; DateTime.MinValue is shown as "-".
            AppLicense license = AppLicense.Default;
            _current.Text = "Product type: " + license.ProductType + "\r\nProduct code: " + license.ProductCode
                + "\r\nExpires: " + (license.ExpiredDate == DateTime.MinValue ? "-" : license.ExpiredDate.ToShortDateString());
        }

        /// <summary>
        /// Writes what was given and tells whether it validates.
        /// </summary>
        public void UpdateLicense()
        {
            AppLicense license = AppLicense.Default;
            try
            {
                // A backup is made only when a licence file already exists, so a first install
                // writes without one.
                if (File.Exists(license.LicenseFileFullPath))
                    license.BackupLicenseFile();
                license.UpdateLicenseRawContent(_productCode.Text.Trim(), _license.Text.Trim(), _publicKey.Text.Trim());
                // Reloads from what was just written so that Validate checks the new content, not
                // the previously loaded licence.
                license.RefreshLicenseInfo();
                string message;
                _result.Text = license.Validate(out message) ? "The license is valid." : "The license does not validate: " + message;
            }
            catch (Exception ex)
            {
                // Any failure in backup, write, reload or validation lands here and is shown in
                // the form instead of being thrown.
                _result.Text = "The license can't be written: " + ex.Message;
            }
            // Runs on success and on failure alike, so the top label always shows the licence now
            // in effect.
            ShowCurrent();
        }
    }
}
