/*
 * Windows Forms user control implementing the workflow designer interface; it keeps the assigned
 * design object and the subscribers to its URL-changed event.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using WE = SelbeTro.WebBrowserX.IE.Controls.MarkableWebbrowserCtrl;
using DesignerInterface = SelbeTro.Automation.Designer.IPlanDesign;

namespace SelbeTro.WebDataExtract.UI.Win.Controls
{
    public class WebdataSinglePageWithSearchFlowDesignerCtrl : UserControl, IWebdataExtractWorkflowDesigner
    {
        private IContainer components = null;

        public WebdataSinglePageWithSearchFlowDesignerCtrl()
        {
            InitializeComponent();
        }

        private Design.WebDataSearchAndExtractDesign _design;

        public DesignerInterface Design
        {
            get 
            {
                return _design; 
            }
            set 
            {
                // The as-cast stores null when the value is not a WebDataSearchAndExtractDesign,
                // so the getter then returns null; Display runs after every assignment.
                _design = value as Design.WebDataSearchAndExtractDesign;
                Display();
            }
        }

        public void LinkWebBrowser(WE wb)
        {
        }

        #region · Event : WebpageUrlChanged

        /// <summary>
        /// Backing delegate for WebpageUrlChanged; the custom add and remove accessors combine
        /// handlers into it.
        /// </summary>
        private OnWebpageUrlChangedEventHandler h;
        public event OnWebpageUrlChangedEventHandler WebpageUrlChanged
        {
            add { h += value; }
            remove { h -= value; }
        }
        #endregion

        #region · Display

        public void Display()
        {
        }


        #endregion

        #region · Dispose

        /// <summary>
        /// Disposes the designer-created component container only on an explicit Dispose call, not
        /// from the finalizer, then lets the base control release its resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region · Initialize

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
