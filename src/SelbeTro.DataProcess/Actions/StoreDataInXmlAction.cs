/*
 * Writes the DataTable from the action context to an XML file with its schema embedded. The target
 * profile comes from the constructor, the XmlTargetRepository property or the xmlTarget built-in
 * parameter; if it is still null when Run starts, it is parsed from the xmlTarget runtime
 * parameter or, when that is absent, from the XmlTarget context item. A copy of the table is
 * written, so the input table is left unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using SelbeTro.Automation;
using SelbeTro.Common.Repository;

namespace SelbeTro.DataProcess.Actions
{
    /// <summary>
    /// Writes the input table to the XML file the profile names (Container = folder, Sheet = file),
    /// with its schema, so that XmlHelper.LoadData reads it back as it was.
    /// </summary>
    public class StoreDataInXmlAction : AbstractAction
    {
        RepositoryProfile _file;
        DataTable _data;

        public RepositoryProfile XmlTargetRepository
        {
            get { return _file; }
            set { _file = value; }
        }

        public StoreDataInXmlAction()
            : base()
        {
        }

        public StoreDataInXmlAction(RepositoryProfile file)
            : base()
        {
            _file = file;
        }

        public override string Name
        {
            get { return "Store Data in Xml File"; }
        }

        protected override void Run()
        {
            try
            {
                if (_file == null)
                    _file = RepositoryProfile.FromString(HasRuntimeParameter("xmlTarget") ? (string)GetRuntimeParameter("xmlTarget") : (string)_context.Read("XmlTarget"));
                _data = _context.Read() as DataTable;
            }
            catch (Exception e)
            {
                throw new ActionFailedException(this, "Fail to read input data.", "Failed to run the action.", e);
            }
            if (_file == null)
                throw new ActionFailedException(this, "The file name is empty.", "Failed to run the action.");
            if (_data == null)
                throw new ActionFailedException(this, "No data.", "Failed to save data into the xml file");
            // An empty Container means Sheet is used as the whole path; Container "out" with Sheet
            // "a.xml" gives "out\a.xml".
            string path = string.IsNullOrEmpty(_file.Container) ? _file.Sheet : Path.Combine(_file.Container, _file.Sheet);
            try
            {
                DataTable table = _data.Copy();
                // WriteXml does not accept a table without a name, so an unnamed copy is named
                // "Data".
                if (string.IsNullOrEmpty(table.TableName))
                    table.TableName = "Data";
                // The embedded schema keeps column names and types, so the file loads back with
                // the same columns.
                table.WriteXml(path, XmlWriteMode.WriteSchema);
            }
            catch (Exception e)
            {
                throw new ActionFailedException(this, "Fail to write xml file", "Failed to save data into the xml file.\r\nFile name:" + path, e);
            }
            AppendMessage("Operation completed successfully.");
        }

        public override bool DoesNeedInput
        {
            get { return true; }
        }

        public override bool HasOutput
        {
            get { return false; }
        }

        public override RuntimeParameter[] BuiltInParameters
        {
            get { return new RuntimeParameter[] { new RuntimeParameter("xmlTarget", _file.ToXml()) }; }
        }

        public override int ApplyBuiltInParameters()
        {
            // Returns the number of parameters applied, 0 or 1.
            if (!HasParameter("xmlTarget"))
                return 0;
            _file = RepositoryProfile.FromXml(GetParameter("xmlTarget") as string);
            return 1;
        }
    }
}
