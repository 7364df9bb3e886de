/*
 * Event data for a column selection; the chosen TargetDataColumn is fixed at construction and can
 * only be read.
 */
using System;

namespace SelbeTro.WebDataExtract.UI.Win
{
    public class TargetDataColumnSelectedEventArgs:EventArgs
    {
        private TargetDataColumn _column;

        public TargetDataColumn SelectedColumn => _column;

        public TargetDataColumnSelectedEventArgs(TargetDataColumn selectedcolumn)
        {
            _column = selectedcolumn;
        }
    }
}
