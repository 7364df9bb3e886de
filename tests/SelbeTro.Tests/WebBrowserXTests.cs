/*
 * Tests two browser controls against pages served by TestSite. The markable browser is expected to
 * report the element clicked in its page and to build a custom context menu. The element viewer is
 * expected to show an element's children as a tree and to report the node selected in it. Each
 * test shows a real form and waits on the message loop until the served page's document is
 * reachable before using it.
 */
using System.Linq;
using System.Windows.Forms;
using SelbeTro.WebBrowserX.IE;
using SelbeTro.WebBrowserX.IE.Controls;
using Xunit;

namespace SelbeTro.Tests
{
    public class WebBrowserXTests
    {
        /// <summary>
        /// The table's cell p1 holds 1.5, the value both tests expect to see selected.
        /// </summary>
        const string Page = "<html><head><title>Fruit</title></head><body><h1>Fruit</h1>"
            + "<table id=\"prices\"><tr><td>apple</td><td id=\"p1\">1.5</td></tr><tr><td>pear</td><td>2</td></tr></table></body></html>";

        [Fact]
        public void MarkableBrowserLoadsAPageAndSelectsTheClickedElement()
        {
            using (TestSite site = new TestSite())
            using (Form form = new Form())
            {
                site["fruit.html"] = Page;
                MarkableWebbrowserCtrl browser = new MarkableWebbrowserCtrl { Dock = DockStyle.Fill };
                form.Controls.Add(browser);
                form.Show();
                browser.SetUrl(site.Url("fruit.html"));
                // WaitFor pumps messages for up to 20 seconds; checking the title confirms that
                // the served page, not a blank one, has loaded.
                Assert.True(TestSupport.WaitFor(() => browser.Document != null && browser.Document.Title == "Fruit"));

                HtmlElement selected = null;
                browser.HtmlElementSelectedEvent += (s, e) => selected = e.SelectedHtmlElement;
                Assert.False(browser.HtmlSelector.HasElementSelected);
                // The DOM click is expected to raise HtmlElementSelectedEvent before InvokeMember
                // returns, so selected is already set for the asserts that follow.
                browser.Document.GetElementById("p1").InvokeMember("click");
                Assert.NotNull(selected);
                Assert.Equal("1.5", selected.InnerText);
                Assert.Equal(selected, browser.HtmlSelector.SelectedElement);
                Assert.Equal("TR", selected.Parent.TagName);

                // An item whose text is "-" is expected to become a separator with empty text, as
                // the next two asserts check.
                browser.EnableCustomizedContextMenu(new[] { new ToolStripMenuItem("Add column"), new ToolStripMenuItem("-"), new ToolStripMenuItem("Next page") });
                Assert.Equal(new[] { "Add column", "", "Next page" }, browser.ContextMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.IsType<ToolStripSeparator>(browser.ContextMenuStrip.Items[1]);
            }
        }

        [Fact]
        public void ElementViewerShowsChildrenAndReportsTheSelectedNode()
        {
            using (TestSite site = new TestSite())
            using (Form form = new Form())
            {
                site["fruit.html"] = Page;
                WebBrowser browser = new WebBrowser();
                HtmlElementViewerCtrl viewer = new HtmlElementViewerCtrl { Dock = DockStyle.Fill };
                form.Controls.Add(browser);
                form.Controls.Add(viewer);
                form.Show();
                browser.Navigate(site.Url("fruit.html"));
                Assert.True(TestSupport.WaitFor(() => browser.Document != null && browser.Document.GetElementById("prices") != null));

                viewer.View(browser.Document.GetElementById("prices"));
                TreeNode table = viewer.Tree.Nodes[0];
                Assert.StartsWith("TABLE", table.Text);
                // A TBODY may sit between TABLE and TR, so rows are taken either directly under
                // the table or one level down; the first TR found holds two cells.
                TreeNode firstRow = table.Nodes.Cast<TreeNode>().SelectMany(n => n.TagName() == "TR" ? new[] { n } : n.Nodes.Cast<TreeNode>()).First();
                Assert.Equal(2, firstRow.Nodes.Count);
                Assert.False(viewer.HasChildNodeSelected);

                HtmlElement reported = null;
                viewer.HtmlElementSelected += (s, e) => reported = e.SelectedHtmlElement;
                // Selecting the row's second node, the p1 cell, through the tree is expected to
                // raise HtmlElementSelected and mark a child node as selected.
                viewer.Tree.SelectedNode = firstRow.Nodes[1];
                Assert.Equal("1.5", reported.InnerText);
                Assert.True(viewer.HasChildNodeSelected);
                Assert.Equal(reported, viewer.SelectedChildNode);
                viewer.ClearSelection();
                Assert.Null(viewer.CurrentNode);
            }
        }
    }

    /// <summary>
    /// TagName assumes that each node's Tag holds the HtmlElement it shows.
    /// </summary>
    static class TreeNodeExtensions
    {
        public static string TagName(this TreeNode node)
        {
            return ((HtmlElement)node.Tag).TagName;
        }
    }
}
