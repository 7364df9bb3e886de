using System;
using System.Windows.Forms;
using System.Xml;
using IfacesEnumsStructsClasses;

namespace SelbeTro.WebDataExtract
{
    /// <summary>
    /// Matches an element whose tag equals the expected tag and whose name attribute equals the
    /// expected name, written as for example "input[name:user]" (the rule Auto Generate writes for
    /// an element with a name).
    /// </summary>
    internal class TagNodeNameFindRule : ITargetFindRule
    {
        private string _expectedtag;
        private string _expectedname;
        private bool _isfound;

        public TagNodeNameFindRule(string expectedtag, string expectedname)
        {
            if (string.IsNullOrEmpty(expectedtag))
                throw new ArgumentException(UserMessages.COMMON_MESSAGE39);
            if (string.IsNullOrEmpty(expectedname))
                throw new ArgumentException("The expected name of the rule is empty.");

            _expectedtag = expectedtag;
            _expectedname = expectedname;
        }

        public override string ToString()
        {
            return _expectedtag + "[name:" + _expectedname + "]";
        }

        public bool NeedScan
        { get { return true; } }

        public void Reset()
        {
            _isfound = false;
        }

        public bool Match(object source)
        {
            // An unsupported source type yields false. Tag names compare ignoring case for the
            // browser models and exactly in XML, while the name must match exactly.
            IHTMLElement ie = source as IHTMLElement;
            HtmlElement html = source as HtmlElement;
            XmlElement xml = source as XmlElement;
            bool matched = ie != null ? Matches(ie.tagName, ie.getAttribute("name", 0) as string, StringComparison.CurrentCultureIgnoreCase)
                : html != null ? Matches(html.TagName, html.GetAttribute("name"), StringComparison.CurrentCultureIgnoreCase)
                : xml != null && Matches(xml.Name, xml.GetAttribute("name"), StringComparison.Ordinal);
            // Stays true after later failed matches until Reset is called.
            _isfound |= matched;
            return matched;
        }

        private bool Matches(string tag, string name, StringComparison tagComparison)
        {
            return string.Equals(tag, _expectedtag, tagComparison) && string.Equals(name, _expectedname);
        }

        public bool IsFound
        {
            get { return _isfound; }
        }

        public static TagNodeNameFindRule Create(string rulestr)
        {
            try
            {
                // "input[name:user]": the tag before "[name:", the name up to the closing "]".
                int marker = rulestr.IndexOf("[name:");
                return new TagNodeNameFindRule(rulestr.Substring(0, marker), rulestr.Substring(marker + 6, rulestr.Length - marker - 7));
            }
            catch (Exception e)
            {
                throw new TargetFindRuleBuildFailedException("Building the name rule failed.", UserMessages.COMMON_MESSAGE45 + rulestr, e);
            }
        }
    }
}
