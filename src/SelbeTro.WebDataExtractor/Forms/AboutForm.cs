/*
 * Shows the module name, version and edition from Global, and the default licence's expiry date,
 * in one label.
 */
using System;
using System.Windows.Forms;
using SelbeTro.Common.License;
using SelbeTro.WebDataExtractor;

namespace SelbeTro.Common.UI.Win.Forms
{
    /// <summary>
    /// The product's name, version and edition, and when its licence expires.
    /// </summary>
    public class AboutForm : Form
    {
        private readonly Label _about = new Label { Dock = DockStyle.Fill, Padding = new Padding(10) };

        public AboutForm()
        {
            Text = "About " + Global.MODULE_NAME;
            Size = new System.Drawing.Size(380, 200);
            DateTime expiry = AppLicense.Default.ExpiredDate;
            _about.Text = Global.MODULE_NAME + "\r\nVersion " + Global.VERSION + "\r\n" + Global.Edition
                + "\r\nLicense expires: " + (expiry == DateTime.MinValue ? "-" : expiry.ToShortDateString());
            Controls.Add(_about);
        }

        public Label About { get { return _about; } }
    }
}
