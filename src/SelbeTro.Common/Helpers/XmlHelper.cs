using System;
using System.Data;
using System.Drawing;
using System.Xml;

namespace SelbeTro.Common.Helpers
{
    /// <summary>
    /// XML data helpers: tables in XML files, images and binary data in elements (Base64 text).
    /// </summary>
    public class XmlHelper
    {
        /// <summary>
        /// The first table of an XML data file (as DataTable.WriteXml writes it); an empty table
        /// when the file holds none.
        /// </summary>
        public static DataTable LoadData(string xmlFilePath)
        {
            DataSet set = new DataSet();
            set.ReadXml(xmlFilePath);
            return set.Tables.Count > 0 ? set.Tables[0] : new DataTable();
        }

        public static Image ReadImage(XmlElement element)
        {
            return Base64Helper.ImageFromBase64String(element.InnerText.Trim());
        }

        public static byte[] ReadData(XmlElement element)
        {
            return Convert.FromBase64String(element.InnerText.Trim());
        }
    }
}
