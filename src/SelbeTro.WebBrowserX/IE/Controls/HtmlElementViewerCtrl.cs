/*
 * Shows an element tree that View builds recursively, each node tagged with its HtmlElement and
 * labelled with its tag, its #id and, for leaves, the trimmed inner text. Selecting a node puts
 * its OuterHtml in the read-only details box and raises HtmlElementSelected. Because _reported
 * remembers the last node reported, selecting the same node again raises nothing, and neither does
 * the root that View preselects. CurrentNode maps an element back to its node with a depth-first
 * search by Equals.
 */
using System.Windows.Forms;

namespace SelbeTro.WebBrowserX.IE.Controls
{
    /// <summary>
    /// Shows an element's subtree as a tree, with the selected node's text and attributes beside
    /// it; selecting a node raises HtmlElementSelected.
    /// </summary>
    public class HtmlElementViewerCtrl : UserControl
    {
        private readonly SplitContainer _split = new SplitContainer();
        private readonly TreeView _tree = new TreeView();
        private readonly TextBox _details = new TextBox();
        private HtmlElement _root;
        /// <summary>
        /// The node last reported or preselected; ClearSelection resets it so that the next
        /// selection of any node is reported again.
        /// </summary>
        private TreeNode _reported;

        public event OnHtmlElementSelectedEventHandler HtmlElementSelected;

        public HtmlElementViewerCtrl()
        {
            _split.Dock = DockStyle.Fill;
            _tree.Dock = DockStyle.Fill;
            _tree.HideSelection = false;
            _tree.AfterSelect += OnAfterSelect;
            _details.Dock = DockStyle.Fill;
            _details.Multiline = true;
            _details.ReadOnly = true;
            _split.Panel1.Controls.Add(_tree);
            _split.Panel2.Controls.Add(_details);
            Controls.Add(_split);
        }

        public TreeView Tree { get { return _tree; } }

        /// <summary>
        /// The element of the selected node; null clears the selection.
        /// </summary>
        public HtmlElement CurrentNode
        {
            get { return _tree.SelectedNode != null ? (HtmlElement)_tree.SelectedNode.Tag : null; }
            // An element not in the tree makes Find return null, which clears the selection.
            set { _tree.SelectedNode = value == null ? null : Find(_tree.Nodes, value); }
        }

        public bool HasChildNodeSelected
        {
            // Root nodes have no Parent, so a selected root does not count as a child selection.
            get { return _tree.SelectedNode != null && _tree.SelectedNode.Parent != null; }
        }

        public HtmlElement SelectedChildNode
        {
            get { return HasChildNodeSelected ? (HtmlElement)_tree.SelectedNode.Tag : null; }
        }

        public void SetToShowTreeViewOnly()
        {
            _split.Panel2Collapsed = true;
        }

        public void ClearSelection()
        {
            _tree.SelectedNode = _reported = null;
            _details.Text = string.Empty;
        }

        public void View(HtmlElement root)
        {
            _root = root;
            _tree.BeginUpdate();
            _tree.Nodes.Clear();
            if (root != null)
                _tree.Nodes.Add(Build(root));
            _tree.ExpandAll();
            _tree.EndUpdate();
            // The root starts selected, without an event, so focusing the tree selects nothing
            // on its own.
            _reported = root != null ? _tree.Nodes[0] : null;
            _tree.SelectedNode = _reported;
        }

        private static TreeNode Build(HtmlElement element)
        {
            string id = element.GetAttribute("id");
            // Example: a DIV with id "main" is labelled DIV#main, and a childless SPAN whose inner
            // text is " Hi " is labelled SPAN "Hi".
            TreeNode node = new TreeNode(element.TagName + (string.IsNullOrEmpty(id) ? string.Empty : "#" + id));
            node.Tag = element;
            foreach (HtmlElement child in element.Children)
                node.Nodes.Add(Build(child));
            // The emptiness check is on the untrimmed text, so whitespace-only text still appends
            // a pair of empty quotes.
            if (element.Children.Count == 0 && !string.IsNullOrEmpty(element.InnerText))
                node.Text += " \"" + element.InnerText.Trim() + "\"";
            return node;
        }

        private static TreeNode Find(TreeNodeCollection nodes, HtmlElement element)
        {
            foreach (TreeNode node in nodes)
            {
                // The search is pre-order and depth-first, so the first matching node in that
                // order wins.
                if (element.Equals(node.Tag))
                    return node;
                TreeNode found = Find(node.Nodes, element);
                if (found != null)
                    return found;
            }
            return null;
        }

        private void OnAfterSelect(object sender, TreeViewEventArgs e)
        {
            HtmlElement element = (HtmlElement)e.Node.Tag;
            // The details are updated on every selection, even when the event is not raised.
            _details.Text = element.OuterHtml;
            // Only a change of the selection is reported (the tree selects again when shown).
            if (e.Node == _reported)
                return;
            _reported = e.Node;
            if (HtmlElementSelected != null)
                HtmlElementSelected(this, new HtmlElementSelectedEventArgs(element));
        }
    }
}
