/*
 * Builds text paths that locate an element in a WinForms HtmlElement tree, and offers helpers that
 * walk that tree up or down. Index paths list each ancestor as tag[i=n], where n counts earlier
 * siblings with the same tag; counter paths instead give a 1-based count of same-tag elements
 * found before the node. GetNodePath picks a path style by name, and GenerateIndexPagingPathString
 * turns an index path into a rule chain through TargetFindRuleBuilder. The class's own tag
 * comparisons ignore case, and most upward walks treat an element whose Parent is itself as the
 * top of the tree.
 */
using System;
using System.Text;
using System.Windows.Forms;

using SelbeTro.WebBrowserX;

namespace SelbeTro.WebDataExtract.Html.IE
{
    public class HtmlFindRuleBuilder
    {
        public const string SEPARATOR = "/";

        /// <summary>
        /// Create rule to indicat node with id attribute matches some value.
        /// </summary>
        public ITargetFindRule BuildIdEqualRule(string tag, string expectedid)
        {
            return new TagNodeIdFindRule(tag, expectedid);
        }

        /// <summary>
        /// Check if two element have same tag name.
        /// </summary>
        public static bool IsSameTag(HtmlElement e1, HtmlElement e2)
        {
            if (e1 != null && e2 != null) return String.Equals(e1.TagName, e2.TagName, StringComparison.CurrentCultureIgnoreCase);
            return false;
        }

        /// <summary>
        /// Check if two tag name are same.
        /// </summary>
        public static bool IsSameTag(string t1, string t2)
        {
            // Two null names compare equal here, while the element overloads return false for a
            // null element.
            return String.Equals(t1, t2, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Check if element and tag name are same.
        /// </summary>
        public static bool IsSameTag(HtmlElement e, string t)
        {
            if (e != null) return String.Equals(e.TagName, t, StringComparison.CurrentCultureIgnoreCase);
            return false;
        }

        /// <summary>
        /// A null or unknown stoptype falls through to the index path; parastr is used only by
        /// attrmatchpath.
        /// </summary>
        public static string GetNodePath(string stoptype, HtmlElement node, string parastr)
        {
            switch (stoptype)
            {
                case "indexpath": return GenerateIndexPathString(node);
                case "counterpath": return GenerateCounterPathString(node);
                case "attrmatchpath": return GenerateAttrMatchPathString(node, HtmlAttribute.Parse(parastr));
                default: return GenerateIndexPathString(node);
            }
        }

        public static string GenerateIndexPathString(HtmlElement node)
        {
            // A node that reports itself as its own parent is the top, as in ComputeCounterValue.
            if (node == null || node.Parent == node) return String.Empty;
            // A table whose parent has a caption child gets no segment of its own, so the path
            // ends at that parent instead.
            if (String.Equals(node.TagName, "table", StringComparison.CurrentCultureIgnoreCase) && node.Parent != null && HasChild(node.Parent, "caption"))
                return GenerateIndexPathString(node.Parent);
            // Recursion emits the ancestors' segments first, so the path reads from the top down;
            // a div preceded by sibling div, p, div gets the segment div[i=2].
            return GenerateIndexPathString(node.Parent) + @"/" + node.TagName + "[i=" + GetNodeIndexInSiblings(node) + "]";
        }

        public static string GenerateIndexPagingPathString(HtmlElement node)
        {
            // Parses the node's index path into rules and searches from the end for the last
            // indexed rule on an a tag, which is then replaced by a match on the node's inner
            // text.
            var rules = TargetFindRuleBuilder.BuildRules(GenerateIndexPathString(node));
            var ptr = -1;
            for (var i = rules.Length - 1; i >= 0; i--) // reverse find.
            {
                if (rules[i] is IndexedChildTargetFindRule && HtmlElementHelper.Equals(((IndexedChildTargetFindRule)rules[i]).ExpectedTag, "a"))
                {
                    ptr = i;
                    break;
                }
            }
            if (ptr > -1) rules[ptr] = new InnerTextMatchTargetFindRule("a", node.InnerText);
            var chain = new TargetFindRuleChain();
            // Rules after that anchor rule are dropped; when no anchor rule exists, ptr stays -1
            // and the chain is left empty.
            for (var i = 0; i <= ptr; i++)
                chain.AddRule(rules[i]);
            return chain.ToString();
        }

        public static bool HasChild(HtmlElement node, string tagname)
        {
            if (node != null)
            {
                foreach (HtmlElement child in node.Children)
                    if (String.Equals(child.TagName, tagname, StringComparison.CurrentCultureIgnoreCase))
                        return true;
            }
            return false;
        }

        public static string GenerateCounterPathString(HtmlElement node)
        {
            if (node == null) return String.Empty;
            // For a target that ComputeCounterValue places third among a elements, this yields
            // rootpath[tag=html]>population[a=3]@.
            return "rootpath[tag=html]>population[" + node.TagName + "=" + ComputeCounterValue(node) + "]@";
        }

        public static string GenerateAttrMatchPathString(HtmlElement node, HtmlAttribute attr)
        {
            // The node must not be null since its Parent is read; the last segment selects by
            // attribute instead of sibling index, e.g. .../a[attr.class="next"].
            return GenerateIndexPathString(node.Parent) + @"/" + node.TagName + "[attr." + attr.Name + "=\"" + attr.Value + "\"]";
        }

        public static string GenerateAttrMatchPathString(HtmlElement node, string attrname, string attrvalue)
        {
            return GenerateIndexPathString(node.Parent) + @"/" + node.TagName + "[attr." + attrname + "=\"" + attrvalue + "\"]";
        }

        public static int ComputeCounterValue(HtmlElement node)
        {
            // Starts at 1 and adds same-tag elements in the subtrees of earlier siblings of the
            // node and of each ancestor; ancestors themselves are not counted. Example: body holds
            // a div containing one a, then an a, then a p containing the target a; the p level
            // adds 2, so the result is 3.
            var counter = 1;
            counter += ComputeRelativeCounterValue(node, node.TagName, false);
            var curnode = node.Parent;
            while (curnode != null)
            {
                counter += ComputeRelativeCounterValue(curnode, node.TagName, true);
                curnode = curnode.Parent == curnode ? null : curnode.Parent;
            }
            return counter;
        }

        public static int ComputeRelativeCounterValue(HtmlElement node, string eptag, bool isfull)
        {
            var value = 0;
            // If node is not among its parent's children, the loop never breaks and every child
            // subtree is counted; a node without a parent adds 0.
            if (node.Parent != null)
            {
                foreach (HtmlElement child in node.Parent.Children)
                {
                    if (child == node) break;
                    value += ComputeChildCounterValue(child, eptag);
                }
            }
            return value;
        }

        public static int ComputeChildCounterValue(HtmlElement node, string eptag)
        {
            // Counts the node itself when its tag matches, then recurses through all of its
            // descendants.
            var value = String.Equals(node.TagName, eptag, StringComparison.CurrentCultureIgnoreCase) ? 1 : 0;
            foreach (HtmlElement child in node.Children)
                value += ComputeChildCounterValue(child, eptag);
            return value;
        }

        /// <summary>
        /// Generate a index path to node containin in container.
        /// </summary>
        public static string GenerateRelativeIndexPathString(HtmlElement container, HtmlElement node, bool tabularMode)
        {
            // Climbs from node to container, leaving out the container's own segment; if container
            // is never reached, recursion ends at a null parent and the path starts from the top.
            if (node == null || container == node) return String.Empty;
            if (tabularMode && node.Parent == container) return "/" + node.TagName + "[i=" + GetNodeIndexInSiblings(node) + "]";
            var buffer = new StringBuilder();
            buffer.Append(GenerateRelativeIndexPathString(container, node.Parent, false));
            buffer.Append(@"/" + node.TagName + "[i=" + GetNodeIndexInSiblings(node) + "]");
            return buffer.ToString();
        }

        /// <summary>
        /// Generate a counter path to node containin in container.
        /// </summary>
        public static string GenerateRelativeCounterPathString(HtmlElement container, HtmlElement node, bool tabularMode)
        {
            // Counting works as in ComputeCounterValue but stops below the container: at the
            // container itself in non-tabular mode, and at the container's direct child in tabular
            // mode. So when the node lies deeper than that child, same-tag elements under the
            // container's earlier children are left out.
            if (!tabularMode && container == node) return "/" + node.TagName + "[c=1]";
            if (tabularMode && container == node) return String.Empty;
            var counter = 1;
            counter += ComputeRelativeCounterValue(node, node.TagName, false);
            HtmlElement curnode = node.Parent;
            while (curnode != null)
            {
                if (tabularMode)
                {
                    if (curnode.Parent == container) break;
                }
                else
                    if (container == curnode) break;

                counter += ComputeRelativeCounterValue(curnode, node.TagName, true);
                curnode = curnode.Parent == curnode ? null : curnode.Parent;
            }
            return @"rootpath[tag=" + node.TagName + "]@entirepopulation[c=" + counter.ToString() + "]";
        }

        /// <summary>
        /// Get the elder sibling of a node.
        /// </summary>
        public static HtmlElement GetOlderSibling(HtmlElement node)
        {
            // Returns the child just before node; returns null when node is first, has no parent,
            // or is not found among its parent's children.
            if (node.Parent != null)
            {
                HtmlElement elder = null;
                bool founded = false;
                foreach (HtmlElement child in node.Parent.Children)
                {
                    if (child == node)
                    {
                        founded = true;
                        break;
                    }
                    elder = child;
                }
                if (!founded) return null;
                return elder;
            }
            return null;
        }

        /// <summary>
        /// Get the index of a node in its siblings.
        /// </summary>
        public static int GetNodeIndexInSiblings(HtmlElement node)
        {
            // Zero-based count of earlier siblings with the same tag; for children div, p, div the
            // second div gets 1, and a node without a parent gets 0.
            if (node.Parent != null && node.Parent.Children.Count > 0)
            {
                var index = 0;
                foreach (HtmlElement child in node.Parent.Children)
                {
                    if (child == node) break;
                    index += String.Equals(child.TagName, node.TagName, StringComparison.CurrentCultureIgnoreCase) ? 1 : 0;
                }
                return index;
            }
            return 0;
        }

        public static HtmlElement TrytoFindIFrame(HtmlElement node)
        {
            if (node == null) return null;
            var cur = node;
            // The node itself is checked first, so an iframe passed in is returned as is.
            while (cur != null)
            {
                if (String.Equals(cur.TagName, "iframe", StringComparison.CurrentCultureIgnoreCase)) return cur;
                else cur = cur.Parent == cur ? null : cur.Parent;
            }
            return null;
        }

        public static string GetIFrameUrl(HtmlElement iframe)
        {
            if (iframe == null) return null;
            return iframe.GetAttribute("src");
        }

        public static HtmlElement TrytoFindTagFromParent(HtmlElement node, string tagname)
        {
            if (node == null) return null;
            if (IsSameTag(node, tagname)) return node;
            // The search includes node itself and climbs until a match, a null parent or an
            // element that is its own parent.
            return node.Parent == node ? null : TrytoFindTagFromParent(node.Parent, tagname);
        }

        public static HtmlElement TrytoFindTagFromChild(HtmlElement node, string tagname)
        {
            if (node == null) return null;
            if (IsSameTag(node, tagname)) return node;
            // Depth-first in child order with the node checked before its children, so the first
            // match in document order is returned.
            foreach (HtmlElement child in node.Children)
            {
                var childform = TrytoFindTagFromChild(child, tagname);
                if (childform != null) return childform;
            }
            return null;
        }

        public static HtmlElement TrytoFindFormFromParent(HtmlElement node)
        {
            return TrytoFindTagFromParent(node, "form");
        }

        public static HtmlElement TrytoFindFormFromChild(HtmlElement node)
        {
            return TrytoFindTagFromChild(node, "form");
        }

        public static HtmlElement TrytoFindLinkFromParent(HtmlElement node)
        {
            return TrytoFindTagFromParent(node, "a");
        }

        public static HtmlElement TrytoFindLinkFromChild(HtmlElement node)
        {
            return TrytoFindTagFromChild(node, "a");
        }

        public static HtmlElement TrytoGetRootChild(HtmlElement root, HtmlElement target)
        {
            // Returns null when target is root or a direct child of root, since no element lies
            // between them.
            if (root == null || target == null || target == root || target.Parent == root) return null;
            // For a tbody holding tr children, the reference becomes the tr from
            // HtmlElementHelper.GetChildWithTag, so the result is the target's ancestor directly
            // inside that row.
            var parent = (String.Equals(root.TagName, "tbody", StringComparison.CurrentCultureIgnoreCase)
                && HtmlElementHelper.ContainsChild(root, "tr"))
                ? HtmlElementHelper.GetChildWithTag(root, "tr") : root;
            // The climb starts at target's parent, so target itself is never returned; if no
            // ancestor sits directly under the reference element, the result is null.
            HtmlElement child = target.Parent;
            while (child != null && child.Parent != parent)
                child = child.Parent;
            return child;
        }
    }
}
