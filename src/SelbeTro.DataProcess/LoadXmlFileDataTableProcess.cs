/*
 * Reads the XML file named by XmlFile with XmlHelper.LoadData and merges its columns and rows into
 * the table handed to Process. A read failure becomes a DataTableProcessFailedException that keeps
 * the cause. Process reports progress once and returns the number of rows read from the file;
 * Cancel always throws.
 */
using System;
using System.Data;
using SelbeTro.Common.Helpers;

namespace SelbeTro.DataProcess
{
    /// <summary>
    /// Loads an XML data file (as StoreDataInXmlAction writes it) into the given table: its
    /// columns are added where missing and its rows appended.
    /// </summary>
    public class LoadXmlFileDataTableProcess : AbstractDataTableProcess
    {
        private string _xmlfile;

        public LoadXmlFileDataTableProcess()
        {
        }

        public LoadXmlFileDataTableProcess(string xmlfile)
        {
            _xmlfile = xmlfile;
        }

        public string XmlFile
        {
            get { return _xmlfile; }
            set { _xmlfile = value; }
        }

        public override string Name
        {
            get { return "从XML文件加载"; }
        }

        public override int Process(DataTable data)
        {
            if (data == null)
                throw new ArgumentNullException("data");
            DataTable loaded;
            try
            {
                loaded = XmlHelper.LoadData(_xmlfile);
            }
            catch (Exception e)
            {
                throw new DataTableProcessFailedException(this, "读取XML文件", "无法读取 " + _xmlfile, e);
            }
            // Columns missing from data are added; loaded rows whose primary key matches an
            // existing row update it, and the rest are appended.
            data.Merge(loaded, false, MissingSchemaAction.Add);
            InvokeProgressUpdated();
            // Counts the rows read, not the rows the table gained, which differ when keyed rows
            // were merged into existing ones.
            return loaded.Rows.Count;
        }

        protected override void InvokeProgressUpdated()
        {
            if (_progresseventhandler != null)
                _progresseventhandler(this, new DataTableProcessProgressUpdatedEventArgs(_xmlfile == null ? 0 : 1));
        }

        public override void Cancel()
        {
            throw new NotSupportedException("不支持Cancel方法");
        }

        protected override void Dispose(bool isdisposing)
        {
        }
    }
}
