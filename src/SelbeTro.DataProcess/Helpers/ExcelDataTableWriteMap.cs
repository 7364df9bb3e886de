namespace SelbeTro.DataProcess.Helpers
{
    /// <summary>
    /// Where a table goes in a sheet: the top-left cell, whether a header row comes first, and
    /// the sheet column of each table column (0-based, from Left).
    /// </summary>
    public class ExcelDataTableWriteMap
    {
        private int _top;
        private int _left;
        private bool _includeHeader;
        private int[] _columnIndexs;

        public ExcelDataTableWriteMap(int top, int left, bool includeHeader, int[] columnIndexs)
        {
            _top = top;
            _left = left;
            _includeHeader = includeHeader;
            _columnIndexs = columnIndexs;
        }

        public int Top { get { return _top; } }

        public int Left { get { return _left; } }

        public bool DoesIncludeHeader { get { return _includeHeader; } }

        /// <summary>
        /// The target column of each of the first columnCount table columns; in order when no
        /// order is given.
        /// </summary>
        public int[] GetTargetColumnIndexs(int columnCount)
        {
            int[] indexs = new int[columnCount];
            for (int i = 0; i < columnCount; i++)
                indexs[i] = _columnIndexs != null && i < _columnIndexs.Length ? _columnIndexs[i] : i;
            return indexs;
        }
    }
}
