/*
 * Provides the shared row filter for word-based queries: Query finds the named column, lets the
 * subclass vet it through CheckColumn, and removes every row whose cell IsMatched rejects.
 * Subclasses supply the name, the column check and the match test against _words.
 */
using System;
using System.Data;

namespace SelbeTro.DataProcess.DataQuery
{
    /// <summary>
    /// A filter that keeps the rows whose value in the column matches the words.
    /// </summary>
    abstract class AbstractWordsBasedDataTableQuery : IDataTableQuery
    {
        protected string _column;
        protected string[] _words;

        protected AbstractWordsBasedDataTableQuery(string column)
            : this(column, new string[0])
        {
        }

        protected AbstractWordsBasedDataTableQuery(string column, string[] words)
        {
            if (string.IsNullOrEmpty(column)) throw new ArgumentNullException("column");
            _column = column;
            // A null word list becomes an empty one, so subclasses need not test for null.
            _words = words ?? new string[0];
        }

        public abstract string Name { get; }

        protected abstract bool CheckColumn(DataColumn column, out string msg);

        protected abstract bool IsMatched(object obj);

        public DataTable Query(DataTable source)
        {
            return this.Query(source, true);
        }

        public DataTable Query(DataTable source, bool withCopy)
        {
            // A null source gives null back rather than an exception.
            if (source == null) return null;
            int iCol = source.Columns.IndexOf(_column);
            if (iCol < 0) throw new DataTableQueryFailedException(this, "Column:" + _column);
            string msg;
            if (CheckColumn(source.Columns[iCol], out msg) == false) throw new DataTableQueryFailedException(this, "Check column failed-" + msg);
            // With withCopy false the rows are removed from the caller's own table.
            DataTable table = withCopy ? source.Copy() : source;
            // Walks backwards so RemoveAt shifts only rows already checked; going forward,
            // removing row 2 would move row 3 into slot 2 and skip it.
            for (int i = table.Rows.Count - 1; i >= 0; i--)
                if (IsMatched(table.Rows[i][iCol]) == false)
                    table.Rows.RemoveAt(i);
            return table;
        }
    }
}
