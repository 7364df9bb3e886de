/*
 * Describes one output column of extracted data: its name, an optional caption, a .NET data type,
 * an optional NodeSelectIndicator and an optional text refiner name. ToXml writes a column element
 * with col, caption, datatype, textrefiner and indicator children, and FromXml reads the same
 * child names back. ToDataColumn turns a column into a System.Data column. A null data type falls
 * back to string in both the constructor and the DataType getter.
 */
namespace SelbeTro.WebDataExtract
{
    using System;
    using System.Collections.Generic;
    using csExWB;
    using System.Text.RegularExpressions;
    using System.Drawing;
    using SelbeTro.WebBrowserX;
    using System.Xml;
    using System.Data;
    using Resources = SelbeTro.WebDataExtract.Properties.Resources;

    public class TargetDataColumn
    {
        /// <summary>
        /// A letter followed by at least one more letter or underscore. "ab" and "unit_price" pass,
        /// while "a", "price2" and "_x" fail. The constructors do not apply this check.
        /// </summary>
        public const string COL_NAME_REGX = @"^[A-Za-z][A-Za-z_]+$";

        private string _colnm;
        private string _caption;
        private Type _datatype;
        private NodeSelectIndicator _indicator;

        private string _textRefiner;

        public string ColumnName
        {
            get { return _colnm; }
        }

        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }

        /// <summary>
        /// Never returns null, because a null set through the setter reads back as typeof(string).
        /// </summary>
        public Type DataType
        {
            get
            {
                if (_datatype == null)
                    return typeof(string);
                else
                    return _datatype;
            }
            set
            {
                _datatype = value;
            }
        }

        public string DataTypeString
        {
            get { return this.DataType.Name; }
        }

        public bool HasIndicator
        {
            get { return _indicator != null; }
        }

        public NodeSelectIndicator Indicator
        {
            get { return _indicator; }
            set { _indicator = value; }
        }

        public string TextRefinerName
        {
            get { return _textRefiner; }
            set { _textRefiner = value; }
        }

        public bool HasTextRefiner
        {
            get { return !string.IsNullOrEmpty(_textRefiner); }
        }

        public TargetDataColumn(string colnm)
            : this(colnm, null)
        {
        }

        public TargetDataColumn(string colnm, string caption)
            : this(colnm, caption, typeof(string))
        {
        }

        /// <summary>
        /// Only a null or empty name is rejected here, so a name like "1x" is accepted.
        /// </summary>
        public TargetDataColumn(string colnm, string caption, Type datatype)
        {
            if (string.IsNullOrEmpty(colnm))
                throw new ArgumentException(Resources.EX_ILLEGAL_TARGETDATACOLUMN);
            _colnm = colnm;
            _caption = caption;
            _datatype = datatype != null ? datatype : typeof(string);
        }

        public DataColumn ToDataColumn()
        {
            DataColumn col = new DataColumn(_colnm, this.DataType);
            col.Caption = _caption;
            return col;
        }

        public TargetDataColumn Clone()
        {
            TargetDataColumn newcol = new TargetDataColumn(this._colnm, this._caption, this._datatype);
            newcol._indicator = this._indicator;
            newcol._textRefiner = this._textRefiner;
            return newcol;
        }

        /// <summary>
        /// Gives "price[Unit Price]" for name price with caption Unit Price, and just "price" when
        /// the caption is null or empty.
        /// </summary>
        public override string ToString()
        {
            return _colnm + (string.IsNullOrEmpty(_caption) ? string.Empty : "[" + _caption + "]");
        }

        /// <summary>
        /// Reads the datatype text that ToXml writes from Type.ToString, such as "System.Int32".
        /// Image is matched by substring because Type.GetType with a name that has no assembly only
        /// searches the calling assembly and the core library. For a name it cannot resolve, it
        /// returns null, which the DataType getter then reports as string.
        /// </summary>
        public static Type GetDataType(string type)
        {
            if (string.IsNullOrEmpty(type))
                return typeof(string);
            if (type.Contains("System.Drawing.Image"))
                return typeof(System.Drawing.Image);
            return Type.GetType(type);
        }

        /// <summary>
        /// Regex.IsMatch throws for a null name.
        /// </summary>
        public static bool ValidateColumnName(string colnm)
        {
            return Regex.IsMatch(colnm, COL_NAME_REGX);
        }

        /// <summary>
        /// The resolver is cleared before loading, and parse errors are wrapped in
        /// TargetDataException. The document's last child must be an element; it is then read as
        /// the column node.
        /// </summary>
        public static TargetDataColumn FromXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(xml);
            }
            catch (Exception ex)
            {
                throw new TargetDataException("Pattern XML format is ILLEGAL!", Resources.ERR_DP_FORMAT_ILLEGAL, ex);
            }
            return FromXml((XmlElement)doc.LastChild);
        }

        /// <summary>
        /// Children are looked up relative to the given element, so it must be the column element
        /// itself. Only col is required. Caption, datatype, textrefiner and the indicator, under
        /// the name NodeSelectIndicator or NodeSelector, are optional. An empty caption element
        /// reads back as an empty string, not null.
        /// </summary>
        public static TargetDataColumn FromXml(XmlElement xml)
        {
            XmlNode col = xml.SelectSingleNode("col");
            if (col == null)
                throw new TargetDataException("Can't find target node[./col] in current xml configuration.", "以下格式配置文件中不存在所需的节[col]");
            TargetDataColumn tdc = new TargetDataColumn(col.InnerText);
            tdc.Caption = xml.SelectSingleNode("caption") != null ? xml.SelectSingleNode("caption").InnerText : null;
            tdc.DataType = xml.SelectSingleNode("datatype") != null ? GetDataType(xml.SelectSingleNode("datatype").InnerText) : typeof(string);
            XmlElement selectIndicatorNode = xml.SelectSingleNode("NodeSelectIndicator|NodeSelector") as XmlElement;
            if (selectIndicatorNode != null)
                tdc.Indicator = NodeSelectIndicatorBuilder.Build(selectIndicatorNode);
            tdc.TextRefinerName = xml.SelectSingleNode("textrefiner") != null ? xml.SelectSingleNode("textrefiner").InnerText : null;
            return tdc;
        }

        /// <summary>
        /// The datatype text is the type's full name, which GetDataType reads back. The textrefiner
        /// element is left out when the name is null or empty, and the indicator adds its own
        /// element only when set.
        /// </summary>
        public static XmlElement ToXml(XmlDocument doc, TargetDataColumn column)
        {
            XmlElement ret = doc.CreateElement("column");
            XmlElement colnm = doc.CreateElement("col");
            colnm.InnerText = column.ColumnName;
            ret.AppendChild(colnm);
            XmlElement caption = doc.CreateElement("caption");
            caption.InnerText = column.Caption;
            ret.AppendChild(caption);
            XmlElement datatype = doc.CreateElement("datatype");
            datatype.InnerText = column.DataType.ToString();
            ret.AppendChild(datatype);

            if (column.HasTextRefiner)
            {
                XmlElement textrefiner = doc.CreateElement("textrefiner");
                textrefiner.InnerText = column.TextRefinerName;
                ret.AppendChild(textrefiner);
            }

            if (column.HasIndicator)
                ret.AppendChild(column.Indicator.ToXml(doc));

            return ret;
        }

        /// <summary>
        /// Returns a new array with each column cloned, in order. A null array, or a null element
        /// when it is reached, throws.
        /// </summary>
        public static TargetDataColumn[] Clone(TargetDataColumn[] columns)
        {
            List<TargetDataColumn> newCols = new List<TargetDataColumn>();
            foreach (TargetDataColumn col in columns)
                newCols.Add(col.Clone());
            return newCols.ToArray();
        }

        /// <summary>
        /// Trial and professional licenses get the same four types, and any other license also gets
        /// System.Drawing.Image.
        /// </summary>
        public static Type[] GetAllSupportedDataTypes()
        {
            if (SelbeTro.Common.License.AppLicense.Default.IsTrial)
                return new Type[] { typeof(string), typeof(System.Int32), typeof(System.Single), typeof(DateTime) };
            else if (SelbeTro.Common.License.AppLicense.Default.IsProfessional)
                return new Type[] { typeof(string), typeof(System.Int32), typeof(System.Single), typeof(DateTime) };
            else
                return new Type[] { typeof(string), typeof(System.Int32), typeof(System.Single), typeof(DateTime), typeof(System.Drawing.Image) };
        }
    }
}
