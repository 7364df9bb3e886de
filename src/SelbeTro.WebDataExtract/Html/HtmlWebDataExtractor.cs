/*
 * Loads HTML pages in a hidden or adopted WebBrowser control, finds one target element by walking
 * a chain of find rules, and copies data from that element into DataTable rows. The Uri overloads
 * navigate afresh on every call. The session overloads work on a page set up earlier by Open(Uri)
 * or Open(Object) and throw until such a page is ready. Loading is synchronous: navigation pumps
 * Windows messages until the DocumentCompleted handler raises the ready flag, or until the wait
 * runs out. Once a page is ready, a Navigating handler cancels later navigations so that the page
 * stays put during extraction, and Close clears the session.
 */
using System;
using System.Data;
using System.Windows.Forms;

using SelbeTro.Common.Exceptions;
using SelbeTro.Common.License;

using SelbeTro.WebDataExtract.TextRefine;



namespace SelbeTro.WebDataExtract.Html
{
    /// <summary>
    /// Implements targeting data extraction out of HTML documents.
    /// </summary>
    /// <remarks>
    /// This class works as an IDisposable object. Call Dispose after done.
    /// However, in WebDataExtractor class, the IDisposable Dispose calling is ensured.
    /// </remarks>
    internal class HtmlWebDataExtractor : IDisposable, IWebDataExtractor
    {
        #region Constants

        /// <summary>
        /// This is the poll step while waiting for a page; the loop both sleeps for it and adds it
        /// to the running wait.
        /// </summary>
        public const int WAIT_MILLSECOND = 1000;
        public const int MAX_WAIT_MILLISECOND = 10000 * 6; // total 60 seconds timeout for page loading

        #endregion

        #region Fields

        /// <summary>
        /// The browser is created lazily on first navigation or adopted from a caller, and it is
        /// reused until Dispose releases it.
        /// </summary>
        private WebBrowser _webbrowser;
        /// <summary>
        /// Set false before each navigation and true by the DocumentCompleted handler; the wait
        /// loop polls it.
        /// </summary>
        private bool _isWebpageReady;
        private WebBrowserNavigatingEventHandler webBrowserNavigatingEventHandler;
        /// <summary>
        /// Marks an open session for IsSessionReady, and serves as the base for resolving linked
        /// objects such as images.
        /// </summary>
        private Uri _sessionUri;

        #endregion

        #region Constructors

        public HtmlWebDataExtractor()
        {
            // One delegate instance is kept so that the same handler can be attached on
            // DocumentCompleted and detached with -= before each navigation.
            this.webBrowserNavigatingEventHandler = new WebBrowserNavigatingEventHandler(this.webBrowser_Navigating);
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return "HTML WebDataExtractor"; }
        }

        #endregion

        #region Methods

        #region IWebDataExtractor Members

        /// <summary>
        /// <see cref="IWebDataExtractor"/>
        /// </summary>
        public DataTable Extract(Uri uri, ITargetFindRule[] rules, TargetData targetdata)
        {
            // Relative addresses of linked objects (images) are read against the page, as after
            // Open(Uri).
            _sessionUri = uri;
            // This returns only after the page has loaded, or throws on timeout, so the rule walk
            // below sees a complete DOM.
            CreateNewWebBrowser(uri);

            DataTable datatable = BuildDatatable(targetdata.Columns);
            HtmlElement targetnode = this.TrytoFindTarget(rules);
            if (targetnode != null)
            {
                if (!targetdata.IsTabular)
                    this.ExtractSingleData(targetnode, targetdata.Columns, datatable);
                else
                    this.ExtractTabularData(targetnode, targetdata.HasFirstRowAsHeader, targetdata.Columns, datatable);
            }
            // When no element matches, the table is still returned with its columns but no rows.
            return datatable;
        }

        /// <summary>
        /// <see cref="IWebDataExtractor"/>
        /// </summary>
        public int Extract(Uri uri, ITargetFindRule[] rules, TargetData targetdata, DataTable databag)
        {
            _sessionUri = uri;
            CreateNewWebBrowser(uri);

            HtmlElement targetnode = this.TrytoFindTarget(rules);
            // -1 means that no target element was found, while 0 means one was found but gave no
            // non-empty row.
            int rowsextracted = -1;
            if (targetnode != null)
            {
                rowsextracted = (targetdata.IsTabular ?
                    this.ExtractTabularData(targetnode, targetdata.HasFirstRowAsHeader, targetdata.Columns, databag) :
                    this.ExtractSingleData(targetnode, targetdata.Columns, databag));
            }
            return rowsextracted;
        }

        /// <summary>
        /// <see cref="IWebDataExtractor"/>
        /// </summary>
        public string ExtractInnerText(Uri uri, ITargetFindRule[] rules)
        {
            // _sessionUri is not updated here, because inner text needs no base address.
            CreateNewWebBrowser(uri);

            HtmlElement targetnode = this.TrytoFindTarget(rules);
            if (targetnode != null)
                return HtmlNodeDataSelector.GetNodeString(targetnode, TargetDataPosition.InnerText, null);
            return null;
        }

        /// <summary>
        /// <see cref="IWebDataExtractor"/>
        /// </summary>
        public string ExtractAttributeText(Uri uri, ITargetFindRule[] rules, string attrname)
        {
            CreateNewWebBrowser(uri);

            HtmlElement targetnode = this.TrytoFindTarget(rules);
            if (targetnode != null)
                return HtmlNodeDataSelector.GetNodeString(targetnode, TargetDataPosition.Attribute, attrname);
            return null;
        }

        public bool IsSessionReady
        {
            get 
            { 
                // Ready only when a session address exists. Close nulls it, and Open(Object) on a
                // browser whose Url is null also leaves the session not ready.
                if (_sessionUri != null) 
                    return this._isWebpageReady; 
                return false; 
            }
        }

        public void Open(Uri uri)
        {
            if (uri == null)
                throw new ArgumentNullException("uri");

            _sessionUri = uri;
            CreateNewWebBrowser(_sessionUri);
        }

        public void Open(Object webBrowser)
        {
            if (webBrowser == null)
                throw new ArgumentNullException("webBrowser");

            WebBrowser wb = webBrowser as WebBrowser;
            if (wb == null)
                throw new ArgumentException("The input type is not acceptable.");

            // The caller's browser becomes the extractor's own, so Dispose will dispose it as
            // well.
            _webbrowser = wb;
            // Navigating the adopted browser later (Open(Uri)) waits for its DocumentCompleted too.
            _webbrowser.DocumentCompleted -= webBrowser_DocumentCompleted;
            _webbrowser.DocumentCompleted += webBrowser_DocumentCompleted;
            _sessionUri = wb.Url;
            // The adopted page counts as loaded right away; no wait or navigation happens.
            _isWebpageReady = true;
        }

        public DataTable Extract(ITargetFindRule[] rules, TargetData targetdata)
        {
            // Unlike the Uri overloads, this one reads whatever page the open session holds,
            // without navigating.
            if (!IsSessionReady)
                throw new WebDataExtractSessionNotOpenException(this, "Make sure the session is opened.");

            DataTable datatable = BuildDatatable(targetdata.Columns);
            HtmlElement targetnode = this.TrytoFindTarget(rules);
            if (targetnode != null)
            {
                if (!targetdata.IsTabular)
                    this.ExtractSingleData(targetnode, targetdata.Columns, datatable);
                else
                    this.ExtractTabularData(targetnode, targetdata.HasFirstRowAsHeader, targetdata.Columns, datatable);
            }
            return datatable;
        }

        public int Extract(ITargetFindRule[] rules, TargetData targetdata, DataTable databag)
        {
            if (!IsSessionReady)
                throw new WebDataExtractSessionNotOpenException(this, "Make sure the session is opened.");

            HtmlElement targetnode = this.TrytoFindTarget(rules);
            int rowsextracted = -1;
            if (targetnode != null)
            {
                rowsextracted = (targetdata.IsTabular ?
                    this.ExtractTabularData(targetnode, targetdata.HasFirstRowAsHeader, targetdata.Columns, databag) :
                    this.ExtractSingleData(targetnode, targetdata.Columns, databag));
            }
            return rowsextracted;
        }

        public string ExtractInnerText(ITargetFindRule[] rules)
        {
            if (!IsSessionReady)
                throw new WebDataExtractSessionNotOpenException(this, "Make sure the session is opened.");

            HtmlElement targetnode = this.TrytoFindTarget(rules);
            if (targetnode != null)
                return HtmlNodeDataSelector.GetNodeString(targetnode, TargetDataPosition.InnerText, null);
            return null;
        }

        public string ExtractAttributeText(ITargetFindRule[] rules, string attrname)
        {
            if (!IsSessionReady)
                throw new WebDataExtractSessionNotOpenException(this, "Make sure the session is opened.");

            HtmlElement targetnode = this.TrytoFindTarget(rules);
            if (targetnode != null)
                return HtmlNodeDataSelector.GetNodeString(targetnode, TargetDataPosition.Attribute, attrname);
            return null;
        }

        /// <summary>
        /// The browser is stopped but kept, so a later Open or Uri overload reuses it; only Dispose
        /// releases it.
        /// </summary>
        public void Close()
        {
            // Stop the brower
            if (_webbrowser != null)
            {
                try { _webbrowser.Stop(); }
                catch { }
            }

            _sessionUri = null;
        }


        #endregion

        #region local extraction methods

        private void CreateNewWebBrowser(Uri uri)
        {
            // The flag is cleared first, so the Navigating handler will not cancel this navigation
            // and the loop waits for the new page.
            this._isWebpageReady = false;

            // create webbrowser control if needed
            if (_webbrowser == null)
            {
                _webbrowser = new WebBrowser();
                // An adopted browser gets this handler in Open(Object).
                _webbrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser_DocumentCompleted);
                // The browser is kept invisible and script error dialogs are suppressed, since
                // there is no user to dismiss them.
                _webbrowser.ScriptErrorsSuppressed = true;
                _webbrowser.Visible = false;
            }

            // unregister navigating event handler for current session
            _webbrowser.Navigating -= this.webBrowserNavigatingEventHandler;

            // navigate to specified uri
            _webbrowser.Navigate(uri);

            // Wait until the DOM completed is done, check every 1 second within 60 seconds
            int waitcount = 0;
            // DoEvents lets the control's queued events run on this thread, which is how
            // DocumentCompleted can set the flag while the loop sleeps. Each pass waits 1000 ms
            // and adds that to waitcount.
            while (!this._isWebpageReady && waitcount <= MAX_WAIT_MILLISECOND)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(WAIT_MILLSECOND);
                waitcount += WAIT_MILLSECOND;
            }

            // Once waitcount has passed 60000, the browser is stopped and the wait is reported as
            // a timeout.
            if (waitcount > MAX_WAIT_MILLISECOND)
            {
                try { _webbrowser.Stop(); }
                catch { }

                throw new OperationTimeoutException("Failed to retrieve and parse targeting webpage.", "WebDataExtractor", "Unknown causes");
            }
        }

        // Browser readiness indicator
        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // A frame's document completes on its own; only the top document, whose address is
            // the browser's, makes the page ready.
            if (e.Url != _webbrowser.Url)
                return;
            // Once the page is ready, the Navigating handler is attached, so later navigations
            // (for example script redirects) are cancelled.
            this._isWebpageReady = true;
            _webbrowser.Navigating += this.webBrowserNavigatingEventHandler;
        }

        // End the browser navigation to prevent occasional redirection
        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if(this._isWebpageReady)
                e.Cancel = true;
        }


        private HtmlElement TrytoFindTarget(ITargetFindRule[] rules)
        {
            // The rule array first goes through AdjustFindRule, and the walk starts at the body of
            // the loaded document.
            return this.TrytoFindTarget(TargetFindRuleChain.AdjustFindRule(rules), _webbrowser.Document.Body);
        }

        // Find the target node under the source element
        // sourceelement: the element where to start the search work
        public HtmlElement TrytoFindTarget(ITargetFindRule[] rules, HtmlElement sourceelement)
        {
            // Rules are applied in sequence: each one searches below the element the previous rule
            // found, starting from sourceelement. For example, if the first rule finds a div under
            // the body, the second rule searches that div. The first rule that finds nothing makes
            // the whole result null.
            if (sourceelement == null)
                return null;

            HtmlElement resultelement = sourceelement;
            foreach (ITargetFindRule rule in rules)
            {
                if (resultelement == null)
                    break;

                resultelement = this.TrytoFindTarget(rule, resultelement);
            }
            return resultelement;
        }

        public HtmlElement TrytoFindTarget(ITargetFindRule rule, HtmlElement sourceelement)
        {
            if (sourceelement == null)
                return null;

            // Reset clears the rule's matching state, so a previous search cannot affect this one.
            // Children are tried in document order. With NeedScan, each child's whole subtree is
            // searched; without it, only the child itself is tested. The first child for which the
            // rule reports IsFound is returned.
            rule.Reset();
            HtmlElement resultelement = null;
            foreach (HtmlElement he in sourceelement.Children)
            {
                if (rule.NeedScan)
                    resultelement = this.TrytoScanHtmlNode(he, rule);
                else
                    resultelement = rule.Match(he) ? he : null;

                if (rule.IsFound)
                    break;

                // A result from a child where IsFound stayed false is discarded, so only a
                // confirmed find is returned.
                resultelement = null;
            }

            return resultelement;
        }

        /// <summary>
        /// Like the single-rule overload, but it always starts at the document body and always
        /// scans subtrees, whatever NeedScan says.
        /// </summary>
        private HtmlElement TrytoFindTarget(ITargetFindRule rule)
        {
            rule.Reset();
            HtmlElement resultelement = null;
            foreach (HtmlElement he in this._webbrowser.Document.Body.Children)
            {
                resultelement = this.TrytoScanHtmlNode(he, rule);
                if (rule.IsFound)
                    break;

                resultelement = null;
            }

            return resultelement;
        }


        private HtmlElement TrytoScanHtmlNode(HtmlElement node, ITargetFindRule rule)
        {
            // A node counts as the target only if Match returns true and the rule then reports
            // IsFound; otherwise its children are searched depth first. The first find ends the
            // search at every level.
            if (rule.Match(node) && rule.IsFound)
                return node;

            HtmlElement resultnode = null;
            foreach (HtmlElement he in node.Children)
            {
                resultnode = this.TrytoScanHtmlNode(he, rule);
                if (rule.IsFound)
                    break;

                resultnode = null;
            }
            return resultnode;
        }

        #endregion

        #region Utilities

        private System.Data.DataTable BuildDatatable(TargetDataColumn[] columns)
        {
            // There is one DataColumn per target column, in the given order, so FillDataRow can
            // address cells by column name.
            System.Data.DataTable datatable = new System.Data.DataTable("datatable");
            foreach (TargetDataColumn col in columns)
                datatable.Columns.Add(col.ToDataColumn());
            return datatable;
        }

        /// <summary>
        /// The whole target element becomes at most one row, and the result is 1 or 0.
        /// </summary>
        private int ExtractSingleData(HtmlElement targetnode, TargetDataColumn[] columns, System.Data.DataTable table)
        {
            int rowsextracted = 0;

            System.Data.DataRow row = table.NewRow();

            if (this.FillDataRow(row, targetnode, columns))
            {
                table.Rows.Add(row);
                rowsextracted++;
            }

            return rowsextracted;
        }

        private int ExtractTabularData(HtmlElement targetnode, bool hasfirstrowasheader, TargetDataColumn[] columns, System.Data.DataTable table)
        {
            int rowsextracted = 0;
            bool isfirstrow = true;

            HtmlElementCollection rowelements = null;
            // For a table element, rows are taken from its first tbody child if there is one,
            // otherwise from its direct children. For any other element, its children are the
            // rows. For example, a table whose tbody holds five tr elements, with a header row,
            // gives four candidate rows.
            if (string.Equals("table", targetnode.TagName, StringComparison.CurrentCultureIgnoreCase))
            {
                foreach (HtmlElement htmlelement in targetnode.Children)
                    if (string.Equals("tbody", htmlelement.TagName, StringComparison.OrdinalIgnoreCase)) { rowelements = htmlelement.Children; break; }

                if (rowelements == null)
                    rowelements = targetnode.Children;
            }
            else
                rowelements = targetnode.Children;



            foreach (HtmlElement rowelement in rowelements)
            {
                // Only the first row element is skipped, and only when the target data says it is
                // a header.
                if (isfirstrow && hasfirstrowasheader == true)
                {
                    isfirstrow = false;
                    continue;
                }

                System.Data.DataRow row = table.NewRow();
                // A row element whose cells all turn out null is not added and not counted.
                if (this.FillDataRow(row, rowelement, columns))
                {
                    table.Rows.Add(row);
                    rowsextracted++;
                }

                // limit datarows to max 10 for trial version
                if (AppLicense.Default.IsTrial && rowsextracted >= 10)
                    break;
            }

            return rowsextracted;
        }

        /// <summary>
        /// Each column is filled separately. A column with an indicator takes text through Get, or
        /// a linked object through GetLinkedObject, resolved against _sessionUri. A column without
        /// an indicator takes the element's full InnerText. String values go through the named text
        /// refiner, when there is one, and are then converted by ObjectBuilder.Build to the
        /// column's type. Values that are not strings are stored as they are. A failure in reading
        /// or storing a cell is swallowed, and that cell keeps the new row's default.
        /// </summary>
        private bool FillDataRow(System.Data.DataRow row, HtmlElement targetnode, TargetDataColumn[] columns)
        {
            int datafields = 0;
            object cell;
            foreach (TargetDataColumn column in columns)
            {
                cell = null;

                if (column.HasIndicator)
                {
                    try
                    {
                        if (column.Indicator.IsTextTarget)
                            cell = column.Indicator.Get(targetnode);
                        else
                            cell = column.Indicator.GetLinkedObject(targetnode, this._sessionUri);
                    }
                    catch { }
                }
                else
                    cell = targetnode.InnerText;



                datafields++;

                try
                {
                    row[column.ColumnName] =
                        cell is string ?
                        ObjectBuilder.Build(column.HasTextRefiner ? TextRefiner.Refine(column.TextRefinerName, cell as String) : cell as String, column) :
                        cell;
                }
                catch
                { }
            }


            // Check if the row needed to be added to the DataTable
            // If all the columns' data are null, the row would never be used, there is no need to fill it in.
            if (datafields > 0)
                return this.CheckDataRow(row);

            return false;

        }

        /// <summary>
        /// Returns true if at least one cell is not null; a row of all nulls reports false.
        /// </summary>
        private bool CheckDataRow(DataRow row)
        {
            bool nodata = true;
            for (int i = 0; i < row.ItemArray.Length; i++)
                nodata &= row.IsNull(i);

            return !nodata;
        }

        #endregion

        public override string ToString()
        {
            return Name;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Only the managed path does work: the browser is disposed and the field cleared, so a
        /// later navigation would create a new browser.
        /// </summary>
        protected void Dispose(bool isdisposing)
        {
            if (isdisposing && _webbrowser != null)
            {
                _webbrowser.Dispose();
                _webbrowser = null;
            }
        }

    }
}
