/*
 * Selects a node's text or linked object by position and keyword for three kinds of element:
 * Windows Forms HtmlElement, COM IHTMLElement and XmlElement. Each Get and GetLinkedObject
 * override passes the element, with the inherited Position and Keyword, to HtmlNodeDataSelector or
 * XmlNodeDataSelector, so the class holds no state of its own. The Update overrides do nothing, so
 * Position and Keyword stay as they were set. ToXml writes the settings back out under the type
 * name Default.
 */
using System;
using System.Windows.Forms;
using IfacesEnumsStructsClasses;
using System.Xml;
using SelbeTro.WebDataExtract.Html;
using SelbeTro.WebDataExtract.Xml;
using System.Runtime.CompilerServices;

namespace SelbeTro.WebDataExtract
{
    /// <summary>
    /// 按位置选择节点对象
    /// </summary>
    internal class DefaultNodeSelectIndicator : NodeSelectIndicator
    {
        /// <summary>
        /// Type key for this indicator; ToXml writes the same text as a literal, so the two must be
        /// changed together.
        /// </summary>
        public const string TYPE = @"Default";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DefaultNodeSelectIndicator() 
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Update(HtmlElement container, HtmlElement target)
        {
            //no implemnetation
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Update(IfacesEnumsStructsClasses.IHTMLElement container, IfacesEnumsStructsClasses.IHTMLElement target)
        {
            //no implemnetation
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Update(XmlElement container, XmlElement target)
        {
            //no implemnetation
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string Get(HtmlElement element)
        {
            return HtmlNodeDataSelector.GetNodeString(element, this.Position, this.Keyword);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string Get(IfacesEnumsStructsClasses.IHTMLElement element)
        {
            return HtmlNodeDataSelector.GetNodeString(element, this.Position, this.Keyword);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string Get(XmlElement element)
        {
            return XmlNodeDataSelector.GetNodeString(element, this.Position, this.Keyword);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override object GetLinkedObject(HtmlElement element, Uri adjustUri)
        {
            return HtmlNodeDataSelector.GetNodeLinkedObject(element, this.Position, this.Keyword, adjustUri);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override object GetLinkedObject(IfacesEnumsStructsClasses.IHTMLElement element, Uri adjustUri)
        {
            return HtmlNodeDataSelector.GetNodeLinkedObject(element, this.Position, this.Keyword, adjustUri);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override object GetLinkedObject(XmlElement element, Uri adjustUri)
        {
            // Unlike the two HTML overloads, this one does not pass adjustUri on, and it calls
            // GetNodeObject rather than GetNodeLinkedObject.
            return XmlNodeDataSelector.GetNodeObject(element, this.Position, this.Keyword);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Returned as a human-readable label, not the TYPE key.
            return @"根据位置选择";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override XmlElement ToXml(XmlDocument doc)
        {
            // Output shape: a NodeSelectIndicator element with a type attribute of Default,
            // followed by the position child and then the keyword child, both built by base-class
            // helpers.
            XmlElement select = doc.CreateElement(@"NodeSelectIndicator");
            XmlAttribute type = doc.CreateAttribute(@"type");
            type.Value = @"Default";
            select.Attributes.Append(type);

            select.AppendChild(GetPositionXml(doc));
            select.AppendChild(GetKeyWordXml(doc));

            return select;
        }
    }
}
