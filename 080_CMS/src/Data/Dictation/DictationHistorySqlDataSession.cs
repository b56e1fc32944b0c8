/*
 * Stores and reads dictation history rows in SQL Server through ADO.NET, opening one short-lived
 * connection per call. Timestamps are written as DateTime tick counts in a decimal(18,0) column,
 * and the date-range query compares against ticks in the same form. Every query passes its reader
 * through MakeDictationHistory, which builds entries holding only the user ID for the caller to
 * fill in. Failures in create, delete and the user finds are logged and rethrown as the business
 * layer's create, delete or find exceptions, carrying the original error text. GetTableDescriptors
 * describes the table and its later message column to the base data tier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using CMS.Business.Dictation;
using CMS.Business.Exceptions;
using CMS.Business.Util;

namespace CMS.Data.Dictation
{
    public class DictationHistorySqlDataSession : ASqlDataTier, IDictationHistoryDataSession
    {
        public DictationHistorySqlDataSession() { }

        #region IDictationHistoryDataSession Members

        public void Create(DictationHistoryInfo dictationHistory)
        {
            try
            {
                using (var connection = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    // The column order here follows the Add calls below, but SqlCommand binds by
                    // parameter name, so only the names must agree.
                    string insert = "INSERT INTO dictation_history " +
                                    "(dictationid, userid, operationtype, operationtimestamp, message) " +
                                    "VALUES " +
                                    "(@dictationid, @userid, @operationtype, @operationtimestamp, @message)";

                    using (var command = new SqlCommand(insert, connection))
                    {
                        command.Parameters.Add("@dictationid", SqlDbType.Int).Value = dictationHistory.DictationID;
                        command.Parameters.Add("@userid", SqlDbType.Int).Value = dictationHistory.User.ID;
                        command.Parameters.Add("@operationtype", SqlDbType.Int).Value = (int)dictationHistory.Operation;
                        // Ticks are 100-nanosecond counts, and a present-day value has 18 digits,
                        // which is why the parameter below gets precision 18 and scale 0 to match
                        // the column.
                        command.Parameters.Add("@operationtimestamp", SqlDbType.Decimal).Value = new decimal(dictationHistory.Timestamp.Ticks);
                        command.Parameters.Add("@message", SqlDbType.NVarChar).Value = dictationHistory.Message;

                        // Index 3 is the timestamp parameter because it was the fourth one added;
                        // adding or reordering the parameters above shifts this index.
                        command.Parameters[3].Precision = 18;
                        command.Parameters[3].Scale = 0;

                        command.Connection.Open();
                        command.ExecuteNonQuery();
                    }
                }
                CMSLogger.Logger.Debug("Dictation History successfully Created.");
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Creating the Dictation History " + dictationHistory.ToString(), e);
                // Any failure, including opening the connection, is logged together with the entry
                // and reaches callers only as a CreateException whose message holds the original
                // error.
                throw new CreateException("Failed to create the Dictation History instance due to: " + e.ToString());
            }
        }

        public void Delete(int userID)
        {
            try
            {
                using (var connection = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    // Removes every history row of the user across all dictations; zero matching
                    // rows is not an error.
                    string delete = "DELETE FROM dictation_history WHERE userid=@userid";

                    using (var command = new SqlCommand(delete, connection))
                    {
                        command.Parameters.Add("@userid", SqlDbType.Int).Value = userID;
                        command.Connection.Open();
                        command.ExecuteNonQuery();

                        CMSLogger.Logger.Debug("Dictation History successfully Deleted.");
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Deleting the Dictation History for user " + userID, e);
                throw new DeleteException("Failed to delete the Dictation History instance due to: " + e.ToString());
            }
        }

        /// <summary>
        /// Errors from this query are not wrapped, so callers see the SQL exception itself; the
        /// ArrayList from MakeDictationHistory is copied into a typed list before the reader
        /// closes.
        /// </summary>
        public List<DictationHistoryInfo> FindByDictationID(int dictationId)
        {
            using (var connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                string query = "SELECT * FROM dictation_history WHERE dictationid=@dictationid";

                using (var command = new SqlCommand(query, connection))
                {
                    command.Parameters.Add("@dictationid", SqlDbType.Int).Value = dictationId;
                    command.Connection.Open();

                    using (var reader = command.ExecuteReader())
                    {
                        var histories = MakeDictationHistory(reader);
                        return histories.Cast<DictationHistoryInfo>().ToList();
                    }
                }
            }
        }

        /// <summary>
        /// Rows come back in whatever order the server yields them, unsorted; a user with no rows
        /// gives an empty list.
        /// </summary>
        public ArrayList FindByUserID(int userID)
        {
            try
            {
                using (var connection = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    string query = "SELECT * FROM dictation_history WHERE userid=@userid";

                    using (var command = new SqlCommand(query, connection))
                    {
                        command.Parameters.Add("@userid", SqlDbType.Int).Value = userID;
                        command.Connection.Open();

                        using (var reader = command.ExecuteReader())
                        {
                            var histories = MakeDictationHistory(reader);
                            return histories;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Querying for Dictation History for User " + userID, e);
                throw new FindException("Failed to find the Dictation History for User " + userID + " due to " + e.ToString());
            }
        }

        public ArrayList FindByUserID(int userID, DateTime from, DateTime to)
        {
            try
            {
                using (var connection = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    string query = "SELECT * FROM dictation_history WHERE userid=@userid " +
                                   "AND operationtimestamp>=@from AND operationtimestamp<=@to";

                    using (var command = new SqlCommand(query, connection))
                    {
                        command.Parameters.Add("@userid", SqlDbType.Int).Value = userID;
                        // The start is cut back to midnight of its day while the end is used
                        // exactly, and both bounds are inclusive. For example, a from at 14:30
                        // still includes that day's 09:00 entry, but a to at 14:30 excludes the
                        // same day's 15:00 entry.
                        command.Parameters.Add("@from", SqlDbType.Decimal).Value = new decimal(from.Date.Ticks);
                        command.Parameters.Add("@to", SqlDbType.Decimal).Value = new decimal(to.Ticks);

                        // Indexes 1 and 2 are @from and @to by their order of addition, and both
                        // are given the same 18,0 shape as the stored column.
                        command.Parameters[1].Precision = 18;
                        command.Parameters[1].Scale = 0;

                        command.Parameters[2].Precision = 18;
                        command.Parameters[2].Scale = 0;

                        command.Connection.Open();

                        using (var reader = command.ExecuteReader())
                        {
                            var histories = MakeDictationHistory(reader);
                            return histories;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Querying for Dictation History for User between dates " + userID, e);
                throw new FindException("Failed to find the Dictation History for User " + userID + " due to " + e.ToString());
            }
        }

        /// <summary>
        /// Reads all rows before returning, so the caller can close the reader afterwards; entries
        /// carry only the user ID, and the stored timestamp decimal is handed to
        /// DateTimeUtil.ToDateTime.
        /// </summary>
        protected ArrayList MakeDictationHistory(SqlDataReader reader)
        {
            long start = DateTime.Now.Ticks;
            ArrayList col = new ArrayList();
            while (reader.Read())
            {
                // The boxed column value is unboxed directly to OperationType, so the stored
                // number gets no range check.
                DictationHistoryInfo dictationHistory =
                    new DictationHistoryInfo((OperationType)reader["operationtype"]);

                dictationHistory.DictationID = (int)reader["dictationid"];
                dictationHistory.User.ID = (int)reader["userid"];
                dictationHistory.Timestamp = DateTimeUtil.ToDateTime((Decimal)reader["operationtimestamp"]);
                // The direct cast to string depends on the column never holding NULL, which its
                // NOT NULL definition below ensures.
                dictationHistory.Message = (string)reader["message"];

                col.Add(dictationHistory);
            }

            // Timing is measured over all rows, but it is formatted and logged only when debug
            // logging is on.
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                StringBuilder buffer = new StringBuilder();
                buffer.Append("MakeDictationHistory:Converted ");
                buffer.Append(col.Count);
                buffer.Append(" objects in ");
                buffer.Append(new TimeSpan((DateTime.Now.Ticks - start)).ToString());
                CMSLogger.Logger.Debug(buffer.ToString());
            }
            return col;
        }

        #endregion

        protected override List<TableDescriptor> GetTableDescriptors()
        {
            // The creation script lacks the message column, which only the column descriptor below
            // supplies; NOT NULL with DEFAULT('') lets that ALTER run on a table that already has
            // rows.
            string createTableScript =
                @"CREATE TABLE [dbo].[DICTATION_HISTORY](
	                [dictationid] [int] NOT NULL,
	                [userid] [int] NOT NULL,
	                [operationtype] [int] NOT NULL,
	                [operationtimestamp] [decimal](18, 0) NOT NULL
                ) ON [PRIMARY]";

            // The message column holds at most 100 characters.
            var addColumnMessage = new TableDescriptor.ColumnDescriptor("message",
                "ALTER TABLE [DICTATION_HISTORY] ADD [message] [NVarChar](100) NOT NULL DEFAULT('')",
                "3.2.9");

            var dictionaryHistoryTable = new TableDescriptor("dictation_history", createTableScript, new List<TableDescriptor.ColumnDescriptor> { addColumnMessage });

            return new List<TableDescriptor>{ dictionaryHistoryTable };
        }
    }
}
