/*
 * Describes which part of a selected node to read (Position) and an optional Keyword, for HTML and
 * XML nodes. The public Update, Get and GetLinkedObject take an untyped element and pass it on to
 * the matching typed overload for IHTMLElement, HtmlElement or XmlElement, which subclasses
 * implement. Any other type makes them throw ApplicationException. Subclasses also serialize
 * themselves through ToXml and can build its pieces with GetPositionXml and GetKeyWordXml.
 */
using System;

using System.Windows.Forms;
using System.Xml;

using IfacesEnumsStructsClasses;

namespace SelbeTro.WebDataExtract
{
    public abstract class NodeSelectIndicator
    {
        private TargetDataPosition _position;
        private string _keyword;

        public TargetDataPosition Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public string Keyword
        {
            get { return _keyword; }
            set { _keyword = value; }
        }

        public bool IsTextTarget
        {
            get
            {
                // Only Image and LinkedObject count as non-text, so InnerText and any other
                // position give true.
                return _position != TargetDataPosition.Image && _position != TargetDataPosition.LinkedObject;
            }
        }

        /// <summary>
        /// A default indicator reads InnerText and has no keyword.
        /// </summary>
        public NodeSelectIndicator()
            : this(TargetDataPosition.InnerText, null)
        { }

        public NodeSelectIndicator(TargetDataPosition position, string keyword)
        {
            _position = position;
            _keyword = keyword;
        }

        public void Update(object container, object target)
        {
            // Container and target must be of the same kind. A mix, such as an HtmlElement
            // container with an XmlElement target, falls through every check and throws.
            if (container is IHTMLElement && target is IHTMLElement)
                Update(container as IHTMLElement, target as IHTMLElement);
            else if (container is HtmlElement && target is HtmlElement)
                Update(container as HtmlElement, target as HtmlElement);
            else if (container is XmlElement && target is XmlElement)
                Update(container as XmlElement, target as XmlElement);
            else
                throw new ApplicationException("containter && target are just allowed to be IHTMLElement or HtmlElement or XmlElement");
        }

        protected abstract void Update(HtmlElement container, HtmlElement target);
        protected abstract void Update(IHTMLElement container, IHTMLElement target);
        protected abstract void Update(XmlElement container, XmlElement target);

        public string Get(object element)
        {
            if (element is IHTMLElement)
                return Get((IHTMLElement)element);
            else if (element is HtmlElement)
                return Get((HtmlElement)element);
            else if (element is XmlElement)
                return Get((XmlElement)element);

            // Null also ends up here, because a null value never passes an is check.
            throw new ApplicationException("element is just allowed to be IHTMLElement or HtmlElement or XmlElement");
        }

        protected abstract string Get(HtmlElement element);
        protected abstract string Get(IHTMLElement element);
        protected abstract string Get(XmlElement element);

        /// <summary>
        /// The adjustUri is passed on unchanged; how it is used is up to the subclass overload.
        /// </summary>
        public object GetLinkedObject(object element, System.Uri adjustUri)
        {
            if (element is IHTMLElement)
                return GetLinkedObject((IHTMLElement)element, adjustUri);
            else if (element is HtmlElement)
                return GetLinkedObject((HtmlElement)element, adjustUri);
            else if (element is XmlElement)
                return GetLinkedObject((XmlElement)element, adjustUri);

            throw new ApplicationException("element is just allowed to be IHTMLElement or HtmlElement or XmlElement");
        }

        protected abstract object GetLinkedObject(HtmlElement element, System.Uri adjustUri);
        protected abstract object GetLinkedObject(IHTMLElement element, System.Uri adjustUri);
        protected abstract object GetLinkedObject(XmlElement element, System.Uri adjustUri);

        public abstract XmlElement ToXml(XmlDocument doc);

        protected XmlElement GetPositionXml(XmlDocument doc)
        {
            XmlElement positionele = doc.CreateElement("Position");
            // The enum is written by name, so InnerText is stored as the text "InnerText".
            positionele.InnerText = _position.ToString();
            return positionele;
        }

        protected XmlElement GetKeyWordXml(XmlDocument doc)
        {
            XmlElement keywordele = doc.CreateElement("Keyword");
            keywordele.InnerText = _keyword;
            return keywordele;
        }
    }
}
