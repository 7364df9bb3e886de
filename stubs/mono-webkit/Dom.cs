// DOM of the stand-in browser engine (see WebBrowser.cs): HtmlAgilityPack nodes behind Mono's
// Mono.WebBrowser.DOM interfaces. One wrapper per node, so WinForms' handlers and == hold.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    internal class NodeList : ArrayList, IElementCollection
    {
        public NodeList(IEnumerable<INode> nodes)
        {
            foreach (INode node in nodes)
                Add(node);
        }

        IElement IElementCollection.this[int index] { get { return (IElement)base[index]; } set { base[index] = value; } }

        INode INodeList.this[int index] { get { return (INode)base[index]; } set { base[index] = value; } }
    }

    internal class Node : INode
    {
        protected Document _owner;
        protected readonly HtmlNode _node;

        internal Node(Document owner, HtmlNode node)
        {
            _owner = owner;
            _node = node;
        }

        internal HtmlNode HtmlNode { get { return _node; } }

        public virtual IDocument Owner { get { return _owner; } }

        /// <summary>
        /// WinForms wraps whatever this gives into an HtmlElement, null included, so the root
        /// element's parent is the document's root element, which is its own parent and has no
        /// children (the way a page's top reports itself to the program).
        /// </summary>
        public virtual INode Parent
        {
            get
            {
                HtmlNode parent = _node.ParentNode;
                return parent == null || parent.NodeType == HtmlNodeType.Document ? (INode)_owner.Root : _owner.Wrap(parent);
            }
        }

        public INodeList ChildNodes { get { return new NodeList(_node.ChildNodes.Select(n => _owner.Wrap(n))); } }
        public INode FirstChild { get { return _node.FirstChild == null ? null : _owner.Wrap(_node.FirstChild); } }
        public INode LastChild { get { return _node.LastChild == null ? null : _owner.Wrap(_node.LastChild); } }
        public INode Next { get { return _node.NextSibling == null ? null : _owner.Wrap(_node.NextSibling); } }
        public INode Previous { get { return _node.PreviousSibling == null ? null : _owner.Wrap(_node.PreviousSibling); } }
        public string LocalName { get { return _node.Name; } }
        public IntPtr AccessibleObject { get { return IntPtr.Zero; } }
        public IAttributeCollection Attributes { get { throw new NotSupportedException(); } }

        public NodeType Type
        {
            get
            {
                switch (_node.NodeType)
                {
                    case HtmlNodeType.Document: return NodeType.Document;
                    case HtmlNodeType.Comment: return NodeType.Comment;
                    case HtmlNodeType.Text: return NodeType.Text;
                    default: return NodeType.Element;
                }
            }
        }

        public string Value
        {
            get { return _node.NodeType == HtmlNodeType.Text ? WebUtility.HtmlDecode(_node.InnerText) : null; }
            set { _node.InnerHtml = WebUtility.HtmlEncode(value); }
        }

        public INode AppendChild(INode child) { _node.AppendChild(((Node)child)._node); return child; }
        public INode InsertBefore(INode newChild, INode refChild) { _node.InsertBefore(((Node)newChild)._node, ((Node)refChild)._node); return newChild; }
        public INode RemoveChild(INode child) { _node.RemoveChild(((Node)child)._node); return child; }
        public INode ReplaceChild(INode newChild, INode oldChild) { _node.ReplaceChild(((Node)newChild)._node, ((Node)oldChild)._node); return oldChild; }

        /// <summary>
        /// These four accept a handler and drop it, so no page event reaches WinForms through them.
        /// Only FireEvent and Document.Click raise Click and MouseDown.
        /// </summary>
        public void AttachEventHandler(string eventName, Delegate handler) { }
        public void AttachEventHandler(string eventName, EventHandler handler) { }
        public void DetachEventHandler(string eventName, Delegate handler) { }
        public void DetachEventHandler(string eventName, EventHandler handler) { }

        /// <summary>
        /// "click" / "onclick" clicks the node; "mousedown" / "onmousedown" raises MouseDown up
        /// through its parents.
        /// </summary>
        public void FireEvent(string eventName)
        {
            string name = eventName.ToLowerInvariant();
            if (name.StartsWith("on"))
                name = name.Substring(2);
            // Only click and mousedown are acted on, and any other event name is ignored, where
            // the engine would dispatch it.
            if (name == "click")
                _owner.Click(this);
            else if (name == "mousedown")
                for (Node n = this; n != null; n = n == _owner ? null : n.Parent == _owner.Root ? _owner : (Node)n.Parent)
                    if (n.MouseDown != null) n.MouseDown(n, new NodeEventArgs(n));
        }

        internal void RaiseClick()
        {
            if (Click != null)
                Click(this, new NodeEventArgs(this));
        }

        public override bool Equals(object obj)
        {
            Node other = obj as Node;
            return other != null && other._node == _node;
        }

        public override int GetHashCode()
        {
            return _node.GetHashCode();
        }

        public event NodeEventHandler Click;
        public event NodeEventHandler MouseDown;
        public event NodeEventHandler DoubleClick;
        public event NodeEventHandler KeyDown;
        public event NodeEventHandler KeyPress;
        public event NodeEventHandler KeyUp;
        public event NodeEventHandler MouseEnter;
        public event NodeEventHandler MouseLeave;
        public event NodeEventHandler MouseMove;
        public event NodeEventHandler MouseOver;
        public event NodeEventHandler MouseUp;
        public event NodeEventHandler OnBlur;
        public event NodeEventHandler OnFocus;
    }

    internal class Element : Node, IElement
    {
        internal Element(Document owner, HtmlNode node) : base(owner, node) { }

        /// <summary>
        /// WinForms runs InvokeMember through the owner's InvokeScript: the document then works on
        /// this element.
        /// </summary>
        public override IDocument Owner
        {
            get
            {
                _owner.ScriptTarget = this;
                return _owner;
            }
        }

        public virtual string TagName { get { return _node.Name.ToUpperInvariant(); } }

        public virtual IElementCollection Children { get { return new NodeList(_node.ChildNodes.Where(n => n.NodeType == HtmlNodeType.Element).Select(n => _owner.Wrap(n))); } }

        public IElementCollection All { get { return new NodeList(_node.Descendants().Where(n => n.NodeType == HtmlNodeType.Element).Select(n => _owner.Wrap(n))); } }

        public IElementCollection GetElementsByTagName(string name)
        {
            return new NodeList(_node.Descendants(name.ToLowerInvariant()).Select(n => _owner.Wrap(n)));
        }

        public string InnerText
        {
            get { return WebUtility.HtmlDecode(_node.InnerText); }
            set { _node.InnerHtml = WebUtility.HtmlEncode(value); }
        }

        public string InnerHTML { get { return _node.InnerHtml; } set { _node.InnerHtml = value; } }
        public string OuterHTML { get { return _node.OuterHtml; } set { throw new NotSupportedException(); } }
        public string OuterText { get { return InnerText; } set { InnerText = value; } }

        /// <summary>
        /// As IE does, "className" names the class attribute.
        /// </summary>
        public string GetAttribute(string name)
        {
            string value = _node.GetAttributeValue(name == "className" ? "class" : name.ToLowerInvariant(), null);
            return value == null ? string.Empty : WebUtility.HtmlDecode(value);
        }

        public bool HasAttribute(string name) { return _node.Attributes[name.ToLowerInvariant()] != null; }

        public void SetAttribute(string name, string value) { _node.SetAttributeValue(name.ToLowerInvariant(), WebUtility.HtmlEncode(value)); }

        public IElement AppendChild(IElement child) { return (IElement)base.AppendChild(child); }

        public bool Disabled { get { return HasAttribute("disabled"); } set { if (value) SetAttribute("disabled", "disabled"); else _node.Attributes.Remove("disabled"); } }
        public string Style { get { return GetAttribute("style"); } set { SetAttribute("style", value); } }
        public int TabIndex { get; set; }
        public Stream ContentStream { get { return null; } }
        /// <summary>
        /// Every size and offset is zero because nothing is laid out, unlike a rendering engine.
        /// </summary>
        public int ClientHeight { get { return 0; } }
        public int ClientWidth { get { return 0; } }
        public int OffsetHeight { get { return 0; } }
        public int OffsetLeft { get { return 0; } }
        public int OffsetTop { get { return 0; } }
        public int OffsetWidth { get { return 0; } }
        public IElement OffsetParent { get { return Parent as IElement; } }
        public int ScrollHeight { get { return 0; } }
        public int ScrollWidth { get { return 0; } }
        public int ScrollLeft { get; set; }
        public int ScrollTop { get; set; }
        /// <summary>
        /// Blur, Focus and ScrollIntoView do nothing in this stub.
        /// </summary>
        public void Blur() { }
        public void Focus() { }
        public void ScrollIntoView(bool alignWithTop) { }
    }

    /// <summary>
    /// The document's root element: the parent of the page's top element.
    /// </summary>
    internal class RootElement : Element
    {
        internal RootElement(Document owner, HtmlNode node) : base(owner, node) { }

        public override INode Parent { get { return this; } }

        public override string TagName { get { return "#DOCUMENT"; } }

        public override IElementCollection Children { get { return new NodeList(new INode[0]); } }

        public override bool Equals(object obj) { return obj == this; }

        public override int GetHashCode() { return ~_node.GetHashCode(); }
    }

    internal class Document : Node, IDocument
    {
        private readonly WebBrowser _browser;
        private readonly string _url;
        private readonly Dictionary<HtmlNode, Node> _wrappers = new Dictionary<HtmlNode, Node>();

        internal Document(WebBrowser browser, string html, string url) : base(null, Parse(html).DocumentNode)
        {
            _owner = this;
            _browser = browser;
            _url = url;
        }

        private static HtmlDocument Parse(string html)
        {
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(html ?? string.Empty);
            if (doc.DocumentNode.SelectSingleNode("//body") == null)
                doc.LoadHtml(doc.DocumentNode.SelectSingleNode("//html") == null ? "<html><body>" + html + "</body></html>"
                    : Regex.Replace(html, "</html>", "<body></body></html>", RegexOptions.IgnoreCase));
            return doc;
        }

        internal Element ScriptTarget { get; set; }

        private RootElement _root;

        internal RootElement Root { get { return _root ?? (_root = new RootElement(this, _node)); } }

        internal Node Wrap(HtmlNode node)
        {
            if (node == _node)
                return this;
            Node wrapper;
            if (!_wrappers.TryGetValue(node, out wrapper))
                _wrappers[node] = wrapper = node.NodeType == HtmlNodeType.Element ? new Element(this, node) : new Node(this, node);
            return wrapper;
        }

        public override IDocument Owner { get { return this; } }

        private IElement First(string xpath)
        {
            HtmlNode node = _node.SelectSingleNode(xpath);
            return node == null ? null : (IElement)Wrap(node);
        }

        public IElement Body { get { return First("//body"); } }
        public IElement DocumentElement { get { return First("//html"); } }
        /// <summary>
        /// Apostrophes are dropped from the id before it goes into the XPath, so an id that
        /// contains one matches no element here, while the engine finds it.
        /// </summary>
        public IElement GetElementById(string id) { return First("//*[@id='" + id.Replace("'", "") + "']"); }

        public IElementCollection GetElementsByTagName(string name)
        {
            return new NodeList(_node.Descendants(name.ToLowerInvariant()).Select(n => Wrap(n)));
        }

        public IElementCollection Forms { get { return GetElementsByTagName("form"); } }
        public IElementCollection Images { get { return GetElementsByTagName("img"); } }
        public IElementCollection Links { get { return new NodeList(_node.Descendants("a").Where(n => n.Attributes["href"] != null).Select(n => Wrap(n))); } }
        public IElementCollection Anchors { get { return GetElementsByTagName("a"); } }
        public IElementCollection Applets { get { return GetElementsByTagName("applet"); } }

        public string Url { get { return _url; } }

        public string Title
        {
            get { IElement title = First("//title"); return title == null ? string.Empty : title.InnerText.Trim(); }
            set { throw new NotSupportedException(); }
        }

        public string Domain { get { return new Uri(_url).Host; } }

        /// <summary>
        /// Only what WinForms' InvokeMember sends: "eval ('click()');" or "eval ('submit()');" on
        /// the element that asked for its owner.
        /// </summary>
        public string InvokeScript(string script)
        {
            Match call = Regex.Match(script, @"^eval \('(\w+)\(\)'\);$");
            Element target = ScriptTarget;
            if (!call.Success || target == null)
                throw new NotSupportedException("This browser engine runs no script: " + script);
            string method = call.Groups[1].Value.ToLowerInvariant();
            if (method == "click")
                Click(target);
            else if (method == "submit")
                Submit(target, null);
            else
                throw new NotSupportedException("No such member: " + method);
            return null;
        }

        /// <summary>
        /// Raises Click on the node, its parents and the document, then does the browser's default:
        /// a link is followed, a submit button submits its form.
        /// </summary>
        internal void Click(Node node)
        {
            for (Node n = node; n != null && n != Root; n = (Node)n.Parent)
                n.RaiseClick();
            RaiseClick();
            HtmlNode html = node.HtmlNode;
            HtmlNode link = html.AncestorsAndSelf("a").FirstOrDefault(a => a.Attributes["href"] != null);
            string type = html.GetAttributeValue("type", html.Name == "button" ? "submit" : "").ToLowerInvariant();
            if (link != null)
                _browser.Request(Resolve(WebUtility.HtmlDecode(link.GetAttributeValue("href", ""))), null);
            else if ((html.Name == "input" || html.Name == "button") && (type == "submit" || type == "image"))
                Submit(node, html);
        }

        private void Submit(Node node, HtmlNode submitter)
        {
            HtmlNode form = node.HtmlNode.AncestorsAndSelf("form").FirstOrDefault();
            if (form == null)
                return;
            List<string> fields = new List<string>();
            foreach (HtmlNode field in form.Descendants().Where(n => n.Attributes["name"] != null))
            {
                string name = field.GetAttributeValue("name", ""), type = field.GetAttributeValue("type", "text").ToLowerInvariant();
                string value = WebUtility.HtmlDecode(field.GetAttributeValue("value", ""));
                if (field.Name == "textarea")
                    value = WebUtility.HtmlDecode(field.InnerText);
                else if (field.Name == "select")
                {
                    HtmlNode option = field.Descendants("option").FirstOrDefault(o => o.Attributes["selected"] != null) ?? field.Descendants("option").FirstOrDefault();
                    value = option == null ? "" : WebUtility.HtmlDecode(option.GetAttributeValue("value", option.InnerText));
                }
                else if (field.Name != "input" && field.Name != "button"
                    || (type == "checkbox" || type == "radio") && field.Attributes["checked"] == null
                    || (type == "submit" || type == "image" || field.Name == "button") && field != submitter)
                    continue;
                fields.Add(Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(value));
            }
            string query = string.Join("&", fields);
            string action = Resolve(WebUtility.HtmlDecode(form.GetAttributeValue("action", _url)));
            // Only a GET or a URL-encoded POST is made. The form's enctype is never read, so a
            // multipart form is still posted URL-encoded.
            if (string.Equals(form.GetAttributeValue("method", "get"), "post", StringComparison.OrdinalIgnoreCase))
                _browser.Request(action, query);
            else
                _browser.Request(action.Split('?')[0] + "?" + query, null);
        }

        private string Resolve(string href)
        {
            return new Uri(new Uri(_url), href).AbsoluteUri;
        }

        public override bool Equals(object obj)
        {
            Document other = obj as Document;
            return other != null && other._node == _node;
        }

        public override int GetHashCode()
        {
            return _node.GetHashCode();
        }

        public IAttribute CreateAttribute(string name) { throw new NotSupportedException(); }
        public IElement CreateElement(string tagName) { return (IElement)Wrap(_node.OwnerDocument.CreateElement(tagName)); }
        /// <summary>
        /// GetElement gives null for every point, since nothing is laid out.
        /// </summary>
        public IElement GetElement(int x, int y) { return null; }
        public void Write(string text) { throw new NotSupportedException(); }
        public IElement Active { get { return null; } }
        public string ActiveLinkColor { get; set; }
        public string BackColor { get; set; }
        public string Background { get; set; }
        /// <summary>
        /// The charset is fixed, and setting it does nothing.
        /// </summary>
        public string Charset { get { return "UTF-8"; } set { } }
        public string Cookie { get; set; }
        public IDocumentType DocType { get { return null; } }
        public string ForeColor { get; set; }
        public IDOMImplementation Implementation { get { return null; } }
        public string LinkColor { get; set; }
        public IStylesheetList Stylesheets { get { return null; } }
        public string VisitedLinkColor { get; set; }
        public IWindow Window { get { return null; } }
        /// <summary>
        /// LoadStopped is never raised in this stub.
        /// </summary>
        public event EventHandler LoadStopped;
    }
}
