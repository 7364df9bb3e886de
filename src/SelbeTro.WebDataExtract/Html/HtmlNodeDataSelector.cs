using System;
using System.Windows.Forms;
using SelbeTro.WebDataExtract.Specialist;

namespace SelbeTro.WebDataExtract.Html
{
    /// <summary>
    /// Reads a value out of a page element by TargetDataPosition, for both element models (the
    /// HTML twin of Xml.XmlNodeDataSelector).
    /// </summary>
    internal class HtmlNodeDataSelector
    {
        /// <summary>
        /// InnerText and AllInnerText give the element's text, Attribute the attribute named by
        /// keyword (IE's names: "innerText" is the text, "className" the class); Image and
        /// LinkedObject give the src (or href) the element points to.
        /// </summary>
        public static string GetNodeString(HtmlElement node, TargetDataPosition position, string keyword)
        {
            if (node == null) return null;
            switch (position)
            {
                case TargetDataPosition.Attribute:
                    return Attribute(keyword, node.InnerText, node.InnerHtml, () => node.GetAttribute(keyword == "className" ? "class" : keyword));
                case TargetDataPosition.Image:
                case TargetDataPosition.LinkedObject:
                    return Link(position, node.GetAttribute("src"), node.GetAttribute("href"));
                default:
                    return node.InnerText;
            }
        }

        public static string GetNodeString(IfacesEnumsStructsClasses.IHTMLElement node, TargetDataPosition position, string keyword)
        {
            if (node == null) return null;
            switch (position)
            {
                case TargetDataPosition.Attribute:
                    return node.getAttribute(keyword, 0) as string;
                case TargetDataPosition.Image:
                case TargetDataPosition.LinkedObject:
                    return Link(position, node.getAttribute("src", 0) as string, node.getAttribute("href", 0) as string);
                default:
                    return node.innerText;
            }
        }

        /// <summary>
        /// Image downloads the picture the element points to (an Image), LinkedObject the data
        /// (bytes), resolved against the page's address; any other position gives the string.
        /// </summary>
        public static object GetNodeLinkedObject(HtmlElement node, TargetDataPosition position, string keyword, Uri adjustUri)
        {
            return Download(GetNodeString(node, position, keyword), position, adjustUri);
        }

        public static object GetNodeLinkedObject(IfacesEnumsStructsClasses.IHTMLElement node, TargetDataPosition position, string keyword, Uri adjustUri)
        {
            return Download(GetNodeString(node, position, keyword), position, adjustUri);
        }

        private static string Attribute(string keyword, string innerText, string innerHtml, Func<string> attribute)
        {
            if (keyword == "innerText") return innerText;
            if (keyword == "innerHTML") return innerHtml;
            return attribute();
        }

        private static string Link(TargetDataPosition position, string src, string href)
        {
            return position == TargetDataPosition.Image || string.IsNullOrEmpty(href) ? src : href;
        }

        private static object Download(string link, TargetDataPosition position, Uri adjustUri)
        {
            if (string.IsNullOrEmpty(link) || position != TargetDataPosition.Image && position != TargetDataPosition.LinkedObject)
                return link;
            Uri uri = adjustUri != null ? new Uri(adjustUri, link) : new Uri(link);
            if (position == TargetDataPosition.Image)
                return HttpDownloader.DownloadImage(uri);
            return HttpDownloader.Download(uri);
        }
    }
}
