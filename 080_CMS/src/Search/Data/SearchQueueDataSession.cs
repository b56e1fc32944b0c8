/*
 * Keeps a SQL Server table of pending search-index work and hands its rows out by priority, then
 * by insertion order. SetQueueItem deletes any row for the same model id and object id and inserts
 * a fresh one in a single transaction, so there is at most one row per pair. The identity column
 * auto_id therefore records the latest commit, and an older entry never keeps its earlier place.
 * Priority comes from GetPriority, which looks up a model:event key in a map the constructor fills
 * once, and falls back on the event type. GetQueueItems reads rows under the shared
 * ReaderWriterLock, while IncrementAttempts, Delete and the other writers take its writer lock.
 */
using CMS.Business.Util;
using CMS.Data;
using CMS.Search.Data.Shared;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Text;
using System.Threading;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Business.Search;
using CMS.Business.Doc;

namespace CMS.Search.Data
{
    /// <summary>
    /// OrderedQueue
    /// 
    /// Miracle of miracles, this implementation of a queue will return items in the order of oldest
    /// to newest _and_ ordered by newest update or create even if that instance has been committed to
    /// the queue numerous times. Here's how it works.
    /// 
    /// Every time a queue item is committed to the queue table, all its copies are removed, thus ensuring
    /// there is only one entry for a unique queue id, this operation is atomic. An insert follows. The
    /// insert uses an identity to generate a unique id. When retrieving queue items you query for the 
    /// top X number of queue items order by "auto_id" in ascending order. Note that "auto_id" represents
    /// the insertion chronology due to this method of removing all prior occurances before inserting.
    /// </summary>
    public class SearchQueueDataSession : ASqlDataTier, ISearchQueueDataSession
    {
        /// <summary>
        /// Name handed to the table descriptor; the SQL strings in this class spell the table name
        /// out themselves.
        /// </summary>
        private const string TABLE_NAME = "search_queue";
        /// <summary>
        /// Per-instance lock, so it orders calls on this object only. Each acquire waits up to
        /// 360000 ms before ReaderWriterLock throws.
        /// </summary>
        private ReaderWriterLock rwlock = new ReaderWriterLock();
        /// <summary>
        /// Keys are "model:event" strings compared case-insensitively. Values are priority levels,
        /// and a lower number is retrieved earlier.
        /// </summary>
        private Dictionary<string, int> priorities = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        //DB structures
        private string createTableSql =
                @"CREATE TABLE [dbo].[search_queue](
	            [auto_id] [bigint] NOT NULL IDENTITY,
	            [model_id] [NVarChar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	            [object_id] [int] NOT NULL,
	            [name] [NVarChar](1000) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	            [event_type] [NVarChar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	            [attempts] [int] NOT NULL,
                [priority] [int] NOT NULL
             CONSTRAINT [PK_search_queue] PRIMARY KEY CLUSTERED 
            (
	            [auto_id] ASC
            )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
            ) ON [PRIMARY]";

        public SearchQueueDataSession()
        {
            // The map has to be filled before any SetQueueItem call, because GetPriority reads it
            // to set each row's level.
            InitialisePriorities();
        }

        /// <summary>
        /// These are essentially a set of hints for how to order the queue, sometimes we need to index important aspects
        /// of the DB before indexing more time consuming but less important aspects.
        /// </summary>
        private void InitialisePriorities()
        {
            // Keeps only the NotificationType names that sort after "All" in a case-insensitive
            // comparison. Each kept name becomes the event half of every key added below.
            var allExceptAll = Enum.GetNames(typeof(NotificationType)).Where(n => string.Compare(n, "All", true) > 0);

            foreach (string s in allExceptAll)
            {
                // Dictionary.Add throws on a repeated key, so each model prefix used below must
                // differ from the others, ignoring case, or the constructor fails.
                this.priorities.Add(KnownDataDrivenEntities.CONFLICTCHECK + ":" + s, 0);
            }

            // These five models share level 1. That places them after conflict checks (0) and
            // before documents and workflow (3) and document content (4).
            var priority1 = new List<string>();
            priority1.Add(KnownDataDrivenEntities.ENTITY);
			priority1.Add(KnownDataDrivenEntities.CASE);
			priority1.Add(KnownDataDrivenEntities.CLIENT);
			priority1.Add(KnownDataDrivenEntities.CONTACT);
            priority1.Add(KnownDataDrivenEntities.PROSPECT);

            foreach (string p1 in priority1)
            {
                foreach (string s in allExceptAll)
                {
                    priorities.Add(p1 + ":" + s, 1);
                }
            }

            foreach (string s in allExceptAll)
            {
                this.priorities.Add(KnownDataDrivenEntities.DOCUMENT + ":" + s, 3);
            }

            foreach (string s in allExceptAll)
            {
                // Document content gets the highest base number, so it is served last among mapped
                // keys. GetPriority can raise it by one more.
                this.priorities.Add("oe.doccontent:" + s, 4);
            }

            foreach (string s in allExceptAll)
            {
                this.priorities.Add("oe.workflow:" + s, 3);
            }
        }

        /// <summary>
        /// Returns one entry per (model_id, priority) group, keyed "model_priority". For example,
        /// 12 rows for oe.workflow at level 3 give counts["oe.workflow_3"] = 12. An empty table
        /// gives an empty dictionary.
        /// </summary>
        public Dictionary<string, int> GetQueueCountInfo()
        {
            Dictionary<string, int> counts = new Dictionary<string, int>();

            try
            {
                rwlock.AcquireReaderLock(360000);

                using (var conn = ConnectionManager.NewConnection)
                {
                    using (var sqlCmd = new SqlCommand("SELECT model_id, priority, count(1) as count FROM search_queue group by model_id, priority", conn))
                    {

                        sqlCmd.Connection.Open();

                        var reader = sqlCmd.ExecuteReader();
                        while (reader.Read())
                        {
                            var modelId = (string)reader["model_id"];
                            var priority = (int)reader["priority"];
                            // T-SQL COUNT returns int, which is what this cast expects.
                            var count = (int)reader["count"];

                            string key = String.Format("{0}_{1}", modelId, priority.ToString());
                            counts[key] = count;
                        }

                        reader.Close();
                        sqlCmd.Connection.Close();
                    }

                    return counts;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw ex;
            }
            finally
            {
                // This check covers a failed or timed-out acquire, because releasing a reader lock
                // that is not held would throw from the finally block.
                if (this.rwlock.IsReaderLockHeld)
                {
                    this.rwlock.ReleaseReaderLock();
                }
            }
        }

        /// <summary>
        /// Peek into the queue, by object and model id we don't add duplicated.
        /// Note that event type is not taken into account.
        /// </summary>
        public bool QueueItemExists(int objectId, string modelId)
        {
            try
            {
                rwlock.AcquireReaderLock(360000);

                using (var conn = ConnectionManager.NewConnection)
                {
                    // Matches any row for the pair, whatever its event type, attempts or priority.
                    // SetQueueItem keeps at most one row per pair, so a single Read decides the
                    // answer.
                    using (var sqlCmd = new SqlCommand("SELECT auto_id FROM search_queue WHERE [model_id]=@modelId AND [object_id]=@objectId", conn))
                    {

                        sqlCmd.Parameters.AddWithValue("@modelId", modelId);
                        sqlCmd.Parameters.AddWithValue("@objectId", objectId);
                        sqlCmd.Connection.Open();

                        var reader = sqlCmd.ExecuteReader();
                        bool exists = reader.Read();
                        reader.Close();
                        sqlCmd.Connection.Close();
                        return exists;
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw ex;
            }
            finally
            {
                if (this.rwlock.IsReaderLockHeld)
                {
                    this.rwlock.ReleaseReaderLock();
                }
            }
        }

        /// <summary>
        /// Returns up to total rows that have attempts below 1 and priority at or under
        /// priorityLevelToRetrieveTo, skipping excluded models. Rows come lowest priority number
        /// first, and oldest commit first within a level.
        /// </summary>
        public IList<ISearchQueueItem> GetQueueItems(int total, int priorityLevelToRetrieveTo, List<string> excludedModelds)
        {
            try
            {
                this.rwlock.AcquireReaderLock(360000);

                IList<ISearchQueueItem> itemList = new List<ISearchQueueItem>();

                using (var conn = ConnectionManager.NewConnection)
                {
                    // Each excluded id gets its own parameter name. For ["a", "b"] the clause
                    // becomes " AND [model_id] NOT IN (@excludedModelId0, @excludedModelId1)", and
                    // an empty list adds nothing.
                    var excludedModelIdParams = excludedModelds.Select((item, index) => "@excludedModelId" + index).ToList();
                    var excludedModelIdsCondition = excludedModelIdParams.Count > 0 ? string.Format(" AND [model_id] NOT IN ({0})", string.Join(", ", excludedModelIdParams)) : string.Empty;
                    // total is formatted straight into TOP, so it must be a non-negative int. The
                    // priority and model ids are bound as parameters instead.
                    var queryString = string.Format("SELECT TOP {0} * FROM [search_queue] WHERE [attempts] < 1 AND [priority] <= @priority{1} ORDER BY [priority] ASC, [auto_id] ASC", total, excludedModelIdsCondition);
                    using (var sqlCmd = new SqlCommand(queryString, conn))
                    {

                        sqlCmd.Parameters.AddWithValue("@priority", priorityLevelToRetrieveTo);
                        // A null entry in the list is bound as an empty string, so every named
                        // parameter has a value.
                        for (int i = 0; i < excludedModelIdParams.Count; i++)
                            sqlCmd.Parameters.AddWithValue(excludedModelIdParams[i], (object)excludedModelds[i] ?? string.Empty);
                        sqlCmd.Connection.Open();

                        var reader = sqlCmd.ExecuteReader();
                        while (reader.Read())
                        {
                            // auto_id is bigint, hence the long cast. The other casts follow the
                            // NOT NULL column types in createTableSql.
                            var id = (long)reader["auto_id"];
                            var name = (string)reader["name"];
                            var modelId = (string)reader["model_id"];
                            var objectId = (int)reader["object_id"];
                            var eventType = (string)reader["event_type"];
                            var attempts = (int)reader["attempts"];
                            var priority = (int)reader["priority"];

                            // serialised_object is the nullable column added through the table
                            // descriptor, so a DBNull value becomes a null array here.
                            var serialisedObject = reader["serialised_object"] is DBNull ? null : (byte[])reader["serialised_object"];
                            itemList.Add(new SearchQueueItem(id, name, objectId, modelId, eventType, attempts, priority, serialisedObject));

                        }

                        reader.Close();
                        sqlCmd.Connection.Close();
                    }
                }

                return itemList;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw ex;
            }
            finally
            {
                if (this.rwlock.IsReaderLockHeld)
                {
                    this.rwlock.ReleaseReaderLock();
                }
            }
        }

        /// <summary>
        /// Same selection and ordering as the overload above, but restricted to one model id
        /// instead of excluding a list.
        /// </summary>
        public IList<ISearchQueueItem> GetQueueItems(int total, int priorityLevelToRetrieveTo, string queryModelId)
        {
            try
            {
                this.rwlock.AcquireReaderLock(360000);

                IList<ISearchQueueItem> itemList = new List<ISearchQueueItem>();

                using (var conn = ConnectionManager.NewConnection)
                {
                    using (var sqlCmd = new SqlCommand(String.Format("SELECT TOP {0} * FROM [search_queue] WHERE [attempts] < 1 AND [priority] <= @priority AND [model_id]=@modelId ORDER BY [priority] ASC, [auto_id] ASC", total), conn))
                    {

                        sqlCmd.Parameters.AddWithValue("@priority", priorityLevelToRetrieveTo);
                        sqlCmd.Parameters.AddWithValue("@modelId", queryModelId);
                        sqlCmd.Connection.Open();

                        var reader = sqlCmd.ExecuteReader();
                        while (reader.Read())
                        {
                            var id = (long)reader["auto_id"];
                            var name = (string)reader["name"];
                            var modelId = (string)reader["model_id"];
                            var objectId = (int)reader["object_id"];
                            var eventType = (string)reader["event_type"];
                            var attempts = (int)reader["attempts"];
                            var priority = (int)reader["priority"];

                            var serialisedObject = reader["serialised_object"] is DBNull ? null : (byte[])reader["serialised_object"];
                            itemList.Add(new SearchQueueItem(id, name, objectId, modelId, eventType, attempts, priority, serialisedObject));

                        }

                        reader.Close();
                        sqlCmd.Connection.Close();
                    }
                }

                return itemList;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw ex;
            }
            finally
            {
                if (this.rwlock.IsReaderLockHeld)
                {
                    this.rwlock.ReleaseReaderLock();
                }
            }
        }

        /// <summary>
        /// Commits this element to the queue recording it's priority as well,
        /// reduces it's attempts back to zero.
        /// </summary>
        public bool SetQueueItem(ISearchQueueItem queueItem)
        {
            try
            {
                // The writer lock waits until no read on this instance is running, and blocks new
                // reads until the delete and insert are committed.
                this.rwlock.AcquireWriterLock(360000);

                using (var conn = ConnectionManager.NewConnection)
                {
                    using (var sqlCmd = new SqlCommand(String.Empty, conn))
                    {
                        sqlCmd.Connection.Open();

                        // Delete and insert share one transaction, so the pair never ends up with
                        // zero or two rows. The new row takes a fresh auto_id and moves to the
                        // back of its priority level.
                        using (SqlTransaction transaction = conn.BeginTransaction())
                        {
                            try
                            {
                                sqlCmd.Transaction = transaction;
                                sqlCmd.CommandText = "DELETE FROM [search_queue] WHERE [model_id]=@modelid AND [object_id]=@objectid";
                                sqlCmd.Parameters.Add(new SqlParameter("@modelid", queueItem.Modeld));
                                sqlCmd.Parameters.Add(new SqlParameter("@objectid", queueItem.ObjectId));
                                sqlCmd.ExecuteNonQuery();
                                // The same command object is reused, so the delete's parameters
                                // are cleared before the insert binds its own.
                                sqlCmd.Parameters.Clear();
                                sqlCmd.CommandText = "INSERT INTO [search_queue] ([object_id], [model_id], [name], [event_type], [attempts], [priority], [serialised_object]) VALUES (@objectId, @modelId, @name, @eventType, @attempts, @priority, @serialisedObject)";
                                sqlCmd.Parameters.Add(new SqlParameter("@objectId", queueItem.ObjectId));
                                sqlCmd.Parameters.Add(new SqlParameter("@modelId", queueItem.Modeld));
                                sqlCmd.Parameters.Add(new SqlParameter("@name", queueItem.Name == null ? string.Empty : queueItem.Name));
                                sqlCmd.Parameters.Add(new SqlParameter("@eventType", queueItem.EventType));
                                // Attempts is stored as the item gives it, so an item passed in
                                // with 0 becomes eligible for GetQueueItems again.
                                sqlCmd.Parameters.Add(new SqlParameter("@attempts", queueItem.Attempts));
                                // Priority is computed here rather than taken from the item, so
                                // the stored level always follows the current map.
                                sqlCmd.Parameters.Add(new SqlParameter("@priority", GetPriority(queueItem)));
                                // A row written by this method carries no serialised object; the
                                // column is set to NULL.
                                sqlCmd.Parameters.Add(new SqlParameter("@serialisedObject", SqlBinary.Null));
                                sqlCmd.ExecuteNonQuery();
                                transaction.Commit();

                                return true;
                            }
                            catch (Exception ex)
                            {
                                CMSLogger.Logger.Error(ex);
                                // Rolls back before rethrowing, so neither the delete nor the
                                // insert is kept.
                                transaction.Rollback();
                                throw ex;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw ex;
            }
            finally
            {
                if (this.rwlock.IsWriterLockHeld)
                {
                    this.rwlock.ReleaseWriterLock();
                }
            }
        }

        /// <summary>
        /// Adds one to attempts on the row with this auto_id. GetQueueItems only takes rows with
        /// attempts below 1, so one increment takes the row out of retrieval without deleting it.
        /// An unknown id updates nothing.
        /// </summary>
        public void IncrementAttempts(long queueId)
        {
            try
            {
                try
                {
                    this.rwlock.AcquireWriterLock(360000);

                    using (var conn = ConnectionManager.NewConnection)
                    {
                        using (var sqlCmd = new SqlCommand("UPDATE [search_queue] SET [attempts]=[attempts]+1 WHERE [auto_id]=@queueId", conn))
                        {

                            sqlCmd.Parameters.AddWithValue("@queueId", queueId);
                            sqlCmd.Connection.Open();
                            sqlCmd.ExecuteNonQuery();
                            sqlCmd.Connection.Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    throw ex;
                }
            }
            finally
            {
                if (this.rwlock.IsWriterLockHeld)
                {
                    this.rwlock.ReleaseWriterLock();
                }
            }
        }

        /// <summary>
        /// Sets serialised_object to NULL on every row of the model. Priorities and auto_id order
        /// stay as they are.
        /// </summary>
        public void InvalidateSerialisedObjects(string modelId)
        {
            try
            {
                try
                {
                    this.rwlock.AcquireWriterLock(360000);
                    using (var conn = ConnectionManager.NewConnection)
                    {
                        using (var sqlCmd = new SqlCommand("UPDATE [search_queue] SET [serialised_object]=NULL WHERE [model_id]=@modelId", conn))
                        {


                            sqlCmd.Parameters.AddWithValue("@modelId", modelId);
                            sqlCmd.Connection.Open();
                            sqlCmd.ExecuteNonQuery();
                            sqlCmd.Connection.Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    throw ex;
                }
            }
            finally
            {
                if (this.rwlock.IsWriterLockHeld)
                {
                    this.rwlock.ReleaseWriterLock();
                }
            }
        }

        /// <summary>
        /// Remove this element from the queue.
        /// </summary>
        public bool Delete(long queueItemId)
        {
            // Wraps the single id in a list so it goes through the batched path below.
            return Delete(new List<long>() { queueItemId });
        }

        /// <summary>
        /// Deletes by auto_id in batches of at most 200; for 450 ids it runs batches of 200, 200
        /// and 50. Each batch is its own statement under its own writer lock, so an error in a
        /// later batch leaves earlier batches deleted. An empty list runs no query, and the method
        /// returns true whenever no exception escapes.
        /// </summary>
        public bool Delete(List<long> queueItemIds)
        {
            // Build a query that's limited to 200 ids per operation.
            //
            int maxQuerySize = 200;
            List<List<long>> queryIds = new List<List<long>>();
            List<long> accMembers = new List<long>();
            foreach (long id in queueItemIds)
            {
                accMembers.Add(id);

                if (accMembers.Count == maxQuerySize)
                {
                    queryIds.Add(accMembers);
                    accMembers = new List<long>();
                }
            }
            // After the loop, accMembers holds the remainder below 200. It is empty when the count
            // was an exact multiple of 200.
            if ((accMembers != null) && (accMembers.Count != 0))
            {
                if (!queryIds.Contains(accMembers))
                    queryIds.Add(accMembers);
            }

            // Run a query for each list in queryIds
            //
            foreach (var queryIdList in queryIds)
            {
                // Build up a comparison value for each query ID
                //
                var whereConditionBuilder = new StringBuilder();
                foreach (var id in queryIdList)
                {
                    if (whereConditionBuilder.Length > 0)
                    {
                        whereConditionBuilder.Append(" OR ");
                    }
                    // Ids are longs written into the SQL text; ids 5 and 9 give "[auto_id]=5 OR
                    // [auto_id]=9".
                    whereConditionBuilder.AppendFormat("[auto_id]={0}", id);
                }

                // Prepend the statement and run the query
                //
                whereConditionBuilder.Insert(0, "DELETE FROM [search_queue] WHERE ");
                try
                {
                    this.rwlock.AcquireWriterLock(360000);

                    using (var conn = ConnectionManager.NewConnection)
                    {
                        using (var sqlCmd = new SqlCommand(whereConditionBuilder.ToString(), conn))
                        {
                            sqlCmd.Connection.Open();
                            sqlCmd.ExecuteNonQuery();
                            sqlCmd.Connection.Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    throw ex;
                }
                finally
                {
                    if (this.rwlock.IsWriterLockHeld)
                    {
                        this.rwlock.ReleaseWriterLock();
                    }
                }
            }

            // Our work is done here.
            //
            return true;
        }

        /// <summary>
        /// Builds the "model:event" key the map uses. A mapped key returns its stored level,
        /// adjusted for document content below; any other key falls back on the event type.
        /// </summary>
        private int GetPriority(ISearchQueueItem searchQueueItem)
        {
            var key = string.Format("{0}:{1}", searchQueueItem.Modeld, searchQueueItem.EventType);
            if (this.priorities.ContainsKey(key))
            {
                int tempPriority = this.priorities[key];

                // inrease the priority for PDF and OCR able files as we need to get them through OCR
                if (String.Equals(searchQueueItem.Modeld, "oe.doccontent", StringComparison.OrdinalIgnoreCase))
                {
                    if (searchQueueItem.Name != null)
                    {
                        string extension = FileSystemLayer.GetExtension(searchQueueItem.Name);

                        if (String.Equals(extension, ".pdf", StringComparison.OrdinalIgnoreCase)
                            || OCRComponent.Instance.OCR.SupportExtensions.Contains(extension, StringComparer.CurrentCultureIgnoreCase))
                        {
                            tempPriority++;
                        }
                    }
                }

                return tempPriority;
            }
            else
            {
                // as a default place the DB changes ahead of everything else
                switch (searchQueueItem.EventType)
                {
                    case "CREATE":
                        return 1;
                    case "UPDATE":
                        return 2;
                    case "DELETE":
                        return 3;
                }
                return 3;
            }
        }

        ///////////////////////////
        // DB Interactions ////////
        ///////////////////////////
        protected override List<TableDescriptor> GetTableDescriptors()
        {
            // Describes a single table: its create script, a column descriptor whose ALTER
            // statement adds serialised_object, and OnSearchQueueTableVerified as the callback
            // after verification.
            var tables = new List<TableDescriptor>();

            var serialisedObjectColumn = new TableDescriptor.ColumnDescriptor("serialised_object", "alter table search_queue add serialised_object varbinary(max) null", "3.2.3", null, null);

            // 3.0
            var info = new TableDescriptor(TABLE_NAME, createTableSql, new List<TableDescriptor.ColumnDescriptor>() { serialisedObjectColumn }, OnSearchQueueTableVerified);

            tables.Add(info);
            return tables;
        }

        /// <summary>
        /// Creates the priority, attempts and model_id indexes when they are absent, matching the
        /// columns the queries above filter and sort on. Indexes that already exist are left alone.
        /// </summary>
        private void OnSearchQueueTableVerified()
        {
            if (!SqlUtil.VerifyIndexExists("IX-SEARCH-QUEUE-PRIORITY-NC-NU"))
                SqlUtil.CreateIndex("SEARCH_QUEUE", "IX-SEARCH-QUEUE-PRIORITY-NC-NU", "priority");
            if (!SqlUtil.VerifyIndexExists("IX-SEARCH-QUEUE-ATTEMPTS-NC-NU"))
                SqlUtil.CreateIndex("SEARCH_QUEUE", "IX-SEARCH-QUEUE-ATTEMPTS-NC-NU", "attempts");            
            if (!SqlUtil.VerifyIndexExists("IX-SEARCH-QUEUE-MODELID-NC-NU"))
                SqlUtil.CreateIndex("SEARCH_QUEUE", "IX-SEARCH-QUEUE-MODELID-NC-NU", "model_id");
        }
    }
}
