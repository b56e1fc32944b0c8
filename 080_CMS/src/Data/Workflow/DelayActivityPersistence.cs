using System;
using System.Collections.Generic;
using System.Text;

using System.Data;
using System.Data.SqlClient;
using CMS.Business.Util;

namespace CMS.Data.Workflow
{
    /// <summary>
    /// This is a data access class between the CMS.Business.Workflow code and
    /// the Database.  It stores and retrieves DelayActivityQueueData records.
    /// </summary>
    public class DelayActivityQueueData
    {
        /// <summary>
        /// The defaults mark an unset record: INVALID_ID, empty Guids and DateTimeUtil.MIN_VALUE.
        /// </summary>
        int sourceObjectId = InfoBase.INVALID_ID;
        public int SourceObjectId
        {
            get { return this.sourceObjectId; }
            set { this.sourceObjectId = value; }
        }

        Guid instanceId = Guid.Empty;
        public Guid InstanceId
        {
            get { return this.instanceId; }
            set { this.instanceId = value; }
        }
        
        Guid queueName = Guid.Empty;
        public Guid QueueName
        {
            get { return queueName; }
            set { queueName = value; }
        }

        DateTime dueTime = DateTimeUtil.MIN_VALUE;
        public DateTime DueTime
        {
            get { return this.dueTime; }
            set { this.dueTime = value; }
        }
    }

    /// <summary>
    /// This is a persistence class for the DelayActivityQueueData records.
    /// 
    /// This isn't intended for general purpose data access - it's only usable
    /// by CMS.Data.Workflow.DelayActivityPersistenceService
    /// </summary>
    public class DelayActivityQueuePersistence
    {
        /// <summary>
        /// The instance is created during type initialisation, so the schema check runs on first
        /// use of the class. A database error there surfaces as a TypeInitializationException, and
        /// the type stays unusable for the rest of the process.
        /// </summary>
        static DelayActivityQueuePersistence instance = new DelayActivityQueuePersistence();

        public static DelayActivityQueuePersistence Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Initialises a new instance of the DelayActivityPersistence class, setting default
        /// values.
        /// 
        /// NOTE: private constructor - this is a singleton
        /// </summary>
        private DelayActivityQueuePersistence()
        {
            // Check the schema - this may or may not be necessary as the
            // database should be in a known state, but nevertheless.
            if (!ValidateDatabase())
            {
                // Log the fact the database is out of sync
                CMSLogger.Logger.Error("The database is out of sync and connection be automatically upgraded.");
            }
        }

        /// <summary>
        /// Checks that the database contains the DelayActivity schema and creates
        /// the table if it is missing.
        /// </summary>
        /// <returns>
        /// True once the database contains the required schema.
        /// </returns>
        private bool ValidateDatabase()
        {
            // The table is created before any other member can run, so Save and the queries can
            // rely on it once the singleton exists.
            using (SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand sqlCommand = new SqlCommand(string.Empty, sqlConnection))
                {
                    sqlCommand.Connection.Open();

                    // Is the table there?
                    sqlCommand.CommandText = "SELECT * FROM sysobjects WHERE name='workflow_delayactivityqueue'";

                    // The lookup is by name only, so any object called workflow_delayactivityqueue
                    // counts as the table.
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    bool tableExists = sqlDataReader.Read();

                    // The reader must be closed before the same connection can run the CREATE.
                    sqlDataReader.Close();

                    if (!tableExists)
                    {
                        // Need to create the table
                        System.Text.StringBuilder sb = new StringBuilder();

                        // The table has no key, so several rows may share a queue name or an
                        // instance id.
                        sb.Append("CREATE TABLE [workflow_delayactivityqueue](");
                        sb.Append("[sourceobjectid] int not null,");
                        sb.Append("[instanceid] uniqueidentifier not null,");
                        sb.Append("[queuename] uniqueidentifier not null,");
                        sb.Append("[duetime] datetime not null)");

                        sqlCommand.CommandText = sb.ToString();
                        sqlCommand.ExecuteNonQuery();
                    }

                    sqlCommand.Connection.Close();
                }
            }
            // Every path that completes returns true. Failures surface as exceptions instead.
            return true;
        }

        /// <summary>
        /// Save a delayactivity record.
        /// </summary>
        public bool Save(int sourceObjectId, Guid instanceId, Guid queueName, DateTime dueTime)
        {
            using (SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand sqlCommand = new SqlCommand(string.Empty, sqlConnection))
                {
                    sqlCommand.Connection.Open();

                    // Each call inserts a new row. An existing row for the same queue is not
                    // replaced.
                    sqlCommand.CommandText = "insert into [workflow_delayactivityqueue] ([sourceobjectid], [instanceid], [queuename], [duetime]) values (@sourceobjectid, @instanceid, @queuename, @duetime)";

                    // Parameters bind by name, so their order here need not match the column list.
                    sqlCommand.Parameters.Add("@sourceobjectid", SqlDbType.Int).Value = sourceObjectId;
                    sqlCommand.Parameters.Add("@instanceid", SqlDbType.UniqueIdentifier).Value = instanceId;
                    // SQL datetime accepts dates only from 1753 onwards. An earlier dueTime makes
                    // the insert throw.
                    sqlCommand.Parameters.Add("@duetime", SqlDbType.DateTime).Value = dueTime;
                    sqlCommand.Parameters.Add("@queuename", SqlDbType.UniqueIdentifier).Value = queueName;

                    sqlCommand.ExecuteNonQuery();
                    sqlCommand.Connection.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Delete the delayactivity records for a queue.
        /// </summary>
        public bool Delete(Guid queueName)
        {
            using (SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand sqlCommand = new SqlCommand(string.Empty, sqlConnection))
                {
                    sqlCommand.Connection.Open();

                    // Removes every row for the queue. Finding no rows is not an error, and the
                    // method still returns true.
                    sqlCommand.CommandText = "delete from [workflow_delayactivityqueue] where [queuename]=@queuename";
                    sqlCommand.Parameters.Add("@queuename", SqlDbType.UniqueIdentifier).Value = queueName;
                    sqlCommand.ExecuteNonQuery();

                    sqlCommand.Connection.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// FindAll
        /// </summary>
        public List<DelayActivityQueueData> FindAll(Guid queueName)
        {
            List<DelayActivityQueueData> delays = new List<DelayActivityQueueData>();

            // Any failure, including a missing table, is passed on to the caller instead of
            // returning the rows read so far.
            try
            {
                using (SqlConnection sqlConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand sqlCommand = new SqlCommand("select * from [workflow_delayactivityqueue] where [queuename]=@queuename", sqlConnection))
                    {
                        sqlCommand.Connection.Open();
                        sqlCommand.Parameters.Add("@queuename", SqlDbType.UniqueIdentifier).Value = queueName;

                        SqlDataReader dataReader = sqlCommand.ExecuteReader();

                        while (dataReader.Read())
                        {
                            DelayActivityQueueData data = new DelayActivityQueueData();
                            // The direct casts rely on the NOT NULL columns. A mismatch throws
                            // into the catch and ends the read.
                            data.SourceObjectId = (int)dataReader["sourceobjectid"];
                            data.InstanceId = (Guid)dataReader["instanceid"];
                            data.QueueName = (Guid)dataReader["queuename"];
                            data.DueTime = (DateTime)dataReader["duetime"];
                            delays.Add(data);
                        }

                        dataReader.Close();
                        sqlCommand.Connection.Close();
                    }
                }
            }
            catch (Exception)
            {
                // Pass the failure on so a partial list is never taken as complete
                throw;
            }

            return delays;
        }

        /// <summary>
        /// FindAll
        /// </summary>
        public List<DelayActivityQueueData> FindAll(int sourceObjectId)
        {
            List<DelayActivityQueueData> delays = new List<DelayActivityQueueData>();

            // This overload follows the same contract as the queue overload, filtered by source
            // object instead.
            try
            {
                using (SqlConnection sqlConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand sqlCommand = new SqlCommand("select * from [workflow_delayactivityqueue] where [sourceobjectid]=@sourceobjectid", sqlConnection))
                    {
                        sqlCommand.Connection.Open();
                        sqlCommand.Parameters.Add("@sourceobjectid", SqlDbType.Int).Value = sourceObjectId;

                        SqlDataReader dataReader = sqlCommand.ExecuteReader();

                        while (dataReader.Read())
                        {
                            DelayActivityQueueData data = new DelayActivityQueueData();
                            data.SourceObjectId = (int)dataReader["sourceobjectid"];
                            data.InstanceId = (Guid)dataReader["instanceid"];
                            data.QueueName = (Guid)dataReader["queuename"];
                            data.DueTime = (DateTime)dataReader["duetime"];
                            delays.Add(data);
                        }

                        dataReader.Close();
                        sqlCommand.Connection.Close();
                    }
                }
            }
            catch (Exception)
            {
                // Pass the failure on so a partial list is never taken as complete
                throw;
            }

            return delays;
        }

        /// <summary>
        /// Returns the due time of a queue, or the minimum date if none is stored.
        /// </summary>
        public DateTime DueTime(Guid queueName)
        {
            using (SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand sqlCommand = new SqlCommand(string.Empty, sqlConnection))
                {
                    sqlCommand.Connection.Open();

                    // There is no ORDER BY. With several rows for the queue, which duetime comes
                    // back is not defined.
                    sqlCommand.CommandText = "select [duetime] from [workflow_delayactivityqueue] where [queuename]=@queuename";
                    sqlCommand.Parameters.Add("@queuename", SqlDbType.UniqueIdentifier).Value = queueName;

                    SqlDataReader dr = sqlCommand.ExecuteReader();
                    DateTime dueTime = DateTimeUtil.MIN_VALUE;

                    if (dr.Read())
                    {
                        dueTime = (DateTime)dr["duetime"];
                    }

                    dr.Close();

                    sqlCommand.Connection.Close();

                    return dueTime;
                }
            }
        }
    }
}
