/*
 * Builds plain-text, multi-line summaries of DataSets and DataTables, and array copies of a
 * table's columns and column names. GenerateDataSetSummary writes a header line and then hands
 * each table to GenerateDataTableSummary. Both return the literal "NULL" for a null argument
 * instead of throwing.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;

namespace SelbeTro.Common.Helpers
{
    /// <summary>
    /// Helper class of <see cref="T:System.Data.DataSet"/> and <see cref="T:System.Data.DataTable"/> class
    /// </summary>
    public class DataHelper
    {
        /// <summary>
        /// Copies the collection into a new array in the collection's order, so later changes to
        /// the table's columns do not alter the returned array.
        /// </summary>
        public static DataColumn[] GetColumnArray(DataColumnCollection collection)
        {
            List<DataColumn> cols = new List<DataColumn>();
            foreach (DataColumn column in collection)
                cols.Add(column);
            return cols.ToArray();
        }

        public static string[] GetColumnNames(DataTable table)
        {
            List<string> names = new List<string>();
            foreach (DataColumn column in table.Columns)
                names.Add(column.ColumnName);
            return names.ToArray();
        }

        /// <summary>
        /// 生成DataSet摘要，给出包含所有表与列的基本信息。
        /// </summary>
        /// <param name="dataset">DataSet实例</param>
        /// <returns>摘要字符串</returns>
        public static string GenerateDataSetSummary(DataSet dataset)
        {
            StringBuilder summary = new StringBuilder();
            if (dataset != null)
            {
                // Each table summary is followed by a newline, which separates the tables in the
                // output.
                summary.Append("from Dataset " + dataset.DataSetName).Append(Environment.NewLine);
                foreach (DataTable table in dataset.Tables)
                    summary.Append(GenerateDataTableSummary(table)).Append(Environment.NewLine);
            }
            else
            {
                summary.Append("NULL");
            }
            return summary.ToString();
        }

        /// <summary>
        /// 生成DataTable摘要，给出表与列的基本信息。
        /// </summary>
        /// <param name="table">DataTable实例</param>
        /// <returns>摘要字符串</returns>
        public static string GenerateDataTableSummary(DataTable table)
        {
            StringBuilder summary = new StringBuilder();
            if (table != null)
            {
                summary.Append("from Datatable " + table.TableName).Append(Environment.NewLine);
                summary.Append("Columns: ").Append(table.Columns.Count).Append(" columns in total:");
                foreach (DataColumn column in table.Columns)
                    summary.Append(" <").Append(column.ColumnName + " (" + column.DataType.ToString()).Append(") >");
                summary.Append(Environment.NewLine + "Rows: " + table.Rows.Count.ToString());
            }
            else
            {
                summary.Append("NULL");
            }
            return summary.ToString();
        }
    }
}
