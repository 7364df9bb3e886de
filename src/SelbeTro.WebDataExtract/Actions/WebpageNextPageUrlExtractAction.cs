/*
 * Extracts the href attribute of an element found by a find rule chain on a webpage and writes it
 * to the action context as the action's output. Its three settings (source type, URL and rule
 * chain) can come from the constructor or from ApplyBuiltInParameters. At run time,
 * ReadDataFromContext fills any that are still empty. Run reads the settings first, then calls
 * WebDataExtractor.ExtractAttributeText; a failure in either step is rethrown wrapped in
 * ActionFailedException.
 */
using System;
using System.Collections.Generic;

using SelbeTro.Common;
using SelbeTro.Automation;
using SelbeTro.WebDataExtract.Html;

namespace SelbeTro.WebDataExtract.Actions
{
    public class WebpageNextPageUrlExtractAction : AbstractAction
    {
        private string _url = null;

        private string _findrulechain = null;

        /// <summary>
        /// Starts as "auto", so ReadDataFromContext only looks up a source type after a constructor
        /// or ApplyBuiltInParameters has set this to null or empty.
        /// </summary>
        private string _sourcetype = "auto";

        public WebpageNextPageUrlExtractAction()
        {

        }

        public WebpageNextPageUrlExtractAction(string sourceType, string url, string findRuleChain)
        {
            _sourcetype = "auto";
            _sourcetype = sourceType;
            _url = url;
            _findrulechain = findRuleChain;
        }

        public override string Name => "Extract a link from webpage with find rule chain.";

        public override bool IsComInvolved => true;

        protected override void Run()
        {
            try
            {
                ReadDataFromContext();
            }
            catch (Exception e)
            {
                throw new ActionFailedException(this, "WebpageNextPageUrlExtractAction.Run", "Failed to read parameters.", e);
            }
            try
            {
                var value = WebDataExtractor.ExtractAttributeText(_sourcetype, _url, _findrulechain, "href");
                _context.Write(value);
            }
            catch (Exception e)
            {
                // Writes null before rethrowing, so the context's output is set even when
                // extraction fails.
                _context.Write(null);
                throw new ActionFailedException(this, "WebpageNextPageUrlExtractAction.Run", "Failed to extract data from webpage.", e);
            }
            AppendMessage("Not implelement yet.");
        }

        private void ReadDataFromContext()
        {
            // Each setting is read only while still empty, taking a runtime parameter over the
            // context value of the same name; a source type still missing after that becomes "IE".
            if (string.IsNullOrEmpty(_sourcetype))
                _sourcetype = (string)(HasRuntimeParameter("sourcetype") ? GetRuntimeParameter("sourcetype") : _context.Read("sourcetype"));
            if (string.IsNullOrEmpty(_sourcetype)) _sourcetype = "IE";
            if (string.IsNullOrEmpty(_url))
                _url = (string)(HasRuntimeParameter("url") ? GetRuntimeParameter("url") : _context.Read("url"));
            if (string.IsNullOrEmpty(_findrulechain))
                _findrulechain = (string)(HasRuntimeParameter("findrulechain") ? GetRuntimeParameter("findrulechain") : _context.Read("findrulechain"));
        }

        public override bool DoesNeedInput => false;

        public override bool HasOutput => true;

        public override RuntimeParameter[] BuiltInParameters
        {
            get
            {
                var plist = new List<RuntimeParameter>();
                plist.Add(new RuntimeParameter("sourcetype", _sourcetype));
                plist.Add(new RuntimeParameter("url", _url));
                plist.Add(new RuntimeParameter("findrulechain", _findrulechain));
                return plist.ToArray();
            }
        }

        /// <summary>
        /// Overwrites each setting whose parameter is present and returns how many were applied,
        /// from 0 to 3; a non-string value becomes null through the as cast, and an empty source
        /// type becomes "IE".
        /// </summary>
        public override int ApplyBuiltInParameters()
        {
            var count = 0;
            if (HasParameter("sourcetype"))
            {
                _sourcetype = GetParameter("sourcetype") as string;
                if (string.IsNullOrEmpty(_sourcetype)) _sourcetype = "IE";
                count++;
            }
            if (HasParameter("url"))
            {
                _url = GetParameter("url") as string;
                count++;
            }
            if (HasParameter("findrulechain"))
            {
                _findrulechain = GetParameter("findrulechain") as string;
                count++;
            }
            return count;
        }
    }
}
