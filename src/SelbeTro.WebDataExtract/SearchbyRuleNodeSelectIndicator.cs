/*
 * Selects a node by a chain of find rules and reads a string or linked object from it, for Windows
 * Forms HtmlElement, IHTMLElement and XmlElement inputs. The chain is parsed from a rule string,
 * taken as given, or assembled from a rule array. For HtmlElement it can later be rebuilt by
 * Update from a container and a target. Each Get and GetLinkedObject call runs the chain from the
 * passed element through a fresh extractor and returns null when nothing matches. Otherwise it
 * hands the found node, with the inherited Position and Keyword, to the matching node data
 * selector. ToXml and ToString both use the chain's string form.
 */
using System;
using System.Xml;
using System.Windows.Forms;

using SelbeTro.Common;
using SelbeTro.WebDataExtract.Html;
using SelbeTro.WebDataExtract.Html.IE;
using SelbeTro.WebDataExtract.Xml;

namespace SelbeTro.WebDataExtract
{
    class SearchbyRuleNodeSelectIndicator : NodeSelectIndicator
    {
        /// <summary>
        /// Value written as the type attribute by ToXml to name this selector kind.
        /// </summary>
        public const string TYPE = "TargetFindRule";

        /// <summary>
        /// Shared by every Get and GetLinkedObject call; replaced whenever Update runs for an
        /// HtmlElement pair.
        /// </summary>
        private TargetFindRuleChain _rules;

        #region Getter/Setter

        public ITargetFindRule[] Rules
        {
            get { return _rules.Rules; }
        }

        public TargetFindRuleChain RuleChain
        {
            get { return _rules; }
        }

        #endregion

        /// <summary>
        /// A null or empty string is rejected, and any exception from the rule builder is rethrown
        /// as ArgumentException with the parse error as its inner exception.
        /// </summary>
        public SearchbyRuleNodeSelectIndicator(string rulestring)
        {
            if (string.IsNullOrEmpty(rulestring))
                throw new ArgumentException("规则不能为空。");

            try
            {
                _rules = TargetFindRuleBuilder.BuildRuleChain(rulestring);
            }
            catch (Exception e)
            {
                throw new ArgumentException("无效的规则。", e);
            }
        }
        /// <summary>
        /// Keeps the given chain instance itself rather than a copy, so later changes to that chain
        /// are seen here.
        /// </summary>
        public SearchbyRuleNodeSelectIndicator(TargetFindRuleChain rulechain)
        {
            if (rulechain == null)
                throw new ArgumentException("查找规则链不能为空。");

            _rules = rulechain;
        }
        /// <summary>
        /// Adds the rules to a new chain; a null or zero-length array is rejected.
        /// </summary>
        public SearchbyRuleNodeSelectIndicator(ITargetFindRule[] rules)
        {
            if (rules == null || rules.Length == 0)
                throw new ArgumentException("规则不能为空。");

            _rules = new TargetFindRuleChain();
            _rules.AddRules(rules);
        }

        /// <summary>
        /// Rebuilds the chain from the index path of target relative to container, so that a later
        /// Get started at a matching container reaches the corresponding node.
        /// </summary>
        protected override void Update(HtmlElement container, HtmlElement target)
        {
            // A target that is the container itself gets an empty chain, which finds the container.
            _rules = TargetFindRuleBuilder.BuildRuleChain(HtmlFindRuleBuilder.GenerateRelativeIndexPathString(container, target, false)) ?? new TargetFindRuleChain();
        }
        protected override void Update(IfacesEnumsStructsClasses.IHTMLElement container, IfacesEnumsStructsClasses.IHTMLElement target)
        {
 
        }
        protected override void Update(XmlElement container, XmlElement target)
        {
            
        }

        /// <summary>
        /// Starts the rule search at element, so the rules must be relative to it.
        /// </summary>
        protected override string Get(HtmlElement element)
        {
            HtmlElement ele = new Html.HtmlWebDataExtractor().TrytoFindTarget(_rules.Rules, element);
            if (ele == null)
                return null;

            return HtmlNodeDataSelector.GetNodeString(ele, Position, Keyword);
        }

        protected override string Get(IfacesEnumsStructsClasses.IHTMLElement element)
        {
            IfacesEnumsStructsClasses.IHTMLElement ele = new Html2.HtmlWebDataExtractor2().TrytoFindTarget(_rules.Rules, element);
            if (ele == null)
                return null;

            return HtmlNodeDataSelector.GetNodeString(ele, Position, Keyword);
        }

        protected override string Get(XmlElement element)
        {
            XmlElement ele = new XmlWebDataExtractor().TrytoFindTarget(_rules.Rules, element);
            if (ele == null)
                return null;

            return XmlNodeDataSelector.GetNodeString(ele, Position, Keyword);
        }

        protected override object GetLinkedObject(HtmlElement element, Uri adjustUri)
        {
            HtmlElement ele = new Html.HtmlWebDataExtractor().TrytoFindTarget(_rules.Rules, element);
            if (ele == null)
                return null;

            return HtmlNodeDataSelector.GetNodeLinkedObject(ele, Position, Keyword, adjustUri);
        }

        protected override object GetLinkedObject(IfacesEnumsStructsClasses.IHTMLElement element, Uri adjustUri)
        {
            IfacesEnumsStructsClasses.IHTMLElement ele = new Html2.HtmlWebDataExtractor2().TrytoFindTarget(_rules.Rules, element);
            if (ele == null)
                return null;

            return HtmlNodeDataSelector.GetNodeLinkedObject(ele, Position, Keyword, adjustUri);
        }

        /// <summary>
        /// Unlike the two HTML variants, adjustUri is not used here and the XML selector's
        /// GetNodeObject supplies the result.
        /// </summary>
        protected override object GetLinkedObject(XmlElement element, Uri adjustUri)
        {
            XmlElement ele = new XmlWebDataExtractor().TrytoFindTarget(_rules.Rules, element);
            if (ele == null)
                return null;

            return XmlNodeDataSelector.GetNodeObject(ele, Position, Keyword);
        }

        /// <summary>
        /// Prefixes the chain's string form with a fixed label.
        /// </summary>
        public override string ToString()
        {
           return "按查找规则：" + _rules.ToString();
        }

        /// <summary>
        /// Writes the type attribute, then Rules (the chain's string form), then the position and
        /// keyword elements, in that order.
        /// </summary>
        public override XmlElement ToXml(XmlDocument doc)
        {
            XmlElement root = doc.CreateElement("NodeSelector");
            XmlAttribute tAttr = doc.CreateAttribute("type");
            tAttr.Value = TYPE;
            root.Attributes.Append(tAttr);

            XmlElement ruleNode = doc.CreateElement("Rules");
            ruleNode.InnerText = _rules.ToString();
            root.AppendChild(ruleNode);
            
            root.AppendChild(GetPositionXml(doc));
            root.AppendChild(GetKeyWordXml(doc));
            return root;
        }
    }
}
