using System;
using System.Windows.Forms;

namespace SelbeTro.WebDataExtract.Html.IE
{
    /// <summary>
    /// Helpers on page elements. The Equals overloads compare tag names ignoring case.
    /// </summary>
    internal class HtmlElementHelper
    {
        public static bool Equals(string tag, HtmlElement element)
        {
            return element != null && Equals(tag, element.TagName);
        }

        public static bool Equals(string tag1, string tag2)
        {
            return string.Equals(tag1, tag2, StringComparison.OrdinalIgnoreCase);
        }

        public static bool ContainsChild(HtmlElement element, string tag)
        {
            return GetChildWithTag(element, tag) != null;
        }

        /// <summary>
        /// The first direct child with the tag, or null.
        /// </summary>
        public static HtmlElement GetChildWithTag(HtmlElement element, string tag)
        {
            if (element != null)
                foreach (HtmlElement child in element.Children)
                    if (Equals(tag, child))
                        return child;
            return null;
        }

        /// <summary>
        /// A sample row of a table (or of its TBODY): the middle row, or the first one when the
        /// table has a single row; with a header row that row is not chosen while another exists.
        /// Any other element is its own sample.
        /// </summary>
        public static HtmlElement AutoChooseTabularLine(HtmlElement element, bool firstrowasheader)
        {
            if (element == null)
                return null;
            HtmlElement rows = Equals("TABLE", element) && ContainsChild(element, "TBODY") ? GetChildWithTag(element, "TBODY") : element;
            int count = rows.Children.Count;
            if (count == 0)
                return element;
            int first = firstrowasheader && count > 1 ? 1 : 0;
            return rows.Children[first + (count - first) / 2];
        }
    }
}
