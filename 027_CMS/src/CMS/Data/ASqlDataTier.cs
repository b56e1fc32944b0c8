/*
 * Checks and repairs a SQL Server schema when a data tier is built, then offers helpers that
 * subclasses use while upgrading it. The constructor calls ValidateDatabase, which first runs the
 * PerformDbUpgrade hook. It then walks the table descriptors from the subclass: a missing table is
 * created from its SQL, missing columns are found through sp_columns and added with their ALTER
 * SQL, and the optional hooks run around these steps. Failures are logged and folded into one
 * boolean, and a false result makes the constructor throw. Each helper makes its own connection
 * from ConnectionManager and closes it before returning, so calls share no open connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Config;

namespace CMS.Data
{
    /// <summary>
    /// Base sql data tier used to perform database validation and past value calls.
    /// </summary>
    public abstract class ASqlDataTier
    {
        /// <summary>
        /// gets all table descriptors for the implemented data tier
        /// </summary>
        protected abstract List<TableDescriptor> GetTableDescriptors();

        /// <summary>
        /// Always validates. Because it runs in the base constructor, the virtual ValidateDatabase
        /// and the abstract GetTableDescriptors run before the derived constructor body, so they
        /// cannot rely on fields that body sets. A false result is logged and turned into a
        /// CMSException.
        /// </summary>
        public ASqlDataTier()
        {
            if (!ValidateDatabase())
            {
                string error = "The database is out of sync and cannot be automatically upgraded.";
                CMSLogger.Logger.Error(error);
                throw new CMSException(error);
            }
        }

        /// <summary>
        /// Passing false skips validation completely, so no connection is made and no upgrade hook
        /// runs. Passing true behaves like the parameterless constructor.
        /// </summary>
        public ASqlDataTier(bool validate)
        {
            if (validate)
            {
                if (!ValidateDatabase())
                {
                    string error = "The database is out of sync and cannot be automatically upgraded.";
                    CMSLogger.Logger.Error(error);
                    throw new CMSException(error);
                }
            }
        }

        /// <summary>
        /// Maps a database null to a C# null so callers can use a plain null check or an as-cast.
        /// Any other value is returned boxed from the reader's indexer.
        /// </summary>
        protected object ConvertDBNull(SqlDataReader reader, int columnIndex)
        {
            if (reader.IsDBNull(columnIndex))
            {
                return null;
            }

            return reader[columnIndex];
        }

        /// <summary>
        /// Checks run in this order: table name, then an existing key (a database query), then the
        /// column list. A table that already has a primary key therefore raises ArgumentException
        /// before columnNames is examined. The actual ALTER is done by SqlUtil, whose boolean is
        /// returned as is.
        /// </summary>
        protected bool AddPrimaryKey(string tableName, params string[] columnNames)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentException("tableName cannot be null or empty");
            }

            if (SqlUtil.VerifyPrimaryKeyExists(tableName))
            {
                throw new ArgumentException("Table '" + tableName + "' already has a primary key");
            }

            if (columnNames == null)
            {
                throw new ArgumentException("columnNames cannot be null");
            }

            if (columnNames.Length == 0)
            {
                throw new ArgumentException("columnNames must contain at least 1 element");
            }

            return SqlUtil.AddPrimaryKey(tableName, columnNames);
        }

        /// <summary>
        /// This wrapper and the next two pass straight through to SqlUtil so that subclasses, for
        /// example in PostTableVerifyHook or PerformDbUpgrade, can check and add indexes without
        /// referring to SqlUtil.
        /// </summary>
        protected bool VerifyIndexExists(string indexName)
        {
            return SqlUtil.VerifyIndexExists(indexName);
        }

        protected bool VerifyPrimaryKeyExists(string tableName)
        {
            return SqlUtil.VerifyPrimaryKeyExists(tableName);
        }

        protected bool CreateIndex(string tableName, string indexName, string columnName, SqlUtil.INDEX_TYPE indexType, bool unique)
        {
            return SqlUtil.CreateIndex(tableName, indexName, columnName, indexType, unique);
        }

        /// <summary>
        /// Returns false at once if the upgrade hook fails, before any table is checked. Otherwise
        /// every descriptor is processed even after an earlier one fails, and the result is true
        /// only if every table and column was present or could be created.
        /// </summary>
        protected virtual bool ValidateDatabase()
        {
            if (!PerformDbUpgrade())
            {
                return false;
            }

            bool allFixed = true;

            List<TableDescriptor> tableDescriptors = GetTableDescriptors();
            foreach (TableDescriptor tableDescriptor in tableDescriptors)
            {
                if (!ValidateTableExists(tableDescriptor.Tablename))
                {
                    CMSLogger.Logger.Warn("Table '" + tableDescriptor.Tablename + "' does not exist.");
                    if (!CreateTable(tableDescriptor.CreateTableSql))
                    {
                        CMSLogger.Logger.Error("Unable to create table '" + tableDescriptor.Tablename + "' failed.");
                        allFixed = false;
                        // The table could not be created, so its column check is skipped and it
                        // counts as a failure.
                        continue;
                    }
                }

                if (!ValidateAndCreateColumns(tableDescriptor.Tablename, tableDescriptor.TableColumns))
                {
                    CMSLogger.Logger.Error("Unable to validate columns for table '" + tableDescriptor.Tablename + "'.");
                    allFixed = false;
                }
                else
                {

                    // The post-verify hook runs only when all columns of the table exist or were
                    // added. It does not run after a column failure.
                    if (tableDescriptor.PostTableVerifyHook != null)
                    {
                        tableDescriptor.PostTableVerifyHook();
                    }

                    CMSLogger.Logger.Info("Database table '" + tableDescriptor.Tablename + "' and columns validated.");
                }
            }

            return allFixed;
        }

        protected bool ValidateTableExists(string tableName)
        {
            SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection();
            if (conn == null)
            {
                CMSLogger.Logger.Error("Unable to get an SQL connect. Unable to validate database");
                return false;
            }
            // A connection that cannot be opened throws here rather than returning false.
            conn.Open();
            SqlCommand checkTableExists = new SqlCommand(null, conn);
            checkTableExists.CommandText = GetFindTableSql(tableName);
            checkTableExists.Parameters.AddWithValue("@tableName", tableName == null ? DBNull.Value : tableName.Trim());

            SqlDataReader reader = checkTableExists.ExecuteReader();
            bool tableExists = reader.Read();
            reader.Close();
            conn.Close();

            return tableExists;
        }

        /// <summary>
        /// Runs the given DDL as is. A SqlException is logged and reported as false, while other
        /// exceptions propagate. The finally block closes the connection in both cases.
        /// </summary>
        protected bool CreateTable(string createTableSql)
        {
            if (createTableSql == null)
            {
                throw new ArgumentException("Create table name cannot be null.");
            }

            SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection();
            if (conn == null)
            {
                CMSLogger.Logger.Error("Unable to get an SQL connect. Unable to validate database");
                return false;
            }
            try
            {
                SqlCommand createTable = new SqlCommand(createTableSql, conn);
                conn.Open();
                createTable.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                CMSLogger.Logger.Error("Unable to create table with SQL - " + createTableSql, ex);
                return false;
            }
            finally
            {
                conn.Close();
            }
            CMSLogger.Logger.Info("Successfully created table with SQL - " + createTableSql);

            return true;
        }

        /// <summary>
        /// A null or empty table name or a null column list means there is nothing to check, so the
        /// method returns true. Existing column names are read with the sp_columns stored procedure
        /// before any ALTER runs.
        /// </summary>
        protected bool ValidateAndCreateColumns(string tableName, List<TableDescriptor.ColumnDescriptor> columns)
        {
            if (string.IsNullOrEmpty(tableName) || columns == null)
            {
                return true;
            }

            SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection();
            if (conn == null)
            {
                CMSLogger.Logger.Warn("Unable to get an SQL connection. Unable to validate database");
                return false;
            }
            conn.Open();
            SqlCommand tableColumns = new SqlCommand("sp_columns", conn);
            tableColumns.CommandType = CommandType.StoredProcedure;
            tableColumns.Parameters.AddWithValue("@table_name", tableName);
            SqlDataReader reader = tableColumns.ExecuteReader();

            List<string> currentColumns = new List<string>();
            while (reader.Read())
            {
                // Names are lowercased here and at the lookup below, so the match ignores case.
                // For example, a descriptor column "UserName" counts as present when the table has
                // "username".
                currentColumns.Add((reader["COLUMN_NAME"] as string).ToLower());
            }
            reader.Close();
            conn.Close();

            bool allColumnsFixed = true;
            foreach (TableDescriptor.ColumnDescriptor column in columns)
            {
                bool columnExists = currentColumns.Contains(column.ColumnName.ToLower());
                if (!columnExists)
                {
                    CMSLogger.Logger.Warn("Column '" + column.ColumnName + "' is missing from table '" + tableName + "'.");

                    // The pre-create hook runs only for a column that is missing, just before its
                    // ALTER. It runs in the caller's thread with no transaction around the two
                    // steps.
                    if (column.preColumnCreateHook != null)
                    {
                        column.preColumnCreateHook();
                    }

                    // The same connection object is reopened for each missing column and closed in
                    // the finally block, so each ALTER runs on its own short-lived connection.
                    conn.Open();
                    SqlCommand alterTable = new SqlCommand(column.CreateColumnSql, conn);
                    //increase the command time out
                    int cmdTimeOutSeconds = CMSConfigurationSettings.GetConfigInt("cms.sql.altercommand.timeout.seconds", 6000);
                    // Adding a column to a large table can take a long time, so the timeout comes
                    // from configuration and defaults to 6000 seconds.
                    alterTable.CommandTimeout = cmdTimeOutSeconds;
                    try
                    {
                        alterTable.ExecuteNonQuery();
                        // The version text is included in the log message only when VersionAdded
                        // is set.
                        CMSLogger.Logger.Info("Column '" + column.ColumnName 
                            + (column.VersionAdded != null ? "', defined in version '" + column.VersionAdded : String.Empty) +
                            "', has been added to table '" + tableName 
                            + "' with SQL command - " + column.CreateColumnSql);
                    }
                    catch (SqlException ex)
                    {
                        CMSLogger.Logger.Error("Failed to add column '" + column.ColumnName + "' to table '" + tableName + "' with SQL command - " + column.CreateColumnSql, ex);
                        allColumnsFixed = false;
                    }
                    finally
                    {
                        conn.Close();
                    }

                    // The post-create hook also runs when the ALTER failed, so hook code cannot
                    // assume the column now exists.
                    if (column.postColumnCreateHook != null)
                    {
                        column.postColumnCreateHook();
                    }
                }
            }

            return allColumnsFixed;
        }
        /// <summary>
        /// You can use this method in your implementation of ValidateDatabase to perform data updates prior to
        /// any table or column verification.
        /// </summary>
        protected virtual bool PerformDbUpgrade()
        {
            // The default does nothing and lets validation continue. An override that returns
            // false stops ValidateDatabase before any table is checked.
            return true;
        }
        /// <summary>
        /// Used by post update methods to update column size to new size if old size is less than new size.
        /// To use this method; during implemenation of PerformDbUpdate 
        /// in an override of PerformDbUpdate, call this method for each table/column to upgrade.
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        /// <param name="newSize"></param>
        protected void AlterColumnSize(string tableName, string columnName, int newSize)
        {
            //now check to see if the varchar(200) column size needs to be updated
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                // If no connection is available, the method returns silently and changes nothing.
                if (conn == null) { return; }
                conn.Open();

                // Get the column to check the size
                SqlCommand tableColumn = new SqlCommand(null, conn);
                // Filters sp_columns to the one column. In each result row, ordinal 5 gives the
                // type name and ordinal 6 the size read below.
                tableColumn.CommandText = "sp_columns @table_name=@tableName, @column_name=@columnName";
                tableColumn.Parameters.AddWithValue("@tableName", tableName == null ? DBNull.Value : tableName);
                tableColumn.Parameters.AddWithValue("@columnName", columnName == null ? DBNull.Value : columnName);
                SqlDataReader reader = tableColumn.ExecuteReader();

                int charSize = -1;
                bool isVarChar = false;
                bool isNVarChar = false;
                // Only varchar and nvarchar rows set charSize. For any other type it stays -1 and
                // the method returns without altering anything.
                while (reader.Read())
                {
                    isVarChar = string.Compare(reader.GetString(5), "varchar", true) == 0;
                    isNVarChar = string.Compare(reader.GetString(5), "nvarchar", true) == 0;
                    if (!isVarChar && !isNVarChar) { continue; }

                    charSize = reader.GetInt32(6);
                }
                reader.Close();
                conn.Close();

                // varchar(200) should be 200
                if (charSize == -1 || charSize >= newSize)
                {
                    // The method only ever widens a column. For example, a varchar(100) column
                    // with newSize 200 goes on to the ALTER, while a varchar(200) or varchar(255)
                    // column stops here.
                    return;
                }

                // Build column upgrade sql
                // Size needs to be increased
                conn.Open();
                // The existing type family is kept, so an nvarchar column stays nvarchar after
                // resizing.
                string sql = isVarChar 
                    ? "alter table [{0}] alter column [{1}] [varChar]({2})" 
                    : "alter table [{0}] alter column [{1}] nvarchar({2})";
                // Any closing bracket in a name is doubled so the name stays inside its bracketed
                // identifier. newSize is an int, so it is formatted as digits only.
                string alterColumn = string.Format(sql, tableName.Replace("]", "]]"), columnName.Replace("]", "]]"), newSize);
                SqlCommand updateCommand = new SqlCommand(alterColumn, conn);
                // There is no catch here, so a SqlException reaches the caller, and the using
                // block disposes the connection.
                updateCommand.ExecuteNonQuery();

                conn.Close();
            }
        }
        /// <summary>
        /// Doubles single quotes so the text can sit inside a T-SQL string literal, for example
        /// it's becomes it''s. Null and empty input are returned unchanged.
        /// </summary>
        protected string PadSqlTextForEscape(string sqlText)
        {
            if (string.IsNullOrEmpty(sqlText))
            {
                return sqlText;
            }

            return sqlText.Replace("'", "''");
        }



        private string GetFindTableSql(string tableName)
        {
            if (tableName == null)
            {
                return null;
            }

            StringBuilder sql = new StringBuilder("SELECT * FROM sysobjects WHERE name=@tableName");

            return sql.ToString();
        }
    }
}
