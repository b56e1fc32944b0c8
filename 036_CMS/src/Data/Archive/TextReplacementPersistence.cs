/*
 * Caches serialised, compressed text replacement objects in a database table keyed by info id,
 * with a companion Dependency table recording which cached parent records were built from which
 * child records. The singleton's constructor creates both tables and their indexes when they are
 * missing. Save replaces an entry and its dependency rows, Find reads an entry back, Delete
 * removes an entry plus every cached parent that depends on it directly or transitively, and Purge
 * empties both tables. When the configuration switch read by Enabled is off, nothing is read or
 * written; Save still returns the serialised bytes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using CMS.Business.Archive.Util;
using CMS.Business.Tag;
using CMS.Business.Util;
using CMS.Config;
using InfoBase = CMS.Business.Util.InfoBase;

namespace CMS.Data.Archive
{
    public class TextReplacementPersistence
    {
        #region class fields and properties
        /// <summary>
        /// Initialised with the type, so the schema check in the constructor runs before the first
        /// use of Instance.
        /// </summary>
        private static TextReplacementPersistence instance = new TextReplacementPersistence();

        public static TextReplacementPersistence Instance
        {
            get { return instance; }
        }
        #endregion

        private TextReplacementPersistence()
        {
            ValidateDatabase();
        }

        /// <summary>
        /// Checks the catalogue for the cache table and its Dependency table, creating each one
        /// that is missing, and then makes sure both dependency columns have an index. Any failure
        /// is logged and reported as false, with no retry.
        /// </summary>
        private bool ValidateDatabase()
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(null, connection))
                {
                    try
                    {
                        command.CommandText =
                            String.Format("SELECT * FROM sysobjects WHERE name='{0}'", 
                                TextReplacementConstants.TEXT_REPLACEMENT_TABLE);
                        command.Connection.Open();
                        SqlDataReader dataReader = command.ExecuteReader();
                        // Read returning true means some catalogue object with that name exists,
                        // whatever its kind.
                        bool recordExists = dataReader.Read();
                        dataReader.Close();
                        if (!recordExists)
                        {
                            // infoid alone is the primary key, so the table holds one row per info
                            // record; the model id is stored beside the blob and matched on reads.
                            command.CommandText =
                                String.Format("CREATE TABLE dbo.[{0}]([infoid] int not null primary key, [modelid] [NVarChar](250) not null, [textreplacementdata] varbinary(max))",
                                    TextReplacementConstants.TEXT_REPLACEMENT_TABLE);
                            command.ExecuteNonQuery();
                        }
                        command.CommandText =
                            String.Format("SELECT * FROM sysobjects WHERE name='{0}Dependency'",
                                TextReplacementConstants.TEXT_REPLACEMENT_TABLE);
                        dataReader = command.ExecuteReader();
                        recordExists = dataReader.Read();
                        dataReader.Close();
                        if (!recordExists)
                        {
                            command.CommandText =
                                String.Format("CREATE TABLE dbo.[{0}Dependency]([parentinfoid] int not null, [childinfoid] int not null)",
                                    TextReplacementConstants.TEXT_REPLACEMENT_TABLE);
                            command.ExecuteNonQuery();
                        }
                        // Existing index names are lower-cased and stripped of an idx prefix, so
                        // idxParentInfoId counts as covering parentinfoid. Columns still left in
                        // this list afterwards get a new index named idx plus the column.
                        var columnsToIndex_ = new List<string> { "parentinfoid", "childinfoid" };
                        command.CommandText =
                            String.Format("select * from sys.indexes where object_id = (select object_id from sys.objects where name = '{0}Dependency')",
                                TextReplacementConstants.TEXT_REPLACEMENT_TABLE);
                        dataReader = command.ExecuteReader();
                        List<string> indexes_ = new List<string>();
                        while (dataReader.Read())
                        {
                            // sys.indexes returns a row with a NULL name for a table stored as a
                            // heap, and that row is skipped.
                            if (dataReader["name"] is DBNull)
                                continue;
                            string indexName = (dataReader["name"] as string).ToLower();
                            if (indexName.StartsWith("idx", StringComparison.CurrentCultureIgnoreCase))
                            {
                                indexName = indexName.Substring(3, indexName.Length - 3);
                            }
                            if (columnsToIndex_.Contains(indexName))
                            {
                                columnsToIndex_.Remove(indexName);
                            }
                        }
                        dataReader.Close();
                        foreach (var column in columnsToIndex_)
                        {
                            command.CommandText =
                                $"CREATE INDEX idx{column} ON [{TextReplacementConstants.TEXT_REPLACEMENT_TABLE}Dependency] ({column})";
                            command.ExecuteNonQuery();
                        }
                        command.Connection.Close();
                        return true;
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error("While attempting to validate TextReplacement table", e);
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Evaluated on every call rather than cached in this class.
        /// </summary>
        public bool Enabled
        {
            get { return CMSConfigurationSettings.GetConfigBoolean(TextReplacementConstants.CACHED_TEXTREPLACEMENT_CONFIG,
                        TextReplacementConstants.CACHED_TEXTREPLACEMENT_CONFIG_DEFAULT); } }

        /// <summary>Finds the cached text replacements based on the supplied unique criteria.</summary>
        /// <param name="infoId">Information unique identifier.</param>
        /// <param name="modelId">Data Driven Model unique identifier.</param>
        /// <returns>The cached data, or null if none was found.</returns>
        public byte[] Find(int infoId, string modelId)
        {
            if (!Enabled) return null;

            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(null, connection))
                {
                    command.CommandText = 
                        String.Format("SELECT [textreplacementdata] FROM [{0}] WHERE [infoid]=@infoid AND [modelid]=@modelid", 
                            TextReplacementConstants.TEXT_REPLACEMENT_TABLE);
                    command.Parameters.Add(@"@infoid", SqlDbType.Int).Value = infoId;
                    command.Parameters.Add(@"@modelid", SqlDbType.NVarChar, 250).Value = modelId;
                    command.Connection.Open();
                    SqlDataReader dataReader = command.ExecuteReader();
                    // No row for this info and model is a cache miss, returned as null.
                    if (!dataReader.Read())
                    {
                        command.Connection.Close();
                        return null;
                    }

                    // A NULL blob column also yields null through the as cast.
                    byte[] retValue = dataReader["textreplacementdata"] as byte[];
                    dataReader.Close();
                    command.Connection.Close();

                    try
                    {
                        return retValue;
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error(e);
                        command.CommandText = String.Format("DELETE FROM [{0}]", TextReplacementConstants.TEXT_REPLACEMENT_TABLE);
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                        return null;
                    }
                }
            }
        }

        /// <summary>Saves the cached text replacements to the database.</summary>
        /// <param name="infoId">Information unique identifier.</param>
        /// <param name="modelId">Data Driven Model unique identifier.</param>
        /// <param name="textReplacementObject">The cached text replacement object.</param>
        /// <returns>The serialised and compressed text replacement data.</returns>
        public byte[] Save(
            int infoId, 
            string modelId, 
            TextReplacementObject textReplacementObject,
            List<int> dependencies)
        {
            // Serialisation runs before the Enabled check, so the caller receives the compressed
            // bytes even when caching is off and nothing is stored.
            byte[] dataToSave = ZipUtil.SerialiseAndCompressToBytes(textReplacementObject);
            if (!Enabled)
                return dataToSave;

            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(null, connection))
                {
                    // The lock serialises concurrent Save calls on this shared instance within one
                    // process, so the delete-then-insert sequences for a record do not interleave.
                    lock (this)
                    {

                        // Dependency rows for this parent are replaced wholesale: the old ones are
                        // deleted, then one row is inserted per child id, skipping
                        // InfoBase.INVALID_ID. A repeated id in dependencies is inserted once per
                        // occurrence.
                        command.CommandText =
                        String.Format("DELETE FROM [{0}Dependency] WHERE [{0}Dependency].[ParentInfoId]={1}",
                            TextReplacementConstants.TEXT_REPLACEMENT_TABLE,
                            infoId);
                        command.Connection.Open();
                        command.ExecuteNonQuery();

                        foreach (int dependency in dependencies)
                        {
                            if (dependency == InfoBase.INVALID_ID)
                                continue;

                            command.CommandText =
                                String.Format("INSERT INTO [{0}Dependency] ([parentinfoid], [childinfoid]) VALUES ({1}, {2})",
                                    TextReplacementConstants.TEXT_REPLACEMENT_TABLE, 
                                    infoId,
                                    dependency);
                            command.ExecuteNonQuery();
                        }

                        // The old cache row is removed by infoid alone, whatever its model,
                        // because the table allows only one row per infoid. Both parameters are
                        // added here so that the INSERT below can reuse them.
                        command.CommandText =
                            String.Format("DELETE FROM [{0}] WHERE [infoid]=@infoid", 
                                TextReplacementConstants.TEXT_REPLACEMENT_TABLE);
                        command.Parameters.Add(new SqlParameter("@infoid", SqlDbType.Int)).Value = infoId;
                        command.Parameters.Add(new SqlParameter("@modelid", SqlDbType.NVarChar, 250)).Value = modelId;
                        command.ExecuteNonQuery();

                        command.CommandText =
                            String.Format("INSERT INTO [{0}] ([infoid], [modelid], [textreplacementdata]) VALUES (@infoid, @modelid, @textreplacementdata)",
                                TextReplacementConstants.TEXT_REPLACEMENT_TABLE);
                        command.Parameters.Add(@"@textreplacementdata", SqlDbType.VarBinary).Value = dataToSave;
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                    }

                }
            }

            return dataToSave;
        }

        /// <summary>
        /// Removes the cached entry for infoId, then invalidates every cached record that depends
        /// on it by walking the Dependency table upward, one level per pass, until no new parent
        /// appears. With rows (parent 10, child 20) and (parent 30, child 10), Delete(20) removes
        /// 20 and finds 10, removes 10 and finds 30, then removes 30 and finds nothing, stopping
        /// after three passes.
        /// </summary>
        public void Delete(int infoId, string modelId)
        {
            if (!Enabled)
                return;

            TextReplacementLogUtil.Debug($"Deleting for {infoId}");
            int recursionLoops_ = 0;
            var ticks = DateTime.Now.Ticks;
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(null, connection))
                {
                    // parentList_ holds every id already visited, so a cycle in the Dependency
                    // table cannot repeat forever and each record is processed once.
                    var currentParentOrChildList_ = new List<int> { infoId };
                    var parentList_ = new List<int> { infoId };

                    command.CommandText =
                            String.Format("DELETE FROM [{0}] WHERE [infoid]=@infoid AND [modelid]=@modelid", 
                                TextReplacementConstants.TEXT_REPLACEMENT_TABLE);
                        command.Parameters.Add(new SqlParameter("@infoid", SqlDbType.Int)).Value = infoId;
                        command.Parameters.Add(new SqlParameter("@modelid", SqlDbType.NVarChar, 250)).Value = modelId;
                    command.Connection.Open();
                    command.ExecuteNonQuery();
                    command.Connection.Close();
                    // Each pass deletes the cache rows of the current set of ids regardless of
                    // model, then gathers the distinct parents of that set not yet visited as the
                    // next set. The first pass therefore also removes an infoId row stored under a
                    // different model id.
                    while (currentParentOrChildList_.Count > 0)
                    {
                        ++recursionLoops_;
                        TextReplacementLogUtil.Debug($"   Deleting for {infoId} - {recursionLoops_} loops");
                        List<int> list_ = new List<int>();
                        StringBuilder statementRemoveCachedText_ = new StringBuilder();
                        StringBuilder statementParentsInCachedTextList_ = new StringBuilder();
                        foreach (var parentInfoId_ in currentParentOrChildList_)
                        {
                            if (statementRemoveCachedText_.Length > 0)
                            {
                                statementRemoveCachedText_.Append(" OR ");
                                statementParentsInCachedTextList_.Append(" OR ");
                            }
                            // The ids are written into the SQL text as integers joined by OR, so
                            // the statement grows with the number of ids in the current set.
                            statementRemoveCachedText_.AppendFormat("[{0}].[infoid]={1}",
                                TextReplacementConstants.TEXT_REPLACEMENT_TABLE,
                                parentInfoId_);
                            statementParentsInCachedTextList_.AppendFormat("[{0}Dependency].[ChildInfoId]={1}",
                                TextReplacementConstants.TEXT_REPLACEMENT_TABLE,
                                parentInfoId_);
                        }
                        statementRemoveCachedText_.Insert(0,
                            $"DELETE FROM [{TextReplacementConstants.TEXT_REPLACEMENT_TABLE}] WHERE ");
                        statementParentsInCachedTextList_.Insert(0,
                            $"SELECT DISTINCT([{TextReplacementConstants.TEXT_REPLACEMENT_TABLE}Dependency].[ParentInfoId]) FROM [{TextReplacementConstants.TEXT_REPLACEMENT_TABLE}Dependency] WHERE ");

                        command.CommandText = statementRemoveCachedText_.ToString();
                        command.Connection.Open();
                        command.ExecuteNonQuery();

                        command.CommandText = statementParentsInCachedTextList_.ToString();
                        SqlDataReader dataReader_ = command.ExecuteReader();
                        while (dataReader_.Read())
                        {
                            int parentInfoId_ = (int)dataReader_[0];
                            if (!parentList_.Contains(parentInfoId_))
                            {
                                parentList_.Add(parentInfoId_);
                                list_.Add(parentInfoId_);
                            }
                        }
                        dataReader_.Close();
                        currentParentOrChildList_ = list_;
                        command.Connection.Close();
                    }
                    if (command.Connection.State == System.Data.ConnectionState.Open)
                    {
                        command.Connection.Close();
                    }
                }

                TextReplacementLogUtil.Debug($"Deleted for {infoId} in {new TimeSpan(DateTime.Now.Ticks-ticks).TotalMilliseconds}");
            }
        }

        /// <summary>
        /// Deletes every cached entry and every dependency row, using one open connection.
        /// </summary>
        public void Purge()
        {
            if (!Enabled)
                return;

            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(null, connection))
                {
                    command.CommandText = String.Format("DELETE FROM [{0}]", TextReplacementConstants.TEXT_REPLACEMENT_TABLE);
                    command.Connection.Open();
                    command.ExecuteNonQuery();

                    command.CommandText = String.Format("DELETE FROM [{0}Dependency]", TextReplacementConstants.TEXT_REPLACEMENT_TABLE);
                    command.ExecuteNonQuery();
                    command.Connection.Close();
                }
            }
        }
    }
}
