/*
 * A WinForms user control that edits a paged web data extraction design through five panels: page
 * URLs, raw data find rules, target data structure, page navigation rules and repository. The link
 * labels switch which one panel is shown. When a panel loses focus, its Leave handler stores the
 * panel's value in the design as a numbered step and shows that step's status picture when
 * GetStepStatus reports it ready. Marks made in the linked browser reach the design through the
 * helper, whose update events replace the rule chains and redraw every panel through Display.
 */
using System;
using System.Windows.Forms;

using SelbeTro.WebBrowserX.IE.Controls;
using SelbeTro.Automation.Designer;
using SelbeTro.WebDataExtract.Design;
using SelbeTro.Common.Repository;

namespace SelbeTro.WebDataExtract.UI.Win.Controls {
    public partial class WebdataPagedExtractFlowDesignerCtrl : UserControl, IWebdataExtractWorkflowDesigner {

        /// <summary>
        /// Starts as an empty design, so the constructor's LinkWebBrowser call and the handlers
        /// have a design before Design is set.
        /// </summary>
        private WebDataPagedExtractDesign _design = new WebDataPagedExtractDesign(null);
        private WebDataCaldeZabrowserDesignHelper _designHelper = new WebDataCaldeZabrowserDesignHelper();
        /// <summary>
        /// The first URL last announced through WebpageUrlChanged. It starts as null, so the first
        /// ready URL set raises the event.
        /// </summary>
        private string _webPageUrl;

        public event OnWebpageUrlChangedEventHandler WebpageUrlChanged;

        /// <summary>
        /// Chains to the browser constructor with null, so LinkWebBrowser runs with a null browser.
        /// </summary>
        public WebdataPagedExtractFlowDesignerCtrl()
            : this(null) {

        }
        public WebdataPagedExtractFlowDesignerCtrl(MarkableWebbrowserCtrl webBrowser) {
            InitializeComponent();

            // Limits the repository panel to the flat file type.
            repositoryProfileCtrl1.ResetRepositoryTypes(RepositoryTypes.FlatFile);

            // The start state matches a click on lnkUriSet: only the URL panel is shown and no
            // step shows as ready.
            webUriSetCtrl1.Visible=true;
            designTargetRawDataFindRulesCtrl1.Visible=false;
            designTargetDataCtrl1.Visible = false;
            designWebpagePagingCtrl1.Visible = false;

            repositoryProfileCtrl1.Visible=false;

            picSetDataSturctStatus.Visible = false;
            picSetPagingLinkStatus.Visible = false;
            picSetRawFindRuleStatus.Visible = false;
            picSetStorageStatus.Visible = false;
            picSetUriSetStatus.Visible = false;

            // Runs after InitializeComponent, because it calls into the child panels that method
            // creates.
            LinkWebBrowser(webBrowser);
        }

        public IPlanDesign Design {
            get { return _design; }
            set {
                // A value that is not a WebDataPagedExtractDesign gives an empty design, so the
                // handlers always have one.
                _design = value as WebDataPagedExtractDesign ?? new WebDataPagedExtractDesign(null);
                Display();
            }
        }

        /// <summary>
        /// Passes the browser to the three panels that read marks from it. The helper is bound to
        /// the TargetData of the design current at this call, and its two update callbacks lead to
        /// the handlers below.
        /// </summary>
        public void LinkWebBrowser(MarkableWebbrowserCtrl webBrowser) {
            designTargetDataCtrl1.LinkToWebbrowser(webBrowser);
            designTargetRawDataFindRulesCtrl1.LinkToWebbrowser(webBrowser);
            designWebpagePagingCtrl1.LinkToWebbrowser(webBrowser);

            _designHelper.Bind(webBrowser, _design.TargetData, new OnTargetDataDesignUpdatedEventHandler(HandleTargetDataDesignUpdatedEvent), new OnNextPageLinkNodeUpdatedEventEventHandler(HandleNextPageLinkUpdatedEvent));
        }

        /// <summary>
        /// Pushes each part of the design to its own panel, whether or not that panel is visible.
        /// </summary>
        public void Display() {

            if (_design != null) {
                webUriSetCtrl1.Display(_design.UriSet);
                designTargetRawDataFindRulesCtrl1.Display(_design.RawFindRuleChain);
                designTargetDataCtrl1.Display(_design.TargetData);
                designWebpagePagingCtrl1.Display(_design.NextPageLinkFindRuleChain);
                repositoryProfileCtrl1.Display(_design.Repository);
            }
        }

        private void HandleTargetDataDesignUpdatedEvent(object sender, TargetDataDesignUpdatedEventArgs e) {
            // The helper's TargetData and the raw find rule chain are taken together, so the
            // chain always matches the data marked in the browser.
            _design.TargetData = _designHelper.TargetData;

            _design.RawFindRuleChain = _designHelper.GetUpdatedTargetBlockFindRuleChain();
            Display();
        }

        /// <summary>
        /// Replaces only the paging chain. Target data and raw rules are left as they are.
        /// </summary>
        private void HandleNextPageLinkUpdatedEvent(object sender, NextPageLinkNodeUpdatedEventArgs e) {
            _design.NextPageLinkFindRuleChain = _designHelper.GetUpdatedNextPageLinkFindRuleChain();
            Display();
        }

        /// <summary>
        /// Each link handler shows one panel and hides the other four. A new panel needs a Visible
        /// = false line in every handler.
        /// </summary>
        private void lnkUriSet_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            webUriSetCtrl1.Visible = true;
            designTargetRawDataFindRulesCtrl1.Visible = false;
            designTargetDataCtrl1.Visible = false;
            designWebpagePagingCtrl1.Visible = false;

            repositoryProfileCtrl1.Visible=false;
        }

        private void lnkRawFindRule_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            webUriSetCtrl1.Visible = false;
            designTargetRawDataFindRulesCtrl1.Visible = true;
            designTargetDataCtrl1.Visible = false;
            designWebpagePagingCtrl1.Visible = false;

            repositoryProfileCtrl1.Visible=false;

        }

        private void lnkDataStruct_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            webUriSetCtrl1.Visible = false;
            designTargetRawDataFindRulesCtrl1.Visible = false;
            designTargetDataCtrl1.Visible = true;
            designWebpagePagingCtrl1.Visible = false;

            repositoryProfileCtrl1.Visible=false;

        }

        private void lnkPagingUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            webUriSetCtrl1.Visible = false;
            designTargetRawDataFindRulesCtrl1.Visible = false;
            designTargetDataCtrl1.Visible = false;
            designWebpagePagingCtrl1.Visible = true;

            repositoryProfileCtrl1.Visible=false;

        }

        private void lnkStorage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            webUriSetCtrl1.Visible = false;
            designTargetRawDataFindRulesCtrl1.Visible = false;
            designTargetDataCtrl1.Visible = false;
            designWebpagePagingCtrl1.Visible = false;

            repositoryProfileCtrl1.Visible=true;

        }

        /// <summary>
        /// Step 1 is the URL set. Steps 2 to 5 are raw rules, data structure, paging and
        /// repository, each tied to its own status picture.
        /// </summary>
        private void webUriSetCtrl1_Leave(object sender, EventArgs e) {
            try {
                _design.SetStepReady(1, webUriSetCtrl1.GetUriSet());
                // The event is raised only when someone subscribes, the step is ready and the
                // first URL differs, ignoring case, from the last one announced. For example,
                // going from ".../Page" to ".../page" raises nothing.
                if (WebpageUrlChanged != null && _design.GetStepStatus(1) && !String.Equals(_webPageUrl, _design.UriSet.GetFirst().AbsoluteUri, StringComparison.CurrentCultureIgnoreCase)) {
                    _webPageUrl = _design.UriSet.GetFirst().AbsoluteUri;
                    WebpageUrlChanged(this, new WebpageUrlChangedEventArgs(_webPageUrl));
                }
            }
            catch {
                // Any exception inside the try, including one thrown by a WebpageUrlChanged
                // subscriber, marks the step with null.
                _design.SetStepReady(1, null);
            }
            // Runs after the try or the catch, so the picture always shows the stored status.
            picSetUriSetStatus.Visible = _design.GetStepStatus(1);
        }

        private void designTargetDataCtrl1_Leave(object sender, EventArgs e) {
            try {

                // CreateAsEntity can throw on an incomplete structure. The catch then stores null
                // for step 3.
                _design.SetStepReady(3, designTargetDataCtrl1.CreateAsEntity());
            }
            catch {
                _design.SetStepReady(3, null);
            }
            picSetDataSturctStatus.Visible = _design.GetStepStatus(3);
        }

        private void designTargetRawDataFindRulesCtrl1_Leave(object sender, EventArgs e) {
            try {
                _design.SetStepReady(2, designTargetRawDataFindRulesCtrl1.RuleChain);
            }
            catch {
                _design.SetStepReady(2, null);
            }
            picSetRawFindRuleStatus.Visible = _design.GetStepStatus(2);
        }

        private void designWebpagePagingCtrl1_Leave(object sender, EventArgs e) {
            try {
                _design.SetStepReady(4, designWebpagePagingCtrl1.RuleChain);
            }
            catch {
                _design.SetStepReady(4, null);
            }
            picSetPagingLinkStatus.Visible = _design.GetStepStatus(4);

        }

        private void repositoryProfileCtrl1_Leave(object sender, EventArgs e) {
            try {
                _design.SetStepReady(5, repositoryProfileCtrl1.GetRepositoryProfile());
            }
            catch {
                _design.SetStepReady(5, null);
            }
            picSetStorageStatus.Visible = _design.GetStepStatus(5);
        }
    }
}
