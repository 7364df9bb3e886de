using System.Data;

namespace SelbeTro.DataProcess.DataQuery
{
    /// <summary>
    /// A condition filter over a table: the rows that don't match are removed.
    /// </summary>
    public interface IDataTableQuery
    {
        string Name { get; }

        DataTable Query(DataTable source);

        DataTable Query(DataTable source, bool withCopy);
    }
}
