/*
 * Extracts rows from web pages into one DataTable and follows next-page links from page to page.
 * Run first calls ReadDataFromContext, where runtime parameters take precedence over context
 * values. It then checks that the data rule chain and the target data exist and builds the table
 * from the target columns. With no URL set, it starts from the WebBrowser held in the context.
 * Otherwise it starts from each URL in the set and follows that URL's chain of next-page links.
 * The table is written to the context on success, or null on failure; BuiltInParameters and
 * ApplyBuiltInParameters store and restore this setup as strings.
 */
using System;
using System.Windows.Forms;
using SelbeTro.Automation;
using SelbeTro.Common.Exceptions;
using SelbeTro.Common.License;
using SelbeTro.Common.Helpers;
using System.Xml;
using System.Collections.Generic;
using System.Data;
using SelbeTro.WebDataExtract.UriSet;

namespace SelbeTro.WebDataExtract.Actions
{
    /// <summary>
    /// 本Action负责抓取网页数据，至于数据抓取的规则和其他条件，由ContextData提供
    /// </summary>
    public class PagedWebpageDataExtractAction : AbstractAction
    {
        /// <summary>
        /// Extractor type name handed to WebDataExtractor.GetExtractor; Run uses the field itself,
        /// which ReadDataFromContext has made non-empty by then.
        /// </summary>
        private string _sourcetype;
        /// <summary>
        /// Start pages; while null, Run reads the first page from the context's WebBrowser.
        /// </summary>
        private IUriSet _urls;
        /// <summary>
        /// Rules that find the data of each page; Run refuses to start without them.
        /// </summary>
        private TargetFindRuleChain _findrulechain;
        /// <summary>
        /// Column definitions that shape the DataTable and receive the extracted values.
        /// </summary>
        private TargetData _targetdata;
        /// <summary>
        /// Rules that find the next-page link; while null, each start page is read alone.
        /// </summary>
        private TargetFindRuleChain _nextPagingFindRuleChain;


        /// <summary>
        /// The getter reports "IWebBrowser2" for an unset type without storing it, so the field
        /// stays empty until ReadDataFromContext or ApplyBuiltInParameters fills it.
        /// </summary>
        public string SourceType
        {
            get { return string.IsNullOrEmpty(_sourcetype) ? "IWebBrowser2" : _sourcetype; }
            set => _sourcetype = value;
        }

        public IUriSet UriSet
        {
            get => _urls;
            set => _urls = value;
        }

        public TargetFindRuleChain RawFindRuleChain
        {
            get => _findrulechain;
            set => _findrulechain = value;
        }

        public TargetData TargetData
        {
            get => _targetdata;
            set => _targetdata = value;
        }

        public TargetFindRuleChain PagingLinkFindRuleChain
        {
            get => _nextPagingFindRuleChain;
            set => _nextPagingFindRuleChain = value;
        }


        /// <summary>
        /// Leaves every member null, so all settings come from runtime parameters or the context
        /// when Run starts.
        /// </summary>
        public PagedWebpageDataExtractAction()
        {
        }

        /// <summary>
        /// Pages are read as files ("File") unless a SourceType parameter or context value says
        /// otherwise. The other members set here are kept, because ReadDataFromContext only fills
        /// ones that are still null.
        /// </summary>
        public PagedWebpageDataExtractAction(
            IUriSet uriSet,
            TargetFindRuleChain rawFindRuleChain,
            TargetData targetData,
            TargetFindRuleChain nexPagingFindRuleChain)
        {
            _sourcetype = "File";
            _urls = uriSet;
            _findrulechain = rawFindRuleChain;
            _targetdata = targetData;
            _nextPagingFindRuleChain = nexPagingFindRuleChain;
        }

        /// <summary>
        /// Also used as the source name of the page-limit OperationTimeoutException.
        /// </summary>
        public override string Name => "PagedWebpageDataExtractAction";

        public override bool IsComInvolved => true;

        /// <summary>
        /// Both branches add rows to the same table, so the pages of a run accumulate in it.
        /// </summary>
        protected override void Run()
        {
             
            // Errors from parsing the XML or building the rule chains surface here as a failure to
            // read parameters.
            try
            {
                ReadDataFromContext();
            }
            catch (Exception e)
            {
                throw new ActionFailedException(this, "读取执行参数失败", null, e);
            }


            // The paging chain is optional, but these two are needed for every page.
            if (_targetdata == null || _findrulechain == null)
                throw new ActionFailedException(this, "数据抓取规则或目标数据列名不存在。",
                    "规则未配置或读取配置失败。");


            DataTable dt = WebDataExtractor.BuildDatatable(_targetdata.Columns);
            // While null in the browser branch, it marks the first pass, which reads the browser's
            // own page.
            Uri url = null;

            // Reached only when no UriSet string and no IUriSet in the context were found, because
            // ReadDataFromContext fills _urls otherwise.
            if (_urls==null)
            {
                //get page source from current context
                //第一次抓取使用当前浏览试图的WebBrowser
                WebBrowser wb = _context.Read("WebBrowser") as WebBrowser;
                // Without a WebBrowser in the context nothing is extracted and no table is
                // written, yet the run still ends with the finish message.
                if (wb != null)
                {
                    try
                    {
                        // Counts pages fully read and closed; it is shown in the progress message.
                        int sum = 0;
                        // The using disposes the extractor even when a pass throws.
                        using (IWebDataExtractor srcExtractor = WebDataExtractor.GetExtractor(_sourcetype))
                        {
                            //currenct page
                            int i= 0;
                            // Each pass opens a page, adds its rows to dt, reads the next-page
                            // link's href and closes the page. i counts every pass; a pass
                            // that fails ends the run.
                            do
                            {
                                // i rises before the loop check, so up to 1001 passes can run.
                                i++;
                                try
                                {
                                    if (url == null) srcExtractor.Open(wb);//current page
                                    else srcExtractor.Open(url);//another page
                                    // Stays null when there is no paging chain, which ends the
                                    // loop after one page.
                                    string link = null;

                                    //extract and close source
                                    srcExtractor.Extract(_findrulechain.Rules, _targetdata, dt);

                                    //find next page
                                    if (_nextPagingFindRuleChain != null)
                                        link = srcExtractor.ExtractAttributeText(_nextPagingFindRuleChain.Rules,
                                            "href");

                                    //重置查找规则开始位置，下次从1开始查找
                                    srcExtractor.Close();
                                    // Counted after Close, so a page that throws is not counted.
                                    sum++;
                                    base.NotifyObserver($"已抓取 {sum} 页数据 。");

                                    // An empty link is the normal end, leaving i at most 1000
                                    // unless the 1001st pass was reached.
                                    if (string.IsNullOrEmpty(link))
                                    {
                                        break;
                                    }
                                    // The link is resolved against the page it was read from: the
                                    // browser's page on the first pass.
                                    url = UriHelper.RepaireRelativeUrl(url ?? wb.Url, link);
                                }
                                catch
                                {
                                    // A page that fails ends the run with its error: trying it
                                    // again would only repeat its rows.
                                    throw;
                                }
                            } while (i <= 1000);

                            // Example: after pass 1000 finds a link, pass 1001 runs with i = 1001
                            // and the loop stops; i > 1000 then holds whether or not that page had
                            // a link, so this exception is thrown.
                            if (i > 1000)
                                throw new OperationTimeoutException(Name, "抓取到的页数超过了设定次数", "");
                        }

                        // The whole table is written only after the last page.
                        _context.Write(dt);
                    }
                    catch (Exception e)
                    {
                        // Null replaces the rows gathered so far, so no partial table is left in
                        // the context.
                        _context.Write(null);
                        throw new ActionFailedException(this, "抓取失败", null, e);
                    }
                }
            }
            else
            {
                try
                {


                    // Starts the enumeration from the first URL even if the set was walked before.
                    _urls.Reset();

                    //get html from urls
                    //由调用者提供的url进行抓取
                    int sum = 0;
                    using (IWebDataExtractor srcExtractor = WebDataExtractor.GetExtractor(_sourcetype))
                    {

                        while (_urls.MoveNext())
                        {
                            url = _urls.GetCurrent();
                            sum++;
                            // Trace for a trial licence: the first start URL gives sum = 1, and
                            // its followed pages raise sum further; the next start URL brings sum
                            // to at least 2 and ends the loop, so only the first start URL and its
                            // chain are read.
                            if (AppLicense.Default.IsTrial && sum >= 2)
                            {
                                break;
                            }

                            // Reset for each start URL, so the 1000-pass limit applies to each
                            // chain separately.
                            int i = 0;
                            do
                            {
                                i++;
                                try
                                {
                                    srcExtractor.Open(url);

                                    string link = null;

                                    //extract and close source
                                    srcExtractor.Extract(_findrulechain.Rules, _targetdata, dt);

                                    //find next page
                                    if (_nextPagingFindRuleChain != null)
                                        link = srcExtractor.ExtractAttributeText(_nextPagingFindRuleChain.Rules,
                                            "href");


                                    srcExtractor.Close();

                                    base.NotifyObserver($"已抓取 {sum} 页数据 。");

                                    if (string.IsNullOrEmpty(link))
                                    {
                                        break;
                                    }


                                    // Resolved against the page just read, which is the start URL
                                    // on the first pass.
                                    url = UriHelper.RepaireRelativeUrl(url, link);
                                    // Counted before the page is opened, so the message after that
                                    // page already includes it.
                                    sum++;
                                }
                                catch
                                {
                                    throw;
                                }
                            } while (i <= 1000);

                            if (i > 1000)
                                throw new OperationTimeoutException(Name, "抓取到的页数超过了设定次数", "");
                        }
                    }

                    // One table holds the rows of all start URLs and their followed pages.
                    _context.Write(dt);
                }
                catch (Exception e)
                {
                    _context.Write(null);
                    throw new ActionFailedException(this, "抓取数据失败", "", e);
                }
            }

            // Also reached when the browser branch found no WebBrowser.
            AppendMessage("完成抓取数据.");
        }

        /// <summary>
        /// A runtime parameter wins over the context value of the same name. A SourceType value
        /// replaces the current type; the others are read only while still null.
        /// </summary>
        private void ReadDataFromContext()
        {
            //从context中提取工具参数
            string sourcetype = HasRuntimeParameter("SourceType") ? (string)GetRuntimeParameter("SourceType") : (string)_context.Read("SourceType");
            // Without one, the type set by the constructor or property is kept; with none at all it
            // becomes "WebBrowserControl", which differs from the property's "IWebBrowser2" default.
            if (!string.IsNullOrEmpty(sourcetype)) _sourcetype = sourcetype;
            if (string.IsNullOrEmpty(_sourcetype)) _sourcetype = "WebBrowserControl";//缺省为WebBrowser控件读取

            // An XML UriSet string is parsed; otherwise the context's unnamed value is used if it
            // is an IUriSet, and failing that _urls stays null and Run reads from the browser.
            if (_urls == null)
            {
                var urlset = HasRuntimeParameter("UriSet")
                    ? (string) GetRuntimeParameter("UriSet")
                    : (string) _context.Read("UriSet");
                if (!string.IsNullOrEmpty(urlset))
                    _urls = UriSetBuilder.BuildFromXml(urlset);
                else
                    _urls = _context.Read() as IUriSet;
            }

            if (_findrulechain == null)
            {
                var rawfindrulechain = HasRuntimeParameter("RawFindRuleChain") ? (string)GetRuntimeParameter("RawFindRuleChain") : (string)_context.Read("RawFindRuleChain");
                _findrulechain = TargetFindRuleBuilder.BuildRuleChain(rawfindrulechain);
            }


            // FromXml rejects a missing or malformed string with a TargetDataException, which Run
            // reports as a failure to read parameters.
            if (_targetdata == null) {
                var targetdata = HasRuntimeParameter("TargetData") ? (string)GetRuntimeParameter("TargetData") : (string)_context.Read("TargetData");
                _targetdata = TargetData.FromXml(targetdata);
            }

            // Run treats a null chain as having no next-page link, so this member may stay null.
            if (_nextPagingFindRuleChain == null)
            {
                var nextPageFRC = HasRuntimeParameter("NextPagingFindRuleChain")
                    ? (string)GetRuntimeParameter("NextPagingFindRuleChain")
                    : (string)_context.Read("NextPagingFindRuleChain");
                _nextPagingFindRuleChain = TargetFindRuleBuilder.BuildRuleChain(nextPageFRC);
            }
        }


        // Without a URL set the action reads one (or the browser) from the context.
        public override bool DoesNeedInput => _urls == null;
        /// <summary>
        /// The table, or null after a failure, is written to the context.
        /// </summary>
        public override bool HasOutput => true;

        /// <summary>
        /// Writes the setup under the same names that ReadDataFromContext and
        /// ApplyBuiltInParameters read, so the values can be restored. The rule chain and the
        /// target data must be set before this is read: unlike the paging chain, they are not
        /// null-checked.
        /// </summary>
        public override RuntimeParameter[] BuiltInParameters
        {
            get
            {
                var paramlist = new List<RuntimeParameter>();

                paramlist.Add(new RuntimeParameter("SourceType", _sourcetype));

                // Left out when there is no URL set, so restoring the parameters keeps _urls null
                // and the action still takes its input from the context.
                if (_urls != null) paramlist.Add(new RuntimeParameter("UriSet", _urls.ToXml(new XmlDocument()).OuterXml));

                paramlist.Add(new RuntimeParameter("RawFindRuleChain", _findrulechain.ToString()));

                paramlist.Add(new RuntimeParameter("TargetData", TargetData.ToXml(new XmlDocument(),_targetdata).OuterXml));

                // The value is null when there is no paging chain.
                paramlist.Add(new RuntimeParameter("NextPagingFindRuleChain", _nextPagingFindRuleChain?.ToString()));

                return paramlist.ToArray();
            }
        }

        /// <summary>
        /// Each parameter found replaces its member outright, unlike ReadDataFromContext, which
        /// only fills members that are null; the result is how many were applied, from 0 to 5.
        /// </summary>
        public override int ApplyBuiltInParameters()
        {
            int cnt = 0;

            if (HasParameter("SourceType")) {
                _sourcetype = GetParameter("SourceType") as string;
                // An empty value becomes "WebBrowserControl", the same fallback
                // ReadDataFromContext uses.
                if(string.IsNullOrEmpty(_sourcetype)) _sourcetype = "WebBrowserControl";
                cnt++;
            }

            if (HasParameter("UriSet"))
            {
                _urls = UriSetBuilder.BuildFromXml(GetParameter("UriSet") as string);
                cnt++;
            }

            if (HasParameter("RawFindRuleChain"))
            {
                _findrulechain = TargetFindRuleBuilder.BuildRuleChain(GetParameter("RawFindRuleChain") as string);
                cnt++;
            }

            if (HasParameter("TargetData"))
            {
                _targetdata = TargetData.FromXml(GetParameter("TargetData") as string);
                cnt++;
            }

            if (HasParameter("NextPagingFindRuleChain"))
            {
                _nextPagingFindRuleChain = TargetFindRuleBuilder.BuildRuleChain(GetParameter("NextPagingFindRuleChain") as string);
                cnt++;
            }

            return cnt;
        }
    }
}
