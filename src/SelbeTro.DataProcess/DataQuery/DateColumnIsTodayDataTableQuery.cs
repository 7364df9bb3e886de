/*
 * Declares an internal class with no members in the data query namespace.
 */
namespace SelbeTro.DataProcess.DataQuery
{
    class DateColumnIsTodayDataTableQuery
    {
    }
}
