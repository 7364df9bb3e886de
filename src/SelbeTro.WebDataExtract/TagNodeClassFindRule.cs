/*
 * Matches an element by its tag name and its exact class attribute value across three element
 * models: MSHTML IHTMLElement, Windows Forms HtmlElement and System.Xml XmlElement. The rule is
 * written as text such as div[class:item]; Create parses that text and ToString writes it back in
 * the same form. A successful Match latches IsFound until Reset is called, so a caller that scans
 * many elements can check afterwards whether any of them matched.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using IfacesEnumsStructsClasses;

namespace SelbeTro.WebDataExtract
{
    internal class TagNodeClassFindRule : ITargetFindRule
    {
        /// <summary>
        /// Pattern for the text form tag[class:name] that ToString produces and Create parses.
        /// </summary>
        public const string REGX = @"^[A-z][A-z0-9]*\[class:[\w\s-.]+\]$";

        private string _expectedtag;
        private string _expectedid;
        /// <summary>
        /// Set by any successful match; later failed matches leave it true, and only Reset clears
        /// it.
        /// </summary>
        private bool _isfound;

        public string ExpectedTag
        {
            get { return this._expectedtag; }
        }

        public string ExpectedClass
        {
            get { return this._expectedid; }
        }

        /// <summary>
        /// Both parts are required; a null or empty value throws ArgumentException, which Create
        /// wraps.
        /// </summary>
        public TagNodeClassFindRule(string expectedtag, string expectedclass)
        {
            if (string.IsNullOrEmpty(expectedtag))
                throw new ArgumentException("TagNodeClassFindRule expectedtag can't be null or empty.");
            if (string.IsNullOrEmpty(expectedclass))
                throw new ArgumentException("TagNodeClassFindRule expectedclass can't be null or empty.");
            this._expectedtag = expectedtag;
            this._expectedid = expectedclass;
        }

        public override string ToString()
        {
            return this._expectedtag + "[class:" + this._expectedid + "]";
        }

        #region implment ITargetFindRule Members

        public bool NeedScan
        {
            get { return true; }
        }

        public void Reset()
        {
            this._isfound = false;
        }

        /// <summary>
        /// Dispatches on the runtime type; any other object, including null, gives false.
        /// </summary>
        public bool Match(object source)
        {
            if (source is IHTMLElement)
                return this.Match(source as IHTMLElement);
            if (source is HtmlElement)
                return this.Match(source as HtmlElement);
            if (source is XmlElement)
                return this.Match(source as XmlElement);
            return false;
        }

        protected bool Match(IHTMLElement element)
        {
            if (element == null)
                return false;
            // HTML elements compare case-insensitively and read the class through the className
            // attribute name. The whole attribute must equal the expected class, so an element
            // with class "item big" does not match "item".
            if (string.Equals(element.tagName, this._expectedtag, StringComparison.CurrentCultureIgnoreCase) &&
                string.Equals(element.getAttribute("className", 0) as string, this._expectedid, StringComparison.CurrentCultureIgnoreCase))
            {
                this._isfound = true;
                return true;
            }
            return false;
        }

        protected bool Match(HtmlElement element)
        {
            if (element == null)
                return false;
            if (string.Equals(element.TagName, this._expectedtag, StringComparison.CurrentCultureIgnoreCase) &&
                string.Equals(element.GetAttribute("className"), this._expectedid, StringComparison.CurrentCultureIgnoreCase))
            {
                this._isfound = true;
                return true;
            }
            return false;
        }

        protected bool Match(XmlElement element)
        {
            if (element == null)
                return false;
            // XML elements use the literal class attribute and ordinal, case-sensitive comparison,
            // unlike the two HTML overloads.
            if (string.Equals(element.Name, this._expectedtag) &&
                string.Equals(element.GetAttribute("class"), this._expectedid))
            {
                this._isfound = true;
                return true;
            }
            return false;
        }
        public bool IsFound
        {
            get { return this._isfound; }
        }
        #endregion

        /// <summary>
        /// Takes the text before [class: as the tag and the text after it, minus the last
        /// character, as the class. For div[class:item] (length 15) the marker is at index 3, so
        /// the tag is Substring(0, 3) = div and the class is Substring(10, 15 - 3 - 8 = 4) = item.
        /// Without the marker, IndexOf returns -1 and Substring throws; that failure, like a
        /// constructor failure, is rethrown as TargetFindRuleBuildFailedException.
        /// </summary>
        public static TagNodeClassFindRule Create(string rulestr)
        {
            if (rulestr == null)
                throw new TargetFindRuleBuildFailedException("Build TagNodeClassFindRule failed", "null rule!");
            try
            {
                return new TagNodeClassFindRule(rulestr.Substring(0, rulestr.IndexOf("[class:")), 
                    rulestr.Substring(rulestr.IndexOf("[class:") + 7, rulestr.Length - rulestr.IndexOf("[class:") - 8));
            }
            catch (Exception ex)
            {
                throw new TargetFindRuleBuildFailedException("Build TagNodeClassFindRule failed", "invalid rule: " + rulestr, ex);
            }
        }
    }
}
