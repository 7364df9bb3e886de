// Stand-in for csExWB, a wrapper of the IE WebBrowser COM control, and for its MSHTML interop
// (namespace IfacesEnumsStructsClasses); neither exists off Windows. Only the members the program
// calls are here, as plain managed classes: navigating is an HTTP GET (or a file read) whose page
// HtmlAgilityPack parses, then DocumentComplete (or NavigateError) is raised.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using HtmlAgilityPack;
using IfacesEnumsStructsClasses;

namespace csExWB
{
    public static class Enums
    {
        [Flags]
        public enum DOCDOWNLOADCTLFLAG
        {
            DLCTL_NO_SCRIPTS = 0x80,
            DLCTL_NO_JAVA = 0x100,
            DLCTL_NO_RUNACTIVEXCTLS = 0x200,
            DLCTL_NO_DLACTIVEXCTLS = 0x400,
            DLCTL_PRAGMA_NO_CACHE = 0x4000,
            DLCTL_SILENT = 0x40000000
        }
    }

    public class DocumentCompleteEventArgs : EventArgs
    {
        public string url;
        public bool istoplevel;

        public DocumentCompleteEventArgs(string url, bool istoplevel)
        {
            this.url = url;
            this.istoplevel = istoplevel;
        }
    }

    public class NavigateErrorEventArgs : EventArgs
    {
        public string url;
        public Exception error;

        public NavigateErrorEventArgs(string url, Exception error)
        {
            this.url = url;
            this.error = error;
        }
    }

    public class SecurityProblemEventArgs : EventArgs { }

    public class BeforeNavigate2EventArgs : EventArgs
    {
        public string url;
        public bool Cancel;
    }

    public delegate void DocumentCompleteEventHandler(object sender, DocumentCompleteEventArgs e);
    public delegate void NavigateErrorEventHandler(object sender, NavigateErrorEventArgs e);
    public delegate void SecurityProblemEventHandler(object sender, SecurityProblemEventArgs e);
    public delegate void BeforeNavigate2EventHandler(object sender, BeforeNavigate2EventArgs e);

    /// <summary>
    /// The browser: Navigate loads and parses the page, then raises DocumentComplete (top level)
    /// or, when the page can't be had, NavigateError.
    /// </summary>
    public class cEXWB : IDisposable
    {
        private HtmlDom _document;
        private string _url = "about:blank";

        /// <summary>
        /// Nothing in this stub reads these four settings, while the IE control uses them to decide
        /// what it downloads and runs.
        /// </summary>
        public int WBDOCDOWNLOADCTLFLAG { get; set; }
        public bool DownloadImages { get; set; }
        public bool DownloadSounds { get; set; }
        public bool DownloadVideo { get; set; }

        public event DocumentCompleteEventHandler DocumentComplete;
        public event NavigateErrorEventHandler NavigateError;
        /// <summary>
        /// WBSecurityProblem is never raised in this stub.
        /// </summary>
        public event SecurityProblemEventHandler WBSecurityProblem;
        public event BeforeNavigate2EventHandler BeforeNavigate2;

        public string LocationUrl { get { return _url; } }

        public void NavToBlank()
        {
            Navigate("about:blank");
        }

        /// <summary>
        /// Navigate is synchronous in this stub: the page is fetched and parsed and
        /// DocumentComplete is raised before the call returns, and no script runs. The IE control
        /// navigates asynchronously, raises its events later and also raises DocumentComplete for
        /// frames.
        /// </summary>
        public void Navigate(string url)
        {
            BeforeNavigate2EventArgs before = new BeforeNavigate2EventArgs { url = url };
            if (BeforeNavigate2 != null)
                BeforeNavigate2(this, before);
            if (before.Cancel)
                return;
            string html;
            try
            {
                html = Fetch(url);
            }
            catch (Exception e)
            {
                if (NavigateError != null)
                    NavigateError(this, new NavigateErrorEventArgs(url, e));
                return;
            }
            _url = url;
            _document = new HtmlDom(html);
            if (DocumentComplete != null)
                DocumentComplete(this, new DocumentCompleteEventArgs(url, true));
        }

        private static string Fetch(string url)
        {
            if (url == "about:blank")
                return string.Empty;
            Uri uri = new Uri(url);
            if (uri.IsFile)
                return File.ReadAllText(uri.LocalPath);
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                return client.DownloadString(uri);
            }
        }

        public IHTMLDocument2 GetActiveDocument()
        {
            return _document ?? new HtmlDom(string.Empty);
        }

        /// <summary>
        /// Stop does nothing here, because Navigate has already finished by the time it returns.
        /// </summary>
        public void Stop() { }

        public void Dispose()
        {
            _document = null;
        }
    }

    internal class HtmlDom : IHTMLDocument2
    {
        private readonly HtmlDocument _doc = new HtmlDocument();

        public HtmlDom(string html)
        {
            _doc.LoadHtml(html);
        }

        public IHTMLElement body
        {
            get
            {
                HtmlNode body = _doc.DocumentNode.SelectSingleNode("//body") ?? _doc.DocumentNode;
                return new HtmlElementNode(body);
            }
        }
    }

    internal class HtmlElementNode : IHTMLElement
    {
        private readonly HtmlNode _node;

        public HtmlElementNode(HtmlNode node)
        {
            _node = node;
        }

        public string tagName { get { return _node.Name.ToUpperInvariant(); } }

        public object children
        {
            get { return new HtmlElementList(_node.ChildNodes.Where(n => n.NodeType == HtmlNodeType.Element).Select(n => (IHTMLElement)new HtmlElementNode(n))); }
        }

        public string innerText { get { return WebUtility.HtmlDecode(_node.InnerText); } }

        public string innerHTML { get { return _node.InnerHtml; } }

        /// <summary>
        /// The attribute, with IE's property names: "className" is the class attribute,
        /// "innerText" and "innerHTML" the element's text and markup. Null when it is absent.
        /// </summary>
        public object getAttribute(string strAttributeName, int lFlags)
        {
            // lFlags is ignored in this stub.
            switch (strAttributeName)
            {
                case "className": strAttributeName = "class"; break;
                case "innerText": return innerText;
                case "innerHTML": return innerHTML;
            }
            string value = _node.GetAttributeValue(strAttributeName.ToLowerInvariant(), null);
            return value == null ? null : WebUtility.HtmlDecode(value);
        }

        public override bool Equals(object obj)
        {
            HtmlElementNode other = obj as HtmlElementNode;
            return other != null && other._node == _node;
        }

        public override int GetHashCode()
        {
            return _node.GetHashCode();
        }
    }

    internal class HtmlElementList : IHTMLElementCollection
    {
        private readonly List<IHTMLElement> _items;

        public HtmlElementList(IEnumerable<IHTMLElement> items)
        {
            _items = items.ToList();
        }

        public int length { get { return _items.Count; } }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}

namespace IfacesEnumsStructsClasses
{
    public interface IHTMLElement
    {
        string tagName { get; }
        object children { get; }
        string innerText { get; }
        string innerHTML { get; }
        object getAttribute(string strAttributeName, int lFlags);
    }

    public interface IHTMLElementCollection : IEnumerable
    {
        int length { get; }
    }

    public interface IHTMLDocument2
    {
        IHTMLElement body { get; }
    }
}
