/*
 * Stores follow ups in the SQL Server followup table and keeps a copy of each row in an in-memory
 * cache keyed by a moniker of model id plus info id. Initialize, called after the upgrade has
 * renamed the id column, replaces the primary key with one on info_id and info_modelid and then
 * fills the cache from the table. Create, Update and Delete write to the table first and change
 * the cache only after the statement succeeds. GetFollowUpByID reads only the cache, so rows added
 * to the table by other means are not seen until PrimeCache runs again.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CMS.Business.DataDriven;
using CMS.Business.FollowUp;
using CMS.Business.Util;

namespace CMS.Data.FollowUp
{
    /// <summary>
    /// Data session for follow ups
    /// </summary>
    public class FollowUpDataSession : ASqlDataTier
    {
        public static FollowUpDataSession Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Built with the type; the private constructor does no database work, so nothing is loaded
        /// until Initialize or PrimeCache runs.
        /// </summary>
        private static FollowUpDataSession instance = new FollowUpDataSession();

        /// <summary>
        /// The ignore-case comparer means monikers differing only in letter case share one entry.
        /// </summary>
        private ConcurrentDictionary<string, IFollowUpInfo> cache = new ConcurrentDictionary<string, IFollowUpInfo>(System.StringComparer.OrdinalIgnoreCase);

        private FollowUpDataSession() { }

        public void Initialize()
        {
            // update the primary key constraint
            string contraintName = SqlUtil.GetPrimaryKeyConstraint("followup", "info_id");
            // The primary key from CreateTableSql covers info_id alone; any constraint found here
            // is dropped and replaced by a key over info_id and info_modelid before the cache is
            // loaded.
            if (!string.IsNullOrEmpty(contraintName))
            {
                SqlUtil.DropConstraint("followup", contraintName);
            }

            SqlUtil.AddPrimaryKey("followup", new string[] { "info_id", "info_modelid" });

            PrimeCache();
        }

        public void PrimeCache()
        {
            try
            {
                using (SqlConnection myConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand readCmd = new SqlCommand("SELECT * FROM [followup]", myConnection))
                    {
                        readCmd.Connection.Open();

                        SqlDataReader reader = readCmd.ExecuteReader();

                        // The cache is not cleared first: each row overwrites its moniker, and
                        // entries with no row stay.
                        while (reader.Read())
                        {
                            // Columns are cast directly, so a NULL or differently typed value
                            // throws; the catch below logs it and rows after that one are not
                            // loaded.
                            FollowUpCacheInfo followUpInfo = new FollowUpCacheInfo((int)reader["info_id"], //  followUpInfoID
                                                                                 (int)reader["userid"], // followUpUserID, 
                                                                                 DateTimeUtil.ToDateTime((decimal)reader["duedate"]), // followUpDueDate
                                                                                 (string)reader["followupnote"], // followUpNote
                                                                                 (FollowUpType)reader["followup"],  // followUpType
                                                                                 (int)reader["followupreminder"]); // followUpReminder

                            // The model id is read separately and used only for the moniker; the
                            // cached object gets an empty string as its second base argument.
                            string modelId = (string)reader["info_modelid"];

                            string moniker = MonikerHelper.GetMoniker(modelId, followUpInfo.FollowUpInfoID);
                            cache[moniker] = followUpInfo;
                        }

                        reader.Close();
                        readCmd.Connection.Close();
                    }
                }
            }
            catch (System.Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Returns false for null input or a database error and throws CMSException for a missing
        /// model id; otherwise it goes to Delete, Update or an insert.
        /// </summary>
        public bool Create(IFollowUpInfo followUpInfo)
        {
            if (followUpInfo == null)
            {
                CMSLogger.Logger.Error("Invalid FollowUp passed to Create");
                return false;
            }

            if (string.IsNullOrEmpty(followUpInfo.ModelId))
            {
                throw new Business.Exceptions.CMSException("Cannot create follow up with a null or empty Model ID");
            }

            // If the FollowUp is Complete (a cleared follow-up) and the due date is before MIN_VALUE just delete it.
            if (followUpInfo.FollowUp == FollowUpType.Complete && followUpInfo.FollowUpDueDate.Date < DateTimeUtil.MIN_VALUE.Date)
            {
                // A cleared follow up dated before DateTimeUtil.MIN_VALUE is removed instead of
                // stored.
                return Delete(followUpInfo);
            }

            // do not create a follow up if one already exists
            string moniker = MonikerHelper.GetMoniker(followUpInfo.ModelId, followUpInfo.FollowUpInfoID);
            if (this.cache.ContainsKey(moniker))
            {
                // An existing moniker turns Create into Update, where a Complete follow up is
                // deleted; a Complete one with no cached entry and a date not before MIN_VALUE is
                // inserted.
                return this.Update(followUpInfo);
            }

            try
            {
                using (SqlConnection myConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand insertCmd = new SqlCommand(string.Empty, myConnection))
                    {
                        insertCmd.CommandText = "INSERT INTO [followup] ([info_id], [userid], [duedate], [followupnote], [followup], [followupreminder], [info_modelid]) " +
                                                      "VALUES (@infoid, @userid, @duedate, @followupnote, @followup, @followupreminder, @modelid)";

                        insertCmd.Parameters.Add("@infoid", SqlDbType.Int).Value = followUpInfo.FollowUpInfoID;
                        insertCmd.Parameters.Add("@userid", SqlDbType.Int).Value = followUpInfo.FollowUpUserID;
                        // Due dates are stored as decimal(18,0) through DateTimeUtil.ToDecimal and
                        // read back with DateTimeUtil.ToDateTime in PrimeCache.
                        insertCmd.Parameters.Add("@duedate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(followUpInfo.FollowUpDueDate);
                        insertCmd.Parameters.Add("@followupnote", SqlDbType.NVarChar, 1000).Value = followUpInfo.FollowUpNote;
                        insertCmd.Parameters.Add("@followup", SqlDbType.Int).Value = followUpInfo.FollowUp;
                        insertCmd.Parameters.Add("@followupreminder", SqlDbType.Int).Value = followUpInfo.FollowUpReminder;
                        insertCmd.Parameters.Add("@modelid", SqlDbType.NVarChar).Value = followUpInfo.ModelId;

                        insertCmd.Connection.Open();
                        insertCmd.ExecuteNonQuery();
                        insertCmd.Connection.Close();

                        // The cache is written only after the insert succeeds; an insert failure,
                        // such as a duplicate key, is caught below and leaves the cache as it was.
                        cache[moniker] = followUpInfo;
                        return true;
                    }
                }
            }
            catch (System.Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        public bool Update(IFollowUpInfo followUpInfo)
        {
            if (followUpInfo == null)
            {
                CMSLogger.Logger.Error("Invalid FolllowUp passed to Upate");
                return false;
            }

            if (string.IsNullOrEmpty(followUpInfo.ModelId))
            {
                throw new Business.Exceptions.CMSException("Cannot update follow up with a null or empty Model ID");
            }

            //If passed follow up is a delete then delete the existing record if it exists
            if (followUpInfo.FollowUp == FollowUpType.Complete)
            {
                // Complete removes the row instead of updating it.
                return Delete(followUpInfo);
            }

            try
            {
                using (SqlConnection myConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand insertCmd = new SqlCommand(string.Empty, myConnection))
                    {
                        // The model id is both set and matched, so Update never moves a follow up
                        // to another model id.
                        insertCmd.CommandText = "UPDATE [followup] SET [userid]=@userid, [duedate]=@duedate, [followupnote]=@followupnote, [followup]=@followup, [followupreminder]=@followupreminder, [info_modelid]=@modelid WHERE [info_id]=@infoid AND [info_modelid]=@modelid";

                        insertCmd.Parameters.Add("@userid", SqlDbType.Int).Value = followUpInfo.FollowUpUserID;
                        insertCmd.Parameters.Add("@duedate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(followUpInfo.FollowUpDueDate);
                        insertCmd.Parameters.Add("@followupnote", SqlDbType.NVarChar, 1000).Value = followUpInfo.FollowUpNote;
                        insertCmd.Parameters.Add("@followup", SqlDbType.Int).Value = followUpInfo.FollowUp;
                        insertCmd.Parameters.Add("@followupreminder", SqlDbType.Int).Value = followUpInfo.FollowUpReminder;
                        insertCmd.Parameters.Add("@infoid", SqlDbType.Int).Value = followUpInfo.FollowUpInfoID;
                        insertCmd.Parameters.Add("@modelid", SqlDbType.NVarChar).Value = followUpInfo.ModelId;

                        insertCmd.Connection.Open();
                        insertCmd.ExecuteNonQuery();
                        insertCmd.Connection.Close();

                        string moniker = MonikerHelper.GetMoniker(followUpInfo.ModelId, followUpInfo.FollowUpInfoID);
                        // The affected row count is not checked, so the cache takes the new values
                        // even when no row matched.
                        cache[moniker] = followUpInfo;

                        return true;
                    }
                }
            }
            catch (System.Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        public bool Delete(int followUpInfoID, string modelId)
        {
            try
            {
                using (SqlConnection myConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand deleteCmd = new SqlCommand(string.Empty, myConnection))
                    {
                        // Returns true even when no row matched; only an exception gives false.
                        deleteCmd.CommandText = "DELETE FROM [followup] WHERE [info_id]=@infoid AND [info_modelId]=@modelid";

                        deleteCmd.Parameters.Add("@infoid", SqlDbType.Int).Value = followUpInfoID;
                        deleteCmd.Parameters.Add("@modelid", SqlDbType.NVarChar).Value = modelId;

                        deleteCmd.Connection.Open();
                        deleteCmd.ExecuteNonQuery();
                        deleteCmd.Connection.Close();

                        string moniker = MonikerHelper.GetMoniker(modelId, followUpInfoID);
                        // Cache removal follows the database delete, so a failed delete leaves the
                        // cached entry in place.
                        if (cache.ContainsKey(moniker))
                        {
                            IFollowUpInfo followUpInfo = null;
                            cache.TryRemove(moniker, out followUpInfo);
                        }

                        return true;
                    }
                }
            }
            catch (System.Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Deletes the specified follow up
        /// </summary>
        /// <param name="followUpInfo"></param>
        /// <returns></returns>
        public bool Delete(IFollowUpInfo followUpInfo)
        {
            // Null input is logged and reported as false before its id and model id are read.
            if (followUpInfo == null)
            {
                CMSLogger.Logger.Error("Invalid FolllowUp passed to Upate");
                return false;
            }

            return Delete(followUpInfo.FollowUpInfoID, followUpInfo.ModelId);
        }

        /// <summary>
        /// Gets the associated follow up for the specified id
        /// </summary>
        /// <param name="infoID">The info id</param>
        /// <returns>Associated follow up</returns>
        public IFollowUpInfo GetFollowUpByID(int infoID, string modelId)
        {
            // Answers from the cache only, giving null when the moniker is absent, which includes
            // any time before the cache is primed.
            string moniker = MonikerHelper.GetMoniker(modelId, infoID);
            return (this.cache.ContainsKey(moniker) ? this.cache[moniker] : null);
        }

        /// <summary>
        /// Overrides the base class member to describe the followup table: its create statement
        /// plus ALTER statements that add followupreminder with default -1 and info_modelid with an
        /// empty-string default.
        /// </summary>
        protected override List<TableDescriptor> GetTableDescriptors()
        {
            List<TableDescriptor> tables = new List<TableDescriptor>();

            // define a list of column descriptors
            List<TableDescriptor.ColumnDescriptor> columns = new List<TableDescriptor.ColumnDescriptor>();
            columns.Add(new TableDescriptor.ColumnDescriptor("followupreminder", "ALTER TABLE [followup] ADD followupreminder int NOT NULL DEFAULT(-1)", string.Empty, null, null));
            columns.Add(new TableDescriptor.ColumnDescriptor("info_modelid", "ALTER TABLE [followup] ADD [info_modelid] [NVarChar](30) COLLATE Latin1_General_CI_AS NOT NULL DEFAULT('')", string.Empty, null, null));

            // create table descriptor and add to list
            TableDescriptor table = new TableDescriptor("followup", CreateTableSql, columns, null);
            tables.Add(table);

            return tables;
        }

        private string CreateTableSql
        {
            get
            {
                // The single-column primary key on info_id is replaced in Initialize by one on
                // info_id and info_modelid.
                return @"CREATE TABLE followup (
                    info_id int not null primary key,
                    duedate decimal(18, 0) not null,
                    userid int not null,
                    followup int not null,
                    followupnote [NVarChar](1000) not null,
                    followupreminder int not null,
	                [info_modelid] [NVarChar](30) COLLATE Latin1_General_CI_AS NOT NULL DEFAULT(''))";
            }
        }
    }
}
