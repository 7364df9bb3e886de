using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using IfacesEnumsStructsClasses;

namespace SelbeTro.WebDataExtract.Html.IE
{
    /// <summary>
    /// Scans every element of a document, in document order, for inner markup that matches a
    /// regular expression.
    /// </summary>
    public class HtmlDocumentRegxFinder
    {
        private HtmlDocument _doc;

        public HtmlDocumentRegxFinder(HtmlDocument doc)
        {
            if (doc == null)
                throw new ArgumentNullException("doc is not allowed to be null");

            _doc = doc;
        }

        public HtmlElement TrytoFindFirst(string regx)
        {
            foreach (HtmlElement ele in _doc.All)
                if (IsInnerHtmlMatch(ele, regx))
                    return ele;

            return null;
        }

        public HtmlElement[] TrytoFindAll(string regx)
        {
            List<HtmlElement> matching = new List<HtmlElement>();

            foreach (HtmlElement ele in _doc.All)
                if (IsInnerHtmlMatch(ele, regx))
                    matching.Add(ele);

            // No match gives an empty array, whereas TrytoFindFirst gives null.
            return matching.ToArray();
        }

        public bool IsInnerHtmlMatch(HtmlElement element, string regx)
        {
            // With an unanchored pattern, every ancestor of a matching element also matches.
            // TrytoFindFirst then returns the outermost one, and TrytoFindAll includes all
            // ancestors. An element without inner markup (null) does not match.
            return element.InnerHtml != null && Regex.IsMatch(element.InnerHtml, regx);
        }
    }
}
