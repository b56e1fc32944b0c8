/*
 * Keeps a record of sent SMS messages in sms_message: startup creates the table if it is needed,
 * LogSentSMS adds one row per message, and GetSMSMessages reads one page of rows together with the
 * total count. Each write opens its own connection through Execute, which takes the parameters as
 * a callback that runs against the command before the connection opens. The read runs its count
 * and its page on one connection. Sent times are written as given and marked UTC when read back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CMS.Business;
using CMS.Business.Util;
using CMS.Data;
using CMS.SMS.Shared;

namespace CMS.SMS.Server
{
    /// <summary>
    /// Server session "SMSMgmtSession": the record of sent SMS messages, newest first, in the
    /// sms_message table, which is created on startup when it is missing.
    /// </summary>
    public class SMSMgmtSession : AMgmtSession, ISMSMgmtSession
    {
        public override string Name { get { return SMSMgmtSessionName.Name; } }

        /// <summary>
        /// Returns true whether or not the table had to be created; a failing CREATE throws
        /// instead.
        /// </summary>
        public override bool ComponentStartupPhase1()
        {
            if (!SqlUtil.VerifyTableExists("sms_message"))
            {
                // Every column is NOT NULL, which is why LogSentSMS writes empty strings for
                // missing text.
                Execute(@"CREATE TABLE [dbo].[sms_message](
                    [id] [int] NOT NULL PRIMARY KEY,
                    [provider_id] [NVarChar](100) NOT NULL,
                    [message] [NVarChar](max) NOT NULL,
                    [recipient_list] [NVarChar](max) NOT NULL,
                    [receipt_status] [NVarChar](max) NOT NULL,
                    [sent_by_user_id] [int] NOT NULL,
                    [sent_by_friendly_name] [NVarChar](100) NOT NULL,
                    [sent_time] [datetime] NOT NULL)", null);
            }
            return true;
        }

        /// <summary>
        /// The callback fills the parameter collection; null means the statement has no parameters,
        /// as with the CREATE TABLE above.
        /// </summary>
        private static void Execute(string sql, Action<SqlParameterCollection> parameters)
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(sql, connection))
                {
                    parameters?.Invoke(command.Parameters);
                    command.Connection.Open();
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// The messages from index <paramref name="from"/> up to, not including, index
        /// <paramref name="to"/>, newest first, with the count of all messages.
        /// </summary>
        public IPagedCollection<ISMSMessage> GetSMSMessages(int from, int to)
        {
            List<ISMSMessage> messages = new List<ISMSMessage>();
            int total;
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                connection.Open();
                using (SqlCommand command = new SqlCommand("SELECT COUNT(*) FROM [sms_message]", connection))
                {
                    // Counted separately from the page, so the total covers all messages and not
                    // just those returned.
                    total = Convert.ToInt32(command.ExecuteScalar());
                }
                // Ordering on sent_time and then id gives a fixed order even among messages sent
                // at the same moment, so OFFSET paging puts each row on exactly one page.
                using (SqlCommand command = new SqlCommand("SELECT * FROM [sms_message] ORDER BY [sent_time] DESC, [id] DESC OFFSET @from ROWS FETCH NEXT @count ROWS ONLY", connection))
                {
                    command.Parameters.Add("@from", SqlDbType.Int).Value = Math.Max(0, from);
                    // A negative from is treated as 0, and the row count is to minus that start.
                    // Example: from 20 and to 30 skip 20 rows and fetch 10; from -5 and to 10
                    // start at 0 and fetch 10.
                    command.Parameters.Add("@count", SqlDbType.Int).Value = Math.Max(0, to - Math.Max(0, from));
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            messages.Add(new SMSMessage((int)reader["id"], (string)reader["provider_id"], (string)reader["message"],
                                (string)reader["recipient_list"], (string)reader["receipt_status"], (int)reader["sent_by_user_id"],
                                (string)reader["sent_by_friendly_name"], DateTime.SpecifyKind((DateTime)reader["sent_time"], DateTimeKind.Utc)));
                        }
                    }
                }
            }
            return new PagedCollection<ISMSMessage>(total, messages);
        }

        public void LogSentSMS(ISMSMessage smsMessage)
        {
            Execute(@"INSERT INTO [sms_message] ([id], [provider_id], [message], [recipient_list], [receipt_status], [sent_by_user_id], [sent_by_friendly_name], [sent_time])
                VALUES (@id, @providerId, @message, @recipientList, @receiptStatus, @userId, @friendlyName, @sentTime)", p =>
            {
                // The row id is a new value from UidGenerater, not one taken from the message.
                p.Add("@id", SqlDbType.Int).Value = UidGenerater.Instance.Next;
                // Null text fields become empty strings because the columns are NOT NULL; the
                // provider id and the friendly name are declared with their columns' length of
                // 100.
                p.Add("@providerId", SqlDbType.NVarChar, 100).Value = smsMessage.ProviderID ?? string.Empty;
                p.Add("@message", SqlDbType.NVarChar).Value = smsMessage.Message ?? string.Empty;
                p.Add("@recipientList", SqlDbType.NVarChar).Value = smsMessage.RecipientList ?? string.Empty;
                p.Add("@receiptStatus", SqlDbType.NVarChar).Value = smsMessage.ReceiptStatus ?? string.Empty;
                p.Add("@userId", SqlDbType.Int).Value = smsMessage.SentByUserId;
                p.Add("@friendlyName", SqlDbType.NVarChar, 100).Value = smsMessage.SentByFriendlyName ?? string.Empty;
                p.Add("@sentTime", SqlDbType.DateTime).Value = smsMessage.SentTime;
            });
        }
    }
}
