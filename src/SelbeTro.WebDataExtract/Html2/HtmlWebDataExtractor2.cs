namespace SelbeTro.WebDataExtract.Html2
{
    using System;
    using System.Windows.Forms;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Linq;
    using System.Data;

    using Automation;
    using Common.Exceptions;
    using Html;
    using System.Diagnostics;
    using TextRefine;

    using csExWB;
    
    /// <summary>
    /// Defines the implement for Html web data extraction txr
    /// </summary>
    internal class HtmlWebDataExtractor2 : IDisposable, IWebDataExtractor
    {
        /// <summary>
        /// Poll step for WaitWebpageReady; the timeout is counted in these whole steps.
        /// </summary>
        public const int WAIT_MILLSECOND = 1000;

        //2 minutes = 120 * 1000
        public const int MAX_WAIT_MILLISECOND = 120 * 1000;
        /// <summary>
        /// Replaced on every navigation; the previous instance is disposed first.
        /// </summary>
        private csExWB.cEXWB _webbrowser = null;
        /// <summary>
        /// Set only by the DocumentComplete and NavigateError handlers, and cleared before each new
        /// navigation.
        /// </summary>
        private bool _isWebpageReady = false;

        /// <summary>
        /// A non-null value marks an open session; Close clears only this, and the browser stays
        /// alive until the next navigation or Dispose.
        /// </summary>
        private Uri _sessionUri;

        /// <summary>
        /// Gets implementation name.
        /// </summary>
        public string Name
        {
            get { return @"Html web data extractor"; }
        }

        /// <summary>
        /// Extract data from indicated URI.
        /// </summary>
        /// <param name="uri">The URI</param>
        /// <param name="rules">Rules to find target element(s)</param>
        /// <param name="targetdata">Target data description</param>
        /// <returns>If success, return the data table otherwise null</returns>
        public DataTable Extract(Uri uri, ITargetFindRule[] rules, TargetData targetdata)
        {
            // Each URI overload builds a fresh browser, replacing any session browser, and blocks
            // until the page loads or OperationTimeoutException is thrown.
            CreateNewWebBrowser(uri);

            // Built before the search, so a missing target still yields a table with the requested
            // columns and no rows, never null.
            DataTable datatable = BuildDatatable(targetdata.Columns);

            IfacesEnumsStructsClasses.IHTMLElement targetnode = TrytoFindTarget(rules);
            if (targetnode != null)
            {
                if (!targetdata.IsTabular)
                    ExtractSingleData( targetnode, targetdata.Columns, datatable);
                else
                    ExtractTabularData( targetnode, targetdata.HasFirstRowAsHeader, targetdata.Columns, datatable);
            }
                
            return datatable;
        }

        /// <summary>
        /// Extract data from indicated URI.
        /// </summary>
        /// <param name="uri">The URI</param>
        /// <param name="rules">Rules to find target element(s)</param>
        /// <param name="targetdata">Target data description</param>
        /// <param name="databag">Data bag each row data is append there</param>
        /// <returns>Extract rows count</returns>
        public int Extract(Uri uri, ITargetFindRule[] rules, TargetData targetdata, DataTable databag)
        {
            CreateNewWebBrowser(uri);

            IfacesEnumsStructsClasses.IHTMLElement targetnode = TrytoFindTarget(rules);

            // -1 means no target element was found; 0 means a target was found but no row was
            // filled.
            int rowcount = -1;
            if (targetnode != null)
            {
                if (targetdata.IsTabular)
                    rowcount =  ExtractTabularData(targetnode, targetdata.HasFirstRowAsHeader, targetdata.Columns, databag);
                else
                    rowcount =  ExtractSingleData(targetnode, targetdata.Columns, databag);      
            }
                
            return rowcount;
        }

        /// <summary>
        ///  Extract data from indicated URI.
        /// </summary>
        /// <param name="uri">The URI</param>
        /// <param name="rules">Rules to find target element(s)</param>
        /// <returns>Target element's innertext</returns>
        public string ExtractInnerText(Uri uri, ITargetFindRule[] rules)
        {
            CreateNewWebBrowser(uri);

            IfacesEnumsStructsClasses.IHTMLElement targetnode = TrytoFindTarget(rules);

            if (targetnode == null)
                return null;

            // Null means the target was not found, which callers can tell apart from empty inner
            // text.
            return HtmlNodeDataSelector.GetNodeString(targetnode, TargetDataPosition.InnerText, null);
        }

        /// <summary>
        /// Extract specified attribute value from indicated URI.
        /// </summary>
        /// <param name="uri">The URI</param>
        /// <param name="rules">Rules to find target element(s)</param>
        /// <param name="attrname">Target attribute name</param>
        /// <returns>The attribute value</returns>
        public string ExtractAttributeText(Uri uri, ITargetFindRule[] rules, string attrname)
        {
            CreateNewWebBrowser(uri);
            IfacesEnumsStructsClasses.IHTMLElement targetnode = TrytoFindTarget(rules);


            if (targetnode == null)
                return null;

            return HtmlNodeDataSelector.GetNodeString(targetnode, TargetDataPosition.Attribute, attrname);
        }

        #region IWebDataExtractor Members

        /// <summary>
        /// Both are needed: a session URI must be set, and the last load must have ended.
        /// </summary>
        public bool IsSessionReady
        {
            get
            {
                if (_sessionUri == null)
                    return false;

                return _isWebpageReady;
            }
        }

        public void Open(Uri uri)
        {
            if (uri == null)
                throw new ArgumentNullException(@"uri");

            // Set before loading, so a timed-out load leaves the URI set but the ready flag false.
            _sessionUri = uri;

            //20131120 Because web access is heavy operation and common operation...
            CreateNewWebBrowser(_sessionUri);
        }

        public void Open(object webBrowser)
        {
            if (webBrowser == null)
                throw new ArgumentNullException(@"webBrowser");

            cEXWB aBrowser = webBrowser as cEXWB;
            if (aBrowser == null) 
                throw new ArgumentException(@"Specified argument is not a supported webbrowser");

            // LocationUrl must be an absolute URL or the Uri constructor throws, before the session
            // changes. No event handlers are attached to this browser here; its page is loaded, so
            // the session is ready.
            Uri sessionUri = new Uri(aBrowser.LocationUrl);
            _webbrowser = aBrowser;
            _sessionUri = sessionUri;
            _isWebpageReady = true;
        }

        /// <summary>
        /// Extract data from opened session.
        /// </summary>
        /// <param name="rules">Rules to find target element(s)</param>
        /// <param name="targetdata">Target data description</param>
        /// <returns>If success, return the data table otherwise null</returns>
        public DataTable Extract(ITargetFindRule[] rules, TargetData targetdata)
        {

            // Session overloads search the current page and never navigate.
            if (!IsSessionReady)
                throw new WebDataExtractSessionNotOpenException(this, "Cannot extract data when session not init");

            DataTable datatable = BuildDatatable(targetdata.Columns);
            IfacesEnumsStructsClasses.IHTMLElement targetnode = TrytoFindTarget(rules);
            if (targetnode != null)
            {
                if (!targetdata.IsTabular)
                    ExtractSingleData(targetnode, targetdata.Columns, datatable);
                else
                    ExtractTabularData(targetnode, targetdata.HasFirstRowAsHeader, targetdata.Columns, datatable);
            }

            return datatable;
        }

        /// <summary>
        /// Extract data from opened session.
        /// </summary>
        /// <param name="rules">Rules to find target element(s)</param>
        /// <param name="targetdata">Target data description</param>
        /// <param name="databag">Data bag each row data is append there</param>
        /// <returns>Extract rows count</returns>
        public int Extract(ITargetFindRule[] rules, TargetData targetdata, DataTable databag)
        {
            if (!IsSessionReady)
                throw new WebDataExtractSessionNotOpenException(this, "Cannot extract data when session not init");


            IfacesEnumsStructsClasses.IHTMLElement targetnode = TrytoFindTarget(rules);
            int rowcount = -1;
            if (targetnode != null)
            {
                if (targetdata.IsTabular)
                    rowcount = ExtractTabularData(targetnode, targetdata.HasFirstRowAsHeader, targetdata.Columns, databag);
                else
                    rowcount = ExtractSingleData(targetnode, targetdata.Columns, databag);
            }

            return rowcount;
        }

        /// <summary>
        /// Extract data from opened session.
        /// </summary>
        /// <param name="rules">Rules to find target element(s)</param>
        /// <returns>Target element's innertext</returns>
        public string ExtractInnerText(ITargetFindRule[] rules)
        {
            if (!IsSessionReady)
                throw new WebDataExtractSessionNotOpenException(this, "Cannot extract data when session not init");


            IfacesEnumsStructsClasses.IHTMLElement targetnode = TrytoFindTarget(rules);

            if (targetnode == null)
                return null;

            return HtmlNodeDataSelector.GetNodeString(targetnode, TargetDataPosition.InnerText, null);
        }

        /// <summary>
        /// Extract specified attribute value from opened session.
        /// </summary>
        /// <param name="rules">Rules to find target element(s)</param>
        /// <param name="attrname">Target attribute name</param>
        /// <returns>The attribute value</returns>
        public string ExtractAttributeText(ITargetFindRule[] rules, string attrname)
        {
            if (!IsSessionReady)
                throw new WebDataExtractSessionNotOpenException(this, "Cannot extract data when session not init");

            IfacesEnumsStructsClasses.IHTMLElement targetnode = TrytoFindTarget(rules);

            if (targetnode == null)
                return null;

            return HtmlNodeDataSelector.GetNodeString(targetnode, TargetDataPosition.Attribute, attrname);
        }

        public void Close()
        {
            _sessionUri = null;
        }

        #endregion

        /// <summary>
        /// Creates a new web browser and completes the load html page.
        /// </summary>
        /// <param name="uri">The session URI</param>
        private void CreateNewWebBrowser(Uri uri)
        {
 
            //20131119 Introduced because each time when new website be open, need to dispose the old.
            if (_webbrowser != null)
            {
                // Each load gets a new control, so no handlers or document state carry over from
                // the previous page.
                _webbrowser.Dispose();
                _webbrowser = null;
            }
            // Cleared before navigating, so a completion from the previous page cannot end the
            // next wait.
            _isWebpageReady = false;

            #region CsExWB
            //20131120 Introduced to let csexwb initialization background even the page still unready.
            try
            {
                _webbrowser = new csExWB.cEXWB();

                // Scripts, Java and ActiveX are off and the cache is bypassed, so the DOM holds
                // the markup as the server sent it. Silent mode keeps dialogs from blocking the
                // wait.
                _webbrowser.WBDOCDOWNLOADCTLFLAG = (int)(Enums.DOCDOWNLOADCTLFLAG.DLCTL_NO_SCRIPTS
                                                   | Enums.DOCDOWNLOADCTLFLAG.DLCTL_NO_JAVA
                                                   | Enums.DOCDOWNLOADCTLFLAG.DLCTL_NO_RUNACTIVEXCTLS
                                                   | Enums.DOCDOWNLOADCTLFLAG.DLCTL_NO_DLACTIVEXCTLS
                                                   | Enums.DOCDOWNLOADCTLFLAG.DLCTL_PRAGMA_NO_CACHE
                                                   | Enums.DOCDOWNLOADCTLFLAG.DLCTL_SILENT);

                // Media is not needed for extraction, and skipping it shortens the load.
                _webbrowser.DownloadImages = false;
                _webbrowser.DownloadSounds = false;
                _webbrowser.DownloadVideo = false;
                // Handlers are attached before any navigation, so the first completion is not
                // missed.
                _webbrowser.DocumentComplete += new csExWB.DocumentCompleteEventHandler(webBrowser_DocumentComplete);
                _webbrowser.NavigateError += new csExWB.NavigateErrorEventHandler(webBrowser_NavigateError);
                _webbrowser.WBSecurityProblem += new csExWB.SecurityProblemEventHandler(webBrowser_WBSecurityProblem);

                //20130108 Introduced to let re-login session keep available.
                _webbrowser.BeforeNavigate2 += new BeforeNavigate2EventHandler(webBrowser_BeforeNavigate2);

                // The blank page raises DocumentComplete too; the handler ignores about:blank so
                // it cannot mark the target page ready.
                _webbrowser.NavToBlank();

                _webbrowser.Navigate(uri.AbsoluteUri);

                //20131121 Because the process is when all navigate complete the load complete, so let denpending process suspend.
                WaitWebpageReady();
            }
            catch(Exception e)
            {
                throw e;
            }

            #endregion CsExWB
        }

        /// <summary>
        /// Pumps the message loop on the calling thread, because the browser events that set the
        /// flag arrive through it. Must run on the thread that owns the browser. With 1000 ms steps
        /// and the loop running while use_time &lt;= 120000, it sleeps up to 121 times, about 121
        /// s, before timing out at 121000.
        /// </summary>
        private void WaitWebpageReady()
        {
            int use_time = 0;
            while (!_isWebpageReady && use_time <= MAX_WAIT_MILLISECOND)
            {
                Application.DoEvents();
                Thread.Sleep(WAIT_MILLSECOND);
                use_time += WAIT_MILLSECOND;
            }
            if (use_time > MAX_WAIT_MILLISECOND)
            {
                try
                {
                    // Failures while tearing down are ignored, so the caller sees the timeout
                    // exception. The field is left null.
                    _webbrowser.Stop();
                    _webbrowser.Dispose();
                    _webbrowser = null;
                }
                catch { }

                throw new OperationTimeoutException("Time out", "Time out when indicated web page", "page");
            }
        }

        private void webBrowser_BeforeNavigate2(object sender, BeforeNavigate2EventArgs e)
        {
            //* Do not set Cancel attribute to true, else the navigate will be denied!
        }

        void webBrowser_DocumentComplete(object sender, csExWB.DocumentCompleteEventArgs e)
        {
            //20130108 Only navigation complete can identify the success, but safe guard for ESPN.
            if (e.url.ToLower() == "about:blank")
                return;

            // Frames raise their own DocumentComplete; only the top-level document marks the page
            // ready.
            if (e.istoplevel)
                _isWebpageReady = true;
        }

        void webBrowser_WBSecurityProblem(object sender, csExWB.SecurityProblemEventArgs e)
        {
            //20130108 Just let keep running.
        }

        /// <summary>
        /// The wait then ends at once, and extraction runs against whatever document is shown. The
        /// flag alone cannot tell a failed load from a good one.
        /// </summary>
        private void webBrowser_NavigateError(object sender, csExWB.NavigateErrorEventArgs e)
        {
            //20130108 Just set ready otherwise an unknown time-out will occurs.
            _isWebpageReady = true;
        }

        /// <summary>
        /// Rules are adjusted by TargetFindRuleChain before the search, which starts at the
        /// document body.
        /// </summary>
        private IfacesEnumsStructsClasses.IHTMLElement TrytoFindTarget(ITargetFindRule[] rules)
        {
            return TrytoFindTarget(
                TargetFindRuleChain.AdjustFindRule(rules),
                _webbrowser.GetActiveDocument().body);
        }

        #region trytoFindTarget

        /// <summary>
        /// Try to find matched element on source element.
        /// </summary>
        /// <param name="rules">Rules to identify the target element(s)</param>
        /// <returns>Found node</returns>
        public IfacesEnumsStructsClasses.IHTMLElement TrytoFindTarget(ITargetFindRule[] rules, IfacesEnumsStructsClasses.IHTMLElement sourceelement)
        {
            if (sourceelement == null)
                return null;

            IfacesEnumsStructsClasses.IHTMLElement findnode = sourceelement;
            // Each rule searches inside the element found by the previous one. Once a rule fails,
            // the result is null and later rules return null at once. An empty rule array returns
            // the source element itself.
            foreach(ITargetFindRule rule in rules)
                findnode = TrytoFindTarget(rule, findnode);

            return findnode;
        }

        /// <summary>
        /// Try to find target element with rule.
        /// </summary>
        /// <param name="rule">The rule to find the target element</param>
        /// <returns>If found, the element otherwise null</returns>
        public IfacesEnumsStructsClasses.IHTMLElement TrytoFindTarget(ITargetFindRule rule, IfacesEnumsStructsClasses.IHTMLElement sourceelement)
        {
            if (sourceelement == null)
                return null;

            // Rules keep match state such as IsFound, so they are reset before every search.
            rule.Reset();
            IfacesEnumsStructsClasses.IHTMLElement nodefound = null;
            // Only direct children are walked, and the source element itself is never tested.
            // NeedScan rules also descend depth-first into each child.
            foreach (IfacesEnumsStructsClasses.IHTMLElement node in (IfacesEnumsStructsClasses.IHTMLElementCollection)sourceelement.children)
            {
                if (rule.NeedScan)
                    nodefound = TrytoScanHtmlNode(node, rule);
                else
                    nodefound = rule.Match(node) ? node : null;

                // The search stops on IsFound, not on the Match result. A node that matches
                // without setting IsFound lets the search continue.
                if (rule.IsFound)
                    break;

                // Cleared so that a match which did not set IsFound is never returned.
                nodefound = null;
            }
            return nodefound;

        }

        private IfacesEnumsStructsClasses.IHTMLElement TrytoFindTarget(ITargetFindRule rule)
        {
            rule.Reset();
            IfacesEnumsStructsClasses.IHTMLElement nodefound = null;
            IfacesEnumsStructsClasses.IHTMLElement rootnode = _webbrowser.GetActiveDocument().body;
            foreach(IfacesEnumsStructsClasses.IHTMLElement node in (IfacesEnumsStructsClasses.IHTMLElementCollection)rootnode.children)
            {
                nodefound = TrytoScanHtmlNode(node, rule);
                if (rule.IsFound)
                    break;

                nodefound = null;
            }
            return nodefound;
        }

        /// <summary>
        /// Pre-order depth-first: a node is tested before its children, and Match runs on each node
        /// visited. Recursion depth equals the DOM depth below the node.
        /// </summary>
        private IfacesEnumsStructsClasses.IHTMLElement TrytoScanHtmlNode(IfacesEnumsStructsClasses.IHTMLElement node, ITargetFindRule rule)
        {
            if (rule.Match(node) && rule.IsFound)
                return node;

            IfacesEnumsStructsClasses.IHTMLElement nodefound2 = null;
            foreach (IfacesEnumsStructsClasses.IHTMLElement child_node in (IfacesEnumsStructsClasses.IHTMLElementCollection)node.children)
            {
                nodefound2 = TrytoScanHtmlNode(child_node, rule);
                if (rule.IsFound)
                    break;

                nodefound2 = null;
            }
            return nodefound2;
        }

        #endregion trytoFindTarget
        #region Data Construct

        /// <summary>
        /// Returns a data table prepared by specified columns.
        /// </summary>
        /// <param name="columns">The data columns</param>
        /// <returns>Prepared data table</returns>
        private DataTable BuildDatatable(TargetDataColumn[] columns)
        {
            // Column order follows the columns array. Cells are addressed by ColumnName, so names
            // must be unique.
            DataTable datatable = new DataTable(@"EXTRACTEDTABLE");
            foreach (TargetDataColumn column in columns)
                datatable.Columns.Add(column.ToDataColumn());

            return datatable;
        }

        /// <summary>
        /// Extracts a row data from target node.
        /// </summary>
        /// <param name="targetnode">The target node</param>
        /// <param name="columns">Target columns</param>
        /// <param name="table">Data table</param>
        /// <returns>Extracted rows</returns>
        private int ExtractSingleData(IfacesEnumsStructsClasses.IHTMLElement targetnode,
                                            TargetDataColumn[] columns, DataTable table)
        {

            // Returns 0 or 1.
            int rowextracted = 0;
            DataRow row = table.NewRow();
            // With an empty columns array nothing counts as filled, so no row is added.
            if (FillDataRow(row, targetnode, columns))
            {
                table.Rows.Add(row);
                rowextracted++;
            }

            return rowextracted;
        }

        /// <summary>
        /// Extracts a row data from target node.
        /// </summary>
        /// <param name="targetnode">The target node</param>
        /// <param name="hasfirstrowasheader">Specified whether has first row as header</param>
        /// <param name="columns">Target columns</param>
        /// <param name="table">Data table</param>
        /// <returns>Extracted rows</returns>
        private int ExtractTabularData(IfacesEnumsStructsClasses.IHTMLElement targetnode, bool hasfirstrowasheader,               
                                            TargetDataColumn[] columns, DataTable table)
        {

            int rowextracted = 0;
            // Consumed by the first row only, and only when hasfirstrowasheader is true.
            bool skip_head = true;
            IfacesEnumsStructsClasses.IHTMLElementCollection trs = null;
            // For a TABLE, rows come from its first TBODY child, or else from its direct children.
            // E.g. with THEAD then TBODY, the header flag skips the first TBODY row, not the
            // THEAD. Any other element has each direct child treated as a row, e.g. the LI items
            // of a UL.
            if (String.Equals(@"TABLE", targetnode.tagName, StringComparison.CurrentCultureIgnoreCase))
            {
                //The first descendant
                foreach (IfacesEnumsStructsClasses.IHTMLElement tr_tag in (IfacesEnumsStructsClasses.IHTMLElementCollection)targetnode.children)
                    if (tr_tag.tagName == @"TBODY")
                    {
                        trs = (IfacesEnumsStructsClasses.IHTMLElementCollection)tr_tag.children;
                        break;
                    }

                if (trs == null)
                    trs = (IfacesEnumsStructsClasses.IHTMLElementCollection)targetnode.children;
            }
            else
                trs = (IfacesEnumsStructsClasses.IHTMLElementCollection)targetnode.children;

            foreach (IfacesEnumsStructsClasses.IHTMLElement tr in trs)
            {
                // The first row is skipped whatever it contains.
                if (skip_head && hasfirstrowasheader)
                {
                    skip_head = false;
                    continue;
                }

                DataRow row = table.NewRow();
                // Rows with no filled cell are neither added nor counted toward the trial cap.
                if (FillDataRow(row, tr, columns))
                {
                        table.Rows.Add(row);
                        rowextracted++;
                }

                // Checked after adding, so a trial run returns exactly 10 rows when more exist.
                // The cap counts rows added in this call, not rows already in the table.
                if (Common.License.AppLicense.Default.IsTrial && rowextracted >= 10)
                {
                    System.Diagnostics.Debug.Print(@"Reach rows limit when the extract result of row over 10 .");
                    break;
                }
            }

            return rowextracted;
        }

        /// <summary>
        /// Fill data from specified target node
        /// </summary>
        /// <param name="row">The row to be fill</param>
        /// <param name="targetnode">The target node</param>
        /// <param name="columns">Taget columns</param>
        /// <returns>If a not null cell be fill return true otherwise false.</returns>
        private bool FillDataRow(DataRow row, IfacesEnumsStructsClasses.IHTMLElement targetnode,
                    TargetDataColumn[] columns)
        {
            // Counts columns whose value was obtained, even if null or empty. An indicator that
            // throws does not count.
            int fillcells = 0;
            string dataval;
            foreach (TargetDataColumn column in columns)
            {
                // Reset per column, so a failing indicator writes null instead of the previous
                // column's value.
                dataval = null;
                if (column.HasIndicator)
                {
                    try
                    {
                        dataval = column.Indicator.Get(targetnode);
                        fillcells++;
                    }
                    catch { }
                }
                else
                {
                    // A column without an indicator takes the node's whole inner text.
                    dataval = targetnode.innerText;
                    fillcells++;
                }

                // Refining or conversion failures are swallowed; the cell keeps its default value
                // while the row still counts as filled.
                try
                {
                    row[column.ColumnName] = ObjectBuilder.Build(column.HasTextRefiner
                                                    ? TextRefiner.Refine(column.TextRefinerName, dataval)
                                                    : dataval, column);
                }catch{}
      
            }

            // True when any column produced a value, even if every conversion afterwards failed.
            return fillcells > 0 ? true : false;
        }
        #endregion Data Construct

        public override string ToString()
        {
            return Name;
        }

        #region IDispose

        /// <summary>
        /// Implements the IDisposable interface
        /// </summary>
        public void Dispose()
        {
            // Only the browser is released; there is no finalizer.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose the owning managed and unmanaged resources
        /// </summary>
        /// <param name="isdisposing">Specifies whether the resources shall be disposed</param>
        protected void Dispose(bool isdisposing)
        {
            if (isdisposing)
            {
                if (_webbrowser != null)
                {
                    _webbrowser.Dispose();
                    _webbrowser = null;
                }
            }
        }

        #endregion IDispose

    }
}
