/*
 * Turns an XML element describing how to pick a node into a concrete NodeSelectIndicator, and
 * returns fixed lists of indicator type names. Build reads the "type" attribute, picks an
 * indicator subclass, checks the child elements that subclass needs, then applies the optional
 * Position and Keyword children to whichever indicator it built. Missing or malformed required
 * data ends in a TargetDataException. The name lists are new arrays on each call, and Build does
 * not consult them.
 */
using System;
using SelbeTro.Common.Extension;
using System.Xml;

namespace SelbeTro.WebDataExtract
{
    public class NodeSelectIndicatorBuilder
    {
        /// <summary>
        /// Each call allocates a fresh array, so a caller that changes it affects no other caller.
        /// </summary>
        public static string[] GetAllSupportedIndicatorTypes()
        {
            return new string[4] { "SearchByKeyword", 
                "SearchByRegex","SearchByDomPath","SearchByAttribute"};
        }

        public static string[] GetAllSupportedIndicatorTypesV2()
        {
            return new string[4] { "ChildNodeIndex", 
                "AttributeMapping", "DOMPath", "TargetFindRule" };
        }

        public static string[] GetPathIndicatorTypes()
        {
            return new string[2] { "ChildNodeIndexChain", "DOMPath" };
        }

        /// <summary>
        /// Requires a non-null element; the result is never null, because every branch either
        /// assigns an indicator or throws.
        /// </summary>
        public static NodeSelectIndicator Build(XmlElement xml)
        {
            if (xml == null) throw new ArgumentNullException("xml");
            NodeSelectIndicator indicator = null;
            // With no "type" attribute the element is read as ChildNodeIndex; comparisons ignore
            // case under the current culture, so "childnodeindex" also matches.
            string type = xml.HasAttribute("type") ? xml.Attributes["type"].Value : "ChildNodeIndex";
            if (string.Equals(type, "ChildNodeIndex", StringComparison.CurrentCultureIgnoreCase))
            {
                XmlNode nIndex = xml.SelectSingleNode("Index");
                // The Index child must exist and pass IsPositiveInteger before int.Parse runs; for
                // example, <Index>3</Index> gives an indicator for index 3.
                if (nIndex == null || !nIndex.InnerText.IsPositiveInteger())
                {
                    throw new TargetDataException("Cannot build specific \"NodeSelectIndicator\" object from xml node",
                        "\"ChildNodeIndex\" element not exist,or its innertext value is empty");
                }

                indicator = new IndexedChildNodeSelectIndicator(int.Parse(nIndex.InnerText));
            }
            else if (string.Equals(type, "AttributeMapping", StringComparison.CurrentCultureIgnoreCase))
            {
                XmlNode nAttrName = xml.SelectSingleNode("AttributeName");
                XmlNode nAttrValue = xml.SelectSingleNode("AttributeValue");
                // Both children must have non-empty text; whitespace-only text still passes this
                // check.
                if (nAttrName == null || string.IsNullOrEmpty(nAttrName.InnerText) ||
                    nAttrValue == null || string.IsNullOrEmpty(nAttrValue.InnerText))
                {
                    throw new TargetDataException("Cannot build specific \"NodeSelectIndicator\" object from xml node",
                        "\"AttributeMapping\" node not contains \"AttributeName\" or \"AttributeValue\" element,or its inner text value is empty");
                }

                indicator = new SearchByAttrNodeSelectIndicator(nAttrName.InnerText, nAttrValue.InnerText);
            }
            else if (string.Equals(type, "TargetFindRule", StringComparison.CurrentCultureIgnoreCase))
            {
                XmlNode nRules = xml.SelectSingleNode("Rules");
                if (nRules == null || string.IsNullOrEmpty(nRules.InnerText))
                {
                    throw new TargetDataException("Cannot build specific \"NodeSelectIndicator\" object from xml node",
                        "\"TargetFindRules\" node not contains \"Rules\" element,or its inner text value is empty");
                }
                // Any exception from BuildRuleChain is rewrapped as a TargetDataException that
                // keeps the original as its inner exception.
                try
                {
                    indicator = new SearchbyRuleNodeSelectIndicator(TargetFindRuleBuilder.BuildRuleChain(nRules.InnerText));
                }
                catch (Exception ex)
                {
                    throw new TargetDataException("Cannot build specific \"NodeSelectIndicator\" object from xml node",
                        "\"TargetFindRules\"'s childnode \"Rules\" 's inner text value is in invalid format", ex);
                }
            }
            else if (string.Equals(type, DefaultNodeSelectIndicator.TYPE, StringComparison.CurrentCultureIgnoreCase))
            {
                // This kind needs no child elements.
                indicator = new DefaultNodeSelectIndicator();
            }
            else
            {
                // Any other type value stops the build with an exception that names the value.
                throw new TargetDataException("Cannot build \"NodeSelectIndicator\" object from xml node",
                    "invalid indicator type : " + type);
            }

            // Position and Keyword are optional for every indicator kind and are applied only
            // after construction.
            XmlNode nPosition = xml.SelectSingleNode("Position");
            XmlNode nKeyword = xml.SelectSingleNode("Keyword");
            if (nPosition != null)
            {
                try
                {
                    // Parsing ignores case; an unknown name or empty text throws, and the catch
                    // swallows it, so the indicator keeps its own default Position.
                    indicator.Position = (TargetDataPosition)Enum.Parse(
                        typeof(TargetDataPosition), nPosition.InnerText, true);
                }
                catch
                {
                }
            }
            if (nKeyword != null)
            {
                // An empty Keyword element leaves the indicator's Keyword unchanged.
                if(!string.IsNullOrEmpty(nKeyword.InnerText))
                    indicator.Keyword = nKeyword.InnerText;
            }
            return indicator;
        }


    }
}
