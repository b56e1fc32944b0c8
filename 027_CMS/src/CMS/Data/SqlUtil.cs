/*
 * Static helpers that inspect and alter the CMS SQL Server schema. Every read goes through Query,
 * which opens its own connection (ConnectionManager's, or one from a given connection string),
 * binds values as @p0, @p1 and so on, and returns the first column of each row. Every change goes
 * through Execute, which uses ConnectionManager's connection with a configurable timeout, logs a
 * SqlException and returns false instead of throwing. Names written into statement text are
 * bracket-quoted by Name. Each call opens and disposes its own connection, so no transaction or
 * state spans two calls.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using CMS.Business.Util;

namespace CMS.Data
{
    /// <summary>
    /// Schema checks and changes on the CMS database (ConnectionManager's connection): tables,
    /// columns, indexes, keys, constraints and functions. Names are passed as parameters where the
    /// statement reads them as values, and bracketed where it names an object.
    /// </summary>
    public static class SqlUtil
    {
        /// <summary>
        /// CreateIndex builds a clustered index for CLUSTERED and CLUSTERED_UNIQUE and a
        /// nonclustered one for the rest. UNIQUE and CLUSTERED_UNIQUE also add UNIQUE; NONCLUSTERED
        /// and NON_CLUSTERED behave the same.
        /// </summary>
        public enum INDEX_TYPE { CLUSTERED, NONCLUSTERED, NON_CLUSTERED, UNIQUE, CLUSTERED_UNIQUE }

        /// <summary>
        /// Doubles any closing bracket before wrapping, so "a]b" becomes "[a]]b]" and cannot end
        /// the quoted name early. A null name throws.
        /// </summary>
        private static string Name(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Returns the first column of every row, keeping DBNull as DBNull. A null connectionString
        /// means ConnectionManager's connection. Errors are not caught here, unlike in Execute.
        /// </summary>
        private static List<object> Query(string sql, string connectionString, params object[] values)
        {
            var rows = new List<object>();
            using (SqlConnection conn = connectionString == null ? ConnectionManager.GetInstance().MakeSqlConnection() : new SqlConnection(connectionString))
            using (var command = new SqlCommand(sql, conn))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                conn.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                        rows.Add(reader.GetValue(0));
            }
            return rows;
        }

        /// <summary>
        /// Only SqlException is caught and logged. Any other exception, such as one from the
        /// configuration read, still propagates.
        /// </summary>
        private static bool Execute(string sql, params object[] values)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
                using (var command = new SqlCommand(sql, conn))
                {
                    for (int i = 0; i < values.Length; i++)
                        command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                    // CommandTimeout is in seconds, taken from configuration with 6000 as the
                    // default.
                    command.CommandTimeout = CMS.Config.CMSConfigurationSettings.GetConfigInt("cms.sql.altercommand.timeout.seconds", 6000);
                    conn.Open();
                    command.ExecuteNonQuery();
                }
                return true;
            }
            catch (SqlException ex)
            {
                CMSLogger.Logger.Error("Failed to execute SQL - " + sql, ex);
                return false;
            }
        }

        private static List<string> Strings(string sql, params object[] values)
        {
            // A value that is not a string, DBNull included, becomes null in the list.
            return Query(sql, null, values).Select(v => v as string).ToList();
        }

        public static bool VerifyTableExists(string tableName)
        {
            // Matches the table name in any schema, since no schema is given. The other Verify
            // checks likewise match by name only.
            return Query("SELECT 1 FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME=@p0", null, tableName).Count > 0;
        }

        public static bool VerifyColumnExists(string tableName, string columnName)
        {
            return Query("SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME=@p0 AND COLUMN_NAME=@p1", null, tableName, columnName).Count > 0;
        }

        public static bool VerifyIndexExists(string indexName)
        {
            // Index names are matched across all tables.
            return Query("SELECT 1 FROM sys.indexes WHERE name=@p0", null, indexName).Count > 0;
        }

        public static bool VerifyPrimaryKeyExists(string tableName)
        {
            return Query("SELECT 1 FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS WHERE TABLE_NAME=@p0 AND CONSTRAINT_TYPE='PRIMARY KEY'", null, tableName).Count > 0;
        }

        public static bool VerifyFunctionExists(string functionName)
        {
            return Query("SELECT 1 FROM INFORMATION_SCHEMA.ROUTINES WHERE ROUTINE_NAME=@p0 AND ROUTINE_TYPE='FUNCTION'", null, functionName).Count > 0;
        }

        public static bool IsNullable(string tableName, string columnName)
        {
            // Case-insensitive test for "YES". A column that is not found yields false.
            return Strings("SELECT IS_NULLABLE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME=@p0 AND COLUMN_NAME=@p1", tableName, columnName)
                .Any(v => string.Compare(v, "YES", true) == 0);
        }

        /// <summary>
        /// The declared length of a character column (-1 for max, 0 when the column is not found).
        /// </summary>
        public static int ColumnLength(string tableName, string columnName)
        {
            // FirstOrDefault is null when the column is not found. A non-character column gives
            // DBNull. Both become 0.
            object length = Query("SELECT CHARACTER_MAXIMUM_LENGTH FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME=@p0 AND COLUMN_NAME=@p1", null, tableName, columnName).FirstOrDefault();
            return length == null || length is DBNull ? 0 : Convert.ToInt32(length);
        }

        /// <summary>
        /// The character and text columns of a table, in the CMS database or the one connectionString names.
        /// </summary>
        public static List<string> GetTextColumnsFromTable(string tableName, string connectionString = null)
        {
            return Query("SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME=@p0 AND DATA_TYPE IN ('char','varchar','nchar','nvarchar','text','ntext')", connectionString, tableName)
                .Select(v => v as string).ToList();
        }

        public static List<string> GetForeignKeysByTable(string tableName)
        {
            return Strings("SELECT CONSTRAINT_NAME FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS WHERE TABLE_NAME=@p0 AND CONSTRAINT_TYPE='FOREIGN KEY'", tableName);
        }

        /// <summary>
        /// The constraints on a column: its default and the keys and checks that name it.
        /// </summary>
        public static List<string> GetConstraintNames(string tableName, string columnName)
        {
            // UNION joins the column's default constraint, read from the catalog views, with the
            // constraints that use the column, and drops duplicate names.
            return Strings("SELECT dc.name FROM sys.default_constraints dc JOIN sys.columns c ON c.object_id=dc.parent_object_id AND c.column_id=dc.parent_column_id"
                + " WHERE dc.parent_object_id=OBJECT_ID(@p0) AND c.name=@p1"
                + " UNION SELECT CONSTRAINT_NAME FROM INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE WHERE TABLE_NAME=@p0 AND COLUMN_NAME=@p1", tableName, columnName);
        }

        public static string GetPrimaryKeyConstraint(string tableName, string columnName)
        {
            // Null when the column is in no primary key of the table.
            return Strings("SELECT k.CONSTRAINT_NAME FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS t JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE k ON k.CONSTRAINT_NAME=t.CONSTRAINT_NAME"
                + " WHERE t.TABLE_NAME=@p0 AND k.COLUMN_NAME=@p1 AND t.CONSTRAINT_TYPE='PRIMARY KEY'", tableName, columnName).FirstOrDefault();
        }

        public static string GetSqlServerVersion()
        {
            // Empty string if the server returns no row.
            return Strings("SELECT @@VERSION").FirstOrDefault() ?? string.Empty;
        }

        /// <summary>
        /// ExecuteAlter and ExecuteAlterTable both run the text unchanged with no parameters and
        /// drop Execute's result, so a failure is only logged.
        /// </summary>
        public static void ExecuteAlter(string sql)
        {
            Execute(sql);
        }

        public static void ExecuteAlterTable(string sql)
        {
            Execute(sql);
        }

        public static bool AddPrimaryKey(string tableName, params string[] columnNames)
        {
            // For ("T", "A", "B") this runs "ALTER TABLE [T] ADD PRIMARY KEY ([A], [B])". With no
            // columns it emits "()", which the server rejects, so the result is false.
            return Execute("ALTER TABLE " + Name(tableName) + " ADD PRIMARY KEY (" + string.Join(", ", columnNames.Select(Name)) + ")");
        }

        public static bool CreateIndex(string tableName, string indexName, string columnName)
        {
            // Nonclustered and not unique by default.
            return CreateIndex(tableName, indexName, columnName, INDEX_TYPE.NONCLUSTERED, false);
        }

        public static bool CreateIndex(string tableName, string indexName, string columnName, INDEX_TYPE indexType, bool unique)
        {
            // For example, CLUSTERED_UNIQUE with unique false gives "CREATE UNIQUE CLUSTERED INDEX
            // [I] ON [T] ([C])"; NONCLUSTERED with unique true gives "CREATE UNIQUE NONCLUSTERED
            // INDEX …".
            string kind = indexType == INDEX_TYPE.CLUSTERED || indexType == INDEX_TYPE.CLUSTERED_UNIQUE ? "CLUSTERED" : "NONCLUSTERED";
            return Execute("CREATE " + (unique || indexType == INDEX_TYPE.UNIQUE || indexType == INDEX_TYPE.CLUSTERED_UNIQUE ? "UNIQUE " : "") + kind + " INDEX " + Name(indexName)
                + " ON " + Name(tableName) + " (" + Name(columnName) + ")");
        }

        public static void RenameTable(string tableName, string newTableName)
        {
            // sp_rename takes its names as values, so they are bound as parameters rather than
            // bracketed.
            Execute("EXEC sp_rename @p0, @p1", tableName, newTableName);
        }

        public static void CopyTableContents(string fromTable, string toTable)
        {
            // SELECT * with no column list depends on both tables having matching column order and
            // compatible types.
            Execute("INSERT INTO " + Name(toTable) + " SELECT * FROM " + Name(fromTable));
        }

        public static void DropTable(string tableName)
        {
            Execute("DROP TABLE " + Name(tableName));
        }

        public static void DropConstraint(string tableName, string constraintName)
        {
            Execute("ALTER TABLE " + Name(tableName) + " DROP CONSTRAINT " + Name(constraintName));
        }

        public static void ClearColumnContents(string tableName, string columnName)
        {
            // Sets every row. On a non-nullable column the statement fails and the failure is only
            // logged.
            Execute("UPDATE " + Name(tableName) + " SET " + Name(columnName) + " = NULL");
        }

        /// <summary>
        /// Doubles the single quotes of a text put into a quoted SQL string.
        /// </summary>
        public static string PadSqlTextForEscape(string sqlText)
        {
            // Null and empty text are returned unchanged; for example, O'Neil becomes O''Neil.
            return string.IsNullOrEmpty(sqlText) ? sqlText : sqlText.Replace("'", "''");
        }
    }
}
