/*
 * Stores workflow instances in SQL Server and loads them back through a process-wide singleton.
 * Creating the singleton runs a schema check. That check creates four instance tables if they are
 * absent, adds or resizes columns on an older WORKFLOWINSTANCE table, and adds single-column
 * indexes to related tables. Save lets only one writer in at a time through a ReaderWriterLock. In
 * one transaction it deletes every row of an instance and reinserts the main row plus its user,
 * broadcast-user and attribute rows. Each Find method reads main rows joined to instancestate,
 * converts them with ToWorkflowInstanceData, then fills child collections and requests with
 * ToCompleteWorkflowInstanceData. Errors are logged and surface as false, null or a partly filled
 * instance rather than as exceptions.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Data.User;

namespace CMS.Data.Workflow
{
    public class WorkflowInstancePersistence
    {
        /// <summary>
        /// Created by the static initializer when the type is first used, so that first use also
        /// runs the constructor's database check and waits for its queries and any CREATE, ALTER or
        /// CREATE INDEX statements.
        /// </summary>
        private static WorkflowInstancePersistence instance = new WorkflowInstancePersistence();

        public static WorkflowInstancePersistence Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Only Save takes this lock, as a writer lock, so two saves in this process never
        /// interleave their delete-and-insert transactions. The Find methods read without it, and
        /// it does nothing about other processes writing the same tables.
        /// </summary>
        readonly System.Threading.ReaderWriterLock rwlock = new System.Threading.ReaderWriterLock();

        /// <summary>
        /// Private constructor to ensure that only one instance of this class exists.
        /// </summary>
        private WorkflowInstancePersistence()
        {
            if (!ValidateDatabase())
            {
                CMS.Business.Util.CMSLogger.Logger.Error("The database is out of sync and connection be automatically upgraded.");
            }
        }

        /// <summary>
        /// Private validate the database is add missing tables if needed
        /// </summary>
        /// <returns>true if valid</returns>
        private bool ValidateDatabase()
        {
            // Maps each table name to the CREATE TABLE text that runs when sysobjects has no
            // object of that name. Existing tables are left as they are, so new columns on old
            // tables depend on the ALTER steps further down.
            System.Collections.Generic.Dictionary<string, string> tableDict = new System.Collections.Generic.Dictionary<string, string>();
            System.Text.StringBuilder createTableCommand = new System.Text.StringBuilder();

            // instancedate holds the decimal form that Save produces with DateTimeUtil.ToDecimal.
            // ToWorkflowInstanceData turns it back with DateTimeUtil.ToDateTime.
            createTableCommand.Append("CREATE TABLE [WORKFLOWINSTANCE](");
            createTableCommand.Append("[instanceid] uniqueidentifier primary key not null,");
            createTableCommand.Append("[parentinstanceid] uniqueidentifier not null,");
            createTableCommand.Append("[instancename] [NVarChar](75) not null,");
            createTableCommand.Append("[instanceownerid] int not null,");
            createTableCommand.Append("[xomlid] int not null,");
            createTableCommand.Append("[sourceobjectid] int not null,");
            createTableCommand.Append("[instancedate] decimal(18, 0) not null,");
            createTableCommand.Append("[instancestate] int not null,");
            createTableCommand.Append("[xomlversion] int not null,");
            createTableCommand.Append("[subsourceobjectid] int not null default(-1),");
            createTableCommand.Append("[subsourceobjectattribute] NVarChar(250) not null default(''),");
            createTableCommand.Append("[source_modelid] NVarChar(100) not null default(''))");
            tableDict["WORKFLOWINSTANCE"] = createTableCommand.ToString();

            createTableCommand = new System.Text.StringBuilder();
            // This table has no key. Save deletes and reinserts all of an instance's rows, and
            // ToCompleteWorkflowInstanceData reads them by instanceid.
            createTableCommand.Append("CREATE TABLE [WORKFLOWINSTANCE_USER](");
            createTableCommand.Append("[instanceid] uniqueidentifier not null,");
            createTableCommand.Append("[userid] int not null,");
            createTableCommand.Append("[userrole] [NVarChar](50) not null,");
            createTableCommand.Append("[useridref] [NVarChar](50) not null)");
            tableDict["WORKFLOWINSTANCE_USER"] = createTableCommand.ToString();

            createTableCommand = new System.Text.StringBuilder();
            createTableCommand.Append("CREATE TABLE [WORKFLOWINSTANCE_ATTRIBUTE](");
            createTableCommand.Append("[instanceid] uniqueidentifier not null,");
            createTableCommand.Append("[attributeid] [NVarChar](100) not null,");
            createTableCommand.Append("[attributevalue] [NVarChar](150) not null)");
            tableDict["WORKFLOWINSTANCE_ATTRIBUTE"] = createTableCommand.ToString();

            createTableCommand = new System.Text.StringBuilder();
            // broadcastid receives the key of the BroadcastUsers dictionary. userroleid receives
            // WorkflowInstanceBroadcastUser.UserId and is read back into that property.
            createTableCommand.Append("CREATE TABLE [WORKFLOWINSTANCE_BROADCASTUSER](");
            createTableCommand.Append("[instanceid] uniqueidentifier not null,");
            createTableCommand.Append("[broadcastid] int not null,");
            createTableCommand.Append("[teammember] bit not null,");
            createTableCommand.Append("[userrole] [NVarChar](50) not null,");
            createTableCommand.Append("[userroleid] [NVarChar](50) not null,");
            createTableCommand.Append("[activityname] [NVarChar](100) not null,");
            createTableCommand.Append("[userid] int not null)");
            tableDict["WORKFLOWINSTANCE_BROADCASTUSER"] = createTableCommand.ToString();

            // Any exception from here on is logged by the catch below, and the remaining steps are
            // skipped.
            try
            {
                using (SqlConnection cn = ConnectionManager.NewConnection)
                {
                    cn.Open();
                    SqlCommand cmd = null;
                    SqlDataReader reader = null;
                    bool tableExists = false;

                    foreach (string tableName in tableDict.Keys)
                    {
                        // A row in sysobjects with this name counts as the table existing. The
                        // names come from the dictionary above.
                        cmd = new SqlCommand(string.Format("SELECT * FROM sysobjects WHERE name='{0}'", tableName), cn);
                        reader = cmd.ExecuteReader();
                        // Read() is true when at least one row matched. The reader is closed
                        // before the next command runs, because the connection can only have one
                        // open reader.
                        tableExists = reader.Read();
                        reader.Close();

                        if (!tableExists)
                        {
                            cmd = new SqlCommand(tableDict[tableName], cn);
                            cmd.ExecuteNonQuery();
                        }
                    }

                    // Check if the 'workflowinstance' table exists - don't worry about the others if it does not exist
                    cmd = new SqlCommand("SELECT * FROM sysobjects WHERE name='workflowinstance'", cn);
                    reader = cmd.ExecuteReader();
                    tableExists = reader.Read();
                    reader.Close();

                    // For an existing WORKFLOWINSTANCE the upgrade runs in this order: drop a
                    // constraint on source_modelid, resize that column to 100 if it has another
                    // length, then add any missing columns.
                    if (tableExists)
                    {
                        // Remove any constraint on the 'source_modelid' column
                        var constraintNames = SqlUtil.GetConstraintNames("WORKFLOWINSTANCE", "source_modelid");
                        if (constraintNames.Count > 0)
                        {
                            // Only the first constraint name returned is dropped.
                            string constraintName = constraintNames[0];
                            if (constraintName != "")
                            {
                                SqlUtil.DropConstraint("WORKFLOWINSTANCE", constraintName);
                            }
                        }

                        // Change the type of the 'source_modelid' column
                        if (SqlUtil.VerifyColumnExists("WORKFLOWINSTANCE", "source_modelid"))
                        {
                            // When source_modelid is absent this step is skipped, and the
                            // missing-column loop below adds it at length 100.
                            var columnLength = SqlUtil.ColumnLength("WORKFLOWINSTANCE", "source_modelid");
                            if (columnLength != 100)
                            {
                                SqlUtil.ExecuteAlter("alter table [WORKFLOWINSTANCE] alter column source_modelid nvarchar(100) not null");
                            }
                        }

                        // Each key is an sp_columns call that returns a row only when the named
                        // column exists. Each value lists the ALTER statements run in order when
                        // that call returns no row. A missing subsourceobjectid adds both
                        // subsourceobjectid and subsourceobjectattribute; the second column has no
                        // check of its own.
                        var columnDict = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
                        columnDict["sp_columns [workflowinstance], @column_name='xomlversion'"] = new System.Collections.Generic.List<string> { "alter table workflowinstance add xomlversion int not null default(-1)" };
                        columnDict["sp_columns [workflowinstance], @column_name='subsourceobjectid'"] = new System.Collections.Generic.List<string> { "alter table workflowinstance add subsourceobjectid int not null default(-1)", "alter table workflowinstance add subsourceobjectattribute NVarChar(250) not null default('')" };
                        columnDict["sp_columns [workflowinstance], @column_name=[source_modelid]"] = new System.Collections.Generic.List<string> { "alter table WORKFLOWINSTANCE add [source_modelid] NVarChar(100) not null default('')" };
                        columnDict["sp_columns [WORKFLOWINSTANCE_USER], @column_name='useridref'"] = new System.Collections.Generic.List<string> { "alter table WORKFLOWINSTANCE_USER add useridref NVarChar(50) not null default('')" };

                        foreach (string columnChecker in columnDict.Keys)
                        {
                            cmd = new SqlCommand(columnChecker, cn);
                            reader = cmd.ExecuteReader();
                            bool columnExists = reader.Read();
                            reader.Close();

                            if (!columnExists)
                            {
                                foreach (string execAlter in columnDict[columnChecker])
                                {
                                    cmd = new SqlCommand(execAlter, cn);
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }


                    // Maps each table to the columns that should carry a single-column index named
                    // idx plus the column name. Tables that do not exist are logged as a warning
                    // and skipped, including tables that are not created in this class.
                    var indexTableDict = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();

                    indexTableDict["workflowinstance_attribute"] = new System.Collections.Generic.List<string>() { "instanceid" };
                    indexTableDict["WORKFLOWINSTANCE_USER"] = new System.Collections.Generic.List<string>() { "instanceid" };
                    indexTableDict["WORKFLOWINSTANCEACTIVITYUSER"] = new System.Collections.Generic.List<string>() { "instanceid" };
                    indexTableDict["WORKFLOWINSTANCEREQUEST"] = new System.Collections.Generic.List<string>() { "instanceid" };
                    indexTableDict["workflowinstancetracking"] = new System.Collections.Generic.List<string>() { "instanceid" };
                    indexTableDict["workflownewdocumentcollection"] = new System.Collections.Generic.List<string>() { "instanceid" };
                    // instancestate is indexed on uidinstanceid, the column every Find query joins
                    // on.
                    indexTableDict["instancestate"] = new System.Collections.Generic.List<string>() { "uidinstanceid" };
                    // workflowinstance is indexed on parentinstanceid, the column
                    // FindByParentPrimaryKey filters on.
                    indexTableDict["workflowinstance"] = new System.Collections.Generic.List<string>() { "parentinstanceid" };

                    foreach (string tableName in indexTableDict.Keys)
                    {
                        // Check if the table exists first off
                        cmd = new SqlCommand(string.Format(@"SELECT COUNT(0) as 'num' FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = '{0}';", tableName), cn);
                        reader = cmd.ExecuteReader();
                        bool exists = false;
                        while (reader.Read())
                        {
                            exists = reader["num"].ToString() != "0";
                        }
                        reader.Close();

                        if (!exists)
                        {
                            CMSLogger.Logger.Warn(@"WorkflowInstancePersistence - Could not find table " + tableName + ", no index created.");
                            continue;
                        }

                        CMSLogger.Logger.Info(@"WorkflowInstancePersistence - Found " + tableName + ", creating indexes.");

                        // Lists every index on the table, finding the object in sys.objects by
                        // name only.
                        cmd = new SqlCommand(string.Format(@"select * from sys.indexes where object_id = (select object_id from sys.objects where name = '{0}')", tableName), cn);
                        reader = cmd.ExecuteReader();

                        // The wanted columns, lowercased. Each column already covered by an index
                        // name is removed, and whatever remains gets a new index.
                        var fields = new System.Collections.Generic.List<string>(indexTableDict[tableName].Select(i => i.ToLower()));

                        while (reader.Read())
                        {
                            // Rows with a NULL index name are skipped before the string cast.
                            if ((reader["name"]) is System.DBNull)
                            {
                                continue;
                            }
                            // The name is lowercased, then a leading idx is cut off. For example,
                            // IDXParentInstanceId becomes parentinstanceid, which matches the
                            // wanted column on workflowinstance. Only the name is compared, not
                            // the columns the index actually covers.
                            var indexName = (reader["name"] as string).ToLower();
                            if (indexName.StartsWith("idx", StringComparison.CurrentCultureIgnoreCase))
                            {
                                indexName = indexName.Substring(3, indexName.Length - 3);
                            }

                            if (fields.Contains(indexName))
                            {
                                fields.Remove(indexName);
                            }
                        }


                        reader.Close();

                        // The command from the index query is reused. For each remaining field it
                        // runs CREATE INDEX idx<field> ON <table> (<field>), for example
                        // idxinstanceid ON WORKFLOWINSTANCE_USER (instanceid).
                        foreach (var field in fields)
                        {
                            cmd.CommandText = string.Format(@"CREATE INDEX idx{0} ON {1} ({0})", field, tableName);
                            // Allows up to 1000 seconds per index build instead of the 30-second
                            // default, since a build reads the whole table.
                            cmd.CommandTimeout = 1000;
                            cmd.ExecuteNonQuery();
                        }

                        CMSLogger.Logger.Info(@"WorkflowInstancePersistence - Indexes created for table " + tableName);
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is only logged. Tables, columns or indexes created before the
                // failure stay in place, because none of these statements runs in a transaction.
                CMSLogger.Logger.Error(e);
            }

            // Returned whether or not a step above failed.
            return true;
        }

        /// <summary>
        /// Returns true after the commit. Returns false when the writer lock is not obtained or any
        /// step throws; in that case nothing is committed.
        /// </summary>
        public bool Save(WorkflowInstanceData wid)
        {
            try
            {
                // Waits up to 360000 ms, which is six minutes. On timeout AcquireWriterLock
                // throws, and the catch turns that into false. The finally releases the lock only
                // when it is held.
                rwlock.AcquireWriterLock(360000);
                if (!rwlock.IsWriterLockHeld)
                {
                    return false;
                }

                // Save replaces an instance by deleting every row for its id in all four tables
                // and inserting them again. The deletes and inserts share one transaction, which
                // is rolled back when the connection closes without a commit.
                using (SqlConnection cn = ConnectionManager.NewConnection)
                {
                    cn.Open();
                    SqlTransaction tx = cn.BeginTransaction();
                    // The delete runs inside tx before any insert, so the new rows never sit
                    // beside this instance's old ones. A failure before Commit leaves the previous
                    // rows as they were.
                    Delete(wid.InstanceId, tx);
                    using (SqlCommand cm = new SqlCommand(string.Empty, cn, tx))
                    {
                        cm.CommandText = "INSERT INTO WORKFLOWINSTANCE (instancename, instanceid, parentinstanceid, instanceownerid, xomlid, sourceobjectid, instancedate, instancestate, xomlversion, source_modelid, subsourceobjectid, subsourceobjectattribute) VALUES (@instancename, @instanceid, @parentinstanceid, @instanceownerid, @xomlid, @sourceobjectid, @instancedate, @instancestate, @xomlversion, @sourcemodelid, @subsourceobjectid, @subsourceobjectattribute)";
                        // The name is limited to 75 characters by the parameter and column size.
                        cm.Parameters.Add("@instancename", System.Data.SqlDbType.NVarChar, 75).Value = wid.Name;
                        cm.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = wid.InstanceId;
                        cm.Parameters.Add("@parentinstanceid", System.Data.SqlDbType.UniqueIdentifier).Value = wid.ParentInstanceId;
                        // InstanceOwner and SourceObject are dereferenced for their IDs. If either
                        // is null, the access throws and Save returns false.
                        cm.Parameters.Add("@instanceownerid", System.Data.SqlDbType.Int).Value = wid.InstanceOwner.ID;
                        cm.Parameters.Add("@xomlid", System.Data.SqlDbType.Int).Value = wid.XomlId;
                        cm.Parameters.Add("@xomlversion", System.Data.SqlDbType.Int).Value = wid.Version;
                        cm.Parameters.Add("@sourceobjectid", System.Data.SqlDbType.Int).Value = wid.SourceObject.ID;
                        cm.Parameters.Add("@instancedate", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(wid.Date);
                        cm.Parameters.Add("@instancestate", System.Data.SqlDbType.Int).Value = wid.State;
                        // The model id comes from the broker for the source object.
                        // ToWorkflowInstanceData passes it back to Resolve together with
                        // sourceobjectid, and FindByInfoIDWithDocs compares it with 'oe.doc'.
                        cm.Parameters.Add("@sourcemodelid", System.Data.SqlDbType.NVarChar, 100).Value = WorkflowSourceObjectBroker.Instance.GetModelId(wid.SourceObject);
                        cm.Parameters.Add("@subsourceobjectid", System.Data.SqlDbType.Int).Value = wid.SubSourceObjectId;
                        cm.Parameters.Add("@subsourceobjectattribute", System.Data.SqlDbType.NVarChar, 250).Value = wid.SubSourceObjectAttribute ?? string.Empty;
                        cm.ExecuteNonQuery();
                    }

                    // The child-row inserts below read the object DeepCopy returns. Reassigning
                    // the parameter does not change which object the caller's variable refers to.
                    wid = CMS.Business.DataDriven.EntityUtil.DeepCopy<WorkflowInstanceData>(wid);

                    using (SqlCommand cm = new SqlCommand(string.Empty, cn, tx))
                    {
                        cm.CommandText = "INSERT INTO WORKFLOWINSTANCE_USER (instanceid, userid, userrole, useridref) VALUES (@instanceid, @userid, @userrole, @useridref)";
                        // Parameters are declared once with placeholder values to fix their types
                        // and sizes. Each loop pass overwrites every value and executes the same
                        // command again.
                        cm.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = Guid.Empty;
                        cm.Parameters.Add("@userid", System.Data.SqlDbType.Int).Value = -1;
                        cm.Parameters.Add("@userrole", System.Data.SqlDbType.NVarChar, 50).Value = string.Empty;
                        cm.Parameters.Add("@useridref", System.Data.SqlDbType.NVarChar, 50).Value = string.Empty;
                        // Users must be non-null; an empty list inserts no user rows.
                        // BroadcastUsers and Attributes below follow the same rule.
                        foreach (WorkflowInstanceUser wiu in wid.Users)
                        {
                            cm.Parameters["@instanceid"].Value = wid.InstanceId;
                            cm.Parameters["@userid"].Value = wiu.User.ID;
                            cm.Parameters["@userrole"].Value = wiu.UserRole;
                            cm.Parameters["@useridref"].Value = wiu.UserId;
                            cm.ExecuteNonQuery();
                        }
                    }

                    using (SqlCommand cm = new SqlCommand(string.Empty, cn, tx))
                    {
                        cm.CommandText = "INSERT INTO [WORKFLOWINSTANCE_BROADCASTUSER] ([instanceid], [broadcastid], [teammember], [userrole], [userroleid], [activityname], [userid]) VALUES (@instanceid, @broadcastid, @teammember, @userrole, @userroleid, @activityname, @userid)";
                        cm.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = Guid.Empty;
                        cm.Parameters.Add("@broadcastid", System.Data.SqlDbType.Int).Value = -1;
                        cm.Parameters.Add("@teammember", System.Data.SqlDbType.Bit).Value = false;
                        cm.Parameters.Add("@userrole", System.Data.SqlDbType.NVarChar, 50).Value = string.Empty;
                        cm.Parameters.Add("@userroleid", System.Data.SqlDbType.NVarChar, 50).Value = string.Empty;
                        cm.Parameters.Add("@activityname", System.Data.SqlDbType.NVarChar, 100).Value = string.Empty;
                        cm.Parameters.Add("@userid", System.Data.SqlDbType.Int).Value = -1;
                        // One row per BroadcastUsers entry, with the dictionary key stored as
                        // broadcastid. ToCompleteWorkflowInstanceData rebuilds the dictionary
                        // keyed by that column.
                        foreach (int id in wid.BroadcastUsers.Keys)
                        {
                            cm.Parameters["@instanceid"].Value = wid.InstanceId;
                            cm.Parameters["@broadcastid"].Value = id;
                            cm.Parameters["@teammember"].Value = wid.BroadcastUsers[id].TeamMember;
                            cm.Parameters["@userrole"].Value = wid.BroadcastUsers[id].UserRole;
                            cm.Parameters["@userroleid"].Value = wid.BroadcastUsers[id].UserId;
                            cm.Parameters["@userid"].Value = wid.BroadcastUsers[id].User.ID;
                            cm.Parameters["@activityname"].Value = wid.BroadcastUsers[id].ActivityName;
                            cm.ExecuteNonQuery();
                        }
                    }

                    using (SqlCommand cm = new SqlCommand(string.Empty, cn, tx))
                    {
                        cm.CommandText = "INSERT INTO WORKFLOWINSTANCE_ATTRIBUTE (instanceid, attributeid, attributevalue) VALUES (@instanceid, @attributeid, @attributevalue)";
                        cm.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = Guid.Empty;
                        cm.Parameters.Add("@attributeid", System.Data.SqlDbType.NVarChar, 100).Value = string.Empty;
                        cm.Parameters.Add("@attributevalue", System.Data.SqlDbType.NVarChar, 150).Value = string.Empty;
                        // Attribute keys and values are limited to 100 and 150 characters by the
                        // parameter and column sizes.
                        foreach (string key in wid.Attributes.Keys)
                        {
                            cm.Parameters["@instanceid"].Value = wid.InstanceId;
                            cm.Parameters["@attributeid"].Value = key;
                            cm.Parameters["@attributevalue"].Value = wid.Attributes[key];
                            cm.ExecuteNonQuery();
                        }
                    }

                    // Commit makes the delete and every insert visible together. Any exception
                    // before this point skips it.
                    tx.Commit();
                    cn.Close();
                    return true;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
            finally
            {
                // The check is needed because the try can exit before the lock was ever acquired.
                if (rwlock.IsWriterLockHeld)
                {
                    rwlock.ReleaseWriterLock();
                }
            }
        }

        /// <summary>
        /// Removes the instance row and its user, broadcast and attribute rows inside the caller's
        /// transaction. A missing id is not an error.
        /// </summary>
        private void Delete(Guid workflowInstanceId, SqlTransaction transaction)
        {
            // Uses the transaction's connection, so the caller must pass a transaction on an open
            // connection, as Save does. The single @instanceid parameter serves all four
            // statements.
            using (SqlCommand cm = new SqlCommand(string.Empty, transaction.Connection, transaction))
            {
                cm.CommandText = "DELETE FROM WORKFLOWINSTANCE WHERE instanceid=@instanceid";
                cm.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = workflowInstanceId;
                cm.ExecuteNonQuery();

                cm.CommandText = "DELETE FROM WORKFLOWINSTANCE_USER WHERE instanceid=@instanceid";
                cm.ExecuteNonQuery();

                cm.CommandText = "DELETE FROM WORKFLOWINSTANCE_BROADCASTUSER WHERE instanceid=@instanceid";
                cm.ExecuteNonQuery();

                cm.CommandText = "DELETE FROM WORKFLOWINSTANCE_ATTRIBUTE WHERE instanceid=@instanceid";
                cm.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the instance with its users, broadcast users, attributes and requests. Returns
        /// null when no row converts, when more than one row converts, or on any error. A row whose
        /// source object cannot be resolved counts as no row.
        /// </summary>
        public WorkflowInstanceData FindByPrimaryKey(Guid instanceId)
        {
            try
            {
                using (SqlConnection cn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cm = new SqlCommand(string.Empty, cn))
                    {
                        cm.Connection.Open();
                        // The LEFT JOIN only tells ToWorkflowInstanceData whether an instancestate
                        // row exists. Two instancestate rows for the id would produce two rows,
                        // and the count check below would then return null.
                        cm.CommandText = "SELECT [workflowinstance].*, [instancestate].[uidinstanceid] FROM WORKFLOWINSTANCE LEFT JOIN [instancestate] ON [workflowinstance].[instanceid] = [instancestate].[uidInstanceID] WHERE [workflowinstance].[instanceid]=@instanceid";
                        cm.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = instanceId;

                        SqlDataReader reader = cm.ExecuteReader();
                        System.Collections.Generic.List<WorkflowInstanceData> retList = new System.Collections.Generic.List<WorkflowInstanceData>();
                        while (reader.Read())
                        {
                            WorkflowInstanceData wid = ToWorkflowInstanceData(reader);
                            if (wid != null)
                            {
                                retList.Add(wid);
                            }
                        }
                        reader.Close();
                        cm.Connection.Close();

                        if (retList.Count != 1)
                        {
                            return null;
                        }

                        // ToCompleteWorkflowInstanceData opens its own connection. It returns the
                        // same object even when loading children fails, so a single converted row
                        // is always returned.
                        return ToCompleteWorkflowInstanceData(retList[0]);
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Collects instances whose sourceobjectid or xomlid equals infoID, plus instances on
        /// 'oe.doc' documents that belong to that info id, each completed with its child data.
        /// Returns null on any error.
        /// </summary>
        public System.Collections.Generic.List<WorkflowInstanceData> FindByInfoIDWithDocs(int infoID)
        {
            try
            {
                using (SqlConnection cn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cm = new SqlCommand(string.Empty, cn))
                    {
                        cm.Connection.Open();
                        cm.CommandText = "SELECT [workflowinstance].*, [instancestate].[uidinstanceid] FROM WORKFLOWINSTANCE LEFT JOIN [instancestate] ON [workflowinstance].[instanceid] = [instancestate].[uidInstanceID] WHERE [sourceobjectid]=@sourceobjectid OR [xomlid]=@sourceobjectid";
                        cm.Parameters.Add("@sourceobjectid", System.Data.SqlDbType.Int).Value = infoID;

                        SqlDataReader reader = cm.ExecuteReader();
                        System.Collections.Generic.List<WorkflowInstanceData> retList = new System.Collections.Generic.List<WorkflowInstanceData>();
                        while (reader.Read())
                        {
                            WorkflowInstanceData wid = ToWorkflowInstanceData(reader);
                            if (wid != null)
                            {
                                retList.Add(wid);
                            }
                        }
                        reader.Close();

                        // Completion opens a separate connection per instance. This connection
                        // stays open because the second query reuses the command.
                        for (int i = 0; i < retList.Count; i++)
                        {
                            WorkflowInstanceData wid = ToCompleteWorkflowInstanceData(retList[i]);
                            if (wid != null)
                            {
                                retList[i] = wid;
                            }
                        }

                        // This second query adds instances whose source is an 'oe.doc' record
                        // whose [document].[info_id_fk] equals infoID. Instances already in the
                        // list are skipped, and the added ones are completed once the reader is
                        // closed.
                        cm.CommandText = "SELECT [workflowinstance].*, [instancestate].[uidinstanceid] FROM WORKFLOWINSTANCE LEFT JOIN [instancestate] ON [workflowinstance].[instanceid] = [instancestate].[uidInstanceID] INNER JOIN [document] ON [document].[id] = [workflowinstance].[sourceobjectid] AND [document].[info_id_fk]=@sourceobjectid AND [workflowinstance].[source_modelid]='oe.doc'";
                        // Marks where the second query's rows begin, so the loop after it
                        // completes only those. For example, 3 first-query instances give docStart
                        // 3. If the second query then returns 2 rows and one is already listed,
                        // only index 3 is completed.
                        int docStart = retList.Count;
                        reader = cm.ExecuteReader();
                        while (reader.Read())
                        {
                            WorkflowInstanceData wid = ToWorkflowInstanceData(reader);
                            if (wid != null && !retList.Any(w => w.InstanceId == wid.InstanceId))
                            {
                                retList.Add(wid);
                            }
                        }
                        reader.Close();

                        for (int i = docStart; i < retList.Count; i++)
                        {
                            WorkflowInstanceData wid = ToCompleteWorkflowInstanceData(retList[i]);
                            if (wid != null)
                            {
                                retList[i] = wid;
                            }
                        }

                        // Closed only after both queries and both completion passes.
                        cm.Connection.Close();
                        return retList;
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Same first query and completion as FindByInfoIDWithDocs, without the document lookup.
        /// Rows whose source object cannot be resolved are dropped, and any error returns null.
        /// </summary>
        public System.Collections.Generic.List<WorkflowInstanceData> FindByInfoId(int infoId)
        {
            try
            {
                using (SqlConnection cn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cm = new SqlCommand(string.Empty, cn))
                    {
                        cm.Connection.Open();
                        cm.CommandText = "SELECT [workflowinstance].*, [instancestate].[uidinstanceid] FROM WORKFLOWINSTANCE LEFT JOIN [instancestate] ON [workflowinstance].[instanceid] = [instancestate].[uidInstanceID] WHERE [sourceobjectid]=@sourceobjectid OR [xomlid]=@sourceobjectid";
                        cm.Parameters.Add("@sourceobjectid", System.Data.SqlDbType.Int).Value = infoId;

                        SqlDataReader reader = cm.ExecuteReader();
                        System.Collections.Generic.List<WorkflowInstanceData> retList = new System.Collections.Generic.List<WorkflowInstanceData>();
                        while (reader.Read())
                        {
                            WorkflowInstanceData wid = ToWorkflowInstanceData(reader);
                            if (wid != null)
                            {
                                retList.Add(wid);
                            }
                        }
                        reader.Close();
                        // Closed before completion; ToCompleteWorkflowInstanceData opens a
                        // separate connection for each instance.
                        cm.Connection.Close();

                        for (int i = 0; i < retList.Count; i++)
                        {
                            WorkflowInstanceData wid = ToCompleteWorkflowInstanceData(retList[i]);
                            if (wid != null)
                            {
                                retList[i] = wid;
                            }
                        }

                        return retList;
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Lists the instances stored with this xomlid, completed like the other Find methods. An
        /// empty list means no row converted; null means an error.
        /// </summary>
        public System.Collections.Generic.List<WorkflowInstanceData> FindByXomlId(int xomlId)
        {
            try
            {
                using (SqlConnection cn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cm = new SqlCommand(string.Empty, cn))
                    {
                        cm.Connection.Open();
                        cm.CommandText = "SELECT [workflowinstance].*, [instancestate].[uidinstanceid] FROM WORKFLOWINSTANCE LEFT JOIN [instancestate] ON [workflowinstance].[instanceid] = [instancestate].[uidInstanceID] WHERE [workflowinstance].[xomlid]=@xomlid";
                        cm.Parameters.Add("@xomlid", System.Data.SqlDbType.Int).Value = xomlId;

                        SqlDataReader reader = cm.ExecuteReader();
                        System.Collections.Generic.List<WorkflowInstanceData> retList = new System.Collections.Generic.List<WorkflowInstanceData>();
                        while (reader.Read())
                        {
                            WorkflowInstanceData wid = ToWorkflowInstanceData(reader);
                            if (wid != null)
                            {
                                retList.Add(wid);
                            }
                        }
                        reader.Close();
                        cm.Connection.Close();

                        for (int i = 0; i < retList.Count; i++)
                        {
                            WorkflowInstanceData wid = ToCompleteWorkflowInstanceData(retList[i]);
                            if (wid != null)
                            {
                                retList[i] = wid;
                            }
                        }

                        return retList;
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Returns the instances whose parentinstanceid equals guid, completed like the other Find
        /// methods, or null on an error. parentinstanceid carries the idx index created when the
        /// singleton starts.
        /// </summary>
        public System.Collections.Generic.List<WorkflowInstanceData> FindByParentPrimaryKey(Guid guid)
        {
            try
            {
                using (SqlConnection cn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cm = new SqlCommand(string.Empty, cn))
                    {
                        cm.Connection.Open();
                        cm.CommandText = "SELECT [workflowinstance].*, [instancestate].[uidinstanceid] FROM WORKFLOWINSTANCE LEFT JOIN [instancestate] ON [workflowinstance].[instanceid] = [instancestate].[uidInstanceID] WHERE [workflowinstance].[parentinstanceid]=@parentinstanceid";
                        cm.Parameters.Add("@parentinstanceid", System.Data.SqlDbType.UniqueIdentifier).Value = guid;

                        SqlDataReader reader = cm.ExecuteReader();
                        System.Collections.Generic.List<WorkflowInstanceData> retList = new System.Collections.Generic.List<WorkflowInstanceData>();
                        while (reader.Read())
                        {
                            WorkflowInstanceData wid = ToWorkflowInstanceData(reader);
                            if (wid != null)
                            {
                                retList.Add(wid);
                            }
                        }
                        reader.Close();
                        cm.Connection.Close();

                        for (int i = 0; i < retList.Count; i++)
                        {
                            WorkflowInstanceData wid = ToCompleteWorkflowInstanceData(retList[i]);
                            if (wid != null)
                            {
                                retList[i] = wid;
                            }
                        }

                        return retList;
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Builds an instance from the current reader row without its child collections. Returns
        /// null when the source object cannot be resolved, logging a warning only for instances
        /// that are not Closed. A cast throws if a column holds DBNull or another type, and the
        /// calling Find method logs that and returns null.
        /// </summary>
        private WorkflowInstanceData ToWorkflowInstanceData(SqlDataReader reader)
        {
            var wid = new WorkflowInstanceData
            {
                Name = (string)reader["instancename"],
                InstanceId = (Guid)reader["instanceid"],
                ParentInstanceId = (Guid)reader["parentinstanceid"],
                State = (WorkflowInstanceState)reader["instancestate"]
            };

            // When the LEFT JOIN found an instancestate row, a stored Closed state is reported as
            // Running; other states are kept. The warning below tests this adjusted State.
            if (!(reader["uidinstanceid"] is DBNull))
            {
                if (wid.State == WorkflowInstanceState.Closed)
                {
                    wid.State = WorkflowInstanceState.Running;
                }
            }

            // The source is resolved before the remaining fields, so an unresolved source ends the
            // conversion early and the owner lookup and date conversion below are skipped.
            wid.SourceObject = WorkflowSourceObjectBroker.Instance.Resolve((int)reader["sourceobjectid"], (string)reader["source_modelid"]);
            wid.SubSourceObjectId = (int)reader["subsourceobjectid"];
            wid.SubSourceObjectAttribute = (string)reader["subsourceobjectattribute"];

            if (wid.SourceObject == null)
            {
                if (wid.State != WorkflowInstanceState.Closed)
                {
                    CMSLogger.Logger.Warn(string.Format("The Source Object ID:{0} for the running Workflow Instance {1} could not be found.", reader["sourceobjectid"], wid.InstanceId));
                }

                return null;
            }

            wid.XomlId = (int)reader["xomlid"];
            wid.Version = (int)reader["xomlversion"];
            wid.InstanceOwner = UserDataSession.Instance.FindByPrimaryKey((int)reader["instanceownerid"]);
            wid.Date = DateTimeUtil.ToDateTime((decimal)reader["instancedate"]);

            return wid;
        }

        private WorkflowInstanceData ToCompleteWorkflowInstanceData(WorkflowInstanceData wid)
        {
            try
            {
                System.Collections.Generic.List<WorkflowInstanceUser> users = new System.Collections.Generic.List<WorkflowInstanceUser>();
                using (SqlConnection cn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cm = new SqlCommand(string.Empty, cn))
                    {
                        cm.Connection.Open();
                        cm.CommandText = "SELECT * FROM WORKFLOWINSTANCE_USER WHERE instanceid=@instanceid";
                        cm.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = wid.InstanceId;

                        SqlDataReader reader = cm.ExecuteReader();
                        while (reader.Read())
                        {
                            WorkflowInstanceUser user = new WorkflowInstanceUser();
                            user.UserRole = (string)reader["userrole"];
                            user.UserId = (string)reader["useridref"];
                            // No fallback here: the user is whatever UserDataSession returns for
                            // the stored id. Broadcast users below fall back to EmptyUser instead.
                            user.User = UserDataSession.Instance.FindByPrimaryKey((int)reader["userid"]);
                            users.Add(user);
                        }
                        reader.Close();
                        wid.Users = users;

                        System.Collections.Generic.Dictionary<int, WorkflowInstanceBroadcastUser> broadcastUsers = new System.Collections.Generic.Dictionary<int, WorkflowInstanceBroadcastUser>();
                        cm.CommandText = "SELECT * FROM WORKFLOWINSTANCE_BROADCASTUSER WHERE instanceid=@instanceid";
                        reader = cm.ExecuteReader();
                        while (reader.Read())
                        {
                            WorkflowInstanceBroadcastUser wiau = new WorkflowInstanceBroadcastUser();
                            wiau.BroadcastId = (int)reader["broadcastid"];
                            wiau.TeamMember = (bool)reader["teammember"];
                            wiau.ActivityName = (string)reader["activityname"];
                            // A user id that GetUserByID cannot find becomes UserInfo.EmptyUser.
                            wiau.User = WorkflowInstanceDataManager.Instance.UserSession.GetUserByID((int)reader["userid"]) ?? CMS.Business.User.UserInfo.EmptyUser;
                            wiau.UserRole = (string)reader["userrole"];
                            wiau.UserId = (string)reader["userroleid"];
                            // Keyed by broadcastid, so when two rows share an id, the later row
                            // read replaces the earlier one.
                            broadcastUsers[wiau.BroadcastId] = wiau;
                        }
                        reader.Close();
                        wid.BroadcastUsers = broadcastUsers;

                        var columns = new System.Collections.Concurrent.ConcurrentDictionary<string, string>();
                        cm.CommandText = "SELECT * FROM WORKFLOWINSTANCE_ATTRIBUTE WHERE instanceid=@instanceid";
                        reader = cm.ExecuteReader();
                        while (reader.Read())
                        {
                            var key = (string)reader["attributeid"];
                            var value = (string)reader["attributevalue"];
                            // A repeated attributeid keeps the last value read.
                            columns[key] = value;
                        }
                        reader.Close();
                        cm.Connection.Close();
                        wid.Attributes = columns;

                        // Requests are appended with AddRange to the list the object already holds
                        // rather than replacing it.
                        wid.Requests.AddRange(ActivityRequestPersistence.Instance.FindByInstanceId(wid.InstanceId));

                        return wid;
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return wid;
            }
        }
    }
}
