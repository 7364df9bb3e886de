/*
 * Reads a value from the first element, the given one or one of its descendants, whose named
 * attribute equals a stored value. It works for the WinForms HtmlElement, COM IHTMLElement and
 * XmlElement models. Update records the value from a chosen target, Find searches for an element
 * with that value, and Get and GetLinkedObject pass the found element to the HTML or XML node data
 * selectors with the base class's Position and Keyword. ToXml stores the name and value so the
 * indicator can be rebuilt.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using SelbeTro.WebDataExtract.Html;
using SelbeTro.WebDataExtract.Xml;

namespace SelbeTro.WebDataExtract
{
    /// <summary>
    /// 按属性选择: reads the first element, the found one or one below it, whose attribute equals
    /// the value.
    /// </summary>
    internal class SearchByAttrNodeSelectIndicator : NodeSelectIndicator
    {
        public const string TYPE = "AttributeMapping";

        private string _attrName;
        /// <summary>
        /// The constructor accepts null or empty here; only the name is required.
        /// </summary>
        private string _attrValue;

        public SearchByAttrNodeSelectIndicator(string attrName, string attrValue)
        {
            if (string.IsNullOrEmpty(attrName))
                throw new ArgumentException("The attribute name can't be empty.");
            _attrName = attrName;
            _attrValue = attrValue;
        }

        public string AttributeName { get { return _attrName; } }

        public string AttributeValue { get { return _attrValue; } }

        /// <summary>
        /// The container is not consulted. The target's current attribute value becomes the value
        /// that Find later looks for, so the same element shape on another page is located by that
        /// value.
        /// </summary>
        protected override void Update(HtmlElement container, HtmlElement target)
        {
            _attrValue = target.GetAttribute(_attrName);
        }

        protected override void Update(IfacesEnumsStructsClasses.IHTMLElement container, IfacesEnumsStructsClasses.IHTMLElement target)
        {
            // A value that getAttribute returns as something other than a string becomes null
            // through the as cast.
            _attrValue = target.getAttribute(_attrName, 0) as string;
        }

        protected override void Update(XmlElement container, XmlElement target)
        {
            _attrValue = target.GetAttribute(_attrName);
        }

        /// <summary>
        /// The element itself is tested first; a null element comes straight back as null. All
        /// lists every descendant, so the first match in document order below the element is taken
        /// when the element itself does not match.
        /// </summary>
        private HtmlElement Find(HtmlElement element)
        {
            if (element == null || element.GetAttribute(_attrName) == _attrValue)
                return element;
            return element.All.Cast<HtmlElement>().FirstOrDefault(e => e.GetAttribute(_attrName) == _attrValue);
        }

        private IfacesEnumsStructsClasses.IHTMLElement Find(IfacesEnumsStructsClasses.IHTMLElement element)
        {
            if (element == null || element.getAttribute(_attrName, 0) as string == _attrValue)
                return element;
            // Depth-first and pre-order: each child is tested before its own descendants, and the
            // first hit ends the walk.
            foreach (IfacesEnumsStructsClasses.IHTMLElement child in (IfacesEnumsStructsClasses.IHTMLElementCollection)element.children)
            {
                IfacesEnumsStructsClasses.IHTMLElement found = Find(child);
                if (found != null)
                    return found;
            }
            return null;
        }

        private XmlElement Find(XmlElement element)
        {
            // XmlElement.GetAttribute returns an empty string for a missing attribute, so an empty
            // stored value matches elements that lack the attribute.
            if (element == null || element.GetAttribute(_attrName) == _attrValue)
                return element;
            return element.SelectNodes(".//*").Cast<XmlElement>().FirstOrDefault(e => e.GetAttribute(_attrName) == _attrValue);
        }

        protected override string Get(HtmlElement element)
        {
            return HtmlNodeDataSelector.GetNodeString(Find(element), this.Position, this.Keyword);
        }

        protected override string Get(IfacesEnumsStructsClasses.IHTMLElement element)
        {
            return HtmlNodeDataSelector.GetNodeString(Find(element), this.Position, this.Keyword);
        }

        protected override string Get(XmlElement element)
        {
            return XmlNodeDataSelector.GetNodeString(Find(element), this.Position, this.Keyword);
        }

        protected override object GetLinkedObject(HtmlElement element, Uri adjustUri)
        {
            return HtmlNodeDataSelector.GetNodeLinkedObject(Find(element), this.Position, this.Keyword, adjustUri);
        }

        protected override object GetLinkedObject(IfacesEnumsStructsClasses.IHTMLElement element, Uri adjustUri)
        {
            return HtmlNodeDataSelector.GetNodeLinkedObject(Find(element), this.Position, this.Keyword, adjustUri);
        }

        /// <summary>
        /// The XML path has no link to resolve against a page address, so adjustUri is not passed
        /// on.
        /// </summary>
        protected override object GetLinkedObject(XmlElement element, Uri adjustUri)
        {
            return XmlNodeDataSelector.GetNodeObject(Find(element), this.Position, this.Keyword);
        }

        public override string ToString()
        {
            return "按属性：" + _attrName + "=" + _attrValue;
        }

        /// <summary>
        /// The AttributeName and AttributeValue elements written here are what
        /// NodeSelectIndicatorCtrl.Display joins back into its "name=value" parameter text.
        /// </summary>
        public override XmlElement ToXml(XmlDocument doc)
        {
            XmlElement select = doc.CreateElement("NodeSelectIndicator");
            select.SetAttribute("type", TYPE);
            XmlElement name = doc.CreateElement("AttributeName");
            name.InnerText = _attrName;
            select.AppendChild(name);
            XmlElement value = doc.CreateElement("AttributeValue");
            value.InnerText = _attrValue;
            select.AppendChild(value);
            select.AppendChild(GetPositionXml(doc));
            select.AppendChild(GetKeyWordXml(doc));
            return select;
        }
    }
}
