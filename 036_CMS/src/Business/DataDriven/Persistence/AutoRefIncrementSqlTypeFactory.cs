/*
 * Supplies an int column whose value, when a save finds it unset, comes from a one-row counter
 * table that this factory reads, increments and writes back. ToSqlParameter holds the static
 * SeqLock while GetNextSequenceNumber runs. That method reads the counter. If the read throws, it
 * builds the counter table or column from the model's seqstart, seqtable and seqtablecolumn
 * settings and reads again. Each database step opens its own connection from ConnectionManager and
 * closes it before it returns. The value kept on the attribute and returned by FromSqlObject is
 * the number's string form.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using System.Collections;
using CMS.Business.Util;
using System.Collections.Concurrent;

namespace CMS.Business.DataDriven.Persistence
{
    public class AutoRefIncrementSqlTypeFactory : ASqlTypeFactoryEx
    {
        /// <summary>
        /// The query selects the column with no aggregate. GetCurrentSeqNumber uses only the first
        /// row it returns, which is why the counter table is kept to a single row.
        /// </summary>
        private static string SELECT_MAX_SQL = "select {0} from {1}";
        /// <summary>
        /// Static, so one lock is shared by every instance of this factory in the process,
        /// whichever model or counter table each serves.
        /// </summary>
        private static readonly object SeqLock = new object();
        //seqstart - number to start from
        //seqtable - name of table that holds the auto seq number. Default to model name
        //seqtablecolumn - table column name that holds the seq value
        private const string SEQ_START_ATTR = "seqstart";
        private const string SEQ_TABLE_ATTR = "seqtable";
        private const string SEQ_TABLE_COLUMN_ATTR = "seqtablecolumn";
        /// <summary>
        /// Placeholders are table name, column name and default value. CreateTable uses the same
        /// default for the column and for the first row it inserts.
        /// </summary>
        private const string CREATE_SQL = "create table {0} ({1} int not null DEFAULT({2}))";

        public AutoRefIncrementSqlTypeFactory()
        {
        }

        #region ISqlType Members

        /// <summary>
        /// Rows created without a value for this column hold -1.
        /// </summary>
        public override string ToCreateString(IDataDrivenAttributeModel attributeModel)
        {
            StringBuilder buffer = new StringBuilder();
            buffer.Append(" [")
                .Append(attributeModel.SqlName)
                .Append("] int not null default(-1)");

            return buffer.ToString();
        }

        /// <summary>
        /// Same column definition as ToCreateString, so rows that already exist when the column is
        /// added get -1.
        /// </summary>
        public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attribute)
        {
            StringBuilder buffer = new StringBuilder();
            buffer.Append("alter table [")
                .Append(schemaInfo.SqlName)
                .Append("] add [")
                .Append(attribute.SqlName)
                .Append("] int not null default(-1)");

            return buffer.ToString();
        }

        public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
        {
            // A new number is drawn only when Value is null, not a string, or empty. A non-empty
            // string is kept. For example, Value "17" is sent as 17 again on a later save, while
            // "" draws the next number.
            if (attribute.Value == null || !(attribute.Value is string) || string.IsNullOrEmpty(attribute.Value as string))
            {
                int sequenceNumber;
                // The lock spans every round trip of GetNextSequenceNumber, including building the
                // table on first use, so no other caller in this process reads the counter between
                // the read and the write.
                lock (SeqLock)
                {
                    sequenceNumber = GetNextSequenceNumber(attribute);
                }
                // The number is kept as a string, matching what FromSqlObject hands back. The test
                // above then sees a non-empty string on the next save and keeps it.
                attribute.Value = sequenceNumber.ToString();
            }
            //SqlParameter, SqlDbType
            SqlParameter param = new SqlParameter("@" + attribute.Model.SqlName, System.Data.SqlDbType.Int);
            if (attribute.Value == null)
            {
                param.Value = -1;
            }
            else
            {
                param.Value = attribute.Value;
            }
            return param;
        }

        /// <summary>
        /// Null stays null and anything else becomes its string. DBNull gives an empty string,
        /// which ToSqlParameter treats as unset.
        /// </summary>
        public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing)
        {
            if (sqlObject == null)
                return null;
            return sqlObject.ToString();
        }

        /// <summary>
        /// The UPDATE has no WHERE clause, so it sets the column in every row of the counter table
        /// to the given value.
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
        /// The read, the increment and the write are separate statements. Callers hold SeqLock so
        /// concurrent saves in this process are not given the same number.
        /// </summary>
        private int GetNextSequenceNumber(IDataDrivenAttribute attribute)
        {
            //seqstart - number to start from
            //seqtable - name of table that holds the auto seq number. Default to model name
            //seqtablecolumn - table column name that holds the seq value
            string sqlTable = ((IClassInitialiser)(attribute.Model.SqlClass)).GetAttribute(SEQ_TABLE_ATTR);
            // Without a seqtable setting, the counter table is named after the model, e.g. model
            // "Invoice" uses "Invoice_autoseq".
            if (string.IsNullOrEmpty(sqlTable))
            {
                sqlTable = attribute.Model.Name + "_autoseq";
            }
            string sqlTableColumn = ((IClassInitialiser)(attribute.Model.SqlClass)).GetAttribute(SEQ_TABLE_COLUMN_ATTR);
            // The column name has no default. A missing setting throws here, before any database
            // work.
            if (string.IsNullOrEmpty(sqlTableColumn))
            {
                throw new Exception("Missing 'seqtablecolumn' attribute for persisting auto sequences");
            }

            int seqNum = -1;
            // Any exception from this first read, such as a missing table or column, is taken as a
            // sign that the counter must be set up.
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
                    // The parsed number is thrown away. The check only decides whether the text is
                    // safe to put into the CREATE, INSERT and ALTER statements as the default, and
                    // falls back to "0" if not.
                    int.Parse(seqStart);
                }
                catch (Exception)
                {
                    CMSLogger.Logger.Error("Invalid 'seqstart' value. Should be int value.");
                    seqStart = "0";
                }
                // Failures inside are only logged. If the table is still unusable, the read on the
                // next line throws, and that exception leaves this method.
                VerifyTableExists(sqlTable, sqlTableColumn, seqStart);
                seqNum = GetCurrentSeqNumber(sqlTable, sqlTableColumn);
            }

            // For example, a stored 41 becomes 42, which is written back and returned. A new table
            // with seqstart "1000" yields 1001. If the table has no row, the read gives -1, so 0
            // is returned and the UPDATE changes nothing.
            seqNum++;

            UpdateToNextSeqNumber(sqlTable, sqlTableColumn, seqNum);
            return seqNum;
        }

        /// <summary>
        /// Returns the first row's value read as Int32, or -1 when there is no row. A NULL or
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
        /// Creates the counter table with its single int column, then inserts the default as its
        /// only row so that later reads and UPDATEs have a row to act on. Returns false when no
        /// connection is available or a SqlException occurs; other exceptions propagate. The
        /// connection is closed in every case.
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
        /// Lists the table's columns through the sp_columns stored procedure and compares names
        /// with ArrayList.Contains, which needs an exact string match. If the column is absent, it
        /// is added as int NOT NULL with the given default.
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
            // The connection is closed after the column list is read and reopened only when a
            // column has to be added.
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
        /// Checks the table first, then the column, so a table CreateTable has just built passes
        /// the column check without change. Neither failure is thrown; both are logged.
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
        /// True when sysobjects has any row with this name. The name is passed as a parameter, not
        /// formatted into the SQL.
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
