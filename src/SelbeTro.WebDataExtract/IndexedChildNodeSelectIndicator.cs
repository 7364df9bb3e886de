/*
 * Reads a value from one element child of the element it is given, picked by that child's 0-based
 * position, for three element models: WinForms HtmlElement, the COM IHTMLElement and XmlElement.
 * The Update overloads learn the position from a container and a chosen target. The private Child
 * overloads walk back to the child at that position. Get and GetLinkedObject then pass that child,
 * with the base class's Position and Keyword, to the HTML or XML node data selectors. ToXml stores
 * the index beside the position and keyword.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using SelbeTro.WebDataExtract.Html;
using SelbeTro.WebDataExtract.Xml;

namespace SelbeTro.WebDataExtract
{
    /// <summary>
    /// 按子节点序号选择: reads the element child at Index (0-based) of the found row element.
    /// </summary>
    internal class IndexedChildNodeSelectIndicator : NodeSelectIndicator
    {
        /// <summary>
        /// Written as the type attribute by ToXml; NodeSelectIndicatorCtrl compares against the
        /// same literal when it builds the XML back.
        /// </summary>
        public const string TYPE = "ChildNodeIndex";

        /// <summary>
        /// The constructor keeps it at 0 or above, and every Update overload also assigns only 0 or
        /// above.
        /// </summary>
        private int _index;

        public IndexedChildNodeSelectIndicator(int index)
        {
            if (index < 0)
                throw new ArgumentException("Index shouldn't be less than 0.");
            _index = index;
        }

        public int Index { get { return _index; } }

        /// <summary>
        /// The container is scanned whole, so the last child equal to target wins. If target is not
        /// among the children, the index becomes Children.Count, one past the end, so Child then
        /// yields null for a container of the same size.
        /// </summary>
        protected override void Update(HtmlElement container, HtmlElement target)
        {
            _index = container.Children.Count;
            for (int i = 0; i < container.Children.Count; i++)
                if (container.Children[i] == target)
                    _index = i;
        }

        /// <summary>
        /// Unlike the HtmlElement overload, a target that is not a child leaves the previous index
        /// in place.
        /// </summary>
        protected override void Update(IfacesEnumsStructsClasses.IHTMLElement container, IfacesEnumsStructsClasses.IHTMLElement target)
        {
            int i = 0;
            foreach (IfacesEnumsStructsClasses.IHTMLElement child in (IfacesEnumsStructsClasses.IHTMLElementCollection)container.children)
            {
                if (child.Equals(target))
                    _index = i;
                i++;
            }
        }

        /// <summary>
        /// Only XmlElement children advance the counter, so text, whitespace and comment nodes do
        /// not shift positions. For example, in
        /// &lt;tr&gt;x&lt;td/&gt;&lt;!--c--&gt;&lt;td/&gt;&lt;/tr&gt; the second td gets index 1,
        /// matching how Child(XmlElement) counts.
        /// </summary>
        protected override void Update(XmlElement container, XmlElement target)
        {
            int i = 0;
            foreach (XmlNode child in container.ChildNodes)
            {
                if (child == target)
                    _index = i;
                if (child is XmlElement)
                    i++;
            }
        }

        /// <summary>
        /// A null element or an index past the last child gives null, which is then handed to the
        /// data selector as is.
        /// </summary>
        private HtmlElement Child(HtmlElement element)
        {
            return element != null && _index < element.Children.Count ? element.Children[_index] : null;
        }

        private IfacesEnumsStructsClasses.IHTMLElement Child(IfacesEnumsStructsClasses.IHTMLElement element)
        {
            // The post-increment compares the current position before advancing, so _index 0
            // returns the first child.
            int i = 0;
            if (element != null)
                foreach (IfacesEnumsStructsClasses.IHTMLElement child in (IfacesEnumsStructsClasses.IHTMLElementCollection)element.children)
                    if (i++ == _index)
                        return child;
            return null;
        }

        private XmlElement Child(XmlElement element)
        {
            // The && short-circuits, so i advances only on XmlElement children, the same rule
            // Update(XmlElement, XmlElement) uses.
            int i = 0;
            if (element != null)
                foreach (XmlNode child in element.ChildNodes)
                    if (child is XmlElement && i++ == _index)
                        return (XmlElement)child;
            return null;
        }

        protected override string Get(HtmlElement element)
        {
            return HtmlNodeDataSelector.GetNodeString(Child(element), this.Position, this.Keyword);
        }

        protected override string Get(IfacesEnumsStructsClasses.IHTMLElement element)
        {
            return HtmlNodeDataSelector.GetNodeString(Child(element), this.Position, this.Keyword);
        }

        protected override string Get(XmlElement element)
        {
            return XmlNodeDataSelector.GetNodeString(Child(element), this.Position, this.Keyword);
        }

        protected override object GetLinkedObject(HtmlElement element, Uri adjustUri)
        {
            return HtmlNodeDataSelector.GetNodeLinkedObject(Child(element), this.Position, this.Keyword, adjustUri);
        }

        protected override object GetLinkedObject(IfacesEnumsStructsClasses.IHTMLElement element, Uri adjustUri)
        {
            return HtmlNodeDataSelector.GetNodeLinkedObject(Child(element), this.Position, this.Keyword, adjustUri);
        }

        /// <summary>
        /// The XML path has no link to resolve against a page address, so adjustUri is not passed
        /// on.
        /// </summary>
        protected override object GetLinkedObject(XmlElement element, Uri adjustUri)
        {
            return XmlNodeDataSelector.GetNodeObject(Child(element), this.Position, this.Keyword);
        }

        public override string ToString()
        {
            return "按子节点序号：" + _index;
        }

        /// <summary>
        /// The result holds an Index element, then the base class's Position and Keyword elements;
        /// NodeSelectIndicatorCtrl.Display reads the Index text back as its parameter.
        /// </summary>
        public override XmlElement ToXml(XmlDocument doc)
        {
            XmlElement select = doc.CreateElement("NodeSelectIndicator");
            select.SetAttribute("type", TYPE);
            XmlElement index = doc.CreateElement("Index");
            index.InnerText = _index.ToString();
            select.AppendChild(index);
            select.AppendChild(GetPositionXml(doc));
            select.AppendChild(GetKeyWordXml(doc));
            return select;
        }
    }
}
