/*
 * Filters a string column of a DataTable down to the rows whose value contains at least one
 * configured word, matching case-sensitively with string.Contains. CheckColumn rejects a missing
 * or non-string column, and IsMatched treats null and non-string cells as no match. Build turns
 * text such as "Title:red,green" into column Title with the words red and green.
 */
using System;
using System.Data;

namespace SelbeTro.DataProcess.DataQuery
{
    class ColumnContainAnyWordDataTableQuery : AbstractWordsBasedDataTableQuery
    {
        public ColumnContainAnyWordDataTableQuery(string column)
            : base(column)
        {
        }

        public ColumnContainAnyWordDataTableQuery(string column, string[] words)
            : base(column, words)
        {
        }

        public const string NAME = "ColumnContainAnyWord";


        public override string Name
        {
            get { return NAME; }
        }

        protected override bool CheckColumn(DataColumn column, out string msg)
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

        protected override bool IsMatched(object obj)
        {
            string str = (obj as string);
            if (str == null) return false;

            // Returns at the first word found: "red apple" matches green,red; if no word is found,
            // the result is false.
            foreach (string word in _words)
            {
                if (str.Contains(word)) return true;
            }

            return false;
        }

        public static ColumnContainAnyWordDataTableQuery Build(string str)
        {
            // The text before the first ':' is the column, and only the text between the first and
            // second ':' becomes the comma-separated word list.
            string[] parts = str.Split(':');
            return Build(parts[0], parts[1]);
        }

        public static ColumnContainAnyWordDataTableQuery Build(string column, string str)
        {
            if (string.IsNullOrEmpty(str)) return new ColumnContainAnyWordDataTableQuery(column);
            return new ColumnContainAnyWordDataTableQuery(column, str.Split(','));
        }
    }
}
