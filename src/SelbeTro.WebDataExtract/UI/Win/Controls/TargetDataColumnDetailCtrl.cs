/*
 * Edits one target data column in a form of labeled rows and turns it into a TargetDataColumn.
 * Edit loads a column, and AutoFill proposes the name, find rule and position from an element
 * marked on the page. CheckEntity validates the name and then the indicator before CreateEntity or
 * UpdateEntity write the fields, and a failed check leaves the column untouched.
 */
using System;
using System.Windows.Forms;
using SelbeTro.Common.UI.Win.Controls;
using SelbeTro.WebDataExtract.Html.IE;

namespace SelbeTro.WebDataExtract.UI.Win.Controls
{
    /// <summary>
    /// Edits one target data column: name, caption, data type, node-select indicator and text
    /// refiner ("Name" or "Name:parameter"); AutoFill proposes them from a page element.
    /// </summary>
    public class TargetDataColumnDetailCtrl : UserControl
    {
        private readonly TextBox _name = new TextBox();
        private readonly TextBox _caption = new TextBox();
        private readonly ComboBox _dataType = new ComboBox();
        private readonly TextBox _refiner = new TextBox();
        private readonly NodeSelectIndicatorCtrl _indicator = new NodeSelectIndicatorCtrl();
        private bool _isTabular;

        public TargetDataColumnDetailCtrl()
        {
            int top = 3;
            _dataType.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (Type type in TargetDataColumn.GetAllSupportedDataTypes())
                _dataType.Items.Add(type.ToString());
            // The first supported type is the default selection, which SetAsCreateNew also
            // restores.
            _dataType.SelectedIndex = 0;
            _indicator.Height = 120;
            foreach (Control[] row in new[] {
                new Control[] { new Label { Text = "Name:" }, _name }, new Control[] { new Label { Text = "Caption:" }, _caption },
                new Control[] { new Label { Text = "Data type:" }, _dataType }, new Control[] { new Label { Text = "Text refiner:" }, _refiner },
                new Control[] { new Label { Text = "Select:" }, _indicator } })
                LabeledRowLayout.AddRow(this, ref top, row[0], row[1]);
        }

        public NodeSelectIndicatorCtrl ColumnIndicatorCtrl { get { return _indicator; } }
        public TextBox ColumnName { get { return _name; } }
        public TextBox Caption { get { return _caption; } }
        public ComboBox DataType { get { return _dataType; } }
        public TextBox TextRefiner { get { return _refiner; } }

        public bool IsTabular
        {
            get { return _isTabular; }
            set { _isTabular = value; }
        }

        public void SetAsCreateNew()
        {
            _name.Clear();
            _caption.Clear();
            _dataType.SelectedIndex = 0;
            _refiner.Clear();
            _indicator.Clear();
        }

        public void Edit(TargetDataColumn column)
        {
            // Clears every field first, so a null column leaves a blank form and no value from the
            // previous column survives.
            SetAsCreateNew();
            if (column == null)
                return;
            _name.Text = column.ColumnName;
            _caption.Text = column.Caption;
            // Matches the strings the constructor added to the list, which come from
            // Type.ToString().
            _dataType.SelectedItem = column.DataType.ToString();
            _refiner.Text = column.TextRefinerName;
            _indicator.Display(column.Indicator);
        }

        public void AutoFill(HtmlElement root, HtmlElement node, bool isTabular)
        {
            AutoFill(root, node, isTabular, null);
        }

        /// <summary>
        /// Proposes the column of the element: read by a rule from the record that holds it (the
        /// row under root in a tabular layout, root itself otherwise); with no root the element
        /// itself is read, relative to the record the design finds for it later.
        /// </summary>
        public void AutoFill(HtmlElement root, HtmlElement node, bool isTabular, string recommendColName)
        {
            if (node == null)
                return;
            // The name is replaced only when a recommended name is given or the box is empty, so a
            // name the user typed survives an AutoFill without a recommendation; e.g. an empty box
            // and an IMG node give "Column_IMG".
            if (!string.IsNullOrEmpty(recommendColName) || _name.Text.Length == 0)
                _name.Text = recommendColName ?? "Column_" + node.TagName;
            // With no root the record is null; a tabular layout uses the root's child that holds
            // the node, falling back to the root itself when no such child is found.
            HtmlElement record = root == null ? null : isTabular ? HtmlFindRuleBuilder.TrytoGetRootChild(root, node) ?? root : root;
            string rule = record == null ? "." : HtmlFindRuleBuilder.GenerateRelativeIndexPathString(record, node, isTabular);
            // An empty rule selects the default indicator type; any other rule, including ".",
            // selects "TargetFindRule".
            _indicator.IndicatorType.SelectedItem = string.IsNullOrEmpty(rule) ? NodeSelectIndicatorCtrl.DefaultType : "TargetFindRule";
            _indicator.Parameter.Text = rule;
            // An IMG tag, in any letter case, reads the image; every other tag reads its inner
            // text.
            _indicator.Position.SelectedItem = string.Equals(node.TagName, "IMG", StringComparison.OrdinalIgnoreCase) ? TargetDataPosition.Image : TargetDataPosition.InnerText;
        }

        public bool CheckEntity(out string error)
        {
            error = null;
            // The indicator is built only once the name passes, and the message of any exception
            // it throws becomes the error.
            if (!TargetDataColumn.ValidateColumnName(_name.Text))
                error = "The column name must be letters and '_' (" + TargetDataColumn.COL_NAME_REGX + ").";
            else
            {
                try { _indicator.CreateIndicator(); }
                catch (Exception e) { error = e.Message; }
            }
            return error == null;
        }

        public TargetDataColumn CreateEntity()
        {
            TargetDataColumn column = new TargetDataColumn(_name.Text);
            // A column that fails the checks is dropped and null is returned.
            return UpdateEntity(column) ? column : null;
        }

        public bool UpdateEntity(TargetDataColumn column)
        {
            string error;
            // Returning before any assignment leaves the column unchanged when the checks fail.
            if (column == null || !CheckEntity(out error))
                return false;
            column.Caption = _caption.Text;
            column.DataType = TargetDataColumn.GetDataType((string)_dataType.SelectedItem);
            // An empty refiner is stored as null, not as an empty string.
            column.TextRefinerName = string.IsNullOrEmpty(_refiner.Text) ? null : _refiner.Text;
            // Builds a fresh indicator; the one CheckEntity built is discarded.
            column.Indicator = _indicator.CreateIndicator();
            return true;
        }
    }
}
