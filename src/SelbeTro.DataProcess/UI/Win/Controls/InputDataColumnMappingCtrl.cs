using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SelbeTro.DataProcess.UI.Win.Controls
{
    /// <summary>
    /// Edits the mappings of input columns to target columns, one "source=>target" a line; with
    /// none, columns are mapped by name.
    /// </summary>
    public class InputDataColumnMappingCtrl : UserControl
    {
        private readonly TextBox _mappings = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };

        public InputDataColumnMappingCtrl()
        {
            Controls.Add(_mappings);
        }

        public TextBox Mappings { get { return _mappings; } }

        public void BindMappings(DataColumnMapping[] mappings)
        {
            _mappings.Lines = mappings == null ? new string[0] : mappings.Where(m => m.IsMapped).Select(m => m.ToParsableString()).ToArray();
        }

        /// <summary>
        /// The mappings of the lines; null when there are none.
        /// </summary>
        public DataColumnMapping[] GetColumnMappings()
        {
            List<DataColumnMapping> mappings = new List<DataColumnMapping>();
            foreach (string line in _mappings.Lines)
                if (line.Trim().Length > 0)
                    mappings.Add(DataColumnMapping.Create(line.Trim()));
            return mappings.Count > 0 ? mappings.ToArray() : null;
        }

        public void SetAsReadOnly()
        {
            _mappings.ReadOnly = true;
        }

        public void SetAsReadWrite()
        {
            _mappings.ReadOnly = false;
        }

        public void SetAsCreateNew()
        {
            SetAsReadWrite();
            _mappings.Clear();
        }
    }
}
