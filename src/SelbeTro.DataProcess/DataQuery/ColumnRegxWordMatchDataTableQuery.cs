/*
 * Removes from a DataTable every row whose value in one string column does not match a regular
 * expression, working on a copy unless the caller passes withCopy false. Query first finds the
 * column by name and checks its type, failing with DataTableQueryFailedException for a missing or
 * non-string column, and then tests each cell with Regex.IsMatch. CheckColumn and IsMatched are
 * virtual, so a subclass can change the column rule or the match test and keep the row loop.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;

namespace SelbeTro.DataProcess.DataQuery
{
    class ColumnRegxWordMatchDataTableQuery : IDataTableQuery
    {
        protected string _column;
        protected string _regex;

        public ColumnRegxWordMatchDataTableQuery(string column, string regex)
        {
            // Both values are required, so an empty column name or pattern is rejected when the
            // query is built rather than when it runs.
            if (string.IsNullOrEmpty(column) || string.IsNullOrEmpty(regex)) throw new ArgumentNullException("column/regex");

            _column = column;
            _regex = regex;
        }

        public const string NAME = "ColumnRegxWordMatch";


        public string Name
        {
            get { return NAME; }
        }

        public DataTable Query(DataTable source)
        {
            return this.Query(source, true);
        }

        public DataTable Query(DataTable source, bool withCopy)
        {
            // A null source gives null, not an exception.
            if (source == null) return null;

            int iCol = source.Columns.IndexOf(_column);
            if (iCol < 0) throw new DataTableQueryFailedException(this, "Column:" + _column);

            string msg;
            if (CheckColumn(source.Columns[iCol], out msg) == false) throw new DataTableQueryFailedException(this, "Check column failed-" + msg);

            // With withCopy false, rows are removed from the caller's own table.
            DataTable dtCloned = withCopy ? source.Copy() : source;

            if (dtCloned.Rows.Count > 0)
            {
                // Walks from the last row down so that RemoveAt does not shift the rows still to
                // be visited.
                for (int i = dtCloned.Rows.Count - 1; i >= 0; i--)
                {
                    // A row whose check throws is kept, not removed, unless the pattern itself is
                    // invalid.
                    try
                    {
                        if (IsMatched(dtCloned.Rows[i][iCol]) == false)
                        {
                            dtCloned.Rows.RemoveAt(i);
                        }
                    }
                    catch (ArgumentException e)
                    {
                        // An invalid pattern fails the query instead of keeping every row.
                        throw new DataTableQueryFailedException(this, "Regex:" + _regex + "-" + e.Message);
                    }
                    catch
                    {
                        // unsuitable value encountered. let it go.
                    }
                }
            }

            return dtCloned;
        }

        protected virtual bool CheckColumn(DataColumn column, out string msg)
        {
            msg = null;

            if (column == null)
            {
                msg = "Specified column could not be found.";
                return false;
            }

            if (column.DataType != typeof(string))
            {
                msg = "Can only be applied to the string type column.";
                return false;
            }

            return true;
        }

        protected virtual bool IsMatched(object obj)
        {
            // DBNull and other non-string cells give false, so their rows are removed.
            string str = (obj as string);
            if (str != null)
            {
                // The pattern may match anywhere in the value unless it is anchored: both "^ab"
                // and "b" match "abc".
                return Regex.IsMatch(str, _regex);
            }

            return false;
        }

        public static ColumnRegxWordMatchDataTableQuery Build(string column, string paras)
        {
            return new ColumnRegxWordMatchDataTableQuery(column, paras);
        }

        public static ColumnRegxWordMatchDataTableQuery Build(string str)
        {
            // Splits "Title:^ab" into column Title and pattern ^ab; a pattern that contains ':'
            // keeps only the part before that colon.
            string[] parts = str.Split(':');
            if (parts.Length > 1) return new ColumnRegxWordMatchDataTableQuery(parts[0], parts[1]);

            throw new DataTableQueryBuildFailedException(str, "Invalid parameters.");
        }
    }
}
