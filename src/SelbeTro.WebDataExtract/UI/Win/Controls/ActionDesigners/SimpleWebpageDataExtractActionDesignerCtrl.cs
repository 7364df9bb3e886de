using System;
using System.Windows.Forms;
using SelbeTro.Automation;
using SelbeTro.Automation.Designer;
using SelbeTro.WebBrowserX.IE.Controls;
using SelbeTro.WebDataExtract.Actions;
using SelbeTro.WebDataExtract.UriSet;

namespace SelbeTro.WebDataExtract.UI.Win.Controls.ActionDesigners
{
    public partial class SimpleWebpageDataExtractActionDesignerCtrl : UserControl, IActionDesigner
    {
        /// <summary>
        /// The linked browser, set by LinkWebBrowser whether it comes through LinkHelper or the
        /// constructor.
        /// </summary>
        private MarkableWebbrowserCtrl _linkedHelper;

        private IUriSet _uriset;
        private TargetFindRuleChain _findrulechain;
        private TargetData _targetdata;

        // record last webPageUrl for no-direct change of this url;
        // for safe macro check and run;
        private string _webPageUrl;

        /// <summary>
        /// When the url in the urset is changed, and they also maybe http://**{%Query%}**-style kind
        /// url; this event is used to capture the webpahe url changed event and get the first 
        /// final url for webpage url.
        /// no impact with DynamicUrlAssemble.
        /// </summary>
        public event OnWebpageUrlChangedEventHandler WebpageUrlChanged;

        /// <summary>
        /// Created before InitializeComponent so LinkWebBrowser can bind it from the constructor.
        /// </summary>
        private WebDataCaldeZabrowserDesignHelper _designHelper = null;

        
        public SimpleWebpageDataExtractActionDesignerCtrl()
            :this(null)
        {
        }

        public SimpleWebpageDataExtractActionDesignerCtrl(MarkableWebbrowserCtrl webBrowser)
        {
            _designHelper = new WebDataCaldeZabrowserDesignHelper();

            InitializeComponent();

            // The three editors share Panel2 and overlap; only one is shown at a time, starting
            // with the query set.
            this.webUriSetCtrl1.Visible = true;
            this.designTargetRawDataFindRulesCtrl1.Visible = false;
            this.designTargetDataCtrl1.Visible = false;
            this.picSetDataSturctStatus.Visible= false;
            this.picSetRawFindRuleStatus.Visible= false;
            this.picSetUriSetStatus.Visible= false;

            // The parameterless constructor passes null, which links nothing until LinkHelper
            // supplies a browser.
            LinkWebBrowser(webBrowser);
        }



        public void LinkWebBrowser(MarkableWebbrowserCtrl webBrowser)
        {
            if (webBrowser != null)
            {
                _linkedHelper = webBrowser;
                this.designTargetDataCtrl1.LinkToWebbrowser(webBrowser);
                this.designTargetRawDataFindRulesCtrl1.LinkToWebbrowser(webBrowser);

                WebpageUrlChanged += SimpleWebpageDataExtractActionDesignerCtrl_WebpageUrlChanged;
                // Edits made in the browser come back through HandleTargetDataDesignUpdatedEvent.
                _designHelper.Bind(webBrowser, _targetdata, HandleTargetDataDesignUpdatedEvent, null);
            }
        }

        private void HandleTargetDataDesignUpdatedEvent(object sender, TargetDataDesignUpdatedEventArgs e)
        {
            // Target data from the helper is taken with the rule chain below, so the two always
            // match.
            _targetdata = _designHelper.TargetData;

            // The rule chain is always replaced by the helper's, discarding one entered in the
            // rules editor.
            _findrulechain =_designHelper.GetUpdatedTargetBlockFindRuleChain();

            // Redraws all three editors from the fields, not from an action.
            this.Display();
        }

        private void SimpleWebpageDataExtractActionDesignerCtrl_WebpageUrlChanged(object sender, WebpageUrlChangedEventArgs args)
        {
            _webPageUrl = args.WebPageUrl;
            _linkedHelper.SetUrl(_webPageUrl);

        }

        private void lnkUriSet_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.webUriSetCtrl1.Visible = true;
            this.designTargetRawDataFindRulesCtrl1.Visible = false;
            this.designTargetDataCtrl1.Visible = false;
        }

        private void lnkRawFindRule_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.webUriSetCtrl1.Visible = false;
            this.designTargetRawDataFindRulesCtrl1.Visible = true;
            this.designTargetDataCtrl1.Visible = false;
        }


        private void lnkDataStruct_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.webUriSetCtrl1.Visible = false;
            this.designTargetRawDataFindRulesCtrl1.Visible = false;
            this.designTargetDataCtrl1.Visible = true;
        }

        private void lnkPagingUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.webUriSetCtrl1.Visible = false;
            this.designTargetRawDataFindRulesCtrl1.Visible = false;
            this.designTargetDataCtrl1.Visible = false;


        }

        private void lnkStorage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

            this.webUriSetCtrl1.Visible = false;
            this.designTargetRawDataFindRulesCtrl1.Visible = false;
            this.designTargetDataCtrl1.Visible = false;
        }
        private void webUriSetCtrl1_Leave(object sender, EventArgs e)
        {
            try
            {
                _uriset = this.webUriSetCtrl1.GetUriSet();
                // With no subscriber the url is neither recorded nor raised, so the first later
                // leave with a handler raises it.
                if ((WebpageUrlChanged != null) && (_uriset != null))
                {
                    // Case-insensitive, so a url differing only in letter case raises no event.
                    if (
                        !string.Equals(_webPageUrl, _uriset.GetFirst().AbsoluteUri,
                            StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Recorded before raising so a handler reading _webPageUrl sees the new
                        // value.
                        _webPageUrl = _uriset.GetFirst().AbsoluteUri;
                        this.WebpageUrlChanged(this, new WebpageUrlChangedEventArgs(_webPageUrl));
                    }
                }
            }
            catch
            {
                // Any failure building the set or reading its first url clears the set and hides
                // its tick.
                _uriset = null;
            }
            this.picSetUriSetStatus.Visible = (_uriset != null);
        }

        private void designTargetDataCtrl1_Leave(object sender, EventArgs e)
        {
            try
            {
                _targetdata = this.designTargetDataCtrl1.CreateAsEntity();
            }
            catch
            {
                _targetdata = null;
            }
            this.picSetDataSturctStatus.Visible = (this._targetdata != null);
        }

        private void designTargetRawDataFindRulesCtrl1_Leave(object sender, EventArgs e)
        {
            try
            {
                _findrulechain = this.designTargetRawDataFindRulesCtrl1.RuleChain;
            }
            catch
            {
                _findrulechain = null;
            }
            this.picSetRawFindRuleStatus.Visible =  (this._findrulechain != null);

        }


        #region IActionDesigner

        public Type ActionType
        {
            get
            {
                return typeof(SimpleWebpageDataExtractAction);
            }
        }

        public bool IsCompleted
        {
            get
            {
                // The query set is not required; only the rule chain and target data decide
                // completion.
                return (this._findrulechain != null && this._targetdata != null);
            }
        }


        public void LinkHelper(object helper)
        {
            // Other helper types are ignored and leave the current link unchanged.
            if (helper != null && (helper is MarkableWebbrowserCtrl))
            {
                _linkedHelper = helper as MarkableWebbrowserCtrl;
                this.LinkWebBrowser(_linkedHelper);
            }

        }

        public IAction GetDesignedAction()
        {
            // Unfinished parts are passed as null; callers check IsCompleted first.
            SimpleWebpageDataExtractAction newaction = new SimpleWebpageDataExtractAction(this._uriset, this._findrulechain, this._targetdata);

            return newaction;
        }


        public void Create()
        {
            this.SetAsCreateNew();
        }

        public void View(IAction action)
        {
            // The mode is set before Display so the controls show the action in that mode.
            SetAsReadOnly();
            Display(action);
        }

        public void Edit(IAction action)
        {
            SetAsReadWrite();
            Display(action);
        }

        /// <summary>
        /// Set the design tools to be a readonly type,all the rule tools cannont be set,only use
        /// to display current rule.
        /// </summary>
        private void SetAsReadOnly()
        {
            this.webUriSetCtrl1.SetAsReadOnly();
            this.designTargetRawDataFindRulesCtrl1.SetAsReadonly();
            this.designTargetDataCtrl1.SetAsReadonly();
        }

        /// <summary>
        /// Set the design tools to be a read-write type,all the rule tools can be set,and will be 
        /// reset as input type to all input controls.
        /// </summary>
        private void SetAsReadWrite()
        {
            this.webUriSetCtrl1.SetAsReadWrite();
            this.designTargetRawDataFindRulesCtrl1.SetAsReadWrite();
            this.designTargetDataCtrl1.SetAsReadWrite();
        }

        /// <summary>
        /// Set the design tools to be a new-create type,all the rule tools can be set,but will be 
        /// used as creating new.empty
        /// </summary>
        private void SetAsCreateNew()
        {
            this.webUriSetCtrl1.SetAsCreateNew();
            this.designTargetRawDataFindRulesCtrl1.SetAsCreateNew();
            this.designTargetDataCtrl1.SetAsCreateNew();
        }

        /// <summary>
        /// Dislay the read-only Action's data to controls of current desiginer.
        /// </summary>
        /// <param name="action"></param>
        private void Display(IAction action)
        {
            // Any other action type leaves the editors' content unchanged.
            if (action != null && action is SimpleWebpageDataExtractAction)
            {
                SimpleWebpageDataExtractAction webaction = (action as SimpleWebpageDataExtractAction);
                // The fields are filled too, so a part left unchanged keeps the action's value.
                this._uriset = webaction.UriSet;
                this._findrulechain = webaction.RawFindRuleChain;
                this._targetdata = webaction.TargetData;
                this.webUriSetCtrl1.Display(webaction.UriSet);
                this.designTargetRawDataFindRulesCtrl1.Display(webaction.RawFindRuleChain);
                this.designTargetDataCtrl1.Display(webaction.TargetData);
            }
        }

        private void Display()
        {
            this.webUriSetCtrl1.Display(_uriset);
            this.designTargetRawDataFindRulesCtrl1.Display(_findrulechain);
            this.designTargetDataCtrl1.Display(_targetdata);
        }
        #endregion
    }
}
