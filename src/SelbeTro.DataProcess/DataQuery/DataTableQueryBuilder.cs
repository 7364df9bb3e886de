/*
 * Builds a data table query from its registered name and a parameter string by testing the name
 * against three known query types in turn. Names are compared case-insensitively under the current
 * culture. Any exception from a query type's Build is wrapped in
 * DataTableQueryBuildFailedException, whose message appends the raw parameter string. An unknown
 * name raises DataTableQueryNotFoundException. GetAllQueries lists the same three names, so a new
 * query type has to be added there and to both BuildQuery overloads.
 */
using System;

namespace SelbeTro.DataProcess.DataQuery
{
    public class DataTableQueryBuilder
    {
        public static string[] GetAllQueries()
        {
            // The order matches the lookup order in both BuildQuery overloads.
            return new string[] { ColumnContainAnyWordDataTableQuery.NAME, ColumnContainAllWordsDataTableQuery.NAME, ColumnRegxWordMatchDataTableQuery.NAME};
        }
        
        /// <summary>
        /// Here the query's own Build(paras) has to get everything, including any column, from the
        /// parameter string.
        /// </summary>
        public static IDataTableQuery BuildQuery(string name, string paras)
        {
            if (string.Equals(name, ColumnContainAnyWordDataTableQuery.NAME, StringComparison.CurrentCultureIgnoreCase))
            {
                try
                {
                    return ColumnContainAnyWordDataTableQuery.Build(paras);
                }
                catch (Exception ex)
                {
                    // The inner exception is kept, so the underlying parse error stays available
                    // to the caller.
                    throw new DataTableQueryBuildFailedException(name, "创建查询时失败，无法读取必须的参数：" + paras, ex);
                }
            }
            else if (string.Equals(name, ColumnContainAllWordsDataTableQuery.NAME, StringComparison.CurrentCultureIgnoreCase))
            {
                try
                {
                    return ColumnContainAllWordsDataTableQuery.Build(paras);
                }
                catch (Exception ex)
                {
                    throw new DataTableQueryBuildFailedException(name, "创建查询时失败，无法读取必须的参数：" + paras, ex);
                }
            }
            else if (string.Equals(name, ColumnRegxWordMatchDataTableQuery.NAME, StringComparison.CurrentCultureIgnoreCase))
            {
                try
                {
                    return ColumnRegxWordMatchDataTableQuery.Build(paras);
                }
                catch (Exception ex)
                {
                    throw new DataTableQueryBuildFailedException(name, "创建查询时失败，无法读取必须的参数：" + paras, ex);
                }
            }
            else throw new DataTableQueryNotFoundException(name);
        }

        /// <summary>
        /// Passes the column separately from the parameters. The failure message still shows only
        /// paras, not column.
        /// </summary>
        public static IDataTableQuery BuildQuery(string name, string column, string paras)
        {
            if (string.Equals(name, ColumnContainAnyWordDataTableQuery.NAME, StringComparison.CurrentCultureIgnoreCase))
            {
                try
                {
                    return ColumnContainAnyWordDataTableQuery.Build(column, paras);
                }
                catch (Exception ex)
                {
                    throw new DataTableQueryBuildFailedException(name, "创建查询时失败，无法读取必须的参数：" + paras, ex);
                }
            }
            else if (string.Equals(name, ColumnContainAllWordsDataTableQuery.NAME, StringComparison.CurrentCultureIgnoreCase))
            {
                try
                {
                    return ColumnContainAllWordsDataTableQuery.Build(column, paras);
                }
                catch (Exception ex)
                {
                    throw new DataTableQueryBuildFailedException(name, "创建查询时失败，无法读取必须的参数：" + paras, ex);
                }
            }
            else if (string.Equals(name, ColumnRegxWordMatchDataTableQuery.NAME, StringComparison.CurrentCultureIgnoreCase))
            {
                try
                {
                    return ColumnRegxWordMatchDataTableQuery.Build(column, paras);
                }
                catch (Exception ex)
                {
                    throw new DataTableQueryBuildFailedException(name, "创建查询时失败，无法读取必须的参数：" + paras, ex);
                }
            }
            else throw new DataTableQueryNotFoundException(name);
        }
    }
}
