/*
 * Builds the column definitions used to extract data from a chosen HTML element. Generate sends
 * TABLE elements to GenerateColumnsFromTable and other elements to GenerateColumns. Both pick a
 * sample element and turn each of its children into a column that selects the child at the same
 * index. When the sample has no children, they fall back to a single text column. A null node
 * yields an empty array.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelbeTro.WebDataExtract.Html;

namespace SelbeTro.WebDataExtract.Html.IE {
    internal class HtmlTargetDataColumnGenerator {

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static TargetDataColumn[] Generate(HtmlElement node, bool istabular, bool firstrowasheader) {
            if (HtmlElementHelper.Equals("TABLE", node)) return GenerateColumnsFromTable(node, istabular, firstrowasheader);
            return GenerateColumns(node, istabular, firstrowasheader);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static TargetDataColumn[] GenerateColumnsFromTable(HtmlElement node, bool istabular, bool firstrowasheader) {
            List<TargetDataColumn> columns = new List<TargetDataColumn>();

            if (node != null && HtmlElementHelper.Equals("TABLE", node)) {
                // Rows are read from the tbody child when one exists; otherwise the table's own
                // children are taken as rows.
                HtmlElement tbody = HtmlElementHelper.ContainsChild(node, "tbody") ? HtmlElementHelper.GetChildWithTag(node, "tbody") : node;

                HtmlElement headline = null;
                // For tabular data the middle row serves as the sample: 5 rows give index 2, 4
                // rows also give 2, and 1 row gives 0. Non-tabular input uses the whole tbody as
                // the sample, so its rows become the columns.
                if (istabular && tbody.Children.Count > 0) headline = tbody.Children[tbody.Children.Count / 2];
                else headline = tbody;

                if (headline.Children.Count > 0) {
                    int sequence = 0;
                    foreach (HtmlElement e in headline.Children) {
                        // Names join tag and position, so the third TD becomes "TD/2". This keeps
                        // names distinct when tags repeat, and the indicator later picks the child
                        // at that same index.
                        TargetDataColumn column = new TargetDataColumn(e.TagName + '/' + sequence.ToString(), e.TagName);
                        column.Indicator = new IndexedChildNodeSelectIndicator(sequence);
                        columns.Add(column);
                        sequence++;
                    }
                } else {
                    // A childless sample yields one column named after its own tag, such as
                    // "TEXT/TD".
                    TargetDataColumn column = new TargetDataColumn("TEXT/" + headline.TagName, headline.TagName);
                    columns.Add(column);
                }
            }
            return columns.ToArray();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static TargetDataColumn[] GenerateColumns(HtmlElement node, bool istabular, bool firstrowasheader) {
            List<TargetDataColumn> columns = new List<TargetDataColumn>();

            if (node != null) {
                HtmlElement headline = null;
                // This is the same middle-child sampling as the table path, applied directly to
                // the element's children with no tbody step.
                if (istabular && node.Children.Count > 0) headline = node.Children[node.Children.Count / 2];
                else headline = node;

                if (headline.Children.Count > 0) {
                    int sequence = 0;
                    foreach (HtmlElement e in headline.Children) {
                        TargetDataColumn column = new TargetDataColumn(e.TagName + '/' + sequence.ToString(), e.TagName);
                        column.Indicator = new IndexedChildNodeSelectIndicator(sequence);
                        columns.Add(column);
                        sequence++;
                    }
                } else {
                    TargetDataColumn column = new TargetDataColumn("TEXT/" + headline.TagName, headline.TagName);
                    columns.Add(column);
                }
            }
            return columns.ToArray();
        }
    }
}
