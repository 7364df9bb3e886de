using System;

using SelbeTro.Common.License;

using System.Xml;
using System.Data;

namespace SelbeTro.WebDataExtract.Xml
{
    /// <summary>
    ///     XML Web Data Extract 인터페이스를 구현한 클래스입니다.
    /// </summary>
    class XmlWebDataExtractor : IDisposable, IWebDataExtractor
    {
        public const int WAIT_MILLSECOND = 1000;

        private XmlDocument _xmldoc;

        private Uri _sessionUri;

        #region IWebDataExtractor implements

        /// <summary>
        ///     추출기의 이름을 가져옵니다.
        /// </summary>
        public string Name
        {
            get { return "XmlWebDataExtractor"; }
        }

        /// <summary>
        ///     URI가 지정한 Web 페이지로부터 대상 규칙과 대상 자료 역할을 가져와 DataTable로 추출합니다.
        /// </summary>
        /// <param name="uri">URI</param>
        /// <param name="rules">대상 규칙 배열</param>
        /// <param name="targetdata">대상 자료 역할</param>
        /// <returns>DataTable 객체</returns>
        /// <exception cref="WebDataExtractFailedException">추출에 실패하였습니다.</exception>
        public DataTable Extract(Uri uri, ITargetFindRule[] rules, TargetData targetdata)
        {
            // Every URI overload downloads again into the shared document, replacing what a
            // session opened earlier had loaded; the session then follows the loaded page, and a
            // failed load closes it.
            DownloadXml(uri);
            // The table is built before the search, so a target that is not found still yields a
            // table with the columns and no rows.
            var tbl = BuildDatatable(targetdata.Columns);
            var element = TrytoFindTarget(rules);
            {
                if (element != null)
                    if (!targetdata.IsTabular)
                        ExtractSingleData(element, targetdata.Columns, tbl);
                    else
                        ExtractTabularData(element, targetdata.Columns, tbl);
            }
            return tbl;
        }

        /// <summary>
        ///     URI가 지정한 Web 페이지로부터 대상 규칙과 대상 자료 역할을 가져와 DataTable로 추출합니다.
        /// </summary>
        /// <param name="uri">URI</param>
        /// <param name="rules">대상 규칙 배열</param>
        /// <param name="targetdata">대상 자료 역할</param>
        /// <param name="databag">추출한 데이터 테이블</param>
        /// <returns>
        ///     추출된 레코드의 개수. 대상을 찾지 못하면 -1.
        /// </returns>
        /// <exception cref="WebDataExtractException">
        ///     추출에 실패하였습니다.
        /// </exception>
        public int Extract(Uri uri, ITargetFindRule[] rules, TargetData targetdata, DataTable databag)
        {
            DownloadXml(uri);
            var element = TrytoFindTarget(rules);
            // -1 means the target was not found, while 0 means it was found but no row could be
            // filled.
            var extracted = -1;
            if (element != null)
            {
                extracted = targetdata.IsTabular
                    ? ExtractTabularData(element, targetdata.Columns, databag)
                    : ExtractSingleData(element, targetdata.Columns, databag);
            }
            return extracted;
        }

        /// <summary>
        ///     URI가 지정한 Web 페이지로부터 대상 규칙을 가져와 그 대상에서 문자열을 추출합니다.
        /// </summary>
        /// <param name="uri">URI</param>
        /// <param name="rules">대상 규칙 배열</param>
        /// <returns>문자열. 만약 이 메서드가 실패하면 null.</returns>
        /// <exception cref="WebDataExtractException">추출에 실패하였습니다.</exception>
        public string ExtractInnerText(Uri uri, ITargetFindRule[] rules)
        {
            DownloadXml(uri);
            var element = TrytoFindTarget(rules);
            if (element == null)
                return null;
            // Returns null when the target is not found; otherwise returns whatever GetNodeString
            // produces.
            return XmlNodeDataSelector.GetNodeString(element, TargetDataPosition.InnerText, null);
        }

        /// <summary>
        ///     URI가 지정한 Web 페이지로부터 대상 규칙을 가져와 그 대상에서 특정 속성의 값을 추출합니다.
        /// </summary>
        /// <param name="uri">URI</param>
        /// <param name="rules">대상 규칙 배열</param>
        /// <param name="attrname">속성 이름</param>
        /// <returns>
        ///     문자열.
        ///     만약 이 메서드가 실패하거나 대상 Element에 지정된 속성이 없다면 null.
        /// </returns>
        /// <exception cref="WebDataExtractException">추출에 실패하였습니다.</exception>
        public string ExtractAttributeText(Uri uri, ITargetFindRule[] rules, string attrname)
        {
            DownloadXml(uri);
            var element = TrytoFindTarget(rules);
            if (element == null)
                return null;
            return XmlNodeDataSelector.GetNodeString(element, TargetDataPosition.Attribute, attrname);
        }

        /// <summary>
        ///     세션의 준비상태를 구합니다.
        /// </summary>
        /// <value>
        ///     세션 준비 상태.
        ///     <c>true</c>면 준비가 된 상태이고, 그렇지 않으면 준비되지 않은 상태입니다.
        /// </value>
        public bool IsSessionReady
        {
            // A session exists exactly while a URI is held. Open sets it and Close clears it.
            get { return _sessionUri != null; }
        }

        /// <summary>
        ///     URI로 가리키는 Web 페이지를 엽니다.
        /// </summary>
        /// <param name="uri">URI</param>
        /// <exception cref="ArgumentNullException">
        ///     uri가 <c>null</c>입니다.
        /// </exception>
        /// <exception cref="WebDataExtractException">
        ///     추출에 실패하였습니다.
        /// </exception>
        public void Open(Uri uri)
        {
            if (uri == null)
                throw new ArgumentNullException("uri");
            // The download runs first, so a failed load throws before _sessionUri is set, and a
            // new session is not marked ready.
            DownloadXml(uri);
            _sessionUri = uri;
        }

        /// <summary>
        ///     WebBrowser를 사용하여 Web 페이지를 엽니다.
        /// </summary>
        /// <param name="webBrowser">웹 브라우저</param>
        /// <exception cref="ArgumentNullException">
        ///     <paramref name="webBrowser" />가 <c>null</c>입니다.
        /// </exception>
        /// <exception cref="ArgumentException">
        ///     <paramref name="webBrowser" />가 <see cref="XmlDocument" />가 아닙니다.
        /// </exception>
        public void Open(object webBrowser)
        {
            if (webBrowser == null)
                throw new ArgumentNullException("webBrowser");
            var doc = webBrowser as XmlDocument;
            if (doc == null)
                throw new ArgumentException(
                    "XmlWebDataExtract uses XmlDocument object based opening. The parameter type must be HtmlDocument.");
            // The Uri is built first: if BaseURI is not an absolute URI, the constructor throws
            // and the session is left as it was.
            var sessionUri = new Uri(doc.BaseURI);
            // The caller's document is used directly. A later URI overload loads into this same
            // object and replaces its content.
            _xmldoc = doc;
            _sessionUri = sessionUri;
        }

        /// <summary>
        ///     URI가 지정한 Web 페이지로부터 대상 규칙과 대상 자료 역할을 가져와 DataTable로 추출합니다.
        /// </summary>
        /// <param name="rules">대상 규칙 배열</param>
        /// <param name="targetdata">대상 자료 역할</param>
        /// <returns>DataTable 객체</returns>
        /// <exception cref="WebDataExtractSessionNotOpenException">
        ///     세션이 열려있지 않습니다.
        /// </exception>
        /// <exception cref="WebDataExtractFailedException">
        ///     추출에 실패하였습니다.
        /// </exception>
        public DataTable Extract(ITargetFindRule[] rules, TargetData targetdata)
        {
            if (!IsSessionReady)
                throw new WebDataExtractSessionNotOpenException(this,
                    "session not opened. Use Open method to open a session and prepare extracting operation.");
            var tbl = BuildDatatable(targetdata.Columns);
            var element = TrytoFindTarget(rules);
            if (element != null)
                if (!targetdata.IsTabular)
                    ExtractSingleData(element, targetdata.Columns, tbl);
                else
                    ExtractTabularData(element, targetdata.Columns, tbl);
            return tbl;
        }

        /// <summary>
        ///     URI가 지정한 Web 페이지로부터 대상 규칙과 대상 자료 역할을 가져와 DataTable로 추출합니다.
        /// </summary>
        /// <param name="rules">대상 규칙 배열</param>
        /// <param name="targetdata">대상 자료 역할</param>
        /// <param name="databag">추출한 데이터 테이블</param>
        /// <returns>
        ///     추출된 레코드의 개수를 반환합니다.
        /// </returns>
        /// <exception cref="WebDataExtractSessionNotOpenException">
        ///     세션이 열려있지 않습니다.
        /// </exception>
        /// <exception cref="WebDataExtractException">
        ///     추출에 실패하였습니다.
        /// </exception>
        public int Extract(ITargetFindRule[] rules, TargetData targetdata, DataTable databag)
        {
            if (!IsSessionReady)
                throw new WebDataExtractSessionNotOpenException(this,
                    "session not opened. Use Open method to open a session and prepare extracting operation.");
            var element = TrytoFindTarget(rules);
            var extracted = -1;
            if (element != null)
            {
                extracted = targetdata.IsTabular
                    ? ExtractTabularData(element, targetdata.Columns, databag)
                    : ExtractSingleData(element, targetdata.Columns, databag);
            }
            return extracted;
        }

        /// <summary>
        ///     열린 Web 페이지로부터 대상 규칙을 가져와 그 대상에서 문자열을 추출합니다.
        /// </summary>
        /// <param name="rules">대상 규칙 배열</param>
        /// <returns>문자열. 만약 이 메서드가 실패할 경우 null.</returns>
        /// <exception cref="WebDataExtractSessionNotOpenException">
        ///     세션이 열려있지 않습니다.
        /// </exception>
        /// <exception cref="WebDataExtractException">추출에 실패하였습니다.</exception>
        public string ExtractInnerText(ITargetFindRule[] rules)
        {
            if (!IsSessionReady)
                throw new WebDataExtractSessionNotOpenException(this,
                    "session not opened. Use Open method to open a session and prepare extracting operation.");
            var element = TrytoFindTarget(rules);
            if (element == null)
                return null;
            return XmlNodeDataSelector.GetNodeString(element, TargetDataPosition.InnerText, null);
        }

        /// <summary>
        ///     열린 Web 페이지로부터 대상 규칙을 가져와 그 대상에서 특성 값을 가져옵니다.
        /// </summary>
        /// <param name="rules">대상 규칙 배열</param>
        /// <param name="attrname">속성 이름</param>
        /// <returns>문자열. 만약 이 메서드가 실패한다면 null.</returns>
        /// <exception cref="WebDataExtractSessionNotOpenException">
        ///     세션이 열려있지 않습니다.
        /// </exception>
        /// <exception cref="WebDataExtractException">
        ///     추출에 실패하였습니다.
        /// </exception>
        public string ExtractAttributeText(ITargetFindRule[] rules, string attrname)
        {
            if (!IsSessionReady)
                throw new WebDataExtractSessionNotOpenException(this,
                    "session not opened. Use Open method to open a session and prepare extracting operation.");
            var element = TrytoFindTarget(rules);
            if (element == null)
                return null;
            return XmlNodeDataSelector.GetNodeString(element, TargetDataPosition.Attribute, attrname);
        }

        /// <summary>
        ///     Web 페이지를 닫습니다.
        /// </summary>
        public void Close()
        {
            // After Close, the session overloads throw until Open is called again. The URI
            // overloads still work because DownloadXml recreates the document.
            _xmldoc = null;
            _sessionUri = null;
        }

        #endregion

        #region Main methods

        private void DownloadXml(Uri uri)
        {
            // The document is created lazily and reused across loads. Load replaces whatever it
            // held before.
            if (_xmldoc == null)
                _xmldoc = new XmlDocument();
            try
            {
                var req = (System.Net.HttpWebRequest) System.Net.WebRequest.Create(uri);
                req.Method = "GET";
                req.UserAgent = "tdWebDataExtractor";
                using (var res = req.GetResponse())
                {
                    // With no resolver, external DTDs and entities are not fetched while loading.
                    // This is reapplied on every load because the document may have come from
                    // Open(object).
                    _xmldoc.XmlResolver = null;
                    _xmldoc.Load(res.GetResponseStream());
                }
                // An open session now holds this page.
                if (_sessionUri != null) _sessionUri = uri;
            }
            catch (Exception e)
            {
                // The document may be emptied, so a session on it is closed.
                _sessionUri = null;
                // Every failure is wrapped here, including a non-success HTTP status, which
                // GetResponse raises as a WebException.
                throw new WebDataExtractFailedException(this, "Data extracting failed : in load web page",
                    "Failed to load web page by using XmlDocument: " + uri.AbsoluteUri, e);
            }
        }

        private XmlElement TrytoFindTarget(ITargetFindRule[] rules)
        {
            // The document's last child is taken as the root element. Rules search below it, so
            // the root itself is never matched.
            return TrytoFindTarget(rules, (XmlElement) _xmldoc.LastChild);
        }

        public XmlElement TrytoFindTarget(ITargetFindRule[] rules, XmlElement sourceelement)
        {
            if (sourceelement == null)
                return null;
            var source = sourceelement;
            // Each rule searches only beneath the previous rule's result. A null from any rule
            // stays null to the end.
            foreach (var rule in rules) source = TrytoFindTarget(rule, source);
            return source;
        }

        public XmlElement TrytoFindTarget(ITargetFindRule rule, XmlElement sourceelement)
        {
            if (sourceelement == null)
                return null;
            // A rule keeps its found flag between calls. Without Reset, a stale IsFound would end
            // the scan on the first child.
            rule.Reset();
            XmlElement find = null;
            // Only the descendants of sourceelement are searched, not the element itself. Each
            // child's subtree is searched in full before its next sibling.
            foreach (XmlElement element in sourceelement.SelectNodes("*"))
            {
                find = TrytoScanHtmlNode(element, rule);
                if (rule.IsFound)
                {
                    break;
                }
                // A child whose subtree did not set IsFound contributes nothing, so no partial
                // result is carried forward.
                find = null;
            }
            return find;
        }

        private XmlElement TrytoFindTarget(ITargetFindRule rule)
        {
            rule.Reset();
            XmlElement find = null;
            if (_xmldoc.LastChild != null)
            {
                foreach (XmlElement element in _xmldoc.LastChild.SelectNodes("*"))
                {
                    find = TrytoScanHtmlNode(element, rule);
                    if (rule.IsFound)
                    {
                        break;
                    }
                    find = null;
                }
            }
            return find;
        }

        private XmlElement TrytoScanHtmlNode(XmlElement node, ITargetFindRule rule)
        {
            // This is a pre-order visit. The node is returned only when Match is true and IsFound
            // is set; otherwise its children are searched in document order.
            if (rule.Match(node))
                if (rule.IsFound) return node;
            XmlElement find = null;
            foreach (XmlElement element in node.SelectNodes("*"))
            {
                find = TrytoScanHtmlNode(element, rule);
                if (rule.IsFound)
                {
                    break;
                }
                find = null;
            }
            return find;
        }

        private DataTable BuildDatatable(TargetDataColumn[] columns)
        {
            var tbl = new DataTable("__xmlwebdataextract");
            foreach (var column in columns)
                tbl.Columns.Add(column.ToDataColumn());
            return tbl;
        }

        private int ExtractSingleData(XmlElement targetnode, TargetDataColumn[] columns, DataTable table)
        {
            var extractCount = 0;
            var row = table.NewRow();
            // The row is added only when at least one column was filled.
            if (FillDataRow(row, targetnode, columns))
            {
                table.Rows.Add(row);
                extractCount++;
            }
            return extractCount;
        }

        private int ExtractTabularData(XmlElement targetnode, TargetDataColumn[] columns, DataTable table)
        {
            var extractCount = 0;
            // Each direct child element of the target becomes one candidate row.
            foreach (XmlElement node in targetnode.SelectNodes("*"))
            {
                var row = table.NewRow();
                if (FillDataRow(row, node, columns))
                {
                    table.Rows.Add(row);
                    extractCount++;
                }

                // On a trial licence the loop stops once 10 rows have been added. Children that
                // fill no column do not count: with 15 children where the 3rd fails, the loop
                // stops after the 11th.
                if (AppLicense.Default.IsTrial && extractCount >= 10)
                {
                    break;
                }
            }
            return extractCount;
        }

        private bool FillDataRow(DataRow row, XmlElement targetnode, TargetDataColumn[] columns)
        {
            // A column whose indicator throws keeps its default value. With 3 columns of which 2
            // fail, the row is still added holding one value.
            var success = 0;
            foreach (var column in columns)
            {
                try
                {
                    row[column.ColumnName] = column.Indicator.Get(targetnode);
                    success++;
                }
                catch
                {
                    /* Just for parsing exception on cell convert. */
                }
            }

            return success > 0;
        }

        #endregion

        /// <summary>
        ///     문자열의 표현을 구합니다.
        /// </summary>
        /// <returns>문자열의 표현</returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        ///     <see cref="XmlWebDataExtractor" />가 사용하는 리소스를 해제합니다.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        ///     <see cref="XmlWebDataExtractor" />가 사용하는 리소스를 해제합니다.
        /// </summary>
        /// <param name="isdisposing">리소스의 수동적 해제 여부.</param>
        protected void Dispose(bool isdisposing)
        {
            if (isdisposing)
                _xmldoc = null;
        }
    }
}
