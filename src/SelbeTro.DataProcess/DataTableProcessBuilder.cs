/*
 * Creates a new data table process from one of two exact, case-sensitive names; any other name
 * throws NoDataTableProcessFoundException.
 */
using System;

namespace SelbeTro.DataProcess
{
    public class DataTableProcessBuilder
    {
        public IDataTableProcess Build(string name)
        {
            if (string.Equals(name, "XmlFileLoadDataTableProcess")) return new LoadXmlFileDataTableProcess();
            if (string.Equals(name, "SqlServerImportDataTableProcess")) return new ImportToSqlServerDataTableProcess();
            throw new NoDataTableProcessFoundException(name);
        }
    }
}
