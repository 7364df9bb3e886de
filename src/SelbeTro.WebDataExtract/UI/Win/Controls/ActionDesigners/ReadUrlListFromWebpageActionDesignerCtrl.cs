/*
 * A Windows Forms user control with no child controls: InitializeComponent only creates the
 * components container and sets font-based scaling, and Dispose releases that container.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelbeTro.WebBrowserX;
using SelbeTro.Common;
using SelbeTro.Common.Extension;
using SelbeTro.Common.Helpers;
using SelbeTro.Common.Entity;

namespace SelbeTro.WebDataExtract.UI.Win.Controls.ActionDesigners
{
    public class ReadUrlListFromWebpageActionDesignerCtrl : UserControl
    {
        public ReadUrlListFromWebpageActionDesignerCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Created in InitializeComponent and disposed only when Dispose runs with disposing set to
        /// true.
        /// </summary>
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
