/*
 * Records which task id belongs to a combination of xomlid, activity name, source object, user
 * role, role id and attribute, in a SQL Server table that the shared instance creates or upgrades
 * on first use. Save and Find each have three overloads. The shorter ones fill a missing xomlid
 * with -1 and a missing activity with ACTIVITY_SCOPE, so a row saved through one overload is only
 * found through the matching one. Find returns the task id or -1, and the two deletes remove rows
 * by source object or by task.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using CMS.Business.Util;

namespace CMS.Data.Workflow.Activities
{
    class WatchDateTaskActivityPersistence
    {
        static private readonly String TABLE = "workflowwatchdatetaskactivity";
        /// <summary>
        /// Stored and matched as the xomlid by the shorter Save and Find overloads.
        /// </summary>
        static private readonly int OBJECT_SCOPE = -1;
        /// <summary>
        /// Activity name that the shorter overloads store and match when callers give none.
        /// </summary>
        static private readonly String ACTIVITY_SCOPE = String.Empty;
        static private readonly WatchDateTaskActivityPersistence instance = new WatchDateTaskActivityPersistence();
        static public WatchDateTaskActivityPersistence Instance
        {
            get
            {
                return instance;
            }
        }

        public WatchDateTaskActivityPersistence()
        {
            if (!ValidateDatabase())
            {
                CMSLogger.Logger.Error("The database is out of sync and connection be automatically upgraded.");
            }
        }

        /// <summary>
        /// Saves with both xomlid and activity left at their scope defaults.
        /// </summary>
        public bool Save(int sourceObjectId, String userrole, String userroleId, String attribute, int taskId)
        {
            return Save(OBJECT_SCOPE, ACTIVITY_SCOPE, sourceObjectId, userrole, userroleId, attribute, taskId);
        }
        /// <summary>
        /// Saves under the given xomlid with the activity left at its default.
        /// </summary>
        public bool Save(int xomlid, int sourceObjectId, String userrole, String userroleId, String attribute, int taskid)
        {
            return Save(xomlid, ACTIVITY_SCOPE, sourceObjectId, userrole, userroleId, attribute, taskid);
        }
        /// <summary>
        /// Inserts a new row on each call without checking for an existing one, so the same key can
        /// end up with several task ids. Any exception is logged and reported as false.
        /// </summary>
        public bool Save(int xomlid, String activity, int sourceObjectId, String userrole, String userroleId, String attribute, int taskid)
        {
            try
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(String.Empty, connection))
                {
                    cmd.CommandText = String.Format("INSERT INTO [{0}] ([xomlid], [activityname], [sourceobjectid], [taskid], [userrole], [userroleid], [attribute]) VALUES (@xomlid, @activityname, @sourceobjectid, @taskid, @userrole, @userroleid, @attribute)", TABLE);
                    cmd.Parameters.Add("@xomlid", System.Data.SqlDbType.Int).Value = xomlid;
                    // These sizes match the NVarChar columns created or added in ValidateDatabase.
                    cmd.Parameters.Add("@activityname", System.Data.SqlDbType.NVarChar, 250).Value = activity;
                    cmd.Parameters.Add("@sourceobjectid", System.Data.SqlDbType.Int).Value = sourceObjectId;
                    cmd.Parameters.Add("@taskid", System.Data.SqlDbType.Int).Value = taskid;
                    cmd.Parameters.Add("@userrole", System.Data.SqlDbType.NVarChar, 150).Value = userrole;
                    cmd.Parameters.Add("@userroleid", System.Data.SqlDbType.NVarChar, 150).Value = userroleId;
                    cmd.Parameters.Add("@attribute", System.Data.SqlDbType.NVarChar, 150).Value = attribute;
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
        /// Removes the source object's rows across every xomlid, activity and role, not only one
        /// scope.
        /// </summary>
        public bool Delete(int sourceObjectId)
        {
            try
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(String.Format("DELETE FROM [{0}] WHERE [sourceobjectid]=@sourceobjectid", TABLE), connection))
                {
                    cmd.Parameters.Add("@sourceobjectid", System.Data.SqlDbType.Int).Value = sourceObjectId;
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
        /// Removes every row that points at the task, whatever key it was saved under.
        /// </summary>
        public bool DeleteByTask(int taskid)
        {
            try
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(String.Format("DELETE FROM [{0}] WHERE [taskid]=@taskid", TABLE), connection))
                {
                    cmd.Parameters.Add("@taskid", System.Data.SqlDbType.Int).Value = taskid;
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
        /// Looks up with both scope defaults, so it matches rows written by the five-argument Save.
        /// </summary>
        public int Find(int sourceObjectId, String userrole, String userroleId, String attribute)
        {
            return Find(OBJECT_SCOPE, ACTIVITY_SCOPE, sourceObjectId, userrole, userroleId, attribute);
        }
        /// <summary>
        /// Matches rows written by the six-argument Save with the same xomlid.
        /// </summary>
        public int Find(int xomlId, int sourceObjectId, String userrole, String userroleId, String attribute)
        {
            return Find(xomlId, ACTIVITY_SCOPE, sourceObjectId, userrole, userroleId, attribute);
        }
        /// <summary>
        /// All six values must match exactly. The query has no ORDER BY, so when several rows
        /// match, the one read is whichever the server returns first. A result of -1 means either
        /// no match or a logged exception, and callers cannot tell the two apart.
        /// </summary>
        public int Find(int xomlId, String activity, int sourceObjectId, String userrole, String userroleId, String attribute)
        {
            try
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(String.Empty, connection))
                {
                    // Plain equality never matches NULL, so upgraded rows are given the empty
                    // default in userrole, userroleid and activityname (see ValidateDatabase).
                    cmd.CommandText = String.Format("SELECT [taskid] FROM [{0}] WHERE [xomlid]=@xomlid AND [activityname]=@activityname AND [sourceobjectid]=@sourceobjectid AND [userrole]=@userrole AND [userroleid]=@userroleid AND [attribute]=@attribute", TABLE);
                    cmd.Parameters.Add("@xomlid", System.Data.SqlDbType.Int).Value = xomlId;
                    cmd.Parameters.Add("@activityname", System.Data.SqlDbType.NVarChar, 250).Value = activity;
                    cmd.Parameters.Add("@sourceobjectid", System.Data.SqlDbType.Int).Value = sourceObjectId;
                    cmd.Parameters.Add("@userrole", System.Data.SqlDbType.NVarChar, 150).Value = userrole;
                    cmd.Parameters.Add("@userroleid", System.Data.SqlDbType.NVarChar, 150).Value = userroleId;
                    cmd.Parameters.Add("@attribute", System.Data.SqlDbType.NVarChar, 150).Value = attribute;
                    cmd.Connection.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    int taskid = reader.Read()? (int) reader["taskid"]: -1;
                    reader.Close();
                    cmd.Connection.Close();
                    return taskid;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return -1;
            }
        }

        /// <summary>
        /// Returns false only when no connection could be made. An existing table is brought up to
        /// the current columns: activityname is added if missing, and userrole and userroleid are
        /// added together, so only userrole is probed. Added columns allow NULL, but WITH VALUES
        /// fills existing rows with the empty default. A missing table is created with every column
        /// NOT NULL.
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
            bool exists = reader.Read();
            reader.Close();
            connection.Close();

            if (exists) //The table already exists
            {
                //Check if we have an activity column on this table, this won't be an issue for newer instances
                SqlCommand checkColumn = new SqlCommand(null, connection);
                // sp_columns returns one row per matching column, so a readable row means the
                // column is present.
                checkColumn.CommandText = String.Format("sp_columns [{0}], @column_name='activityname'", TABLE);
                checkColumn.Connection.Open();
                reader = checkColumn.ExecuteReader();
                exists = reader.Read();
                reader.Close();
                checkColumn.Connection.Close();

                if (!exists)
                {
                    SqlCommand addColumn = new SqlCommand(null, connection);
                    addColumn.CommandText = String.Format("alter table [{0}] add [activityname] [NVarChar](250) null default('') with values", TABLE);
                    addColumn.Connection.Open();
                    addColumn.ExecuteNonQuery();
                    addColumn.Connection.Close();
                }
                SqlCommand checkColumn2 = new SqlCommand(null, connection);
                checkColumn2.CommandText = String.Format("sp_columns [{0}], @column_name='userrole'", TABLE);
                checkColumn2.Connection.Open();
                reader = checkColumn2.ExecuteReader();
                exists = reader.Read();
                reader.Close();
                checkColumn2.Connection.Close();
                if (!exists)
                {
                    SqlCommand addColumn = new SqlCommand(null, connection);
                    // The connection is opened before any text is set and stays open for both
                    // ALTER statements.
                    addColumn.Connection.Open();
                    addColumn.CommandText = String.Format("alter table [{0}] add [userrole] [NVarChar](150) null default('') with values", TABLE);
                    addColumn.ExecuteNonQuery();
                    addColumn.CommandText = String.Format("alter table [{0}] add [userroleid] [NVarChar](150) null default('') with values", TABLE);
                    addColumn.ExecuteNonQuery();
                    addColumn.Connection.Close();
                }
                return true;
            }
            else //Create the table
            {
                StringBuilder sb = new StringBuilder();
                // New tables already hold every column that the upgrade path adds, so the column
                // checks find them on later starts.
                sb.AppendFormat("CREATE TABLE [{0}](", TABLE);
                sb.Append("[xomlid] int not null,");
                sb.Append("[sourceobjectid] int not null,");
                sb.Append("[taskid] int not null,");
                sb.Append("[activityname] [NVarChar](250) not null,");
                sb.Append("[userrole] [NVarChar](150) not null,");
                sb.Append("[userroleid] [NVarChar](150) not null,");
                sb.Append("[attribute] [NVarChar](150) not null)");

                connection.Open();
                SqlCommand createTable = new SqlCommand(sb.ToString(), connection);
                createTable.ExecuteNonQuery();
                connection.Close();
                return true;
            }
        }
    }
}
