/*
 * Converts the stored values of single SQL Server columns in place, row by row, with a
 * caller-supplied conversion delegate. Every run is recorded in an audit table, so columns that
 * are finished or skipped are not converted again. UpdateColumn and UpdateColumns make sure the
 * audit table exists, then DoColumnUpdate works out the attempt number and finds the key columns
 * that identify each row. It reads the whole column into memory as DatabaseRow objects and hands
 * them to UpdateCells, which rewrites them inside one transaction. Setting skip=1 on an audit row
 * marks a column as done for future runs and, while debug logging is on, stops a run in progress.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using CMS.Business.Util;

namespace CMS.Business
{
    public class DatabaseColumnUpdater
    {
        /// <summary>
        /// Audit table name from the most recent DoColumnUpdate call. skip() reads it instead of
        /// taking a parameter, so skip checks use whatever value DoColumnUpdate last set, and all
        /// callers in the process share this one value.
        /// </summary>
        static String _auditTableName = String.Empty;

        /// <summary>
        /// Receives a cell's current value, never DBNull because UpdateCells skips those, and
        /// returns the value to write back. The result must be a type GetSqlDatabaseType can map,
        /// otherwise that row's update throws and the table's update returns false without
        /// committing.
        /// </summary>
        public delegate Object ConvertionLogic(Object data);

        /// <summary>
        /// One row read from the target table: the key cells that locate it, in primaryKeys order,
        /// and the single cell holding the value to convert.
        /// </summary>
        private class DatabaseRow
        {
            private List<TableCell> primaryKeysCells;
            private TableCell dataCell;

            public DatabaseRow()
            {
                primaryKeysCells = new List<TableCell>();
            }

            public void AddPrimaryKey(TableCell tc)
            {
                primaryKeysCells.Add(tc);
            }

            public List<TableCell> PrimaryKeyCells
            {
                get { return primaryKeysCells; }
            }

            public TableCell DataCell
            {
                get { return dataCell; }
                set { dataCell = value; }
            }

            /// <summary>
            /// Debug text only. It throws if DataCell has not been assigned, because it calls
            /// ToString on that cell.
            /// </summary>
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("PKs{");
                foreach (TableCell cell in primaryKeysCells)
                {
                    sb.Append(":" + cell.ToString() + ":");
                }
                sb.Append("}");
                sb.Append(" --> " + dataCell.ToString());
                return sb.ToString();
            }

        }

        /// <summary>
        /// Pairs a column name with the raw value read for it. The value is DBNull.Value for SQL
        /// NULL, and UpdateCells tests for that on both key and data cells.
        /// </summary>
        private class TableCell
        {
            String cellColumnName;
            Object cellContent;

            public TableCell(String colName, Object cellData)
            {
                cellColumnName = colName;
                cellContent = cellData;
            }

            public String CellColumnName
            {
                get { return cellColumnName; }
            }

            public Object CellContent
            {
                get { return cellContent; }
            }

            public override string ToString()
            {
                return cellColumnName + "[" + cellContent.ToString() + "]";
            }

        }

        /*
         * Column Log Table Descriptor:
            tablename, // The original table name
            columnname, // The original column name
            dateconverted, // The date (in ticks) that the conversion was performed
            success, // A success flag indicating the conversion was complete and thereby ok to skip on future runs.
            comment // A change field which can say if the conversion was manually forced to a failure state or whether it just failed and therefore is ready again to re-run.
         */

        private static bool DoColumnUpdate(String table, String columnName, ConvertionLogic convert, String auditTableName, int maxAttempts)
        {
            // Returns true when nothing is left to do (already done or skipped, no key columns, no
            // readable rows) or when the update committed. Returns false on connection failure,
            // too many attempts, a key lookup error or a failed update. Storing the audit table
            // name here is what lets skip() query the right table later in this run.
            _auditTableName = auditTableName;
            int attemptNumber;

            bool success = false;
            DateTime startTime = DateTime.Now;

                // 0 means a success or skip row already exists and -1 means the audit table could
                // not be read. Otherwise the value counts earlier audit rows for this column, with
                // 1 on the first run. Example with maxAttempts 3: a first run writes a start row
                // and a failure row, later runs see 2 and then 3, and the next sees 4 and gives
                // up.
                attemptNumber = GetAttemptNumber(table, columnName, auditTableName);
                if (attemptNumber == 0)
                    return true;
                if (attemptNumber == -1)
                {
                    CMSLogger.Logger.Warn("DB Update: Unable to connect to database");
                    return false;
                }
                if (attemptNumber > maxAttempts)
                {
                    CMSLogger.Logger.Warn("DB Update: We have exceeded the number of reasonable attempts (" + maxAttempts + ") to convert " + table + "." + columnName + " and therefore are giving up.");
                    return false;
                }

                // Null means the key lookup threw, and it is logged as a failure that a later run
                // can retry. An empty list means no usable column was found, which is recorded as
                // success so the column is not tried again.
                List<String> primaryKeys = GetPrimaryKeysForTable(table);

                if (primaryKeys == null)
                {
                    CMSLogger.Logger.Error("DB Update: Failed to find primary key for table '" + table + "'.");
                    OutputUpdateAudit(table, columnName, false, attemptNumber, auditTableName, "Failed to find primary key for table '" + table + "'. Returned null.");

                    return false;
                }

                if (primaryKeys.Count == 0)
                {
                    CMSLogger.Logger.Warn("DB Update: Failed to find primary key for table '" + table + "'.");
                    OutputUpdateAudit(table, columnName, true, attemptNumber, auditTableName, "Failed to find primary key for table '" + table + "'. Returned 0 columns.");
                    return true;
                }

                if(CMSLogger.Logger.IsDebugEnabled)
                    CMSLogger.Logger.Debug("DB Update: Retrieving rows from " + table + "." + columnName);

                // Null covers both a read error, such as a missing column, and a skip request seen
                // while reading. Both are audited as successful, so later runs pass over the
                // column.
                List<DatabaseRow> rowsOfDataForConversion = RetrieveTableRows(table, columnName, primaryKeys);
                if (rowsOfDataForConversion == null)
                {
                    CMSLogger.Logger.Error("DB Update: Failed to return any rows from table '" + table + "'.");
                    OutputUpdateAudit(table, columnName, true, attemptNumber, auditTableName, "Failed to return any rows from table '" + table + "'. Returned null. Ignore.");
                    return true;
                }

                if (rowsOfDataForConversion.Count == 0)
                {
                    if (CMSLogger.Logger.IsDebugEnabled)
                        CMSLogger.Logger.Debug("DB Update: Found no rows in table '" + table + "'.");
                    OutputUpdateAudit(table, columnName, true, attemptNumber, auditTableName, "Found no rows in table '" + table + "'. Returned 0 rows.");
                    return true;
                }

                if (CMSLogger.Logger.IsDebugEnabled)
                    CMSLogger.Logger.Debug("DB Update: Updating " + rowsOfDataForConversion.Count + " rows for " + table + "." + columnName);

                // This is the blocking ugly part.
                success = UpdateCells(table, rowsOfDataForConversion, convert);

            // Elapsed time is the difference in DateTime.Now ticks (100 ns each) since startTime,
            // written into both the log and the audit comment.
            if (success)
            {
                CMSLogger.Logger.Debug("DB Update: " + table + "." + columnName + " took " + (new TimeSpan(DateTime.Now.Ticks - startTime.Ticks).ToString()) + " to complete.");
                OutputUpdateAudit(table, columnName, success, attemptNumber, auditTableName, "Success - '" + new TimeSpan(DateTime.Now.Ticks - startTime.Ticks));
            }
            else
            {
                CMSLogger.Logger.Warn("DB Update: " + table + "." + columnName + " failed after " + (new TimeSpan(DateTime.Now.Ticks - startTime.Ticks).ToString()) + ".");
                OutputUpdateAudit(table, columnName, success, attemptNumber, auditTableName, "Failed - '" + new TimeSpan(DateTime.Now.Ticks - startTime.Ticks));
            }

            return success;
        }

        /// <summary>
        /// Converts one column. The audit table is checked or created first, and if that fails
        /// nothing else runs and false is returned.
        /// </summary>
        public static bool UpdateColumn(String table, String columnName, ConvertionLogic convert, String auditTableName, int maxAttempts)
        {
            // Check to see if the connection is good.
            ConnectionManager.GetInstance().Initialise();

            // Validate the audit-table.
            bool auditTableExists = ValidateDatabaseTable(auditTableName);
            if (!auditTableExists)
            {
                CMSLogger.Logger.Error("DB Update: Unable to create/find database table " + auditTableName + " to update " + table + "." + columnName);
                return false;
            }
            return DoColumnUpdate(table, columnName, convert, auditTableName, maxAttempts);
        }

        /// <summary>
        /// Each entry must be 'table.column'. Pairs already marked as succeeded or skipped in the
        /// audit table are removed from the passed list itself, so the caller sees it shrink. Every
        /// remaining pair is attempted even after one fails, and the result is true only if all of
        /// them returned true.
        /// </summary>
        public static bool UpdateColumns(List<String> arrayOfColumns, ConvertionLogic convert, String auditTableName, int maxAttempts)
        {
            bool allGood = true;

            // Check to see if the connection is good.
            ConnectionManager.GetInstance().Initialise();

            // Validate the audit-table.
            bool auditTableExists = ValidateDatabaseTable(auditTableName);
            if (!auditTableExists)
                return false;

            // We want to speed things up when multiple updates are taking place so we run through
            // the list of updates which have been already completed and remove them from the pending
            // batch.

            StringBuilder query = new StringBuilder();
            // One pass over all finished or skipped audit rows prunes the batch before any
            // per-column work runs.
            query.AppendLine("SELECT tablename, columnname");
            // This and the per-column runs below use auditTableName, the table validated above.
            query.AppendLine("FROM " + auditTableName);
            query.AppendLine("WHERE success=1 OR skip=1");
            SqlConnection con = ConnectionManager.GetInstance().MakeSqlConnection();
            SqlCommand cmd = new SqlCommand(query.ToString(), con);
            try
            {
                con.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    string[] arr =  { (String)reader["tablename"], (String)reader["columnname"] };
                    // List.Remove drops only the first match. A pair listed twice therefore still
                    // reaches DoColumnUpdate once, which then returns true from its own completed
                    // check.
                    if (arrayOfColumns.Contains((String)reader["tablename"] + "." + (String)reader["columnname"]))
                        arrayOfColumns.Remove((String)reader["tablename"] + "." + (String)reader["columnname"]);
                }
            }
            catch (Exception e)
            {
                // A failed lookup aborts the whole batch before any column is converted.
                CMSLogger.Logger.Error("DB Update: Unable to execute reader: " + e);
                return false;
            }
            finally
            {
                if (con.State == ConnectionState.Open)
                    con.Close();
            }

            foreach (String colName in arrayOfColumns)
            {
                // Only the first two dot-separated parts are used, so 'dbo.Table.Col' is read as
                // table 'dbo' and column 'Table'. An entry without a dot throws
                // IndexOutOfRangeException out of this method.
                string[] arr = colName.Split(new Char[] { '.' });

                bool updatedCurrentTable = DoColumnUpdate(arr[0], arr[1], convert, auditTableName, maxAttempts);
                if (!updatedCurrentTable)
                {
                    allGood = false;
                }
            }

            return allGood;
        }

        /// <summary>
        /// Returns the primary-key column names in ordinal order. When the table has no primary key
        /// constraint, it returns every column whose type is not ntext or image, treating the whole
        /// row as its key. Null signals an exception. Matching is by table name only, without
        /// schema.
        /// </summary>
        static List<String> GetPrimaryKeysForTable(String tableName)
        {
            List<String> primaryKeys = new List<String>();

            // Try to load the key using the key columns.
            StringBuilder query = new StringBuilder();
            query.AppendLine("SELECT KU.COLUMN_NAME");
            query.AppendLine("FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS AS TC");
            query.AppendLine("INNER JOIN");
            query.AppendLine("INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS KU");
            query.AppendLine("ON TC.CONSTRAINT_TYPE = 'PRIMARY KEY' AND");
            query.AppendLine("TC.CONSTRAINT_NAME = KU.CONSTRAINT_NAME");
            query.AppendLine("WHERE KU.TABLE_NAME=@tableName");
            query.AppendLine("ORDER BY KU.TABLE_NAME, KU.ORDINAL_POSITION");

            SqlCommand comm = new SqlCommand(query.ToString(), ConnectionManager.GetInstance().MakeSqlConnection());
            comm.Parameters.AddWithValue("@tableName", tableName ?? String.Empty);
            try
            {
                comm.Connection.Open();
                SqlDataReader reader = comm.ExecuteReader();

                while (reader.Read())
                {
                    primaryKeys.Add((String)reader["COLUMN_NAME"]);
                }

                if (!reader.IsClosed)
                    reader.Close();
                
                comm.Connection.Close();

                // A table with a declared primary key stops here; the second query runs only when
                // none was found.
                if (primaryKeys.Count != 0)
                    return primaryKeys;


                // Just try all columns asserting the primary key is the set of all columns.
                StringBuilder query2 = new StringBuilder();
                query2.AppendLine("SELECT *");
                query2.AppendLine("FROM INFORMATION_SCHEMA.COLUMNS");
                query2.AppendLine("WHERE TABLE_NAME=@tableName");

                comm = new SqlCommand(query2.ToString(), ConnectionManager.GetInstance().MakeSqlConnection());
                comm.Parameters.AddWithValue("@tableName", tableName ?? String.Empty);
                comm.Connection.Open();
                reader = comm.ExecuteReader();

                while (reader.Read())
                {
                    String datatype = (String) reader["DATA_TYPE"];
                    // ntext and image values cannot be compared with = in SQL Server, so they
                    // would break the WHERE clause that UpdateCells builds from these columns.
                    if (datatype.Equals("ntext") || datatype.Equals("image"))
                        continue;
                    primaryKeys.Add((String)reader["COLUMN_NAME"]);
                }

                reader.Close();
                comm.Connection.Close();

                // This list can still be empty, for a table that does not exist or has only ntext
                // or image columns, and DoColumnUpdate records that case as done.
                return primaryKeys;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("DB Update: Exception thrown while trying to find primary key for table '" + tableName + "' : " + e);
                return null;
            }
            finally
            {
                if (comm != null && comm.Connection.State == ConnectionState.Open)
                {
                    comm.Connection.Close();
                }
            }
        }

        /// <summary>
        /// Reads every row of the table into memory, keeping the target column value plus each key
        /// column value. Returns null on any exception or when a skip request is seen.
        /// </summary>
        static List<DatabaseRow> RetrieveTableRows(string tableName, string columnName, List<String> primaryKeys)
        {
            List<DatabaseRow> databaseRows = new List<DatabaseRow>();

            // Here we retrieve the rows for the columnname
            StringBuilder query = new StringBuilder();
            // Append without a line break lets FormatForSql continue the select list. For column
            // 'Created' and keys [Id, Rev], the query starts 'SELECT Created, Id, Rev'.
            query.Append("SELECT " + columnName);
            query.AppendLine(FormatForSql(primaryKeys));
            query.AppendLine("FROM " + tableName);
            SqlCommand comm = new SqlCommand(query.ToString(), ConnectionManager.GetInstance().MakeSqlConnection());
            try
            {
                comm.Connection.Open();
                SqlDataReader reader = comm.ExecuteReader();

                DatabaseRow newRow;
                TableCell rowCell;
                long lastMessageTimeTicks = DateTime.Now.Ticks;
                long rowCount = 0;
                while (reader.Read())
                {
                    rowCount++;
                    newRow = new DatabaseRow();
                    foreach (String colName in primaryKeys)
                    {
                        // Key cells are added in primaryKeys order, and UpdateCells builds its
                        // WHERE clause from them in the same order.
                        rowCell = new TableCell(colName, reader[colName]);
                        newRow.AddPrimaryKey(rowCell);
                    }
                    rowCell = new TableCell(columnName, reader[columnName]);
                    newRow.DataCell = rowCell;
                    databaseRows.Add(newRow);

                    // Print out a message once in a while...
                    if (CMSLogger.Logger.IsDebugEnabled)
                        // 5 seconds
                        if (DateTime.Now.Ticks - lastMessageTimeTicks > 50000000)
                        {
                            // 50,000,000 ticks of 100 ns is 5 seconds. The skip check inside this
                            // block runs only when debug logging is enabled, so with debug off a
                            // skip request cannot interrupt the read.
                            lastMessageTimeTicks = DateTime.Now.Ticks;
                            CMSLogger.Logger.Debug("DB Update: Read " + rowCount + " rows from " + tableName + "." + columnName + " from DB so far.");
                            if (skip(tableName, columnName))
                            {
                                CMSLogger.Logger.Debug("DB Update: User requested '" + tableName + "." + columnName + "' be skipped by setting skip bit in database to 1.");
                                return null;
                            }
                        }
                }

                reader.Close();
                comm.Connection.Close();

                return databaseRows;
            }
            catch (Exception)
            {
                CMSLogger.Logger.Warn("DB Update: The column " + tableName + "." + columnName + " does not appear to exist.");
                return null;
            }
            finally
            {
                if (comm != null && comm.Connection.State == ConnectionState.Open)
                {
                    comm.Connection.Close();
                }
            }
        }

        /// <summary>
        /// Writes convert's result back to each row through one transaction, and every row's UPDATE
        /// must touch exactly one row. Otherwise an exception sends control to the catch block and
        /// false is returned without committing. A skip request seen at a progress check rolls back
        /// and returns false. Rows whose data cell is DBNull are counted but not updated.
        /// </summary>
        static bool UpdateCells(String tableName, List<DatabaseRow> databaseRows, ConvertionLogic convert)
        {
            bool success = true;

            SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection();
            connection.Open();

            // All updates share this transaction on a single connection, so the converted values
            // are committed together only at the end.
            SqlTransaction transaction = connection.BeginTransaction("UpdateDateTimeTransaction");
            try
            {
                SqlCommand cmd;

                long lastMessageTicks = DateTime.Now.Ticks;
                long rowCount = 0;
                long timeAtStart = lastMessageTicks;
                foreach (DatabaseRow row in databaseRows)
                {
                    rowCount++;
                    // A NULL value has nothing to convert and no type to map.
                    if (row.DataCell.CellContent is DBNull)
                        continue;
                    // A new command per row keeps each row's parameters separate from the previous
                    // row's.
                    cmd = cmd = new SqlCommand();
                    cmd.Connection = connection;
                    cmd.Transaction = transaction;

                    StringBuilder cmdBuilder = new StringBuilder();
                    // Table and column names are concatenated into the text, while values go in as
                    // parameters named after their key columns. For example, key Id gives '...
                    // WHERE (1=1)  AND (Id= @Id )'. The (1=1) lets every key condition be appended
                    // uniformly with AND.
                    cmdBuilder.Append("UPDATE " + tableName + " ");
                    cmdBuilder.Append("SET [" + row.DataCell.CellColumnName + "]=@updatedvalue ");
                    cmdBuilder.Append("WHERE (1=1) ");
                    foreach (TableCell key in row.PrimaryKeyCells)
                    {
                        // A NULL key value never matches =, so it is matched with IS NULL instead.
                        if (key.CellContent is DBNull)
                            cmdBuilder.Append(" AND (" + key.CellColumnName + " IS NULL ) ");
                        else
                            cmdBuilder.Append(" AND (" + key.CellColumnName + "= @" + key.CellColumnName + " ) ");
                    }
                    cmd.CommandText = cmdBuilder.ToString();
                    // Parameters are added only for non-null keys, matching the IS NULL conditions
                    // above, which take no parameter.
                    foreach (TableCell key in row.PrimaryKeyCells)
                    {
                        if (key.CellContent is DBNull)
                            continue;
                        // The key value is passed with the type GetSqlDatabaseType maps from its
                        // runtime type, so a key of an unmapped type such as byte[] makes the
                        // whole update return false.
                        cmd.Parameters.Add("@" + key.CellColumnName, GetSqlDatabaseType(key.CellContent)).Value = key.CellContent;
                    }
                    // The conversion runs inside the try, so an exception from the delegate also
                    // ends in the catch block with false.
                    Object validObject = convert(row.DataCell.CellContent);
                    cmd.Parameters.Add("@updatedvalue", GetSqlDatabaseType(validObject)).Value = validObject;

                    // Should never be greater than 1...
                    int affect = cmd.ExecuteNonQuery();
                    // Exactly one affected row is required. 0 means the row changed or vanished
                    // since it was read. More than 1 means the key columns do not single out a
                    // row, for example duplicate rows when all columns act as the key.
                    if (affect != 1)
                        throw new Exception("DB Update: Unable to execute update as update would affect " + affect + " rows!");

                    // Print out a message once in a while...
                    if (CMSLogger.Logger.IsDebugEnabled)
                        // 5 seconds
                        if (DateTime.Now.Ticks - lastMessageTicks > 50000000)
                        {
                            lastMessageTicks = DateTime.Now.Ticks;
                            // Estimate example: 250 of 1000 rows after 60 seconds gives progress
                            // 0.25 and an estimated total of 240 seconds. The ETA is then start
                            // plus 240 s, and "3.00 est mins remaining" is shown. Below 10%
                            // progress no estimate is shown.
                            double doubleProgress = Convert.ToDouble(rowCount) / Convert.ToDouble(databaseRows.Count);
                            double timeTakenSoFar = (lastMessageTicks - timeAtStart);
                            double timeTakenForTotal = timeTakenSoFar / doubleProgress;
                            long estimatedCompletion = timeAtStart + Convert.ToInt64(timeTakenForTotal);
                            string timeRemaining;
                            if (doubleProgress < 0.1)
                            {
                                timeRemaining = "calculating time remaining";
                            }
                            else
                            {
                                if (new TimeSpan(estimatedCompletion - lastMessageTicks).TotalMinutes >= 1)
                                {
                                    timeRemaining = new TimeSpan(estimatedCompletion - lastMessageTicks).TotalMinutes.ToString("F") + " est mins remaining";
                                }
                                else
                                {
                                    timeRemaining = new TimeSpan(estimatedCompletion - lastMessageTicks).TotalSeconds.ToString("F") + " est secs remaining";
                                }
                            }
                            // The percentage uses integer division, so 999 of 1000 rows prints
                            // 99%.
                            CMSLogger.Logger.Debug("DB Update: Updating " + tableName + "." + row.DataCell.CellColumnName + " : " + ((rowCount * 100) / databaseRows.Count) + "%.  ETA " + (new DateTime(estimatedCompletion)) + " (" + timeRemaining + "). " + rowCount + " of " + databaseRows.Count + " completed.");
                            if (skip(tableName, row.DataCell.CellColumnName))
                            {
                                CMSLogger.Logger.Debug("DB Update: User requested '" + tableName + "." + row.DataCell.CellColumnName + "' be skipped by setting skip bit in database to 1.");
                                transaction.Rollback();
                                return false;
                            }
                        }
                }

                transaction.Commit();
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("DB Update: Attempting rollback for table '" + tableName);
                CMSLogger.Logger.Error("DB Update: Failed to run all updates for table '" + tableName + "'. " + e);
                return false;
            }
            finally
            {
                if (connection != null && connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }

            return success;
        }

        /// <summary>
        /// Maps a value's runtime type to the SqlDbType used for its parameter; short is sent as
        /// Int. Any other type, including a null value, ends in the else branch and throws.
        /// </summary>
        static SqlDbType GetSqlDatabaseType(Object obj)
        {
            if (obj is DateTime)
            {
                return SqlDbType.DateTime;
            }
            else if (obj is decimal)
            {
                return SqlDbType.Decimal;
            }
            else if (obj is int || obj is short || obj is Int32)
            {
                return SqlDbType.Int;
            }
            else if (obj is Int64)
            {
                return SqlDbType.BigInt;
            }
            else if (obj is bool)
            {
                return SqlDbType.Bit;
            }
            else if (obj is double)
            {
                return SqlDbType.Float;
            }
            else if (obj is string)
            {
                return SqlDbType.NVarChar;
            }
            else if (obj is Guid)
            {
                return SqlDbType.UniqueIdentifier;
            }
            else
            {
                CMSLogger.Logger.Error("DB Update: No database type found for " + obj.GetType());
                throw new Exception("No database type found for  " + obj.GetType());
            }
        }

        /// <summary>
        /// Prefixes every name with ', '. An empty list gives an empty string, leaving the select
        /// list as just the target column.
        /// </summary>
        static String FormatForSql(List<String> columnNames)
        {
            StringBuilder builder = new StringBuilder();
            foreach (String colName in columnNames)
            {
                builder.Append(", " + colName);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Creates the table.
        /// </summary>
        /// 
        static bool ValidateDatabaseTable(String auditTableName)
        {
            // Returns true when an object with this name already exists in sysobjects, where any
            // object type counts, not only a table. Otherwise it tries to create the audit table
            // and returns whether that worked. An error during the existence check returns false
            // without attempting creation.
            SqlConnection con = ConnectionManager.GetInstance().MakeSqlConnection();
            if (con == null)
                return false;

            try
            {
                con.Open();
                SqlCommand com2 = new SqlCommand(null, con);
                com2.CommandText = "SELECT * FROM sysobjects WHERE name=@name";
                com2.Parameters.AddWithValue("@name", auditTableName ?? String.Empty);
                con.Close();
                con.Open();
                SqlDataReader reader = com2.ExecuteReader();
                bool returnValue = reader.Read();
                reader.Close();
                con.Close();
                if (returnValue) return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (con != null && con.State == ConnectionState.Open)
                    con.Close();
            }

            SqlCommand cmd = new SqlCommand(null, con);

            StringBuilder sql = new StringBuilder();
            // This layout matches what the rest of the class reads and writes: success and skip
            // flags, plus dateconverted holding UTC ticks. dateconverted, tablename and columnname
            // together form the key, so each audit row is told apart by its insert time.
            sql.AppendLine("CREATE TABLE " + auditTableName + "(");
            sql.AppendLine("tablename [NVarChar](80) NOT NULL,");
            sql.AppendLine("columnname [NVarChar](80) NOT NULL,");
            sql.AppendLine("dateconverted decimal,");
            sql.AppendLine("success bit,");
            sql.AppendLine("comment [NVarChar](255),");
            sql.AppendLine("skip bit default 'false'");
            sql.AppendLine("CONSTRAINT pk_TableColumn PRIMARY KEY (tablename, columnname, dateconverted)");
            sql.AppendLine(") ON [PRIMARY]");

            cmd.CommandText = sql.ToString(); ;

            try
            {
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
            finally
            {
                // Close connection.
                if (cmd.Connection != null && cmd.Connection.State == ConnectionState.Open)
                {
                    cmd.Connection.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Returns 0 if the column is already finished or skipped, and -1 if the database cannot be
        /// reached or queried. Otherwise it returns the number of audit rows for the column. On the
        /// very first run it writes a 'started' row and returns 1.
        /// </summary>
        static int GetAttemptNumber(String table, String columnName, String auditTableName)
        {
            SqlConnection con = ConnectionManager.GetInstance().MakeSqlConnection();
            try
            {
                if (con == null)
                {
                    return -1;
                }
                con.Open();

                // We try to early-out if the conversion has already been completed by another server.
                SqlCommand completedCommand = new SqlCommand(null, con);
                StringBuilder completedBuilder = new StringBuilder();
                completedBuilder.AppendLine("SELECT * FROM " + auditTableName + " ");
                completedBuilder.AppendLine("WHERE tablename = @table");
                completedBuilder.AppendLine("AND columnname = @column");
                completedBuilder.AppendLine("AND (success = '1' OR skip = '1') ");
                completedCommand.CommandText = completedBuilder.ToString();
                completedCommand.Parameters.AddWithValue("@table", table ?? String.Empty);
                completedCommand.Parameters.AddWithValue("@column", columnName ?? String.Empty);
                con.Close();
                con.Open();
                SqlDataReader completedReader = completedCommand.ExecuteReader();
                // Any matching row, written by this or another server, means the job is done, and
                // no start row is written.
                bool hasJobBeenCompleted = completedReader.Read();
                completedReader.Close();
                con.Close();
                if (hasJobBeenCompleted) return 0;

                // Else we work out the attempt number.
                SqlCommand selectCmd = new SqlCommand(null, con);
                StringBuilder builder = new StringBuilder();
                builder.AppendLine("SELECT COUNT(*) AS attemptnumber ");
                builder.AppendLine("FROM " + auditTableName);
                builder.AppendLine("WHERE tablename = @table AND ");
                builder.AppendLine("columnname = @column");
                selectCmd.CommandText = builder.ToString();
                selectCmd.Parameters.AddWithValue("@table", table ?? String.Empty);
                selectCmd.Parameters.AddWithValue("@column", columnName ?? String.Empty);
                con.Open();
                SqlDataReader reader = selectCmd.ExecuteReader();
                bool returnValue = reader.Read();
                int attemptNumber = 1;
                if (returnValue)
                {
                    // COUNT(*) comes back as int, so the direct cast holds. It counts every audit
                    // row for the pair, failure and start rows included.
                    attemptNumber = (int)reader["attemptnumber"];
                }
                reader.Close();
                con.Close();

                // If we are going to run, then output an audit message for starting.
                if (attemptNumber == 0)
                {
                    // The start row makes the next COUNT(*) include this run, even if the process
                    // stops before writing its result.
                    OutputUpdateAudit(table, columnName, false, attemptNumber, auditTableName, "First attempted started");
                    attemptNumber++;
                }

                return attemptNumber;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Unable to read attempt number from database : " + e);
                return -1;
            }
            finally
            {
                if (con != null && con.State == ConnectionState.Open)
                {
                    con.Close();
                }
            }
        }

        /// <summary>
        /// Appends one audit row stamped with the current UTC ticks, with skip always false.
        /// Failures are only logged, and the callers in this class ignore the returned flag.
        /// </summary>
        static bool OutputUpdateAudit(String tableName, String columnName, bool success, int attemptNo, String auditTableName, String comment)
        {
            SqlConnection con = ConnectionManager.GetInstance().MakeSqlConnection();
            SqlCommand cmd = null;
            cmd = new SqlCommand(null, con);
            cmd.CommandText = "INSERT INTO " + auditTableName + "  (tablename, columnname, dateconverted, success, comment, skip) VALUES (@tableName, @columnName, @date, @success, @comment, @skip)";
            cmd.Parameters.Add("@tablename", SqlDbType.NVarChar, 80).Value = tableName;
            cmd.Parameters.Add("@columnname", SqlDbType.NVarChar, 80).Value = columnName;
            cmd.Parameters.Add("@date", SqlDbType.Decimal).Value = DateTime.UtcNow.Ticks;
            cmd.Parameters.Add("@success", SqlDbType.Bit).Value = success;
            cmd.Parameters.Add("@comment", SqlDbType.NVarChar, 255).Value = comment;
            cmd.Parameters.Add("@skip", SqlDbType.Bit).Value = false;

            lock (con)
            {
                try
                {
                    con.Open();
                    cmd.ExecuteNonQuery();
                    return true;
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("DB Update: Failed to create database update entry " + tableName + "." + columnName, e);
                    return false;
                }
                finally
                {
                    if (con.State == ConnectionState.Open)
                    {
                        con.Close();
                    }
                }
            }
        }

        /// <summary>
        /// True when any audit row for the pair has skip=1, read from the shared _auditTableName.
        /// Any error returns false, so a failed check lets the work continue.
        /// </summary>
        static bool skip(String table, String columnName)
        {
            SqlConnection con = ConnectionManager.GetInstance().MakeSqlConnection();
            try
            {
                if (con == null)
                {
                    return false;
                }
                con.Open();

                SqlCommand completedCommand = new SqlCommand(null, con);
                StringBuilder completedBuilder = new StringBuilder();
                completedBuilder.AppendLine("SELECT * FROM " + _auditTableName + " ");
                completedBuilder.AppendLine("WHERE tablename = @table");
                completedBuilder.AppendLine("AND columnname = @column");
                completedBuilder.AppendLine("AND (skip = '1') ");
                completedCommand.CommandText = completedBuilder.ToString();
                completedCommand.Parameters.AddWithValue("@table", table ?? String.Empty);
                completedCommand.Parameters.AddWithValue("@column", columnName ?? String.Empty);
                con.Close();
                con.Open();
                SqlDataReader completedReader = completedCommand.ExecuteReader();
                bool hasJobBeenCompleted = completedReader.Read();
                completedReader.Close();

                if (hasJobBeenCompleted)
                {
                    return true;
                }

                // Else this job hasn't been skipped.
                return false;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (con != null && con.State == ConnectionState.Open)
                {
                    con.Close();
                }
            }
        }
    }
}
