/*
 * Pulls data out of web pages into a DataTable as a step in an automation run, and writes that
 * table to the run's shared context. Run first fills in any settings still unset: the source type,
 * the URL set, the find-rule chain and the target-data description. Each one comes from a runtime
 * parameter or, failing that, from the context value with the same key. With a URL set the work
 * goes to WebDataExtractor.Extract; without one the action extracts from a WebBrowser that an
 * earlier step stored in the context. BuiltInParameters turns the current settings into named
 * parameters, and ApplyBuiltInParameters reads them back.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml;

using SelbeTro.Automation;
using SelbeTro.Common.Exceptions;
using SelbeTro.WebDataExtract.UriSet;

namespace SelbeTro.WebDataExtract.Actions
{
    /// <summary>
    /// Holds the extraction settings between runs; a null URL set selects the browser-in-context
    /// route in Run.
    /// </summary>
    public class SimpleWebpageDataExtractAction : AbstractAction
    {
        /// <summary>
        /// Empty or null is treated as "html" both by the SourceType getter and whenever the value
        /// is reloaded.
        /// </summary>
        private string _sourcetype = "html";
        /// <summary>
        /// Null until set by a constructor, a property, a parameter or the context; while null,
        /// DoesNeedInput is true.
        /// </summary>
        private IUriSet _urls = null;
        private TargetFindRuleChain _findrulechain;
        private TargetData _targetdata;

        public string SourceType
        {
            get { return (string.IsNullOrEmpty(this._sourcetype) ? "html" : this._sourcetype); }
            set { this._sourcetype = value; }
        }

        public IUriSet UriSet
        {
            get { return this._urls; }
            set { this._urls = value; }
        }

        public TargetFindRuleChain RawFindRuleChain
        {
            get { return _findrulechain; }
            set { _findrulechain = value; }
        }

        public TargetData TargetData
        {
            get { return _targetdata; }
            set { _targetdata = value; }
        }

        public SimpleWebpageDataExtractAction()
        {
        }

        /// <summary>
        /// Fixes all settings up front, so ReadDataFromContext only re-reads the source type and
        /// keeps these objects.
        /// </summary>
        public SimpleWebpageDataExtractAction(IUriSet uriSet, TargetFindRuleChain rawFindRuleChain, TargetData targetData)
        {
            this._sourcetype = "html";
            this._urls = uriSet;
            _findrulechain = rawFindRuleChain;
            _targetdata = targetData;
        }


        public override string Name
        {
            get { return "html-scraping"; }
        }

        /// <summary>
        /// The WebBrowser control used for extraction wraps a COM component.
        /// </summary>
        public override bool IsComInvolved
        {
            get { return true; }
        }

        /// <summary>
        /// The order matters: settings are resolved first, both required ones are checked, and only
        /// then is a page touched. Any failure along the way is rethrown as ActionFailedException.
        /// </summary>
        protected override void Run()
        {
            try { this.ReadDataFromContext(); }
            catch (Exception ex)
            {
                throw new ActionFailedException(this, 
                    "Environment context data retrieveing failed", 
                    "Check the configuration in environment context or previous action", 
                    ex);
            }

            // The URL set may still be null here; that is not an error, because it just selects
            // the browser route below.
            if (_targetdata == null || _findrulechain == null)
                throw new ActionFailedException(this, "Require parameters missing",
                                   "Check the configuration in environment context or previous action");


            #region Extract content

            if (this._urls != null)
            {
                try
                {
                    // The extractor handles every URI in the set and returns one table shaped by
                    // the target-data columns.
                    DataTable resultdatatable = WebDataExtractor.Extract(this._sourcetype, this._urls, this._findrulechain, this._targetdata);
                    this._context.Write(resultdatatable);
                }
                catch (Exception ex)
                {
                    // On failure null is written, so the context holds no table from this run
                    // before the exception leaves.
                    this._context.Write(null);

                    throw new ActionFailedException(this,
                        "Web data extraction failed", "Check target uri, webpage loading performance or rules and targeting data.", ex);
                }
            }
            else
            {
                // If the context has no WebBrowser under this key, nothing is written and Run
                // still ends normally with its message.
                var _webbrowser = this._context.Read("Web.WebBrowser") as WebBrowser;
                if (_webbrowser != null)
                {
                    // The table is built before extraction so that its columns match the target
                    // data even when no rows are found.
                    DataTable resultdatatable = WebDataExtractor.BuildDatatable(this._targetdata.Columns);
                    try
                    {
                        using (var extractor = WebDataExtractor.GetExtractor(this._sourcetype))
                        {
                            // Open(Object) adopts the existing browser and its current page as the
                            // session, so no navigation takes place here.
                            extractor.Open(_webbrowser);
                            extractor.Extract(this._findrulechain.Rules, _targetdata, resultdatatable);

                            extractor.Close();
                        }

                        _context.Write(resultdatatable);
                    }
                    catch (Exception ex)
                    {
                        _context.Write(null);

                        throw new ActionFailedException(this,
                            "Web data extraction failed",
                            "Check target uri, webpage loading performance or rules and targeting data.", ex);
                    }
                }
            }
            #endregion

            this.AppendMessage("Visitor - Flash Mode");
        }

        /// <summary>
        /// A runtime parameter always wins over the context value with the same key. The source
        /// type is reloaded on every run, even when it was set before. The URL set, the rule chain
        /// and the target data are loaded only while still null, so values set by the constructor
        /// or by a parameter survive. A context value that is not a string fails the cast, and Run
        /// wraps that failure.
        /// </summary>
        private void ReadDataFromContext()
        {
            this._sourcetype =
                (HasRuntimeParameter("Web.WebDataExtractor.DataSourceType") ?
                    ((string)GetRuntimeParameter("Web.WebDataExtractor.DataSourceType")) :
                        (string)_context.Read("Web.WebDataExtractor.DataSourceType"));

            if (string.IsNullOrEmpty(this._sourcetype))
                _sourcetype = "html";

            //urls
            if (this._urls == null)
            {
                string urlsxml = HasRuntimeParameter("Web.WebDataExtractor.UriSet") ?
                    (string)GetRuntimeParameter("Web.WebDataExtractor.UriSet") :
                    (string)_context.Read("Web.WebDataExtractor.UriSet");

                // If no XML is given, the context's default value is used when it is an IUriSet;
                // otherwise the set stays null and Run takes the browser route.
                if (!string.IsNullOrEmpty(urlsxml))
                    this._urls = UriSetBuilder.BuildFromXml(urlsxml);
                else
                    this._urls = _context.Read() as IUriSet;
            }

            //findrulechain
            if (_findrulechain == null)
            {
                string xml =
                    HasRuntimeParameter("Web.FindRuleChain") ?
                        (string)GetRuntimeParameter("Web.FindRuleChain") :
                        (string)_context.Read("Web.FindRuleChain");

                // The XML comes from the parameter or from the context without an emptiness check,
                // so a missing value goes straight to the builder.
                _findrulechain = TargetFindRuleBuilder.BuildRuleChain(xml);
            }

            // targetdata
            if (_targetdata == null)
            {
                string xml =
                    HasRuntimeParameter("Web.TargetData") ?
                        (string)GetRuntimeParameter("Web.TargetData") :
                        (string)_context.Read("Web.TargetData");

                _targetdata = TargetData.FromXml(xml);
            }
        }

        #region runtime parameters support


        public override bool DoesNeedInput
        {
            // Without a URL set the action reads one (or the browser) from the context.
            get { return _urls == null; }
        }

        public override bool HasOutput
        {
            get { return true; }
        }

        /// <summary>
        /// The source type is always emitted, the URL set only when present, the rule chain as its
        /// ToString text and the target data as XML. These are the same keys that
        /// ApplyBuiltInParameters reads back.
        /// </summary>
        public override RuntimeParameter[] BuiltInParameters
        {
            get
            {
                List<RuntimeParameter> pm = new List<RuntimeParameter>();
                pm.Add(new RuntimeParameter("Web.WebDataExtractor.DataSourceType", this._sourcetype));
                if (this._urls != null) pm.Add(new RuntimeParameter("Web.WebDataExtractor.UriSet", this._urls.ToXml(new XmlDocument()).OuterXml));
                pm.Add(new RuntimeParameter("Web.FindRuleChain", this._findrulechain.ToString()));
                pm.Add(new RuntimeParameter("Web.TargetData", TargetData.ToXml(new XmlDocument(), this._targetdata).OuterXml));

                return pm.ToArray();
            }
        }

        /// <summary>
        /// Each parameter that is present replaces its setting outright and counts once, so the
        /// result runs from 0 to 4. For example, if only the source type and the target data are
        /// given, it returns 2 and leaves the URL set and the rule chain unchanged.
        /// </summary>
        public override int ApplyBuiltInParameters()
        {
            int cnt = 0;
            if (HasParameter("Web.WebDataExtractor.DataSourceType"))
            {
                // The "as string" cast turns a value that is not a string into null, which then
                // falls back to "html".
                this._sourcetype = GetParameter("Web.WebDataExtractor.DataSourceType") as string;
                if (string.IsNullOrEmpty(this._sourcetype))
                    this._sourcetype = "html";

                cnt++;
            }

            if (HasParameter("Web.WebDataExtractor.UriSet"))
            {
                this._urls = UriSetBuilder.BuildFromXml(GetParameter("Web.WebDataExtractor.UriSet") as string);
                cnt++;
            }

            if (HasParameter("Web.FindRuleChain"))
            {
                this._findrulechain = TargetFindRuleBuilder.BuildRuleChain(GetParameter("Web.FindRuleChain") as string);
                cnt++;
            }

            if (HasParameter("Web.TargetData"))
            {
                this._targetdata = TargetData.FromXml(GetParameter("Web.TargetData") as string);
                cnt++;
            }

            return cnt;
        }

        #endregion
    }
}
