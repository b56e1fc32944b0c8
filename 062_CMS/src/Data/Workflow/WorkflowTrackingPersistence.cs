/*
 * Stores workflow tracking history in the workflowinstancetracking table, one row per activity or
 * user tracking record, keyed by workflow instance. The first read of Instance builds the
 * singleton, which creates the table if it is missing. Activity rows are saved with user ID -1 and
 * empty action and display name, while user rows carry the acting user. Update can later reassign
 * that user. FindAll turns the rows back into WorkflowActivityTrackingRecord objects sorted by
 * event order. Every method opens and disposes its own connection.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Text;
using CMS.Business.User;
using System.Workflow.Runtime.Tracking;
using CMS.Util;
using System.IO;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using System.Workflow.ComponentModel;
using CMS.Business.Util;

namespace CMS.Data.Workflow
{
    /// <summary>
    /// Workflow Tracking Persistence methods
    /// </summary>
    public class WorkflowTrackingPersistence
    {
        /// <summary>
        /// Sorts by ascending EventOrder. List.Sort is not stable, so rows with equal orders may
        /// come back in any relative order.
        /// </summary>
        internal class RecordComparer : IComparer<IActivityTrackingRecord>
        {
            public int Compare(IActivityTrackingRecord x, IActivityTrackingRecord y)
            {
                return x.EventOrder.CompareTo(y.EventOrder);
            }
        }

        /// <summary>
        /// The singleton is built on the first read of Instance, so the table check runs then,
        /// and again on the next read if it threw.
        /// </summary>
        private WorkflowTrackingPersistence()
        {
            // A false result is only logged. Exceptions from the check are not caught here, so
            // they reach whoever first read Instance.
            if (!ValidateDatabase())
            {
                CMSLogger.Logger.Error("The database is out of sync and connection be automatically upgraded.");
            }
        }

        /// <summary>
        /// Validates if it needs to create the tracking table and creates it if needed
        /// </summary>
        /// <returns></returns>
        private bool ValidateDatabase()
        {
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand(null, conn);
                // Looks the table up by name in sysobjects. Any returned row counts as the table
                // existing.
                cmd.CommandText = "SELECT * FROM sysobjects WHERE name='workflowinstancetracking'";

                conn.Close();
                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                bool exists = reader.Read();
                reader.Close();
                conn.Close();

                // An existing table is accepted without checking its columns.
                if (exists)
                {
                    return true;
                }

                StringBuilder sb = new StringBuilder();
                // The columns match the INSERT in both Save overloads. eventdate holds
                // DateTimeUtil.ToDecimal values, and activityuserid is -1 for activity rows.
                sb.Append("CREATE TABLE workflowinstancetracking(");

                sb.Append("instanceid uniqueidentifier not null,");
                sb.Append("activityname [NVarChar](100) not null,");
                sb.Append("eventorder int not null,");
                sb.Append("eventdate decimal(18,0) not null,");
                sb.Append("eventtype int not null,");
                sb.Append("activitytype [NVarChar](500) not null,");
                sb.Append("activityuserid int not null,");
                sb.Append("activityaction [NVarChar](500) not null,");
                sb.Append("activitydisplayname [NVarChar](250) not null)");

                // The connection was closed after the read, so it is reopened for the create
                // statement.
                conn.Open();
                SqlCommand createTable = new SqlCommand(sb.ToString(), conn);
                createTable.ExecuteNonQuery();
                conn.Close();

                return true;
            }
        }

        /// <summary>
        /// Insert an activity tracking record
        /// </summary>
        /// <param name="instanceId"></param>
        /// <param name="record"></param>
        public bool Save(Guid instanceId, ActivityTrackingRecord record)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                    {
                        cmd.CommandText = "INSERT INTO [workflowinstancetracking] " +
                            "([instanceid], [activityname], [eventorder], [eventdate], [eventtype], [activitytype], [activityuserid], [activityaction], [activitydisplayname]) " +
                            "VALUES (@instanceid, @activityname, @eventorder, @eventdate, @eventtype, @activitytype, @activityuserid, @activityaction, @activitydisplayname)";

                        cmd.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = instanceId;
                        // QualifiedName goes into a 100-character column, the same column FindAll
                        // reads back as the activity name.
                        cmd.Parameters.Add("@activityname", System.Data.SqlDbType.NVarChar, 100).Value = record.QualifiedName;
                        cmd.Parameters.Add("@eventorder", System.Data.SqlDbType.Int).Value = record.EventOrder;
                        // The stored date is the time of saving, not a time taken from the record.
                        cmd.Parameters.Add("@eventdate", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(DateTimeUtil.CurrentUtcTime);
                        // The execution status is stored as its numeric value through a byte cast,
                        // which FindAll reverses.
                        cmd.Parameters.Add("@eventtype", System.Data.SqlDbType.Int).Value = (int)((byte)record.ExecutionStatus);
                        cmd.Parameters.Add("@activitytype", System.Data.SqlDbType.NVarChar, 500).Value = ToClassString(record.ActivityType);
                        // A user ID of -1, with an empty action and display name, marks an
                        // activity row, so FindAll leaves UserRecord false for it.
                        cmd.Parameters.Add("@activityuserid", System.Data.SqlDbType.Int).Value = -1;
                        cmd.Parameters.Add("@activityaction", System.Data.SqlDbType.NVarChar, 500).Value = string.Empty;
                        cmd.Parameters.Add("@activitydisplayname", System.Data.SqlDbType.NVarChar, 250).Value = string.Empty;

                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();

                        // Returns true once the insert runs. Any exception, from connecting or
                        // from the insert, is logged and turned into false.
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Insert a user tracking record
        /// </summary>
        /// <param name="instanceId"></param>
        /// <param name="record"></param>
        public bool Save(Guid instanceId, UserTrackingRecord record)
        {
            try
            {
                // Only user data of type UserActionTrackData is stored. Anything else returns
                // false without writing a row.
                UserActionTrackData userData = record.UserData as UserActionTrackData;
                if (userData == null)
                {
                    return false;
                }

                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                    {
                        cmd.CommandText = "INSERT INTO [workflowinstancetracking] " +
                            "([instanceid], [activityname], [eventorder], [eventdate], [eventtype], [activitytype], [activityuserid], [activityaction], [activitydisplayname]) " +
                            "VALUES (@instanceid, @activityname, @eventorder, @eventdate, @eventtype, @activitytype, @activityuserid, @activityaction, @activitydisplayname)";

                        cmd.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = instanceId;
                        cmd.Parameters.Add("@activityname", System.Data.SqlDbType.NVarChar, 100).Value = userData.ActivityName;
                        cmd.Parameters.Add("@eventorder", System.Data.SqlDbType.Int).Value = record.EventOrder;
                        cmd.Parameters.Add("@eventdate", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(DateTimeUtil.CurrentUtcTime);
                        // User rows are always stored with the Executing status, whatever the
                        // record holds.
                        cmd.Parameters.Add("@eventtype", System.Data.SqlDbType.Int).Value = ActivityExecutionStatus.Executing;
                        cmd.Parameters.Add("@activitytype", System.Data.SqlDbType.NVarChar, 500).Value = ToClassString(record.ActivityType);
                        // The acting user's ID makes FindAll read this row back as a user record.
                        // A stored ID of -1 would make it look like an activity row.
                        cmd.Parameters.Add("@activityuserid", System.Data.SqlDbType.Int).Value = userData.User.ID;
                        cmd.Parameters.Add("@activityaction", System.Data.SqlDbType.NVarChar, 500).Value = userData.Action;
                        cmd.Parameters.Add("@activitydisplayname", System.Data.SqlDbType.NVarChar, 250).Value = userData.DisplayName;

                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();

                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Update the user data for the open status
        /// </summary>
        /// <param name="instanceId"></param>
        /// <param name="activityName"></param>
        /// <param name="userId"></param>
        public void Update(Guid instanceId, string activityName, int userId)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                    {
                        // Only rows for this instance and activity that already carry a user, with
                        // an ID other than -1, are reassigned, so activity rows stay at -1. When
                        // no rows match, nothing changes and no error is raised.
                        cmd.CommandText = "UPDATE [workflowinstancetracking] SET [activityuserid]=@activityuserid WHERE [instanceid]=@instanceid AND [activityname]=@activityname AND [activityuserid]!=-1";
                        cmd.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = instanceId;
                        cmd.Parameters.Add("@activityname", System.Data.SqlDbType.NVarChar, 100).Value = activityName;
                        cmd.Parameters.Add("@activityuserid", System.Data.SqlDbType.Int).Value = userId;

                        conn.Open();
                        cmd.ExecuteNonQuery();
                        conn.Close();
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                // Unlike the other methods here, a failure is rethrown after logging, so the
                // caller sees it.
                throw;
            }
        }

        /// <summary>
        /// Deletes the stored tracking records
        /// </summary>
        /// <param name="wid"></param>
        /// <returns></returns>
        public bool Delete(WorkflowInstanceInfo wid)
        {
            // Sits outside any try, so a null wid throws to the caller instead of returning false.
            return Delete(wid.InstanceId);
        }

        /// <summary>
        /// Delete an instance id
        /// </summary>
        /// <param name="instanceId"></param>
        public bool Delete(Guid instanceId)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                    {
                        // Removes every row for the instance. Returns true even when no rows
                        // matched.
                        cmd.CommandText = "DELETE FROM workflowinstancetracking WHERE instanceid=@instanceid";
                        cmd.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = instanceId;

                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();

                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Find all the activity and user tracking based on instance id
        /// </summary>
        /// <param name="instanceId"></param>
        /// <returns></returns>
        public List<IActivityTrackingRecord> FindAll(Guid instanceId)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                    {
                        // No ORDER BY here: the order is restored by the sort after reading.
                        cmd.CommandText = "SELECT * FROM workflowinstancetracking WHERE instanceid=@instanceid";
                        cmd.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = instanceId;

                        cmd.Connection.Open();
                        SqlDataReader rdr = cmd.ExecuteReader();

                        List<IActivityTrackingRecord> records = new List<IActivityTrackingRecord>();
                        while (rdr.Read())
                        {
                            try
                            {
                                // Rows without a type name are skipped before any other column is
                                // read.
                                string activityType = rdr["activitytype"] as string;
                                if (String.IsNullOrEmpty(activityType))
                                {
                                    // Skip Regardless
                                    continue;
                                }

                                // The reverse of Save: the int is cast through byte back to the
                                // status.
                                int evntTypeVal = (int)rdr["eventtype"];
                                ActivityExecutionStatus evntType = (ActivityExecutionStatus)((byte)evntTypeVal);

                                // Type.GetType returns null if the type or its assembly cannot be
                                // loaded. The record is still kept, with a null ActivityType.
                                Type type = Type.GetType(activityType);
                                WorkflowActivityTrackingRecord record = new WorkflowActivityTrackingRecord((Guid)rdr["instanceid"],
                                    (string)rdr["activityname"], type, evntType, (int)rdr["eventorder"], DateTimeUtil.ToDateTime((decimal)rdr["eventdate"]));

                                int activityuserId = (int)rdr["activityuserid"];
                                // -1 marks an activity row. Any other ID restores the user, action
                                // and display name.
                                if (activityuserId != -1)
                                {
                                    record.UserRecord = true;
                                    record.UserId = activityuserId;
                                    record.Action = (string)rdr["activityaction"];
                                    record.DisplayName = (string)rdr["activitydisplayname"];
                                }

                                records.Add(record);
                            }
                            catch (Exception e)
                            {
                                // A row that fails to convert is logged and skipped, so the
                                // remaining rows still load.
                                CMSLogger.Logger.Error(e);
                            }
                        }
                        rdr.Close();
                        cmd.Connection.Close();

                        // For example, rows read with orders 5, 2 and 9 come back as 2, 5, 9.
                        records.Sort(new RecordComparer());

                        return records;
                    }
                }
            }
            catch (Exception e)
            {
                // A failure to connect or query returns null rather than an empty list, so callers
                // must check for null.
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Given a type convert it into a classname string,filename string
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private string ToClassString(Type type)
        {
            // For example, type X.Y in module Foo.dll gives "X.Y,Foo". FindAll passes that string
            // to Type.GetType as a type name plus an assembly name.
            return string.Format("{0},{1}", type.FullName, Path.GetFileNameWithoutExtension(type.Module.Name));
        }

        /// <summary>
        /// Created on the first read of Instance; if construction throws, the next read tries
        /// again.
        /// </summary>
        private static volatile WorkflowTrackingPersistence instance;

        /// <summary>
        /// Guards the one-time creation in Instance.
        /// </summary>
        private static readonly object instanceLock = new object();

        /// <summary>
        /// Singleton Instance
        /// </summary>
        public static WorkflowTrackingPersistence Instance
        {
            get
            {
                // Double-checked creation. The unlocked read skips the lock once the instance
                // exists, volatile makes the new instance visible to other threads, and the second
                // check inside the lock stops two threads from both constructing it and both
                // running the table check.
                if (instance == null)
                {
                    lock (instanceLock)
                    {
                        if (instance == null)
                        {
                            instance = new WorkflowTrackingPersistence();
                        }
                    }
                }
                return instance;
            }
        }
    }
}
