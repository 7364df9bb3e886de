/*
 * Static helpers that read a value from an XML element according to a TargetDataPosition.
 * GetNodeString covers text and attribute positions. GetNodeObject reads image and linked data
 * through XmlHelper and falls back to inner text. Both return null for a null element.
 */
using System;
using System.Xml;

using SelbeTro.Common.Helpers;

namespace SelbeTro.WebDataExtract.Xml
{
    class XmlNodeDataSelector
    {
        public static string GetNodeString(XmlElement node, TargetDataPosition position, string keyword)
        {
            if (node == null) return null;
            switch (position)
            {
                case TargetDataPosition.InnerText:
                    // Both branches return InnerText, which includes the text of all descendants,
                    // so this case gives the same result as AllInnerText.
                    if (node.ChildNodes.Count == 0) return node.InnerText;
                    else return node.InnerText;
                case TargetDataPosition.AllInnerText:
                    return node.InnerText;
                case TargetDataPosition.Attribute:
                    // XmlElement.GetAttribute returns an empty string, not null, when the
                    // attribute is absent.
                    return node.GetAttribute(keyword);
                default:
                    // Image, LinkedObject and any other position give null from this method.
                    return null;
            }
        }

        public static object GetNodeObject(XmlElement node, TargetDataPosition position, string keyword)
        {
            if (node == null) return null;
            switch (position)
            {
                case TargetDataPosition.Image:
                    return XmlHelper.ReadImage(node);
                case TargetDataPosition.LinkedObject:
                    return XmlHelper.ReadData(node);
                default:
                    // Every position other than Image and LinkedObject yields the element's
                    // InnerText.
                    return node.InnerText;
            }
        }

    }
}
