/*
 * Decides whether an element has a given tag and a given inner text, for three element models: the
 * COM IHTMLElement, the WinForms HtmlElement and XmlElement. It also parses the rule back from the
 * text its ToString writes.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace SelbeTro.WebDataExtract
{
    /// <summary>
    /// Matches an element whose tag equals the expected tag and whose inner text, trimmed, equals
    /// the expected text. Rule text has the form tag[innertext:text].
    /// </summary>
    internal class InnerTextMatchTargetFindRule : ITargetFindRule
    {
        private string _expectedtag;
        private string _innertext;
        /// <summary>
        /// Match overwrites this on every call, so IsFound reports only the most recent Match;
        /// Reset clears it.
        /// </summary>
        private bool _isfound;

        public InnerTextMatchTargetFindRule(string expectedtag, string innertext)
        {
            if (string.IsNullOrEmpty(expectedtag)) throw new ArgumentException("期望标记为空");
            if (string.IsNullOrEmpty(innertext)) throw new ArgumentException("核配文本为空");
            _expectedtag = expectedtag;
            // The text is trimmed once here, and Match trims the source text too. So " Price " on
            // the page matches a rule built with "Price".
            _innertext = innertext.Trim();
        }

        public string ExpectedTag { get { return _expectedtag; } }

        public override string ToString()
        {
            return _expectedtag + "[innertext:" + _innertext + "]";
        }

        public bool NeedScan { get { return false; } }

        public void Reset()
        {
            _isfound = false;
        }

        public bool Match(object source)
        {
            string tag = null, text = null;
            if (source is IfacesEnumsStructsClasses.IHTMLElement)
            {
                tag = ((IfacesEnumsStructsClasses.IHTMLElement)source).tagName;
                text = ((IfacesEnumsStructsClasses.IHTMLElement)source).innerText;
            }
            else if (source is HtmlElement)
            {
                tag = ((HtmlElement)source).TagName;
                text = ((HtmlElement)source).InnerText;
            }
            else if (source is XmlElement)
            {
                tag = ((XmlElement)source).Name;
                text = ((XmlElement)source).InnerText;
            }
            // Any other source type leaves tag null, so the result is false. The text must equal
            // exactly, in case and in inner spaces, after trimming.
            _isfound = tag != null && Html.HtmlHelper.TagEquals(tag, _expectedtag) && text != null && text.Trim() == _innertext;
            return _isfound;
        }

        public bool IsFound { get { return _isfound; } }

        public static InnerTextMatchTargetFindRule Create(string rulestr)
        {
            try
            {
                // The marker search ignores case. When the marker is absent, IndexOf gives -1 and
                // Substring(0, -1) throws, which the catch below wraps.
                int marker = rulestr.IndexOf("[innertext:", StringComparison.OrdinalIgnoreCase);
                // The 11 skips "[innertext:" and the extra 1 drops the closing bracket. For
                // "td[innertext:Price]" (length 19), marker is 2, the tag is "td" and the text is
                // Substring(13, 19 - 2 - 12 = 5), which is "Price".
                return new InnerTextMatchTargetFindRule(rulestr.Substring(0, marker), rulestr.Substring(marker + 11, rulestr.Length - marker - 12));
            }
            catch (Exception exp)
            {
                throw new TargetFindRuleBuildFailedException("Build InnerTextMatchTargetFindRule failed", "invalid rule: " + rulestr, exp);
            }
        }
    }
}
