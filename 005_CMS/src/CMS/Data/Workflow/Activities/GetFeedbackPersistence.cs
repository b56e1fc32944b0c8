/*
 * Stores and reads per-user feedback for a workflow activity in a SQL Server table that the shared
 * instance creates on first use. Building the instance checks for the table and resolves the user
 * session that Find needs to turn stored user ids back into user objects. Save first deletes the
 * user's existing row for the instance and activity and then inserts a new one, so through Save
 * each user holds at most one row per activity. Find loads the rows as Feedback objects and
 * returns them sorted by timestamp, oldest first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using CMS.Business.Util;
using CMS.Business.User;

namespace CMS.Data.Workflow.Activities
{
    class GetFeedbackPersistence
    {
        /// <summary>
        /// One stored row as objects: the user resolved from the stored id, the comment text and
        /// the time it was given.
        /// </summary>
        public class Feedback
        {
            private IUserInfo userInfo = null;
            public IUserInfo User
            {
                get { return userInfo; }
                set { userInfo = value; }
            }

            private String comment = String.Empty;
            public String Comment
            {
                get { return comment; }
                set { comment = value; }
            }

            /// <summary>
            /// Set to the current UTC time when the object is built; Find overwrites it with the
            /// stored value.
            /// </summary>
            private DateTime timestamp = DateTimeUtil.CurrentUtcTime;
            public DateTime Timestamp
            {
                get { return timestamp; }
                set { timestamp = value; }
            }

            public Feedback()
            {
            }

            public Feedback(IUserInfo userInfo, String comment, DateTime timestamp)
            {
                this.User = userInfo;
                Comment = comment;
                Timestamp = timestamp;
            }
        }
        /// <summary>
        /// Orders feedback by Timestamp, ascending, so earlier feedback comes first. Equal
        /// timestamps compare as 0, and List.Sort does not keep the original order of equal items.
        /// </summary>
        public class FeedbackComparer : IComparer<Feedback>
        {
            public int Compare(Feedback x, Feedback y)
            {
                return x.Timestamp.CompareTo(y.Timestamp);
            }
        }

        /// <summary>
        /// Formatted into the SQL text of every statement and of the existence check, not passed as
        /// a parameter.
        /// </summary>
        static private readonly String TABLE = "workflowgetfeedback";
        /// <summary>
        /// Built on first use of the class, which runs the constructor and so the table check once
        /// for the shared instance.
        /// </summary>
        static private readonly GetFeedbackPersistence instance = new GetFeedbackPersistence();
        static public GetFeedbackPersistence Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Used by Find to look users up by id. It is only resolved when ValidateDatabase returns
        /// true, which is whenever a connection can be made.
        /// </summary>
        private UserMgmtSession session = null;
        public GetFeedbackPersistence()
        {
            if (!ValidateDatabase())
            {
                CMSLogger.Logger.Error("The database is out of sync and connection be automatically upgraded.");
            }
            else
            {
                session = SessionResolver.Resolve(typeof(UserMgmtSession), "UserMgmtSession") as UserMgmtSession;
            }
        }

        /// <summary>
        /// Gives each user a placeholder row with an empty comment and DateTimeUtil.MIN_VALUE as
        /// its time. Stops at the first failing user and returns false, and users saved before it
        /// keep their rows. An empty list returns true without touching the database.
        /// </summary>
        public bool Save(Guid instanceId, Guid activityId, List<IUserInfo> users)
        {
            foreach (IUserInfo userInfo in users)
            {
                if (!Save(instanceId, activityId, String.Empty, DateTimeUtil.MIN_VALUE, userInfo))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Replaces the user's feedback for this instance and activity with two separate statements
        /// on separate connections: delete, then insert. The Delete result is not checked, so the
        /// insert still runs if the delete failed. Any exception is logged and reported as false.
        /// </summary>
        public bool Save(Guid instanceId, Guid activityId, String feedback, DateTime timestamp, IUserInfo userInfo)
        {
            Delete(instanceId, activityId, userInfo);
            try
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(String.Empty, connection))
                {
                    cmd.CommandText = String.Format("INSERT INTO [{0}] ([instanceid], [activityid], [feedback], [dategiven], [userid]) VALUES (@instanceid, @activityid, @feedback, @dategiven, @userid)", TABLE);
                    cmd.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = instanceId;
                    cmd.Parameters.Add("@activityid", System.Data.SqlDbType.UniqueIdentifier).Value = activityId;
                    cmd.Parameters.Add("@feedback", System.Data.SqlDbType.NVarChar, 3000).Value = feedback;
                    // DateTimeUtil.ToDecimal turns the time into the decimal(18,0) column value,
                    // and Find reverses it with DateTimeUtil.ToDateTime, so the two conversions
                    // must stay paired.
                    cmd.Parameters.Add("@dategiven", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(timestamp);
                    cmd.Parameters.Add("@userid", System.Data.SqlDbType.Int).Value = userInfo.ID;
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                }
                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }
        /// <summary>
        /// Returns true even when no row matched; false means an exception was logged.
        /// </summary>
        public bool Delete(Guid instanceId, Guid activityId, IUserInfo userInfo)
        {
            try
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(String.Empty, connection))
                {
                    cmd.CommandText = String.Format("DELETE FROM [{0}] WHERE [instanceid]=@instanceid AND [activityid]=@activityid AND [userid]=@userid", TABLE);
                    cmd.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = instanceId;
                    cmd.Parameters.Add("@activityid", System.Data.SqlDbType.UniqueIdentifier).Value = activityId;
                    cmd.Parameters.Add("@userid", System.Data.SqlDbType.Int).Value = userInfo.ID;
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                }
                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }
        /// <summary>
        /// Removes the rows of every user for the instance and activity.
        /// </summary>
        public bool Delete(Guid instanceId, Guid activityId)
        {
            try
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(String.Empty, connection))
                {
                    cmd.CommandText = String.Format("DELETE FROM [{0}] WHERE [instanceid]=@instanceid AND [activityid]=@activityid", TABLE);
                    cmd.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = instanceId;
                    cmd.Parameters.Add("@activityid", System.Data.SqlDbType.UniqueIdentifier).Value = activityId;
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                }
                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// On any exception the error is logged and an empty list is returned, so to a caller a
        /// failure looks the same as having no feedback.
        /// </summary>
        public List<Feedback> Find(Guid instanceId, Guid activityId)
        {
            try
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(String.Empty, connection))
                {
                    cmd.CommandText = String.Format("SELECT * FROM [{0}] WHERE [instanceid]=@instanceid AND [activityid]=@activityid", TABLE);
                    cmd.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = instanceId;
                    cmd.Parameters.Add("@activityid", System.Data.SqlDbType.UniqueIdentifier).Value = activityId;
                    cmd.Connection.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    List<Feedback> list = new List<Feedback>();
                    while (reader.Read())
                    {
                        Feedback feedback = new Feedback();
                        // Each row costs one session lookup by user id. The casts rely on the
                        // column types created in ValidateDatabase.
                        feedback.User = session.GetUserByID((int)reader["userid"]);
                        feedback.Comment = (string)reader["feedback"];
                        feedback.Timestamp = DateTimeUtil.ToDateTime((decimal)reader["dategiven"]);
                        list.Add(feedback);
                    }
                    reader.Close();
                    cmd.Connection.Close();
                    list.Sort(new FeedbackComparer());
                    return list;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return new List<Feedback>();
            }
        }

        /// <summary>
        /// Returns false only when no connection could be made. Otherwise it returns true, after
        /// creating the table if sysobjects has no object with that name. Exceptions here are not
        /// caught, so they leave the constructor.
        /// </summary>
        private bool ValidateDatabase()
        {
            SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection();
            if (connection == null)
            {
                return false;
            }
            connection.Open();
            SqlCommand cmd = new SqlCommand(null, connection);
            cmd.CommandText = String.Format("SELECT * FROM sysobjects WHERE name='{0}'", TABLE);
            connection.Close();
            connection.Open();
            SqlDataReader reader = cmd.ExecuteReader();
            // Any row means an object with the table's name already exists.
            bool exists = reader.Read();
            reader.Close();
            connection.Close();

            if (exists) //The table already exists
            {
                return true;
            }
            else //Create the table
            {
                StringBuilder sb = new StringBuilder();
                // These columns are the ones Save writes and Find reads, so a change on one side
                // needs the same change on the other.
                sb.AppendFormat("CREATE TABLE [{0}] (", TABLE);
                sb.Append("[instanceid] uniqueidentifier not null,");
                sb.Append("[activityid] uniqueidentifier not null,");
                sb.Append("[feedback] [NVarChar](3000) not null,");
                sb.Append("[dategiven] decimal(18, 0) not null,");
                sb.Append("[userid] int not null)");

                connection.Open();
                SqlCommand createTable = new SqlCommand(sb.ToString(), connection);
                createTable.ExecuteNonQuery();
                connection.Close();
                return true;
            }
        }
    }
}
