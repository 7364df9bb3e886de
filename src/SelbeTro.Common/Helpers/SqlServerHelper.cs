/*
 * Wraps SQL Server schema lookups and SQL text building for ADO.NET. It checks whether a table
 * exists, lists a database's base tables, reads a table's columns as DataColumn objects, and
 * filters or matches those columns by name. The column sets feed GenerateUpdateSql and
 * GenerateCreateTableSql. BuildRowAsSqlParameters turns a DataRow into parameters named "@" plus
 * each column name, the same placeholders GenerateUpdateSql writes, so a row's values bind to the
 * generated UPDATE. All members are static and share no state; connection-string overloads open
 * and close their own connection, while SqlConnection overloads use the caller's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace SelbeTro.Common.Helpers
{
    public class SqlServerHelper
    {

        #region Exposed Methods

        /// <summary>
        /// Check whether the table already exsits.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool CheckTableExist(SqlConnection conn, string tablename)
        {
            // COUNT(*) cast to BIT yields 1 when at least one row in sys.tables has this name and
            // 0 otherwise. sys.tables covers every schema of the connection's current database, so
            // a match in any schema counts.
            string sql = @"SELECT CAST(COUNT(*) AS BIT) FROM SYS.TABLES WHERE NAME = @name";
            SqlCommand cmd = new SqlCommand(sql, conn);
            cmd.CommandType = CommandType.Text;
            // A null name is sent as DBNull, so the comparison NAME = NULL matches no row and the
            // method returns false.
            cmd.Parameters.AddWithValue(@"@name", (object)tablename ?? DBNull.Value);
            // ExecuteScalar needs the caller's connection already open; this method neither opens
            // nor closes it.
            return Convert.ToBoolean(cmd.ExecuteScalar());
        }

        /// <summary>
        /// 获取表的结构
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DataColumn[] GetColumns(SqlConnection conn, string tablename)
        {
            //获取表下的列
            try
            {
                DataTable dtNewCol = new DataTable();
                // TOP 0 returns no rows, so only the result set's column metadata is fetched.
                SqlDataAdapter sqlDataAdapetColumn = new SqlDataAdapter("select top 0 * from " + tablename, conn);
                // FillSchema with SchemaType.Source takes column names, types and key and length
                // information as the database reports them. If the caller's connection is closed,
                // the adapter opens it for this call and closes it again.
                dtNewCol = sqlDataAdapetColumn.FillSchema(dtNewCol, SchemaType.Source);

                // The result is whatever DataHelper.GetColumnArray makes of the schema-only
                // table's column collection.
                return DataHelper.GetColumnArray(dtNewCol.Columns);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取指定表的结构（列名、字段类型和字段长度）
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DataColumn[] GetColumns(string connstr, string tablename)
        {
            // This overload owns its connection: it is opened here and closed in the finally
            // below, so the caller passes only a connection string.
            SqlConnection conn = new SqlConnection(connstr);
            try
            {
                conn.Open();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Runs the same schema-only query as the SqlConnection overload; the finally runs
            // whether the schema read succeeds or throws.
            try
            {
                DataTable dtNewCol = new DataTable();
                SqlDataAdapter sqlDataAdapetColumn = new SqlDataAdapter("select top 0 * from " + tablename, conn);
                dtNewCol = sqlDataAdapetColumn.FillSchema(dtNewCol, SchemaType.Source);

                return DataHelper.GetColumnArray(dtNewCol.Columns);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The connection opened here is closed here, back to the pool.
                conn.Close();
            }
        }

        /// <summary>
        /// Copies the table's column references into a new array in table order; the DataColumn
        /// objects stay attached to the table.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DataColumn[] GetColumns(DataTable table)
        {
            List<DataColumn> columns = new List<DataColumn>();
            foreach (DataColumn col in table.Columns)
            {
                columns.Add(col);
            }

            return columns.ToArray();
        }

        /// <summary>
        /// 获取符合指定列名的列对象（如果有符合匹配的返回true，否则返回false）
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool GetColumn(DataColumn[] columns, string colName, bool isCaseSensitive, out DataColumn expColumn)
        {
            // expColumn is set to null first, so every false return leaves the out value null.
            expColumn = null;

            // A null column set or a null or empty name returns false without scanning.
            if (columns != null && !string.IsNullOrEmpty(colName))
            {
                foreach (DataColumn column in columns)
                {
                    // Scans linearly with a current-culture comparison, and the first column whose
                    // name matches wins. Example: with columns "Id" and "Name" and colName "name",
                    // the Name column is returned when isCaseSensitive is false, and false is
                    // returned when it is true.
                    if (string.Equals(colName, column.ColumnName, isCaseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase))
                    {
                        expColumn = column;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 获取符合指定列名的列对象（如果有符合匹配的返回true，否则返回false）
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool GetColumn(DataColumnCollection columns, string colName, bool isCaseSensitive, out DataColumn expColumn)
        {
            expColumn = null;

            if (columns != null && !string.IsNullOrEmpty(colName))
            {
                foreach (DataColumn column in columns)
                {
                    if (string.Equals(colName, column.ColumnName, isCaseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase))
                    {
                        expColumn = column;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 验证是否列否包含指定列名
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool ContainsColumn(DataColumn[] columns, string colName, bool isCaseSensitive)
        {
            // Matches the same way as GetColumn, but only reports whether a match exists.
            if (columns != null && !string.IsNullOrEmpty(colName))
            {
                foreach (DataColumn column in columns)
                {
                    if (string.Equals(colName, column.ColumnName, isCaseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 验证是否列否包含指定列名
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool ContainsColumn(DataColumnCollection columns, string colName, bool isCaseSensitive)
        {
            if (columns != null && !string.IsNullOrEmpty(colName))
            {
                foreach (DataColumn column in columns)
                {
                    if (string.Equals(colName, column.ColumnName, isCaseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 验证是否列否包含指定列
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool ContainsColumn(DataColumn[] columns, DataColumn expColumn, bool isCaseSensitive)
        {
            // Matching is by column name only, so a column from a different table with the same
            // name counts as contained; a null expColumn gives false.
            if (expColumn != null)
            {
                return ContainsColumn(columns, expColumn.ColumnName, isCaseSensitive);
            }
            return false;
        }

        /// <summary>
        /// 验证是否列否包含指定列
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool ContainsColumn(DataColumnCollection columns, DataColumn expColumn, bool isCaseSensitive)
        {
            if (expColumn != null)
            {
                return ContainsColumn(columns, expColumn.ColumnName, isCaseSensitive);
            }
            return false;
        }

        /// <summary>
        /// 获取源列中除掉被剔除列的列集合
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DataColumn[] ExcludeColumn(DataColumn[] source, DataColumn[] excluded)
        {
            // Keeps source order. A null excluded set contains nothing, so every source column is
            // kept.
            List<DataColumn> columns = new List<DataColumn>();

            if (source != null)
            {
                foreach (DataColumn col in source)
                {
                    // Exclusion always ignores case. Example: source Id, Name, Age with excluded
                    // containing "NAME" yields Id, Age.
                    if (!ContainsColumn(excluded, col, false))
                    {
                        columns.Add(col);
                    }
                }
            }

            // A null source gives an empty array rather than null.
            return columns.ToArray();
        }

        /// <summary>
        /// 获取源列中除掉被剔除列的列集合
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DataColumn[] ExcludeColumn(DataColumnCollection source, DataColumnCollection excluded)
        {
            List<DataColumn> columns = new List<DataColumn>();

            if (source != null)
            {
                foreach (DataColumn col in source)
                {
                    // Uses the same case-insensitive, name-based exclusion as the array overload.
                    if (!ContainsColumn(excluded, col, false))
                    {
                        columns.Add(col);
                    }
                }
            }

            return columns.ToArray();
        }

        /// <summary>
        /// Lists the base tables of the connection string's database, opening and closing its own
        /// connection.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string[] GetTables(string connstr)
        {
            SqlConnection conn = new SqlConnection(connstr);
            try
            {
                conn.Open();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            DataTable dt = null;
            try
            {
                // The restriction array follows the Tables schema order of catalog, schema, table
                // name and table type. Limiting the catalog to the current database and the type
                // to BASE TABLE leaves out views and tables in other databases.
                dt = conn.GetSchema("Tables", new string[] { conn.Database, null, null, "BASE TABLE" });
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Errors from Close are swallowed, so closing cannot replace the fetched schema or
                // an exception from GetSchema.
                try
                {
                    conn.Close();
                }
                catch
                { }
            }

            List<string> tables = new List<string>();
            if (dt != null)
            {
                // Only the table name column is read, without the schema, so tables with the same
                // name in two schemas appear twice.
                int index = dt.Columns.IndexOf("TABLE_Name");
                foreach (DataRow row in dt.Rows)
                {
                    tables.Add((string)row[index]);
                }
            }

            return tables.ToArray();
        }

        /// <summary>
        /// Generate update sql with the specifed columns and joinkey etc.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GenerateUpdateSql(DataColumn[] columns, DataColumn joinColumn, string targetTable)
        {
            // Example: columns Name and Age, joinColumn Id and table T give "UPDATE T SET
            // Name=@Name,Age=@Age WHERE [Id]=@Id".
            StringBuilder SQLBuilder = new StringBuilder();
            // With no columns the builder stays empty and an empty string is returned, so
            // joinColumn is never read.
            if (columns != null && columns.Length > 0)
            {
                SQLBuilder.Append(@"UPDATE " + targetTable + " SET ");
                foreach (DataColumn column in columns)
                {
                    // Each column becomes name=@name followed by a comma; the trailing comma is
                    // removed after the loop.
                    SQLBuilder.Append(column.ColumnName).Append(@"=@").Append(column.ColumnName).Append(@",");
                }

                SQLBuilder.Remove(SQLBuilder.Length - 1, 1); //Remove last ","
                // The WHERE placeholder uses the join column's name, so the parameters bound later
                // must include one for it, such as one built by BuildSqlParameter.
                SQLBuilder.Append(@" WHERE [").Append(joinColumn.ColumnName).Append(@"]=@").Append(joinColumn.ColumnName);
            }

            return SQLBuilder.ToString();
        }
      
        /// <summary>
        /// 根据指定的ROW和一组列构建相应的SqlParameter
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static SqlParameter[] BuildRowAsSqlParameters(DataRow row, DataColumn[] columns)
        {
            // Parameter names are "@" plus the column name, matching the placeholders
            // GenerateUpdateSql writes. Each value is the row's current value, and a DBNull stays
            // DBNull.
            List<SqlParameter> paras = new List<SqlParameter>();
            foreach (DataColumn col in columns)
            {
                // row[col] needs col to belong to the row's table; a column from another table
                // makes the indexer throw.
                paras.Add(new SqlParameter(@"@" + col.ColumnName, row[col]));
            }

            return paras.ToArray();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static SqlParameter[] BuildRowAsSqlParameters(DataRow row, DataColumnCollection columns)
        {
            List<SqlParameter> paras = new List<SqlParameter>();
            foreach (DataColumn col in columns)
            {
                // Uses the same naming and value rules as the array overload, over every column of
                // the collection.
                paras.Add(new SqlParameter(@"@" + col.ColumnName, row[col]));
            }

            return paras.ToArray();
        }

        /// <summary>
        /// 根据行数据和列数据构建SqlParameter
        /// </summary>      
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static SqlParameter BuildSqlParameter(DataRow row, DataColumn column)
        {
            // Builds the single parameter for one column, such as the join column that
            // GenerateUpdateSql puts in its WHERE clause.
            return new SqlParameter(@"@" + column.ColumnName, row[column]);
        }

        /// <summary>
        /// 根据指定的表名和列集生成创建表的SQL语句（没有设置主键、外键、IDENTITY等信息）
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GenerateCreateTableSql(string tableName, DataColumnCollection columns)
        {
            // Example: table T with columns Id (Int32) and Name (String) gives "CREATE TABLE T(Id
            // int,Name    nvarchar(1000))". Keys, nullability and defaults are not written.
            StringBuilder SQLBuilder = new StringBuilder();
            // An empty table name, or a null or empty column set, yields an empty string.
            if (!string.IsNullOrEmpty(tableName) && columns != null && columns.Count > 0)
            {
                SQLBuilder.Append(@"CREATE TABLE ").Append(tableName).Append(@"(");
                foreach (DataColumn column in columns)
                {
                    // Column names are written unbracketed, and their types come from
                    // GetSqlServerDataType.
                    SQLBuilder.Append(column.ColumnName).Append(@"    ").Append(GetSqlServerDataType(column.DataType)).Append(@",");
                }

                SQLBuilder.Remove(SQLBuilder.Length - 1, 1); //Remove last ","
                SQLBuilder.Append(@")");
            }

            return SQLBuilder.ToString();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GenerateCreateTableSql(string tableName, DataColumn[] columns) {
            // Produces the same output as the collection overload, for an array of columns.
            StringBuilder SQLBuilder = new StringBuilder();
            if (!string.IsNullOrEmpty(tableName) && columns != null && columns.Length > 0) {
                SQLBuilder.Append(@"CREATE TABLE ").Append(tableName).Append(@"(");
                foreach (DataColumn column in columns) {
                    SQLBuilder.Append(column.ColumnName).Append(@"    ").Append(GetSqlServerDataType(column.DataType)).Append(@",");
                }

                SQLBuilder.Remove(SQLBuilder.Length - 1, 1); //Remove last ","
                SQLBuilder.Append(@")");
            }

            return SQLBuilder.ToString();
        }

        #region C#

        /// <summary>
        /// 获取C#的数据类型
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetCSharpDataType(string type)
        {
            string expType = string.Empty;
            // Lowercasing makes the match ignore case, but the input must be the bare type name.
            // "NVarChar" maps to "string", while "nvarchar(50)" falls through to "object".
            switch (type.ToLower())
            {
                case @"bit":
                    expType = @"bool";
                    break;
                case @"tinyint":
                    expType = @"byte";
                    break;
                case @"char":
                case @"varchar":
                case @"text":
                case @"nchar":
                case @"nvarchar":
                case @"ntext":
                    expType = @"string";
                    break;
                // smallint and int both map to "int".
                case @"smallint":
                case @"int":
                    expType = @"int";
                    break;
                case @"smalldatetime":
                case @"datetime":
                    expType = @"DateTime";
                    break;
                case @"real":
                    expType = @"Single";
                    break;
                case @"float":
                    expType = @"double";
                    break;
                case @"decimal":
                    expType = @"decimal";
                    break;
                case @"numeric":
                    expType = @"decimal";
                    break;
                case @"smallmoney":
                    expType = @"decimal";
                    break;
                case @"money":
                    expType = @"decimal";
                    break;
                case @"bigint":
                    expType = @"long";
                    break;
                case @"image":
                    expType = @"byte[]";
                    break;
                case @"binary":
                    expType = @"byte[]";
                    break;
                case @"varbinary":
                    expType = @"byte[]";
                    break;
                case @"timestamp":
                    expType = @"byte[]";
                    break;
                case @"uniqueidentifier":
                    expType = @"Guid";
                    break;
                // Any name not listed, such as date or xml, gives "object".
                default:
                    expType = @"object";
                    break;
            }

            return expType;
        }
        #endregion

        #region Sql Server

        /// <summary>
        /// 获取SqlServer的数据类型
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetSqlServerDataType(Type type)
        {
            // Only six CLR types get their own SQL type. Every other type, including decimal, Guid
            // and byte[], gets the same nvarchar(1000) as a string.
            if (type == typeof(System.Int32))
            {
                return @"int";
            }
            else if (type == typeof(System.String))
            {
                // Strings are declared with room for 1000 characters.
                return @"nvarchar(1000)";
            }
            else if (type == typeof(System.Int64))
            {
                return @"bigint";
            }
            else if (type == typeof(Boolean))
            {
                return @"bit";
            }
            else if (type == typeof(System.DateTime))
            {
                return @"datetime";
            }
            else if (type == typeof(System.Double))
            {
                return @"float";
            }
            else
            {
                return @"nvarchar(1000)";
            }
        }

        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DataColumn[] ToArray(DataColumnCollection columns)
        {
            List<DataColumn> cols = new List<DataColumn>();
            // A null collection yields an empty array.
            if (columns != null)
            {
                foreach (DataColumn col in columns)
                {
                    cols.Add(col);
                }
            }
            return cols.ToArray();
        }

        #endregion
    }
}
