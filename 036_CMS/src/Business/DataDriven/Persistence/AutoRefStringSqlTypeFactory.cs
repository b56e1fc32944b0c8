/*
 * Supplies an NVarChar column whose value, when a save finds it unset, is built from a counter
 * kept in a separate one-row int table, optionally placed into a format string that may hold date
 * tokens. ToSqlParameter calls GetNextSequenceNumber. That method reads the counter, builds the
 * counter table or column from the model's seqstart, seqtable and seqtablecolumn settings when the
 * read throws, then has IncrementSeqNumber raise the stored value and return it. Each database
 * step opens and closes its own connection from ConnectionManager. The table helpers repeat those
 * of AutoRefIncrementSqlTypeFactory, but this class takes no process-wide lock around the
 * sequence.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using System.Collections;
using CMS.Business.Util;
using System.Text.RegularExpressions;
using System.Collections.Concurrent;

namespace CMS.Business.DataDriven.Persistence
{
    /// <summary>
    /// Summary description for AutoRefStringSQLTypeFactory.
    /// </summary>
    public class AutoRefStringSqlTypeFactory : ASqlTypeFactoryEx
    {
        /// <summary>
        /// The query selects the column with no aggregate. GetCurrentSeqNumber reads only the first
        /// row returned.
        /// </summary>
        private static string SELECT_MAX_SQL = "select {0} from {1}";
        //seqstart - number to start from
        //seqtable - name of table that holds the auto seq number. Default to model name
        //seqtablecolumn - table column name that holds the seq value
        private const string SEQ_START_ATTR = "seqstart";
        private const string SEQ_TABLE_ATTR = "seqtable";
        private const string SEQ_TABLE_COLUMN_ATTR = "seqtablecolumn";
        /// <summary>
        /// The counter column is int even though the attribute's own column is NVarChar.
        /// Placeholders are table, column and default value.
        /// </summary>
        private const string CREATE_SQL = "create table {0} ({1} int not null DEFAULT({2}))";

        public AutoRefStringSqlTypeFactory()
        {
        }

        #region ISqlType Members

        /// <summary>
        /// The column is declared here as NVarChar, the same as the alter path below adds it.
        /// </summary>
        public override string ToCreateString(IDataDrivenAttributeModel attributeModel)
        {
            StringBuilder buffer = new StringBuilder();
            // With no SqlSize the column holds up to 50 characters, e.g. " [Ref] [NVarChar] (50)
            // not null default('')".
            buffer.Append(" [")
                .Append(attributeModel.SqlName)
                .Append("] [NVarChar] (")
                .Append((!string.IsNullOrEmpty(attributeModel.SqlSize) ? attributeModel.SqlSize : "50"))
                .Append(") not null default('')");

            return buffer.ToString();
        }

        /// <summary>
        /// Existing rows receive an empty string when the column is added. ToSqlParameter later
        /// treats that as unset.
        /// </summary>
        public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attribute)
        {
            StringBuilder buffer = new StringBuilder();
            buffer.Append("alter table [")
                .Append(schemaInfo.SqlName)
                .Append("] add ");

            buffer.Append("[")
                .Append(attribute.SqlName)
                .Append("] [NVarChar] (")

                .Append((!string.IsNullOrEmpty(attribute.SqlSize) ? attribute.SqlSize : "50"))
                .Append(") not null default('')");
            return buffer.ToString();
        }

        public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
        {
            // A new value is generated only when Value is null, not a string, or empty. A
            // non-empty string, including one built on an earlier save, is sent unchanged.
            if (attribute.Value == null || !(attribute.Value is string) || string.IsNullOrEmpty(attribute.Value as string))
            {
                int sequenceNumber = GetNextSequenceNumber(attribute);
                // The format comes from the model's SqlClass attributes. Without one, the value is
                // just the number as text.
                if (attribute.Model.SqlClass.Attributes.ContainsKey("format"))
                {
                    string format = attribute.Model.SqlClass.Attributes["format"] as string;
                    // The number fills {0}, so numeric format items apply. For example,
                    // "INV{0:D5}" with 42 gives "INV00042". Square-bracket tokens pass through
                    // string.Format untouched.
                    string value = string.Format(format, sequenceNumber);
                    // Matches "[date:pattern]" tokens case-insensitively. The lazy group stops at
                    // the first closing bracket, and the configured timeout bounds matching time.
                    Regex regex = new Regex(@"\[date:(.*?)\]", RegexOptions.IgnoreCase, CMS.Config.CMSConfigurationSettings.RegexTimeout);
                    // Tokens are found in the format rather than in the formatted value, so text
                    // produced by the number does not add matches.
                    MatchCollection matches = regex.Matches(format);
                    foreach (Match m in matches)
                    {
                        // Strips "date:" and the brackets, leaving the pattern, e.g.
                        // "[date:yyyyMM]" becomes "yyyyMM".
                        string dateFormat = m.Value.Replace("date:", string.Empty).Replace("[", string.Empty).Replace("]", string.Empty);
                        string dateValue = DateTime.Now.ToString(dateFormat);
                        // Only the first remaining token in the value is replaced on each pass, so
                        // tokens are filled left to right. For example,
                        // "INV{0}-[date:yy]-[date:MM]" with 7 gives "INV7-", the two-digit year,
                        // "-", then the two-digit month, all taken from the local clock.
                        value = regex.Replace(value, dateValue, 1);
                    }
                    attribute.Value = value;
                }
                else
                {
                    attribute.Value = sequenceNumber.ToString();
                }
            }
            //SqlParameter, SqlDbType
            SqlParameter param = new SqlParameter("@" + attribute.Model.SqlName, System.Data.SqlDbType.NVarChar);
            if (attribute.Value == null)
            {
                param.Value = string.Empty;
            }
            else
            {
                param.Value = attribute.Value;
            }
            return param;
        }

        /// <summary>
        /// Null stays null and anything else becomes its string. DBNull gives an empty string,
        /// which ToSqlParameter treats as unset and replaces with a fresh value.
        /// </summary>
        public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing)
        {
            if (sqlObject == null)
                return null;
            return sqlObject.ToString();
        }

        /// <summary>
        /// Sets the column in every row of the counter table to the given value; the UPDATE has no
        /// WHERE clause.
        /// </summary>
        private void UpdateToNextSeqNumber(string tableName, string tableColumn, int value)
        {
            SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection();
            conn.Open();

            string sql = string.Format("UPDATE {0} SET {1}={2}", tableName, tableColumn, value.ToString());
            SqlCommand command = new SqlCommand(sql, conn);
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The number is increased and read back in a single statement, so two callers at once
        /// get different numbers.
        /// </summary>
        private int GetNextSequenceNumber(IDataDrivenAttribute attribute)
        {
            //seqstart - number to start from
            //seqtable - name of table that holds the auto seq number. Default to model name
            //seqtablecolumn - table column name that holds the seq value
            string sqlTable = ((IClassInitialiser)(attribute.Model.SqlClass)).GetAttribute(SEQ_TABLE_ATTR);
            // Without a seqtable setting, the counter table is the model name plus "_autoseq",
            // e.g. "Order_autoseq".
            if (string.IsNullOrEmpty(sqlTable))
            {
                sqlTable = attribute.Model.Name + "_autoseq";
            }
            string sqlTableColumn = ((IClassInitialiser)(attribute.Model.SqlClass)).GetAttribute(SEQ_TABLE_COLUMN_ATTR);
            // The column name has no default. A missing setting throws before any database call.
            if (string.IsNullOrEmpty(sqlTableColumn))
            {
                throw new Exception("Missing 'seqtablecolumn' attribute for persisting auto sequences");
            }

            int seqNum = -1;
            // A missing table or column makes this read throw. The catch below treats any
            // exception that way and sets the counter up.
            try
            {
                seqNum = GetCurrentSeqNumber(sqlTable, sqlTableColumn);
            }
            catch (Exception)
            {
                string seqStart = ((IClassInitialiser)(attribute.Model.SqlClass)).GetAttribute(SEQ_START_ATTR);
                // An absent seqstart counts as "0".
                if (string.IsNullOrEmpty(seqStart))
                {
                    seqStart = "0";
                }
                try
                {
                    // The parsed value is not kept. The check only rejects text that is not an int
                    // before it is formatted into the CREATE, INSERT and ALTER statements as the
                    // default.
                    int.Parse(seqStart);
                }
                catch (Exception)
                {
                    CMSLogger.Logger.Error("Invalid 'seqstart' value. Should be int value.");
                    seqStart = "0";
                }
                // Failures here are only logged. If the table is still unusable, the following
                // read throws out of this method.
                VerifyTableExists(sqlTable, sqlTableColumn, seqStart);
                seqNum = GetCurrentSeqNumber(sqlTable, sqlTableColumn);
            }

            // The value read above serves only as the fallback. The returned number comes from the
            // UPDATE itself. For example, a stored 41 is raised to 42 and 42 is returned. A new
            // table with seqstart "100" yields 101. An empty table reads -1, the UPDATE touches no
            // row, and 0 is returned.
            seqNum = IncrementSeqNumber(sqlTable, sqlTableColumn, seqNum + 1);
            return seqNum;
        }

        /// <summary>
        /// Adds one to the column in every row and returns the new value through OUTPUT inserted.
        /// ExecuteScalar takes the first output row, or null when no row was updated, in which case
        /// fallback is returned.
        /// </summary>
        private int IncrementSeqNumber(string tableName, string tableColumn, int fallback)
        {
            SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection();
            conn.Open();
            string sql = string.Format("UPDATE {0} SET {1}={1}+1 OUTPUT inserted.{1}", tableName, tableColumn);
            SqlCommand command = new SqlCommand(sql, conn);
            try
            {
                object result = command.ExecuteScalar();
                return (result == null || result is DBNull) ? fallback : Convert.ToInt32(result);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Returns the first row's value as Int32, or -1 when the table has no row. A NULL or
        /// non-int value makes GetInt32 throw.
        /// </summary>
        private int GetCurrentSeqNumber(string sqlTblName, string sqlTblColumnName)
        {
            string sqlQ = string.Format(SELECT_MAX_SQL, sqlTblColumnName, sqlTblName);
            SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection();
            conn.Open();
            SqlCommand cmd = new SqlCommand(sqlQ, conn);
            int currentNumber = -1;
            try
            {
                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    currentNumber = dr.GetInt32(0);
                }
                dr.Close();
            }
            finally
            {
                conn.Close();
            }
            return currentNumber;
        }

        /// <summary>
        /// Builds the counter table, then inserts the default as its single row so that the read
        /// and the increment find a row. Returns false on a missing connection or a SqlException;
        /// other exceptions propagate. The connection is closed in every case.
        /// </summary>
        protected bool CreateTable(string tableName, string columnName, string defaultValue)
        {
            string sql = string.Format(CREATE_SQL, tableName, columnName, defaultValue);
            System.Data.SqlClient.SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection();
            if (conn == null)
            {
                CMSLogger.Logger.Error("Unable to get an SQL connect. Unable to validate database");
                return false;
            }
            try
            {
                SqlCommand cmd = new SqlCommand(sql, conn);
                conn.Open();
                cmd.ExecuteNonQuery();

                //we should add a default value to the 
                //table
                cmd.CommandText = string.Format("insert into {0} ({1}) VALUES ({2})", tableName, columnName, defaultValue);
                cmd.ExecuteNonQuery();

            }
            catch (System.Data.SqlClient.SqlException se)
            {
                CMSLogger.Logger.Error("Unable to create table with SQL - " + sql, se);
                return false;
            }
            finally
            {
                conn.Close();
            }

            CMSLogger.Logger.Info("Successfully created table with SQL - " + sql);

            return true;
        }

        /// <summary>
        /// Reads the column list through sp_columns and checks it with ArrayList.Contains, which
        /// needs an exact string match. An absent column is added as int NOT NULL with the given
        /// default.
        /// </summary>
        private bool ValidateAndCreateColumns(string tableName, string columnName, string defaultValue)
        {
            SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection();
            if (conn == null)
            {
                CMSLogger.Logger.Warn("Unable to get an SQL connection. Unable to validate database");
                return false;
            }
            conn.Open();
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("sp_columns", conn);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@table_name", tableName);
            System.Data.SqlClient.SqlDataReader rdr = cmd.ExecuteReader();
            System.Collections.ArrayList columns = new System.Collections.ArrayList();
            while (rdr.Read())
            {
                columns.Add(rdr["COLUMN_NAME"]);
            }
            rdr.Close();
            // The connection is closed once the list is read and reopened only when a column must
            // be added.
            conn.Close();

            bool hasColumn = columns.Contains(columnName);
            if (!hasColumn)
            {
                CMSLogger.Logger.Warn("Column '" + columnName + "' is missing from table '" + tableName + "'.");
                conn.Open();

                string sql = string.Format("ALTER TABLE {0} ADD {1} int NOT NULL DEFAULT({2})", tableName, columnName, defaultValue);

                SqlCommand addCol = new SqlCommand(sql, conn);
                try
                {
                    addCol.ExecuteNonQuery();
                    CMSLogger.Logger.Info("Column '" + columnName + "' has been added to table '" + tableName + "' with SQL command - " + sql);
                }
                catch (SqlException se)
                {
                    CMSLogger.Logger.Error("Failed to add column '" + columnName + "' to table '" + tableName + "' with SQL command - " + sql, se);
                    // A failed ALTER returns false. The finally block still closes the connection.
                    return false;
                }
                finally
                {
                    conn.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Table first, then column, so a freshly created table passes the column check unchanged.
        /// Failures are logged, not thrown.
        /// </summary>
        private void VerifyTableExists(string tableName, string tableColumnName, string defaultValue)
        {
            if (!ValidateTableExists(tableName))
            {
                CMSLogger.Logger.Warn("Table '" + tableName + "' does not exist.");
                if (!CreateTable(tableName, tableColumnName, defaultValue))
                {
                    CMSLogger.Logger.Error("Unable to create table '" + tableName + "' failed.");
                }
            }

            if (!ValidateAndCreateColumns(tableName, tableColumnName, defaultValue))
            {
                CMSLogger.Logger.Error("Unable to validate columns for table '" + tableName + "'.");
            }
        }

        /// <summary>
        /// True when sysobjects holds any row with this name. The name is bound as a parameter.
        /// </summary>
        private bool ValidateTableExists(string tableName)
        {
            SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection();
            if (conn == null)
            {
                CMSLogger.Logger.Error("Unable to get an SQL connect. Unable to validate database");
                return false;
            }
            conn.Open();

            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(null, conn);
            cmd.CommandText = "SELECT * FROM sysobjects WHERE name=@name";
            cmd.Parameters.AddWithValue("@name", tableName);
            System.Data.SqlClient.SqlDataReader rdr = cmd.ExecuteReader();

            bool ret = rdr.Read();

            rdr.Close();
            conn.Close();

            return ret;
        }
        #endregion Methods
    }
}
