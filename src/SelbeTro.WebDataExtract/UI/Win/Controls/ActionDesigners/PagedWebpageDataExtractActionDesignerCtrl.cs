/*
 * Lets the user build a PagedWebpageDataExtractAction in four steps: a URI set, raw-data find
 * rules, a target data structure and a paging link rule. Each step has its own editor, and all
 * four fill the same panel; the numbered link labels choose which editor is visible. When an
 * editor loses focus, its Leave handler copies the editor's result into one of four fields and
 * shows that step's status picture if the value is non-null. GetDesignedAction builds the action
 * from those four fields. A linked MarkableWebbrowserCtrl and the design helper can also replace
 * the target data and rule chains through callbacks, and each callback redraws all four editors.
 */
using System;
using System.Windows.Forms;
using SelbeTro.Automation;
using SelbeTro.Automation.Designer;
using SelbeTro.WebBrowserX.IE.Controls;
using SelbeTro.WebDataExtract.Actions;
using SelbeTro.WebDataExtract.UriSet;
using csExWB;

namespace SelbeTro.WebDataExtract.UI.Win.Controls.ActionDesigners
{
    /// <summary>
    /// Defines a User Control for Designing a Paged Webpage Data Extract Action
    /// </summary>
    public partial class PagedWebpageDataExtractActionDesignerCtrl : UserControl, IActionDesigner
    {
        /// <summary>
        /// Set by LinkWebBrowser, which LinkHelper also calls; it stays null while no browser has
        /// been linked.
        /// </summary>
        private MarkableWebbrowserCtrl _linkedHelper;
        private IUriSet _uriset;
        private TargetFindRuleChain _findrulechain;
        private TargetData _targetdata;
        private TargetFindRuleChain _nextpagelinkfindrulechain;
        private WebDataCaldeZabrowserDesignHelper _designHelper;
        /// <summary>
        /// Last URL raised through WebpageUrlChanged or received by its handler;
        /// webUriSetCtrl1_Leave compares against it so an unchanged first URI raises nothing.
        /// </summary>
        private string _webPageUrl;
        public event OnWebpageUrlChangedEventHandler WebpageUrlChanged;
        public Type ActionType
        {
            get
            {
                return typeof(PagedWebpageDataExtractAction);
            }
        }
        /// <summary>
        /// Only the raw find rule chain and the target data are required; the URI set and paging
        /// link chain may still be null.
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                return _findrulechain != null && _targetdata != null;
            }
        }
        /// <summary>
        /// Passing null links no browser, so the helper callbacks never fire until LinkHelper or
        /// LinkWebBrowser supplies one.
        /// </summary>
        public PagedWebpageDataExtractActionDesignerCtrl()
            : this(null)
        {
        }

        public PagedWebpageDataExtractActionDesignerCtrl(MarkableWebbrowserCtrl webBrowser)
        {
            _designHelper = new WebDataCaldeZabrowserDesignHelper();
            this.InitializeComponent();
            // Starts on step one; every status picture stays hidden until a Leave handler stores a
            // non-null value.
            webUriSetCtrl1.Visible = true;
            designTargetRawDataFindRulesCtrl1.Visible = false;
            designTargetDataCtrl1.Visible = false;
            designWebpagePagingCtrl1.Visible = false;
            picSetDataSturctStatus.Visible = false;
            picSetPagingLinkStatus.Visible = false;
            picSetRawFindRuleStatus.Visible = false;
            picSetUriSetStatus.Visible = false;           
            // Runs after InitializeComponent because it calls into the child editors, which must
            // already exist.
            this.LinkWebBrowser(webBrowser);
        }

        public void LinkWebBrowser(MarkableWebbrowserCtrl webBrowser)
        {
            // A null browser makes this call a no-op, leaving any earlier link in place.
            if (webBrowser != null)
            {
                _linkedHelper = webBrowser;
                designTargetDataCtrl1.LinkToWebbrowser(webBrowser);
                designTargetRawDataFindRulesCtrl1.LinkToWebbrowser(webBrowser);
                designWebpagePagingCtrl1.LinkToWebbrowser(webBrowser);
                WebpageUrlChanged += new OnWebpageUrlChangedEventHandler(PagedWebpageDataExtractActionDesignerCtrl_WebpageUrlChanged);
                // At construction _targetdata is usually still null. The update handler then
                // adopts the helper's own TargetData on each call.
                _designHelper.Bind(webBrowser, _targetdata, HandleTargetDataDesignUpdatedEvent,
                    HandleNextPageLinkUpdatedEvent);
            }
        }

        /// <summary>
        /// Callback from the design helper, passed in through Bind.
        /// </summary>
        private void HandleTargetDataDesignUpdatedEvent(object sender, TargetDataDesignUpdatedEventArgs e)
        {
            // Takes the helper's target data with the rule chain below, so the two always match.
            _targetdata = _designHelper.TargetData;
            _findrulechain = _designHelper.GetUpdatedTargetBlockFindRuleChain();
            // Redraws all four editors from the fields, not only the one whose value changed.
            Display();
        }

        private void HandleNextPageLinkUpdatedEvent(object sender, NextPageLinkNodeUpdatedEventArgs e)
        {
            // Replaces the paging rule chain from the helper, then redraws all editors.
            _nextpagelinkfindrulechain = _designHelper.GetUpdatedNextPageLinkFindRuleChain();
            Display();
        }
        /// <summary>
        /// Handles open url update
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="args">WebpageUrlChangedEventArgs</param>
        private void PagedWebpageDataExtractActionDesignerCtrl_WebpageUrlChanged(object sender, WebpageUrlChangedEventArgs args)
        {
            // Subscribed only inside LinkWebBrowser after _linkedHelper is set, so the browser is
            // present whenever this handler runs.
            _webPageUrl = args.WebPageUrl;
            _linkedHelper.SetUrl(_webPageUrl);
        }

        /// <summary>
        /// Each link handler shows exactly one editor and hides the other three, then sets the note
        /// text for that step. An editor added to the panel must be hidden in every handler as
        /// well.
        /// </summary>
        private void lnkUriSet_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            webUriSetCtrl1.Visible = true;
            designTargetRawDataFindRulesCtrl1.Visible = false;
            designTargetDataCtrl1.Visible = false;
            designWebpagePagingCtrl1.Visible = false;
            lblNote.Text = Properties.Resources.UriSetNote;
        }

        private void lnkRawFindRule_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            webUriSetCtrl1.Visible = false;
            designTargetRawDataFindRulesCtrl1.Visible = true;
            designTargetDataCtrl1.Visible = false;
            designWebpagePagingCtrl1.Visible = false;
            lblNote.Text = Properties.Resources.RawFindRuleNote;
        }

        private void lnkDataStruct_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            webUriSetCtrl1.Visible = false;
            designTargetRawDataFindRulesCtrl1.Visible = false;
            designTargetDataCtrl1.Visible = true;
            designWebpagePagingCtrl1.Visible = false;
            lblNote.Text = Properties.Resources.DataStructNote;
        }

        private void lnkPagingUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            webUriSetCtrl1.Visible = false;
            designTargetRawDataFindRulesCtrl1.Visible = false;
            designTargetDataCtrl1.Visible = false;
            designWebpagePagingCtrl1.Visible = true;
            lblNote.Text = Properties.Resources.PagingUrlNote;
        }

        /// <summary>
        /// Hides all four editors and leaves only the storage note text in view.
        /// </summary>
        private void lnkStorage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            webUriSetCtrl1.Visible = false;
            designTargetRawDataFindRulesCtrl1.Visible = false;
            designTargetDataCtrl1.Visible = false;
            designWebpagePagingCtrl1.Visible = false;
            lblNote.Text = Properties.Resources.StorageNote;
        }

        private void webUriSetCtrl1_Leave(object sender, EventArgs e)
        {
            try
            {
                // Any exception from GetUriSet, or from reading the first URI below, is caught and
                // clears the stored set, which hides the status picture.
                _uriset = webUriSetCtrl1.GetUriSet();
                if (WebpageUrlChanged != null && _uriset != null
                    && !string.Equals(_webPageUrl, _uriset.GetFirst().AbsoluteUri, StringComparison.CurrentCultureIgnoreCase))
                {
                    // Stored before raising, so a later Leave with the same first URI does not
                    // raise again.
                    _webPageUrl = _uriset.GetFirst().AbsoluteUri;
                    WebpageUrlChanged(this, new WebpageUrlChangedEventArgs(_webPageUrl));
                }
            }
            catch
            {
                _uriset = null;
            }
            // The status picture reflects only whether a set was obtained, even if no URL event
            // was raised.
            picSetUriSetStatus.Visible = _uriset != null;
        }

        private void designTargetDataCtrl1_Leave(object sender, EventArgs e)
        {
            try
            {
                // Any failure while building the entity clears _targetdata, which makes
                // IsCompleted false.
                _targetdata = designTargetDataCtrl1.CreateAsEntity();
            }
            catch
            {
                _targetdata = null;
            }
            picSetDataSturctStatus.Visible = _targetdata != null;
        }

        private void designTargetRawDataFindRulesCtrl1_Leave(object sender, EventArgs e)
        {
            try
            {
                // Stores the editor's chain; a null chain or an exception both hide the status
                // picture.
                _findrulechain = designTargetRawDataFindRulesCtrl1.RuleChain;
            }
            catch { _findrulechain = null; }
            picSetRawFindRuleStatus.Visible = _findrulechain != null;
        }

        private void designWebpagePagingCtrl1_Leave(object sender, EventArgs e)
        {
            try
            {
                // Like the raw find rules step, but for the next-page link chain, which
                // IsCompleted does not check.
                _nextpagelinkfindrulechain = designWebpagePagingCtrl1.RuleChain;
            }
            catch
            {
                _nextpagelinkfindrulechain = null;
            }
            picSetPagingLinkStatus.Visible = _nextpagelinkfindrulechain != null;
        }

        public void LinkHelper(object helper)
        {
            // Any other helper type, or null, is ignored and leaves the current link unchanged.
            if (helper != null && helper is MarkableWebbrowserCtrl)
            {
                _linkedHelper = helper as MarkableWebbrowserCtrl;
                this.LinkWebBrowser(_linkedHelper);
            }
        }

        public IAction GetDesignedAction()
        {
            // Fields are passed as they stand, so a step never completed reaches the action as
            // null; check IsCompleted first.
            return new PagedWebpageDataExtractAction(_uriset, _findrulechain, _targetdata, _nextpagelinkfindrulechain);
        }

        public void Create()
        {
            SetAsCreateNew();
        }

        public void View(IAction action)
        {
            // Sets the mode before loading, so the editors receive the action's values while
            // already read-only.
            this.SetAsReadOnly();
            this.Display(action);
        }

        public void Edit(IAction action)
        {
            // Same order as View, but leaves the editors editable.
            this.SetAsReadWrite();
            this.Display(action);
        }

        private void SetAsReadOnly()
        {
            webUriSetCtrl1.SetAsReadOnly();
            designTargetRawDataFindRulesCtrl1.SetAsReadonly();
            designTargetDataCtrl1.SetAsReadonly();
            designWebpagePagingCtrl1.SetAsReadonly();
        }

        private void SetAsReadWrite()
        {
            webUriSetCtrl1.SetAsReadWrite();
            designTargetRawDataFindRulesCtrl1.SetAsReadWrite();
            designTargetDataCtrl1.SetAsReadWrite();
            designWebpagePagingCtrl1.SetAsReadWrite();
        }

        private void SetAsCreateNew()
        {
            webUriSetCtrl1.SetAsCreateNew();
            designTargetRawDataFindRulesCtrl1.SetAsCreateNew();
            designTargetDataCtrl1.SetAsCreateNew();
            designWebpagePagingCtrl1.SetAsCreateNew();
        }

        private void Display(IAction action)
        {
            // Null or another action type is ignored, leaving both the fields and the editors
            // unchanged.
            if (action != null && action is PagedWebpageDataExtractAction)
            {
                var webpagedataextractaction = (action as PagedWebpageDataExtractAction);
                // Fills the fields used by GetDesignedAction and the editors, so a step left
                // unchanged keeps the action's value.
                _uriset = webpagedataextractaction.UriSet;
                _findrulechain = webpagedataextractaction.RawFindRuleChain;
                _targetdata = webpagedataextractaction.TargetData;
                _nextpagelinkfindrulechain = webpagedataextractaction.PagingLinkFindRuleChain;
                webUriSetCtrl1.Display(webpagedataextractaction.UriSet);
                designTargetRawDataFindRulesCtrl1.Display(webpagedataextractaction.RawFindRuleChain);
                designTargetDataCtrl1.Display(webpagedataextractaction.TargetData);
                designWebpagePagingCtrl1.Display(webpagedataextractaction.PagingLinkFindRuleChain);
            }
        }

        /// <summary>
        /// Redraws each editor from the current fields; the helper callbacks use this after
        /// replacing a value.
        /// </summary>
        private void Display()
        {
            webUriSetCtrl1.Display(_uriset);
            designTargetRawDataFindRulesCtrl1.Display(_findrulechain);
            designTargetDataCtrl1.Display(_targetdata);
            designWebpagePagingCtrl1.Display(_nextpagelinkfindrulechain);
        }
    }
}
