/*
 * Filters a string column of a DataTable down to the rows whose value contains every configured
 * word, matching case-sensitively with string.Contains. CheckColumn rejects a missing or
 * non-string column, and IsMatched treats null and non-string cells as no match. Build turns text
 * such as "Title:red,apple" into column Title with the words red and apple.
 */
using System;
using System.Data;

namespace SelbeTro.DataProcess.DataQuery
{
    class ColumnContainAllWordsDataTableQuery : AbstractWordsBasedDataTableQuery
    {
        public ColumnContainAllWordsDataTableQuery(string column)
            : base(column)
        {
        }

        public ColumnContainAllWordsDataTableQuery(string column, string[] words)
            : base(column, words)
        {
        }

        public const string NAME = "ColumnContainAllWords";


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

            // Stops at the first missing word: "red apple" matches red,apple but not red,green.
            foreach (string word in _words)
            {
                if (str.Contains(word) == false) return false;
            }

            return true;
        }

        public static ColumnContainAllWordsDataTableQuery Build(string str)
        {
            // The text before the first ':' is the column, and only the text between the first and
            // second ':' becomes the word list.
            string[] parts = str.Split(':');
            return Build(parts[0], parts[1]);
        }

        public static ColumnContainAllWordsDataTableQuery Build(string column, string str)
        {
            if (string.IsNullOrEmpty(str)) return new ColumnContainAllWordsDataTableQuery(column);
            return new ColumnContainAllWordsDataTableQuery(column, str.Split(','));
        }
    }
}
