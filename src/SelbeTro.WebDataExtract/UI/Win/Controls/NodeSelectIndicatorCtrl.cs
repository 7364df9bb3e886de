/*
 * Edits one node-select indicator in four labelled rows: type, parameter, position and keyword.
 * Display serializes an indicator with ToXml and reads the type attribute and the parameter
 * elements back into the editors. CreateIndicator writes the same XML shape from the editors and
 * hands it to NodeSelectIndicatorBuilder.Build, so both directions depend on the element names the
 * indicators use in ToXml.
 */
using System;
using System.Windows.Forms;
using SelbeTro.Common.UI.Win.Controls;
using System.Xml;

namespace SelbeTro.WebDataExtract.UI.Win.Controls
{
    /// <summary>
    /// Edits a column's node-select indicator: its type (NodeSelectIndicatorBuilder's names), the
    /// type's parameter (child index, "attribute=value" or find rules), the position and keyword.
    /// </summary>
    public class NodeSelectIndicatorCtrl : UserControl
    {
        public const string DefaultType = "Default";

        private readonly ComboBox _type = new ComboBox();
        private readonly TextBox _parameter = new TextBox();
        private readonly ComboBox _position = new ComboBox();
        private readonly TextBox _keyword = new TextBox();
        /// <summary>
        /// Holds ColumnIndicatorAvailableTypes flags as an int, so models combine. For example,
        /// Html_IElement | XmlElement is 1 | 4 = 5.
        /// </summary>
        private int _indicatorType = (int)ColumnIndicatorAvailableTypes.Html_IElement;

        public NodeSelectIndicatorCtrl()
        {
            // Starts at 3 and is passed by ref to each AddRow call in turn, so the four rows share
            // one running offset.
            int top = 3;
            _type.DropDownStyle = ComboBoxStyle.DropDownList;
            _type.Items.Add(DefaultType);
            // "Default" sits at index 0, which is what Clear and an unset indicator fall back to.
            _type.Items.AddRange(NodeSelectIndicatorBuilder.GetAllSupportedIndicatorTypesV2());
            _type.SelectedIndex = 0;
            _position.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (TargetDataPosition p in Enum.GetValues(typeof(TargetDataPosition)))
                _position.Items.Add(p);
            _position.SelectedIndex = 0;
            foreach (Control[] row in new[] {
                new Control[] { new Label { Text = "Indicator:" }, _type }, new Control[] { new Label { Text = "Parameter:" }, _parameter },
                new Control[] { new Label { Text = "Position:" }, _position }, new Control[] { new Label { Text = "Keyword:" }, _keyword } })
                LabeledRowLayout.AddRow(this, ref top, row[0], row[1]);
        }

        public ComboBox IndicatorType { get { return _type; } }
        public TextBox Parameter { get { return _parameter; } }
        public ComboBox Position { get { return _position; } }
        public TextBox Keyword { get { return _keyword; } }

        /// <summary>
        /// The element models (ColumnIndicatorAvailableTypes) the indicator is designed for.
        /// </summary>
        public void SetIndicatorType(int value)
        {
            _indicatorType = value;
        }

        public int AvailableTypes { get { return _indicatorType; } }

        public void Display(NodeSelectIndicator indicator)
        {
            Clear();
            if (indicator == null)
                return;
            // Serializing to XML lets this one method read the parameter of any indicator type
            // without type checks.
            XmlElement xml = indicator.ToXml(new XmlDocument());
            string type = xml.GetAttribute("type");
            _type.SelectedItem = type;
            // The union takes whichever of Index or Rules comes first; an indicator writes at most
            // one of them.
            XmlNode parameter = xml.SelectSingleNode("Index|Rules");
            // Otherwise an attribute indicator is shown as "name=value". AttributeValue is read
            // without a null check because SearchByAttrNodeSelectIndicator.ToXml writes both
            // elements.
            if (parameter != null)
                _parameter.Text = parameter.InnerText;
            else if (xml.SelectSingleNode("AttributeName") != null)
                _parameter.Text = xml.SelectSingleNode("AttributeName").InnerText + "=" + xml.SelectSingleNode("AttributeValue").InnerText;
            // The position is selected by enum value, matching the TargetDataPosition items added
            // in the constructor.
            _position.SelectedItem = indicator.Position;
            _keyword.Text = indicator.Keyword;
        }

        public void Clear()
        {
            _type.SelectedIndex = 0;
            _parameter.Clear();
            _position.SelectedIndex = 0;
            _keyword.Clear();
        }

        /// <summary>
        /// The indicator the editors describe, built through NodeSelectIndicatorBuilder.
        /// </summary>
        public NodeSelectIndicator CreateIndicator()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement xml = doc.CreateElement("NodeSelectIndicator");
            // "Default" matches none of the branches below, so its XML carries only Position and
            // Keyword.
            string type = (string)_type.SelectedItem;
            xml.SetAttribute("type", type);
            if (type == "ChildNodeIndex")
                Append(xml, "Index", _parameter.Text.Trim());
            else if (type == "TargetFindRule")
                Append(xml, "Rules", _parameter.Text.Trim());
            else if (type == "AttributeMapping")
            {
                // Split at the first '='. "class=price" gives name "class" and value "price", and
                // "a=b=c" gives name "a" and value "b=c". When there is no '=' or it comes first,
                // the whole text is the name and the value is empty.
                int equals = _parameter.Text.IndexOf('=');
                Append(xml, "AttributeName", equals > 0 ? _parameter.Text.Substring(0, equals).Trim() : _parameter.Text.Trim());
                Append(xml, "AttributeValue", equals > 0 ? _parameter.Text.Substring(equals + 1).Trim() : string.Empty);
            }
            // The position is stored as its enum name. The parameters are trimmed, but the keyword
            // is written as typed.
            Append(xml, "Position", _position.SelectedItem.ToString());
            Append(xml, "Keyword", _keyword.Text);
            return NodeSelectIndicatorBuilder.Build(xml);
        }

        private static void Append(XmlElement xml, string name, string text)
        {
            // AppendChild returns the appended element, so the text is set on the new child, not
            // on xml.
            xml.AppendChild(xml.OwnerDocument.CreateElement(name)).InnerText = text;
        }
    }
}
