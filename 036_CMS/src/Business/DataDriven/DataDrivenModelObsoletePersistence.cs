/*
 * Keeps an obsolete flag per model in the DataDrivenModelObsoletes table and holds the loaded
 * flags in one shared instance. Reset creates the table on first use, reloads every row and pushes
 * the flags into DDMdlCache. Set rewrites the given models' rows in one transaction, reloads, then
 * runs the schema-changed hooks and fires a schema update notification for each model. Database
 * errors are logged, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Cache;
using System.Linq;


namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Backing store for DataDrivenModelObsoletes table.
    /// </summary>
    public class DataDrivenModelObsoletePersistence : ICacheManagement
    {
        /// <summary>
        /// Built by the static initializer, so the first use of the class reads the database and
        /// may seed it.
        /// </summary>
        private static DataDrivenModelObsoletePersistence instance = new DataDrivenModelObsoletePersistence();

        public static DataDrivenModelObsoletePersistence Instance
        {
            get { return instance; }
        }

        private Dictionary<string, bool> values = null;

        // Flag to indicate if DataDrivenModelObsoletes table has been checked and updated
        private bool validated = false;

        // Set when the last Reset could not read the table
        private bool readFailed = false;


        private DataDrivenModelObsoletePersistence()
        {
            Reset();

            // Seeding only follows a read that succeeded and found no rows, so an unreachable
            // database is not taken for an empty table.
            if (!readFailed && (values == null || values.Count == 0))
            {
                DoFirstPopulate();
            }
        }

        private void DoFirstPopulate()
        {
            // Only models implementing IDataDrivenCaseModel are taken, keyed by ID with their
            // current Obsolete flag. For example, case models A (false) and B (true) give
            // {A:false, B:true}, which Set then writes and announces.
            Dictionary<String, bool> def = new Dictionary<String, bool>();
            // Seed the table from the case models currently in the cache
            IEnumerable<IDataDrivenModel> caseModels = DDMdlCache.Instance.GetAllModels().Where(m => m.Value is IDataDrivenCaseModel)
                .Select(m => m.Value);
            foreach (IDataDrivenModel model in caseModels)
            {
                def[model.ID] = model.Obsolete;
            }
            Set(def);
        }

        public void Reset()
        {
            // The existence check runs once per instance and its result is not used here. If the
            // table still cannot be read, that shows up as a read failure below.
            ValidateDatabase();

            // A fresh case-insensitive dictionary is made before the read, so after a failure it
            // holds only the rows read before the exception.
            values = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            readFailed = false;

            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                {
                    cmd.CommandText = "SELECT * FROM [DataDrivenModelObsoletes]";
                    cmd.Connection.Open();
                    SqlDataReader r = cmd.ExecuteReader();

                    while (r.Read())
                    {
                        values[r["modelid"] as string] = (bool)r["obsolete"];
                    }

                    r.Close();
                    cmd.Connection.Close();
                }

                DDMdlCache.Instance.UpdateObsoletes(values);
            }
            catch (Exception e)
            {
                readFailed = true;
                CMSLogger.Logger.Error(e);
            }
        }

        public Dictionary<string, bool> Get()
        {
            return values;
        }

        public Dictionary<string, bool> GetUpdatedObsoletes()
        {
            Reset();
            return values;
        }

        public bool Get(string modelId)
        {
            // A model without a row counts as not obsolete.
            return (values.ContainsKey(modelId) ? values[modelId] : false);
        }

        public void Set(Dictionary<string, bool> values)
        {
            bool saved = false;
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                {

                    // Every given model's row is deleted first and then reinserted, so each id
                    // ends with one row holding the new flag. For example, {A:true} turns a stored
                    // (A,0) into (A,1).
                    cmd.CommandText = "DELETE FROM [DataDrivenModelObsoletes] where [modelid] = @modelid";
                    cmd.Parameters.Add("@modelid", SqlDbType.NVarChar, 500).Value = string.Empty;

                    cmd.Connection.Open();
                    // The deletes and inserts share this transaction and are only committed
                    // together.
                    cmd.Transaction = conn.BeginTransaction();

                    foreach (string modelId in values.Keys)
                    {
                        cmd.Parameters["@modelid"].Value = modelId;
                        cmd.ExecuteNonQuery();
                    }

                    cmd.CommandText = "INSERT INTO [DataDrivenModelObsoletes] ([modelid], [obsolete]) VALUES (@modelid, @obsolete)";
                    cmd.Parameters.Add("@obsolete", SqlDbType.Bit).Value = false;

                    foreach (string modelId in values.Keys)
                    {
                        cmd.Parameters["@modelid"].Value = modelId;
                        cmd.Parameters["@obsolete"].Value = values[modelId];
                        cmd.ExecuteNonQuery();
                    }

                    cmd.Transaction.Commit();
                    saved = true;
                    cmd.Connection.Close();
                }

                // The reload runs before the hooks and notifications, so DDMdlCache already
                // carries the new flags when listeners react.
                Reset();

                foreach (String modelId in values.Keys)
                {
                    // Each model is looked up in the cache by id. Its schema-changed hooks then
                    // run, and a SCHEMA UPDATE event is fired carrying the model and the logged-on
                    // user.
                    IDataDrivenModel changedModel = DDMdlCache.Instance.GetModel(modelId);
                    // Include modelId and logged in userId
                    SchemaChangedHookHelper.RunSchemaChangedHook(changedModel.ID, UserLogonContextHelper.LoggedOnUserId);
                    NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.SCHEMA,
                                                        NotificationType.UPDATE, changedModel, UserLogonContextHelper.LogonContext.UserId));

                }

            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
            // Assigned only when the writes were committed.
            if (saved)
            {
                // The caller's dictionary replaces the one Reset just loaded, so later Get calls
                // read from it using its own key comparer.
                this.values = values;
            }
        }

        private bool ValidateDatabase()
        {
            if (validated)
            {
                return true;
            }

            // The flag is set before the check, so the check and table creation are tried at most
            // once per instance, even when they throw.
            validated = true;

            using (SqlConnection conn = ConnectionManager.NewConnection)
            using (SqlCommand cmd = new SqlCommand(null, conn))
            {
                try
                {
                    cmd.CommandText = "SELECT * FROM sysobjects WHERE [name]='DataDrivenModelObsoletes'";
                    cmd.Connection.Open();
                    SqlDataReader r = cmd.ExecuteReader();
                    bool tableExists = r.Read();
                    r.Close();

                    StringBuilder sb = null;

                    if (!tableExists)
                    {
                        sb = new StringBuilder();
                        sb.Append("CREATE TABLE dbo.[DataDrivenModelObsoletes](");
                        sb.Append("[modelid] NVarChar(1000) not null primary key,");
                        sb.Append("[obsolete] Bit not null default(0))");

                        cmd.CommandText = sb.ToString();
                        cmd.ExecuteNonQuery();
                    }

                    cmd.Connection.Close();
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("While attempting to validate DataDrivenModelProfile table", e);
                    return false;
                }
            }
            return true;
        }
    }
}
