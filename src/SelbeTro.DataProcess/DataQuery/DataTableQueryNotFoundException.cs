/*
 * Thrown when no IDataTableQuery matches a requested name; the message includes that name.
 */
using System;

namespace SelbeTro.DataProcess.DataQuery
{
    public class DataTableQueryNotFoundException : ApplicationException
    {
        public DataTableQueryNotFoundException(string name) : base("IDataTableQuery named \"" + name + "\" could not be found.") { }
    }
}
