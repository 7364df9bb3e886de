/*
 * Describes what to extract: a name, an ordered list of column definitions whose names are unique
 * regardless of case, and whether the data is a table with an optional header row. It builds an
 * empty DataTable from the columns, reads itself from XML and writes itself back, and Clone copies
 * each column through TargetDataColumn.Clone.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;


namespace SelbeTro.WebDataExtract
{
	/// <summary>
	/// A TargetData object contians a source list, which are corresponding 
	/// to a series of source tags in rule chains, the selbetro extracted by 
	/// rule chains would be saved to the datatable parameter when using 
	/// WebDataExtractor
	/// </summary>
	public class TargetData
	{
		#region fields
		private string _dataname;
		private readonly List<TargetDataColumn> _columns;
		/// <summary>
		/// Nothing links this flag to the header flag; the header getter reads both.
		/// </summary>
		private bool _istabluar;
		#endregion


		#region properties
		public string DataName => _dataname;

        /// <summary>
        /// Exposes the live list, so additions through it skip AddColumn's duplicate check; Columns
        /// returns a copy.
        /// </summary>
        public List<TargetDataColumn> ColumnList => _columns;

	    public TargetDataColumn[] Columns => _columns.ToArray();

	    public bool HasAnyColumn => _columns.Count > 0;

	    public bool IsTabular
		{
			get { return _istabluar; }
			set { _istabluar = value; }
		}

		public bool HasFirstRowAsHeader
		{
			get
			{
				// A non-tabular target reports no header row but keeps the stored value.
				if (!_istabluar) return false;
				else return _hasfirstrowasheader;
			}
			set { _hasfirstrowasheader = value; }
		}
		/// <summary>
		/// Defaults to true; neither constructor sets it.
		/// </summary>
		private bool _hasfirstrowasheader=true;

        #endregion

		#region ctor
		public TargetData(string name)
		{
			_dataname = name;
			_columns = new List<TargetDataColumn>();
        }

		public TargetData(string name,bool istabular)
		{
			_dataname = name;
			_istabluar = istabular;
			_columns = new List<TargetDataColumn>();
        }

	    #endregion

		#region public
		/// <summary>
		/// Returns false for null or for a name already present regardless of case, e.g. "Price"
		/// after "price".
		/// </summary>
		public bool AddColumn(TargetDataColumn column)
		{
			if (column != null && !ContainsColumn(column.ColumnName))
			{
				_columns.Add(column);
				return true;
			}
			return false;
		}

		public void UpdateColumn(TargetDataColumn column)
		{
			TargetDataColumn oldcol = null;
			if (_columns.Contains(oldcol)) return;
			foreach (TargetDataColumn tc in _columns)
			{
				// The old column is removed and the new one appended, so the order changes:
				// updating B in A, B, C gives A, C, B.
				if (string.Equals(column.ColumnName, tc.ColumnName, StringComparison.CurrentCultureIgnoreCase))
				{
					oldcol = tc;
					break;
				}
			}
			if (oldcol != null) _columns.Remove(oldcol);
			_columns.Add(column);
		}

		public bool ContainsColumn(string colnm)
		{
			foreach(TargetDataColumn tc in _columns)
				if (string.Equals(tc.ColumnName, colnm, StringComparison.CurrentCultureIgnoreCase)) return true;
			return false;
		}

		/// <summary>
		/// Replaces every column with no duplicate or null check.
		/// </summary>
		public void RefreshColumns(TargetDataColumn[] columns)
		{
			_columns.Clear();
			foreach(TargetDataColumn tc in columns) _columns.Add(tc);
        }

		public void ClearColumns()
		{
			_columns.Clear();
		}

		public DataTable ToDataTable(string tblnm)
		{
			DataTable dt = new DataTable(tblnm);
			foreach (TargetDataColumn tc in _columns) dt.Columns.Add(tc.ToDataColumn());
			return dt;
		}

		public TargetData Clone()
		{
			TargetData td = new TargetData(_dataname, _istabluar);
			// Copies the stored header flag directly, bypassing the getter that hides it for
			// non-tabular data.
			td._hasfirstrowasheader = _hasfirstrowasheader;
			foreach(TargetDataColumn tdc in _columns)
				td.AddColumn(tdc.Clone());
			return td;
		}

		public override string ToString()
		{
			return _dataname;
		}
		#endregion

		#region static
        public static TargetData FromXml(string xml)
        {
            var doc = new XmlDocument();
            try
            {
                doc.LoadXml(xml);
            }
            catch (Exception e)
            {
                throw new TargetDataException("FromXml", "Wrong xml format", e);
            }

            // The document's last child is taken as the root, so any node after the root element
            // other than whitespace makes the cast fail.
            return FromXml((XmlElement)doc.LastChild);
        }

        /// <summary>
        /// Build a TargetData object from an xml element
        /// </summary>
        /// <example>
        /// <TargetData DataName="XXX" IsTabular="true/false" HasFirstRowAsHeader="true/false">
        ///			 <TargetDataColumn/>
        /// </TargetData> 
        /// </example>
        public static TargetData FromXml(XmlElement xml)
        {
            string name = null;
            // DataName is required; IsTabular and HasFirstRowAsHeader are optional.
            if (xml.HasAttribute("DataName")) name = xml.Attributes["DataName"].Value;
            else throw new TargetDataException("FromXml","Element must have name attribute!");

            // bool.Parse accepts "true" or "false" in any case; other text throws FormatException.
            TargetData rslt = new TargetData(name, xml.HasAttribute("IsTabular") ? bool.Parse(xml.Attributes["IsTabular"].Value) : false);

            // Without this attribute, a header row is assumed exactly when the data is tabular.
            rslt.HasFirstRowAsHeader = xml.HasAttribute("HasFirstRowAsHeader") ? bool.Parse(xml.Attributes["HasFirstRowAsHeader"].Value) : rslt.IsTabular;

            // The columns are the "column" children that ToXml writes. Duplicate names are dropped
            // by AddColumn.
            XmlNodeList xl = xml.SelectNodes("column");
            foreach (XmlNode vxl in xl) rslt.AddColumn(TargetDataColumn.FromXml((XmlElement)vxl));

            return rslt;
        }

        public static XmlElement ToXml(XmlDocument doc, TargetData target)
		{
			// The flags are written with bool.ToString ("True" or "False"), which FromXml parses
			// back.
			XmlElement xml = doc.CreateElement("TargetData");
			XmlAttribute nm = doc.CreateAttribute("DataName");
			nm.Value = target.DataName;
			xml.Attributes.Append(nm);

			XmlAttribute titp = doc.CreateAttribute("IsTabular");
			titp.Value = target.IsTabular.ToString();
			xml.Attributes.Append(titp);

			XmlAttribute hasrh = doc.CreateAttribute("HasFirstRowAsHeader");
			// Written through the getter, so non-tabular data always writes False.
			hasrh.Value = target.HasFirstRowAsHeader.ToString();
			xml.Attributes.Append(hasrh);

            foreach (TargetDataColumn tc in target.Columns) xml.AppendChild(TargetDataColumn.ToXml(doc, tc));

			return xml;
		}
		#endregion
	}
}
