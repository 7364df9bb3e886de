/*
 * Matches an element whose tag name and id attribute equal fixed values, written as text in the
 * form tag[id:value]. The untyped Match picks an overload for IHTMLElement, HtmlElement or
 * XmlElement. A successful match sets IsFound, which stays set until Reset clears it. Create
 * parses the text form, and ToString writes it back in the same form.
 */
using System;

using System.Windows.Forms;
using IfacesEnumsStructsClasses;
using System.Xml;

namespace SelbeTro.WebDataExtract
{
    internal class TagNodeIdFindRule : ITargetFindRule
    {
        /// <summary>
        /// Describes the accepted text form, for example "div[id:main]".
        /// </summary>
        public const string REGX = "^[A-z][A-z0-9]*\\[id:[\\w\\s-.]+\\]$";

        private string _expectedtag;
        private string _expectedid;
        private bool _isfound;

        public string ExpectedTag
        {
            get { return _expectedtag; }
        }

        public string ExpectedId
        {
            get { return _expectedid; }
        }

        public TagNodeIdFindRule(string expectedtag, string expectedid)
        {
            if (string.IsNullOrEmpty(expectedtag))
                throw new ArgumentException(UserMessages.COMMON_MESSAGE39);
            if (string.IsNullOrEmpty(expectedid))
                throw new ArgumentException(UserMessages.COMMON_MESSAGE41);

            _expectedtag = expectedtag;
            _expectedid = expectedid;
        }

        public override string ToString()
        {
            return _expectedtag + "[id:" + _expectedid + "]";
        }

        /// <summary>
        /// Always true.
        /// </summary>
        public bool NeedScan
        { get { return true; } }

        public void Reset()
        {
            _isfound = false;
        }

        public bool Match(object source)
        {
            if (source is IHTMLElement)
                return Match(source as IHTMLElement);
            else if (source is HtmlElement)
                return Match(source as HtmlElement);
            else if (source is XmlElement)
                return Match(source as XmlElement);

            // Null and unsupported types give false and leave IsFound as it was.
            return false;
        }

        protected bool Match(IHTMLElement element)
        {
            // For HTML the tag name is compared ignoring case, but the id must match exactly.
            // object.Equals is true only if getAttribute returns a string equal to the expected
            // id.
            if (element != null && string.Equals(element.tagName, _expectedtag, StringComparison.CurrentCultureIgnoreCase)
                && object.Equals(element.getAttribute("id", 0), _expectedid))
            {
                _isfound = true;
                return true;
            }
            return false;
        }

        protected bool Match(HtmlElement element)
        {
            if (element != null && string.Equals(element.TagName, _expectedtag, StringComparison.CurrentCultureIgnoreCase)
                && string.Equals(element.GetAttribute("id"), _expectedid))
            {
                _isfound = true;
                return true;
            }
            return false;
        }

        protected bool Match(XmlElement element)
        {
            // XML names are compared with case, so "Div" does not match a rule for "div".
            if (element != null && string.Equals(element.Name, _expectedtag)
                && string.Equals(element.GetAttribute("id"), _expectedid))
            {
                _isfound = true;
                return true;
            }
            return false;
        }

        public bool IsFound
        {
            get { return _isfound; }
        }

        public static TagNodeIdFindRule Create(string rulestr)
        {
            if (rulestr == null)
                throw new TargetFindRuleBuildFailedException(UserMessages.COMMON_MESSAGE44, UserMessages.COMMON_MESSAGE42);

            try
            {
                // For "div[id:main]", the first "[" is at 3, giving tag "div". The id starts at
                // 3+4=7 and has length 12-3-5=4, giving "main". The 5 removes the four characters
                // of "[id:" and the closing "]". Input without "[" makes Substring throw. An empty
                // tag or id makes the constructor throw. Both errors are wrapped below.
                return new TagNodeIdFindRule(rulestr.Substring(0, rulestr.IndexOf("[")), rulestr.Substring(rulestr.IndexOf("[id:") + 4, rulestr.Length - rulestr.IndexOf("[id:") - 5));
            }
            catch (Exception e)
            {
                throw new TargetFindRuleBuildFailedException(UserMessages.COMMON_MESSAGE43, UserMessages.COMMON_MESSAGE45 + rulestr, e);
            }
        }
    }
}
