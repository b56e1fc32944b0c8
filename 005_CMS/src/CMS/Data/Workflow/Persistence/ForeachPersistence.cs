using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Xml.XPath;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Workflow.Activities;

namespace CMS.Data.Workflow.Persistence
{
    /// <summary>
    /// Encapsulates the methods used to persist a foreach activity to the database
    /// </summary>
    internal class ForeachPersistence
    {
        #region Private Member Variables

        /// <summary>
        /// Separator character kept for this table's values; no method in this class reads it.
        /// </summary>
        private static readonly char SEPARATOR = ';';
        /// <summary>
        /// Table that records which source objects a foreach step has already handled. The SQL in
        /// this class and the CREATE TABLE in ValidateDatabase both use this name.
        /// </summary>
        private static readonly string TABLE = "workflowforeach";
        /// <summary>
        /// Built when the class is first touched, so the table check in the constructor runs once
        /// per process, before any ShouldRun or Save.
        /// </summary>
        private static readonly ForeachPersistence instance = new ForeachPersistence();

        #endregion

        #region ctor

        /// <summary>
        /// Gets the instance.
        /// </summary>
        public static ForeachPersistence Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Initializes a new instance of the ForeachPersistence class.
        /// </summary>
        public ForeachPersistence()
        {
            // ValidateDatabase returns true on both of its paths. A connection or CREATE failure
            // comes out of this constructor as an exception instead of reaching the log call.
            if ( !ValidateDatabase() ) 
            {
                CMSLogger.Logger.Error( "The database is out of sync and connection be automatically upgraded." );
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Indicators if the foreach activity should run based upon the behaviour
        /// </summary>
        /// <param name="infoId">The source object id that the activity is operating upon</param>
        /// <param name="parentInfoId">The source object's parent object that the activity is operating upon</param>
        /// <param name="workflowInstanceId">The workflow instance id for the current workflow</param>
        /// <param name="workflowId">The workflow id for the current workflow</param>
        /// <param name="behaviour">The behaviour</param>
        /// <returns>true if the activity should run, false if it should not</returns>
        public bool ShouldRun(int infoId, int parentInfoId, Guid workflowInstanceId, int workflowId, ForeachBehaviour behaviour)
        {
            // if run everytime its needed then always return true
            if (behaviour == ForeachBehaviour.Always)
            {
                // always run
                return true;
            }
            // if run once per workflow then see if the source object id and parent object id have already been used for the
            // currently running workflow. As the workflow id changes for each new workflow it can be used as identifier
            else if (behaviour == ForeachBehaviour.OncePerWorkflow)
            {
                // OncePerWorkflow blocks a second run when any row exists for this info and this
                // workflow id, whatever instance wrote it.
                List<int> ids = GetXomlIds( infoId );
                if ( ids.Contains( workflowId ) )
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            // otherwise run only if the source object has not been used by the current instance
            // and has not been recorded for any workflow yet
            else
            {
                // Both lookups return an empty list when the query fails. A database error
                // therefore makes the step run rather than be skipped.
                List<Guid> insts = GetInstanceIds( infoId );
                List<int> ids = GetXomlIds( infoId );
                // If any row exists for the info, under any workflow, ids is not empty. So this
                // branch runs an item only the first time it is ever seen.
                if ( !insts.Contains( workflowInstanceId ) && ids.Count == 0 )
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Saves the foreach activity iteration run to the database
        /// </summary>
        /// <param name="info">The source object</param>
        /// <param name="parentInfo">The parent object</param>
        /// <param name="instanceId">The current workflow instance id</param>
        /// <param name="workflowId">The current workflow id</param>
        /// <returns>true if the row was saved successfully, false otherwise</returns>
        public bool Save(IDataDrivenInfo info, IDataDrivenInfo parentInfo, Guid instanceId, int workflowId)
        {
            try
            {
                using (SqlConnection con = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, con))
                    {
                        // Only the instance id goes in as a parameter. The three ids are formatted
                        // straight into the statement text.
                        cmd.CommandText = string.Format("INSERT INTO [{0}] ([info_id_fk], [parentinfo_id_fk], [workflowxoml_fk_id], [instanceid]) VALUES ({1}, {2}, {3}, @instanceid)",
                            TABLE, info.ID, parentInfo.ID, workflowId);
                        cmd.Parameters.Add( "@instanceid", System.Data.SqlDbType.UniqueIdentifier ).Value = instanceId;
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error( ex );
                // Failures are logged and reported as false, never thrown, so callers must check
                // the result to know whether the run was recorded.
                return false;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the list of instance ids associated with a source object
        /// </summary>
        /// <param name="infoId">The source object id</param>
        /// <returns>the list of instance ids associated with a source object</returns>
        private List<Guid> GetInstanceIds(int infoId)
        {
            try
            {
                List<Guid> ids = new List<Guid>();
                using (SqlConnection con = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, con))
                    {
                        // Gives one entry per distinct instance that has handled this info, and an
                        // empty list when the info has never been recorded.
                        cmd.CommandText = string.Format("SELECT distinct(instanceid) FROM [{0}] WHERE [info_id_fk]={1}", TABLE, infoId);
                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            ids.Add((Guid)reader["instanceid"]);
                        }
                        cmd.Connection.Close();
                    }
                }
                return ids;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error( ex );
                return new List<Guid>();
            }
        }

        /// <summary>
        /// Gets the list of xoml ids associated with source object
        /// </summary>
        /// <param name="infoId">The source object id</param>
        /// <returns>the list of xoml ids associated with source object</returns>
        private List<int> GetXomlIds(int infoId)
        {
            try
            {
                List<int> ids = new List<int>();
                using (SqlConnection con = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, con))
                    {
                        // Gives one entry per distinct workflow id that has handled this info. An
                        // empty result means the info has never been recorded.
                        cmd.CommandText = string.Format("SELECT distinct(workflowxoml_fk_id) FROM [{0}] WHERE [info_id_fk]={1}", TABLE, infoId);
                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            ids.Add((int)reader["workflowxoml_fk_id"]);
                        }
                        cmd.Connection.Close();
                    }
                }
                return ids;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error( ex );
                return new List<int>();
            }
        }

        /// <summary>
        /// Validates the workflowforeach table in the database, creating it when missing
        /// </summary>
        /// <returns>true if the table is now valid</returns>
        private bool ValidateDatabase()
        {
            using (SqlConnection con = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(null, con))
                {
                    // Checks only that an object with this name exists. The columns of an existing
                    // table are not compared against the CREATE below.
                    cmd.CommandText = string.Format("SELECT * FROM sysobjects WHERE name='{0}'",TABLE);
                    cmd.Connection.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    bool result = reader.Read();
                    // The reader must be closed before the same connection can run the CREATE
                    // below.
                    reader.Close();
                    if (result)
                    {
                        con.Close();
                        return true;
                    }
                    else
                    {
                        // Four columns, none nullable. Save has to supply every one of them or the
                        // insert fails.
                        StringBuilder builder = new StringBuilder();
                        builder.AppendFormat("CREATE TABLE {0}(", TABLE);
                        builder.Append("info_id_fk int not null,");
                        builder.Append("parentinfo_id_fk int not null,");
                        builder.Append("workflowxoml_fk_id int not null,");
                        builder.Append("instanceid uniqueidentifier not null)");
                        cmd.CommandText = builder.ToString();
                        cmd.ExecuteNonQuery();
                        con.Close();
                        return true;
                    }
                }
            }
        }

        #endregion
    }
}
