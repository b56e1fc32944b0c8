/*
 * Maintains a queue of emails and which users each one is queued for: one table holds each email's
 * subject, reference and sent date, and a link table pairs queue ids with user ids. The shared
 * instance creates both tables on first use if they are missing. Callers add an email with
 * AddToEmailQueue, attach users with the returned id, list a user's entries with GetUserQueue, and
 * remove a user's link when they are done.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using CMS.Business.Util;

namespace CMS.Data.OfficeAddIn
{
    internal class OutlookEmailQueueDataTier
    {
        /// <summary>
        /// Built during type initialization. ValidateDatabase has no try/catch, so a failure there
        /// surfaces as a TypeInitializationException on first use of Instance.
        /// </summary>
        static OutlookEmailQueueDataTier instance = new OutlookEmailQueueDataTier();
        public static OutlookEmailQueueDataTier Instance { get { return instance; } }

        OutlookEmailQueueDataTier()
        {
            ValidateDatabase();
        }

        #region initialization

        /// <summary>
        /// Creates only tables that are missing and never alters existing ones. The return value is
        /// always true.
        /// </summary>
        bool ValidateDatabase()
        {
            if (!SqlUtil.VerifyTableExists("email_queue"))
                SqlUtil.ExecuteAlter(@"CREATE TABLE [dbo].[email_queue](
	                [subject] [NVarChar](1000) NOT NULL,
                    [reference] [NVarChar](50) NOT NULL,
	                [sent_date] [datetime] NOT NULL,
	                [id] [int] IDENTITY(1,1) NOT NULL,
                 CONSTRAINT [PK_email_queue] PRIMARY KEY CLUSTERED 
                (
	                [id] ASC
                )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                ) ON [PRIMARY]");

            if (!SqlUtil.VerifyTableExists("email_queue_user"))
                SqlUtil.ExecuteAlter(@"CREATE TABLE [dbo].[email_queue_user](
	                [email_queue_id] [bigint] NOT NULL,
	                [user_id] [int] NOT NULL,
                 CONSTRAINT [PK_email_queue_user] PRIMARY KEY CLUSTERED 
                (
	                [email_queue_id] ASC,
	                [user_id] ASC
                )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                ) ON [PRIMARY]");

            return true;
        }
        #endregion

        /// <summary>
        /// Removes only the user's link row. The email_queue row remains even when no users point
        /// to it any more.
        /// </summary>
        public void DeleteFromEmailQueue(int queueId, int userId)
        {
            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            using (var cmd = new SqlCommand("delete from email_queue_user where user_id = @userId and email_queue_id=@queueId", conn))
            {
                cmd.Parameters.AddWithValue("@queueId", queueId);
                cmd.Parameters.AddWithValue("@userId", userId);
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Each tuple is (subject, reference, sent date, queue id), one per link row, in no
        /// guaranteed order. A user with no links gets an empty list.
        /// </summary>
        public List<Tuple<string, string, DateTime, int>> GetUserQueue(int userId)
        {
            var rtn = new List<Tuple<string, string, DateTime, int>>();
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            using (SqlCommand cmd = new SqlCommand("select email_queue.* from email_queue inner join email_queue_user on email_queue_user.email_queue_id = email_queue.id where email_queue_user.user_id = @userId", conn))
            {
                cmd.Parameters.AddWithValue("@userId", userId);
                cmd.Connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var subject = (string)reader["subject"];
                        var reference = (string)reader["reference"];
                        var sentDate = (DateTime)reader["sent_date"];
                        var queueId = (int)reader["id"];
                        var item = new Tuple<string, string, DateTime, int>(subject, reference, sentDate, queueId);
                        rtn.Add(item);
                    }
                }
            }
            return rtn;
        }

        public long AddToEmailQueue(string subject, DateTime sentDate, string reference)
        {
            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            using (var cmd = new SqlCommand("insert into email_queue (subject, sent_date, reference) values (@subject, @sentDate, @reference); SELECT SCOPE_IDENTITY();", conn))
            {
                cmd.Parameters.AddWithValue("@subject", subject);
                cmd.Parameters.AddWithValue("@sentDate", sentDate);
                cmd.Parameters.AddWithValue("@reference", reference);
                cmd.Connection.Open();
                // SCOPE_IDENTITY() comes back from SQL Server as numeric, which SqlClient maps to
                // decimal, so it must be unboxed as decimal before it is converted to long.
                return (long)(decimal)cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Expects a queueId returned by AddToEmailQueue. Linking the same user twice fails on the
        /// primary key, and the exception reaches the caller.
        /// </summary>
        public void AddToEmailQueueUser(long queueId, int userId)
        {
            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            using (var cmd = new SqlCommand("insert into email_queue_user (email_queue_id, user_id) values (@queueId, @userId)", conn))
            {
                cmd.Parameters.AddWithValue("@queueId", queueId);
                cmd.Parameters.AddWithValue("@userId", userId);
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes the same link row as DeleteFromEmailQueue; only the order of the conditions
        /// differs.
        /// </summary>
        public void DeleteFromEmailQueueUser(int queueId, int userId)
        {
            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            using (var cmd = new SqlCommand("delete from email_queue_user where email_queue_id=@queueId AND user_id=@userId", conn))
            {
                cmd.Parameters.AddWithValue("@queueId", queueId);
                cmd.Parameters.AddWithValue("@userId", userId);
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
        }

    }
}
