/*
 * Builds a rule string for locating a node inside an HTML element shown in the embedded viewer.
 * Selecting an element in the viewer copies its tag name into all three groups and fills the
 * attribute value box. Each Append button checks its own group's inputs and adds one "//"-prefixed
 * segment to the end of the rule text. The five attribute radio buttons uncheck each other in
 * their click handlers and refill the value box from the viewer's selection. OK sets DialogResult
 * to OK only when the rule text is non-empty, and the caller then reads RuleString.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using SelbeTro.WebBrowserX.IE;
using SelbeTro.Common.UI.Win;

namespace SelbeTro.WebDataExtract.UI.Win.Dialogs
{
    public partial class DesignTargetNodeFindRuleDialog : Form
    {
        #region User Defined Variables

        /// <summary>
        /// Element shown in the viewer. It is null when the dialog is built without one;
        /// HasSelectedHtmlTag is then false, so the radio handlers never change the value box.
        /// </summary>
        private HtmlElement _boundHtml;

        #endregion

        #region Constructors

        public DesignTargetNodeFindRuleDialog()
            : this(null, null)
        { 
            
        }

        public DesignTargetNodeFindRuleDialog(HtmlElement boundHtml)
            : this(boundHtml, null)
        { 
            
        }

        /// <summary>
        /// InitializeComponent must run first, because the viewer and the rule box are created
        /// there. A null rulestring leaves the rule box as the designer left it.
        /// </summary>
        public DesignTargetNodeFindRuleDialog(HtmlElement boundHtml, string rulestring)
        {
            this.InitializeComponent();

            _boundHtml = boundHtml;
            if(_boundHtml != null)
                this.htmlElementViewerCtrl1.View(_boundHtml);

            if (rulestring != null)
                this.txtRuleString.Text = rulestring; 
        }

        #endregion

        #region User Defined Properties

        private Boolean HasBoundHtml
        {
            get { 
                return _boundHtml != null; 
            }
        }

        /// <summary>
        /// True only when an element is bound and the viewer reports a selected child. It guards
        /// every SelectedChildNode access in the radio handlers.
        /// </summary>
        private Boolean HasSelectedHtmlTag
        { 
            get
            {
                if (_boundHtml != null) return this.htmlElementViewerCtrl1.HasChildNodeSelected;

                return false;
            }
        }

        /// <summary>
        /// Meant to be read after the dialog closes; it returns the box's current text whatever the
        /// dialog result was.
        /// </summary>
        public String RuleString
        { 
            get {
                return this.txtRuleString.Text;
            } 
        }

        #endregion

        #region User Defined Methods

        /// <summary>
        /// Shows the given rule string.
        /// </summary>
        /// <param name="rulestring">Rule string to show.</param>
        public void View(String rulestring)
        {
            this.txtRuleString.Text = rulestring;
        }

        /// <summary>
        /// Sets the rule string to edit.
        /// </summary>
        /// <param name="rulestring">Rule string to edit.</param>
        public void Edit(String rulestring)
        {
            this.txtRuleString.Text = rulestring;
        }

        /// <summary>
        /// Only the rule text box is affected; the three Append groups stay enabled.
        /// </summary>
        public void SetAsReadonly()
        {
            this.txtRuleString.ReadOnly = true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Used when the selection changes. It returns the className or id attribute for the first
        /// two options, and empty text for a null node or for the regex and two "Like" options.
        /// </summary>
        private String GetByAttrFindValue(HtmlElement node)
        {
            if (node == null) return String.Empty;

            if (this.rbtByClassOption.Checked)
                return node.GetAttribute("className");

            if (this.rbtByIdOption.Checked)
                return node.GetAttribute("id");

            return String.Empty;           
        }

        /// <summary>
        /// Builds one segment as tag@kind='value'; for example, tag "div", By Class and value
        /// "item" give div@class='item'. With no option checked it returns empty text.
        /// </summary>
        private String GetByAttrFindRuleString()
        {
            if (this.rbtByClassOption.Checked)
                return this.txtByNodeIdTagName.Text + "@class='" + this.txtByNodeIdAttrValue.Text + "'";

            if (this.rbtByIdOption.Checked)
                return this.txtByNodeIdTagName.Text + "@id='" + this.txtByNodeIdAttrValue.Text + "'";

            if (this.rbtByRegxOption.Checked)
                return this.txtByNodeIdTagName.Text + "@regx='" + this.txtByNodeIdAttrValue.Text + "'";

            if (this.rbtInnerHTMLLikeOption.Checked)
                return this.txtByNodeIdTagName.Text + "@innerHtmlLike='" + this.txtByNodeIdAttrValue.Text + "'";

            if (this.rbtInnerTextLikeOption.Checked)
                return this.txtByNodeIdTagName.Text + "@innerTextLike='" + this.txtByNodeIdAttrValue.Text + "'";

            return String.Empty;
        }

        #endregion

        #region Event Handlers

        private void DesignTargetNodeFindRuleDialog_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// With empty rule text, DialogResult is left unset before Close, so ShowDialog does not
        /// return OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(this.txtRuleString.Text))
                this.DialogResult = DialogResult.OK;

            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// When this option is checked, flag is false and the other four options are cleared. The
        /// value box then takes the selected node's className, but only when a child node is
        /// selected.
        /// </summary>
        private void rbtByClassOption_Click(object sender, EventArgs e)
        {
            Boolean flag = !this.rbtByClassOption.Checked;

            this.rbtByIdOption.Checked = flag;
            this.rbtByRegxOption.Checked = flag;
            this.rbtInnerHTMLLikeOption.Checked = flag;
            this.rbtInnerTextLikeOption.Checked = flag;

            if (HasSelectedHtmlTag)
                this.txtByNodeIdAttrValue.Text = this.htmlElementViewerCtrl1.SelectedChildNode.GetAttribute("className");
        }

        private void rbtByIdOption_Click(object sender, EventArgs e)
        {
            Boolean flag = !this.rbtByIdOption.Checked;

            this.rbtByClassOption.Checked = flag;
            this.rbtByRegxOption.Checked = flag;
            this.rbtInnerHTMLLikeOption.Checked = flag;
            this.rbtInnerTextLikeOption.Checked = flag;

            if (HasSelectedHtmlTag)
                this.txtByNodeIdAttrValue.Text = this.htmlElementViewerCtrl1.SelectedChildNode.GetAttribute("id");
        }

        /// <summary>
        /// Regex and InnerHTML-like clear the value box rather than copy anything from the selected
        /// node.
        /// </summary>
        private void rbtByRegxOption_Click(object sender, EventArgs e)
        {
            Boolean flag = !this.rbtByRegxOption.Checked;

            this.rbtByIdOption.Checked = flag;
            this.rbtByClassOption.Checked = flag;
            this.rbtInnerHTMLLikeOption.Checked = flag;
            this.rbtInnerTextLikeOption.Checked = flag;

            if (HasSelectedHtmlTag)
                this.txtByNodeIdAttrValue.Clear();
        }

        private void rbtInnerHTMLLikeOption_Click(object sender, EventArgs e)
        {
            Boolean flag = !this.rbtInnerHTMLLikeOption.Checked;

            this.rbtByIdOption.Checked = flag;
            this.rbtByRegxOption.Checked = flag;
            this.rbtByClassOption.Checked = flag;
            this.rbtInnerTextLikeOption.Checked = flag;

            if (HasSelectedHtmlTag)
                this.txtByNodeIdAttrValue.Clear();
        }

        /// <summary>
        /// InnerText-like copies the selected node's inner text as the starting value.
        /// </summary>
        private void rbtInnerTextLikeOption_Click(object sender, EventArgs e)
        {
            Boolean flag = !this.rbtInnerTextLikeOption.Checked;

            this.rbtByIdOption.Checked = flag;
            this.rbtByRegxOption.Checked = flag;
            this.rbtInnerHTMLLikeOption.Checked = flag;
            this.rbtByClassOption.Checked = flag;

            if (HasSelectedHtmlTag)
                this.txtByNodeIdAttrValue.Text = this.htmlElementViewerCtrl1.SelectedChildNode.InnerText;
        }

        /// <summary>
        /// The same tag name goes into all three groups, so any Append works right after a
        /// selection. The value depends on which attribute option is checked at that moment.
        /// </summary>
        private void htmlElementViewerCtrl1_HtmlElementSelected(object sender, HtmlElementSelectedEventArgs args)
        {
            this.txtByNodeIndexTagName.Text = args.SelectedHtmlElement.TagName;
            this.txtByCounterTagName.Text = args.SelectedHtmlElement.TagName;
            
            // by node id/regx
            this.txtByNodeIdTagName.Text = args.SelectedHtmlElement.TagName;            
            this.txtByNodeIdAttrValue.Text = GetByAttrFindValue(args.SelectedHtmlElement);
        }

        private void btnAppendA_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(this.txtByNodeIndexTagName.Text))
            {
                UserMessage.ShowError("Invalid HTML TAG! Please navigate and select TARGET HTML TAG firstly.");
                return;
            }
 
            // For example, tag "td" with index 2 appends //td[2]; the index box allows 0 to 500.
            this.txtRuleString.Text += "//" + this.txtByNodeIndexTagName.Text + "[" + this.nudNodeIndex.Value.ToString() + "]";
        }

        private void btnAppendB_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(this.txtByNodeIdTagName.Text))
            {
                UserMessage.ShowError("Invalid HTML TAG! Please navigate and select TARGET HTML TAG firstly.");
                return;
            }

            // A value can be typed by hand, so this check applies even when nothing is selected.
            if (String.IsNullOrEmpty(this.txtByNodeIdAttrValue.Text))
            {
                UserMessage.ShowError("No attribute value, your could input a value or just select an node.");
                return;
            }

            // The segment uses whichever attribute option is checked now, not the one checked at
            // selection time.
            this.txtRuleString.Text += "//" + GetByAttrFindRuleString();
        }

        private void btnAppend_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(this.txtByCounterTagName.Text))
            {
                UserMessage.ShowError("Invalid HTML TAG! Please navigate and select TARGET HTML TAG firstly.");
                return;
            }

            // Counter segments are wrapped in '#'; for example, tag "tr" with count 3 appends
            // //tr#3#. The count box allows 1 to 500.
            this.txtRuleString.Text += "//" + this.txtByCounterTagName.Text + "#" + this.nudNodeCountIndex.Value.ToString() + "#";
        }

        #endregion
    }
}
