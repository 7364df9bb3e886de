/*
 * Collects the user's element picks from a markable browser into a TargetData design. Context-menu
 * actions record, for each column, a first element and optionally a second one. They then call
 * UpdateToTargetData, which finds the common ancestor of all first elements as the container. When
 * any column has two picks the design is marked tabular and the container is narrowed to one child
 * of the enclosing block. Each column's indicator is then re-rooted on that container and written
 * back, and the block node is kept for building a block find-rule chain. A separate menu action
 * records a next-page link by walking up to an anchor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;


using SelbeTro.WebBrowserX.IE.Controls;
using SelbeTro.WebDataExtract.UI.Win.Dialogs;
using SelbeTro.WebDataExtract.Html.IE;

namespace SelbeTro.WebDataExtract.UI.Win
{
    class WebDataCaldeZabrowserDesignHelper
    {
        #region Field
        /// <summary>
        /// Filled by Bind or the constructor, or created lazily by the parameterless
        /// UpdateToTargetData.
        /// </summary>
        TargetData _targetData;

        MarkableWebbrowserCtrl _webbrowser;
        
        /// <summary>
        /// Result of the last UpdateToTargetData: the common ancestor of all picks, widened in the
        /// tabular case.
        /// </summary>
        HtmlElement _blockNode;

        /// <summary>
        /// One entry per column; each column is matched by reference in SetHtmlNode1 and
        /// SetHtmlNode2.
        /// </summary>
        List<ColumnDesign> _columnDesigns;
        /// <summary>
        /// Set only by TrytoSetAsNextPageLink and required non-null by
        /// GetUpdatedNextPageLinkFindRuleChain.
        /// </summary>
        HtmlElement _nextPageLinkNode;

        #endregion

        #region Event

        public event OnTargetDataDesignUpdatedEventHandler TargetDataDesignUpdated;
        public event OnNextPageLinkNodeUpdatedEventEventHandler NextPageLinkNodeUpdated;

        #endregion

        #region Getter/Setter

        public HtmlElement BlockNode
        {
            get { return _blockNode; }
            set { _blockNode = value; }
        }
        public HtmlElement NextPageLinkNode
        {
            get { return _nextPageLinkNode; }
        }

        public TargetData TargetData
        {
            get { return _targetData; }
        }

        #endregion

        public WebDataCaldeZabrowserDesignHelper()
            : this(null)
        {
            
        }

        public WebDataCaldeZabrowserDesignHelper(TargetData targetData)
        {
            _targetData = targetData;
            _columnDesigns = new List<ColumnDesign>();
        }

        /// <summary>
        /// Handlers are added with +=, so each call adds another subscription rather than replacing
        /// earlier ones.
        /// </summary>
        public void Bind(MarkableWebbrowserCtrl webbrowser, TargetData targetData, OnTargetDataDesignUpdatedEventHandler handler1, OnNextPageLinkNodeUpdatedEventEventHandler handler2)
        {
            _webbrowser = webbrowser;
            if (_webbrowser != null)
                _webbrowser.EnableCustomizedContextMenu(BuildContextMenus());
            _targetData = targetData;

            if (handler1 != null)
                TargetDataDesignUpdated += handler1;

            if (handler2 != null)
                NextPageLinkNodeUpdated += handler2;
        }

        /// <summary>
        /// Appends without checking for an existing entry for the same column.
        /// </summary>
        public void AddNewColumn(TargetDataColumn column)
        {
            _columnDesigns.Add(new ColumnDesign(column, null));
        }

        public void AddNewColumn(TargetDataColumn column, HtmlElement node)
        {
            _columnDesigns.Add(new ColumnDesign(column, node));
        }

        public void AddNewColumns(TargetDataColumn[] columns)
        {
            foreach (TargetDataColumn col in columns)
                AddNewColumn(col);
        }

        /// <summary>
        /// Replaces the first pick of the first entry whose column is the same reference, or
        /// appends a new entry when none matches.
        /// </summary>
        public void SetHtmlNode1(TargetDataColumn column, HtmlElement node)
        {
            foreach (ColumnDesign cd in _columnDesigns)
            {
                if (cd.Column == column)
                {
                    cd.HtmlNode = node;
                    return;
                }
            }

            _columnDesigns.Add(new ColumnDesign(column,node));
        }

        /// <summary>
        /// Gives the second pick only to the matching column and clears it on every other entry, so
        /// at most one column is tabular at a time; an unknown column is not added.
        /// </summary>
        public void SetHtmlNode2(TargetDataColumn column, HtmlElement node)
        {
            foreach (ColumnDesign cd in _columnDesigns)
                if (cd.Column == column)
                    cd.HtmlNode2 = node;
                else
                    cd.HtmlNode2 = null;
        }

        public void Clear()
        {
            _columnDesigns.Clear();
        }

        /// <summary>
        /// Columns are re-rooted only after the whole container is known, because every indicator
        /// must be relative to the same node.
        /// </summary>
        public void UpdateToTargetData(TargetData targetData, bool withClear)
        {
            if (targetData == null)
                return;

            if (withClear)
                targetData.ClearColumns();

            if (_columnDesigns.Count == 0)
                return;          

            //become "tabular" if any ColumnDesign contains 2 selected HTMLElement
            HtmlElement cont = _columnDesigns[0].HtmlNode;
            for (int i = 1; i < _columnDesigns.Count; i++)
                cont = FindBothParent(cont, _columnDesigns[i].HtmlNode);

            HtmlElement blockNode = cont;
            // Example: a column picks a td in row 1 and a second td in row 2; its container is
            // their tbody, blockNode widens to tbody, and cont becomes row 1, the tbody child
            // above the first pick.
            if (CheckTabular())
            {
                targetData.IsTabular = true;

                foreach (var ca in _columnDesigns)
                {
                    if (ca.IsTabularCase)
                    {
                        blockNode = FindBothParent(blockNode, ca.GetContainerNode());
                    }
                }

                cont = AdjustToFisrtGenChild(blockNode, cont);
            }

            //once there are more than one selected node, they must share the same block container
            foreach (ColumnDesign columnDesign in _columnDesigns)
            {
                // Columns without an indicator are still written back unchanged.
                if (columnDesign.Column.HasIndicator)
                    columnDesign.Column.Indicator.Update(cont, columnDesign.HtmlNode);

                targetData.UpdateColumn(columnDesign.Column);
            }

            _blockNode = blockNode;
        }

        /// <summary>
        /// A new TargetData takes its tabular flag from the picks present at that moment, and the
        /// update event fires after every update, even when there is nothing to write.
        /// </summary>
        public TargetData UpdateToTargetData(bool withClear)
        {
            if (_targetData == null)
                _targetData = new TargetData("TargetData", CheckTabular());

            UpdateToTargetData(_targetData, withClear);

            if(TargetDataDesignUpdated != null)
                TargetDataDesignUpdated(this, new TargetDataDesignUpdatedEventArgs());

            return _targetData;
        }

        /// <summary>
        /// Uses the absolute index path of the last computed block node.
        /// </summary>
        public TargetFindRuleChain GetUpdatedTargetBlockFindRuleChain()
        {
            string path = HtmlFindRuleBuilder.GenerateIndexPathString(_blockNode);

            return TargetFindRuleBuilder.BuildRuleChain(path);
        }

        public TargetFindRuleChain GetUpdatedNextPageLinkFindRuleChain()
        {
            string path = HtmlFindRuleBuilder.GenerateIndexPathString(_nextPageLinkNode);

            if(!string.IsNullOrEmpty(_nextPageLinkNode.InnerText))
                path = System.Text.RegularExpressions.Regex.Replace(path, @"(?is)\>\<", ",@text:" + _nextPageLinkNode.InnerText +",>");
            else
                path = System.Text.RegularExpressions.Regex.Replace(path, @"(?is)\>\<", ",@text:" + _nextPageLinkNode.InnerHtml +",>");

            return TargetFindRuleBuilder.BuildRuleChain(path);
        }

        #region Private Methods

        private bool CheckTabular()
        {
            foreach (ColumnDesign columnDesign in _columnDesigns)
            {
                if (columnDesign.IsTabularCase)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The handlers read the browser's selected element, so Bind must have supplied a browser
        /// first.
        /// </summary>
        private ToolStripMenuItem[] BuildContextMenus()
        {
            List<ToolStripMenuItem> tsmis = new List<ToolStripMenuItem>();

            tsmis.Add(new ToolStripMenuItem("将选择内容添加为目标数据新的一列...", null, TrytoAddAsNewColumn));
            tsmis.Add(new ToolStripMenuItem("将选择内容加入到列...", null, TrytoAddToColumn));
            tsmis.Add(new ToolStripMenuItem("将选择内容作为下一页链接标记", null, TrytoSetAsNextPageLink));
            tsmis.Add(new ToolStripMenuItem("-"));

            return tsmis.ToArray();
        }

        /// <summary>
        /// On OK the picked element becomes the column's first node, and the whole design is
        /// recomputed; a failure is shown to the user instead of being thrown.
        /// </summary>
        private void TrytoAddAsNewColumn(object sender, EventArgs args)
        {
            DesignTargetDataColumnDialog addNewColumnDialog = new DesignTargetDataColumnDialog();
            addNewColumnDialog.SetHtmlNode(_webbrowser.HtmlSelector.SelectedElement, GetNextColumnRecommendName(_webbrowser.HtmlSelector.SelectedElement));
            addNewColumnDialog.SetColumnIndicatorAvailableTypes((int)ColumnIndicatorAvailableTypes.Html_IElement);            

            if (addNewColumnDialog.ShowDialog() == DialogResult.OK)
            {
                SetHtmlNode1(addNewColumnDialog.GetColumn(), _webbrowser.HtmlSelector.SelectedElement);

                try
                {
                    UpdateToTargetData(false);
                }
                catch (Exception e)
                {
                    SelbeTro.Common.UI.Win.UserMessage.ShowException("添加新列操作失败。", e);
                }
            }
        }

        /// <summary>
        /// Records the selection as the second pick, which makes the chosen column tabular on the
        /// next update.
        /// </summary>
        private void TrytoAddToColumn(object sender, EventArgs args)
        {
            SelectTargetDataColumnDialog dialog = new SelectTargetDataColumnDialog(_targetData);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                SetHtmlNode2(dialog.SelectedTargetDataColumn, _webbrowser.HtmlSelector.SelectedElement);

                try
                {
                    UpdateToTargetData(false);
                }
                catch (Exception e)
                {
                    SelbeTro.Common.UI.Win.UserMessage.ShowException("添加新列操作失败。", e);
                }
            }
        }

        private void TrytoSetAsNextPageLink(object sender, EventArgs args)
        {
            try
            {
                // Looks up to three ancestors above a non-anchor selection.
                _nextPageLinkNode = TrytoGetNextPageLinkTag(_webbrowser.HtmlSelector.SelectedElement, 2);
                if (_nextPageLinkNode != null)
                {
                    if (NextPageLinkNodeUpdated != null)
                        NextPageLinkNodeUpdated(this, new NextPageLinkNodeUpdatedEventArgs(_nextPageLinkNode));
                }
            }
            catch (Exception e)
            {
                SelbeTro.Common.UI.Win.UserMessage.ShowException("设置下一页链接操作失败。", e);
            }
        }

        /// <summary>
        /// With maxLevel 2 the loop stops after lv reaches 3, and the final check still tests that
        /// third ancestor, so up to maxLevel + 1 ancestors are examined; null is returned if none
        /// is an A tag.
        /// </summary>
        private HtmlElement TrytoGetNextPageLinkTag(HtmlElement element, int maxLevel)
        {
            if (element == null || element.TagName == "A")
                return element;

            int lv = 0;
            HtmlElement parent = element;
            do
            {
                parent = parent.Parent;
                ++lv;
            } while (lv <= maxLevel && parent != null && parent.TagName != "A");

            if(parent != null && parent.TagName == "A")
                return parent;

            return null;
        }

        /// <summary>
        /// Example: with two designs and a TD pick the base is Column_TD_2; if taken,
        /// Column_TD_2_0, _1 and so on are tried, and once the counter reaches 10 a new GUID string
        /// is returned instead.
        /// </summary>
        private string GetNextColumnRecommendName(HtmlElement colNode)
        {
            string baseName = "Column_" + (colNode == null ? "NA" : colNode.TagName) + "_" + _columnDesigns.Count.ToString();

            int idx = -1;
            string guess = baseName;
            while (idx < 10 && ContainsColumn(guess))
            {
                idx++;
                guess = baseName + "_" + idx.ToString();
            }

            if (idx >= 10)
                return Guid.NewGuid().ToString();

            return guess;
        }

        /// <summary>
        /// Comparison ignores case under the current culture; entries with no column are skipped.
        /// </summary>
        private bool ContainsColumn(string colName)
        {
            foreach (ColumnDesign cd in _columnDesigns)
                if (cd.Column != null && string.Equals(cd.Column.ColumnName, colName, StringComparison.CurrentCultureIgnoreCase))
                    return true;

            return false;
        }

        /// <summary>
        /// Returns the nearest common ancestor, counting the nodes themselves, or null when either
        /// is null or no ancestor is shared; a node whose Parent is itself ends the walk.
        /// </summary>
        private static HtmlElement FindBothParent(HtmlElement node1, HtmlElement node2)
        {
            if (node1 == null || node2 == null)
                return null;

            if (node1 == node2)
                return node1;

            List<HtmlElement> list = BuildParentList(node1, true);
            for (HtmlElement n = node2; n != null; n = n.Parent == n ? null : n.Parent)
            {
                if (list.Contains(n))
                    return n;
            }

            return null;
        }

        /// <summary>
        /// Ordered from the starting node up to the root.
        /// </summary>
        private static List<HtmlElement> BuildParentList(HtmlElement node, bool includeSelf)
        {
            List<HtmlElement> list = new List<HtmlElement>();
            if (node != null)
            {
                for (HtmlElement n = includeSelf ? node : node.Parent; n != null; n = n.Parent == n ? null : n.Parent)
                    list.Add(n);
            }

            return list;
        }

        /// <summary>
        /// Returns the ancestor-or-self of node whose parent is root; if root is not above node the
        /// walk runs out and yields null.
        /// </summary>
        private static HtmlElement AdjustToFisrtGenChild(HtmlElement root, HtmlElement node)
        {
            if (root == null || node == null || root == node)
                return node;

            HtmlElement n = node;
            while (n != null && n.Parent != root)
                n = n.Parent;

            return n;
        }
        #endregion

        #region Internal

        /// <summary>
        /// Holds one column with its first and optional second picked element.
        /// </summary>
        internal class ColumnDesign
        {
            TargetDataColumn _column;
            HtmlElement _node;
            HtmlElement _node2;

            public TargetDataColumn Column
            {
                get { return _column; }
                set { _column = value; }
            }
            public HtmlElement HtmlNode
            {
                get { return _node; }
                set { _node = value; }
            }
            public HtmlElement HtmlNode2
            {
                get { return _node2; }
                set { _node2 = value; }
            }

            public bool HasHtmlNode2
            {
                get
                {
                    return _node2 != null;
                }
            }

            /// <summary>
            /// True only when both picks are present.
            /// </summary>
            public bool IsTabularCase
            {
                get
                {
                    if (_node != null)
                        return _node2 != null;

                    return false;
                }
            }

            public ColumnDesign()
            {

            }

            public ColumnDesign(TargetDataColumn column, HtmlElement htmlNode)
            {
                _column = column;
                _node = htmlNode;
            }

            /// <summary>
            /// Returns the first pick alone, or the common ancestor of both picks when there is a
            /// second one.
            /// </summary>
            public HtmlElement GetContainerNode()
            {
                if (_node == null)
                    return null;

                if (_node2 == null)
                    return _node;

                return FindBothParent(_node, _node2);
            }
        }

        #endregion
    }
}
