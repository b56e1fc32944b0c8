/*
 * Keeps the link between Outlook conversations and stored documents in three SQL Server tables:
 * one row per conversation, one row per filed message in the conversation, and name/value
 * properties per conversation. The single shared instance is built when the class is first used,
 * and its constructor creates any missing tables, indexes and later-added columns before any other
 * method runs. Each public method opens its own connection, runs one parameterised statement or a
 * short series of them, and closes the connection again. On an exception, each method logs it and
 * returns a fallback (false, null, Guid.Empty or INVALID_ID) instead of throwing, so callers
 * cannot tell a database failure from a genuine "not found".
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CMS.Business.Doc;
using CMS.Business.Util;

namespace CMS.Data.OfficeAddIn
{
    class OutlookConversationPersistence
    {
        /// <summary>
        /// Built during type initialization, so the schema checks in the constructor run once per
        /// process, before the first caller reaches Instance.
        /// </summary>
        private static OutlookConversationPersistence instance = new OutlookConversationPersistence();
        public static OutlookConversationPersistence Instance { get { return instance; } }

        /// <summary>
        /// The result of ValidateDatabase is ignored, so a failed schema check only leaves a log
        /// entry and later calls fail on their own.
        /// </summary>
        OutlookConversationPersistence()
        {
            ValidateDatabase();
        }

        #region initialization

        /// <summary>
        /// Brings the schema up to date in a fixed order: tables first, then indexes, then the
        /// columns added later to OutlookConversationSequence. The order matters because the
        /// indexes and ALTERs need the tables to exist. If anything inside the try block throws,
        /// the method returns false before the column checks run.
        /// </summary>
        bool ValidateDatabase()
        {
            using (SqlConnection conn = ConnectionManager.NewConnection)
            using (SqlCommand cmd = new SqlCommand(null, conn))
                try
                {
                    // if the table doesnt exist create it
                    cmd.CommandText = "SELECT * FROM sysobjects WHERE [name]='OutlookConversation'";
                    // One connection serves every check and CREATE below, and each reader is
                    // closed before the next command, because a second open reader on the same
                    // connection would throw.
                    cmd.Connection.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    // A table counts as present if sysobjects has any row with that name, whatever
                    // kind of object it is.
                    bool doesTableExist = reader.Read();
                    reader.Close();
                    if (!doesTableExist)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append("CREATE TABLE dbo.[OutlookConversation](");
                        // conversationid is the primary key, so there is at most one row per
                        // conversation and a second Save for the same id fails.
                        sb.Append("[conversationid] uniqueidentifier primary key not null,");
                        sb.Append("[documentid] int not null,");
                        sb.Append("[active] bit not null)");
                        cmd.CommandText = sb.ToString();
                        cmd.ExecuteNonQuery();
                    }

                    // if the table doesnt exist create it
                    cmd.CommandText = "SELECT * FROM sysobjects WHERE [name]='OutlookConversationSequence'";
                    reader = cmd.ExecuteReader();
                    doesTableExist = reader.Read();
                    reader.Close();
                    if (!doesTableExist)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append("CREATE TABLE dbo.[OutlookConversationSequence](");
                        // There is no key here, so the same conversationid and sequenceid pair can
                        // be stored more than once.
                        sb.Append("[conversationid] uniqueidentifier not null,");
                        sb.Append("[sequenceid] bigint not null)");
                        cmd.CommandText = sb.ToString();
                        cmd.ExecuteNonQuery();
                    }

                    // if the table doesnt exist create it
                    cmd.CommandText = "SELECT * FROM sysobjects WHERE [name]='OutlookConversationProperties'";
                    reader = cmd.ExecuteReader();
                    doesTableExist = reader.Read();
                    reader.Close();
                    if (!doesTableExist)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append("CREATE TABLE dbo.[OutlookConversationProperties](");
                        sb.Append("[conversationid] uniqueidentifier not null,");
                        sb.Append("[name] [NVarChar](50) not null,");
                        sb.Append("[value] [NVarChar](500) not null)");
                        cmd.CommandText = sb.ToString();
                        cmd.ExecuteNonQuery();
                    }

                    // Create any indexes that are missing
                    var indexes = new Dictionary<string, List<string>>();
                    indexes["OutlookConversation"] = new List<string>() { "documentid" };
                    indexes["OutlookConversationSequence"] = new List<string>() { "conversationid", "sequenceid" };
                    indexes["OutlookConversationProperties"] = new List<string>() { "conversationid" };
                    foreach (string table in indexes.Keys)
                    {
                        List<string> indexList = indexes[table];
                        // The table name is formatted into the SQL text, but it only ever comes
                        // from the fixed keys above.
                        cmd.CommandText = String.Format("select * from sys.indexes where object_id = (select object_id from sys.objects where name = '{0}')", table);
                        reader = cmd.ExecuteReader();
                        List<string> existingIndexes = new List<string>();
                        while (reader.Read())
                        {
                            // Heap tables report a row with a NULL index name in sys.indexes, and
                            // those rows are skipped.
                            if (reader["name"] is DBNull)
                                continue;
                            var name = (reader["name"] as string).ToLower();
                            // Index names are compared after lowercasing and removing a leading
                            // "idx". For example, an existing "idxDocumentId" becomes
                            // "documentid", matches the list entry, and is removed so it is not
                            // created again. An index named any other way, such as the primary
                            // key's own index, never matches.
                            if (name.StartsWith("idx", StringComparison.CurrentCultureIgnoreCase))
                                name = name.Substring(3, name.Length - 3);
                            if (indexList.Contains(name))
                                indexList.Remove(name);
                        }
                        reader.Close();
                        foreach (string missingIndex in indexList)
                        {
                            // Whatever is still in the list has no index. For example,
                            // "sequenceid" on OutlookConversationSequence produces CREATE INDEX
                            // idxsequenceid ON [OutlookConversationSequence] (sequenceid).
                            cmd.CommandText = String.Format("CREATE INDEX idx{0} ON [{1}] ({0})", missingIndex, table);
                            cmd.ExecuteNonQuery();
                        }
                    }
                    cmd.Connection.Close();
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("While attempting to validate OutlookConversation table", e);
                    return false;
                }
            // These columns were added to the table after it was first defined. Rows that already
            // exist get the default: documentid -1, an empty contenthash, and a NULL messageid.
            if (!SqlUtil.VerifyColumnExists("OutlookConversationSequence", "documentid"))
            {
                SqlUtil.ExecuteAlter(@"ALTER TABLE [OutlookConversationSequence] ADD [documentid] INT NOT NULL DEFAULT(-1)");
            }
            if (!SqlUtil.VerifyColumnExists("OutlookConversationSequence", "contenthash"))
            {
                SqlUtil.ExecuteAlter(@"ALTER TABLE [OutlookConversationSequence] ADD [contenthash] VARCHAR(max) NOT NULL DEFAULT('')");
            }
            if (!SqlUtil.VerifyColumnExists("OutlookConversationSequence", "messageid"))
            {
                SqlUtil.ExecuteAlter(@"ALTER TABLE [OutlookConversationSequence] ADD messageid varchar(500) NULL");
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Records a new conversation as inactive (active = 0); Activate later sets it to 1. A
        /// conversationid that already exists breaks the primary key, and the error is logged and
        /// returned as false.
        /// </summary>
        public bool Save(Guid conversationId, int documentId)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(null, conn))
                {
                    cmd.Connection.Open();
                    cmd.CommandText = @"INSERT INTO [OutlookConversation] ([conversationid], [documentid], [active]) VALUES (@conversationid, @documentid, 0)";
                    cmd.Parameters.Add("@conversationid", System.Data.SqlDbType.UniqueIdentifier).Value = conversationId;
                    cmd.Parameters.Add("@documentid", System.Data.SqlDbType.Int).Value = documentId;
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                    return true;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Records one filed message of a conversation, together with its document, content hash
        /// and message id, for the duplicate checks in IsAlreadyFiled. Nothing stops duplicate
        /// rows.
        /// </summary>
        public bool Save(Guid conversationId, long sequenceId, int documentId, string contentHash, string messageId)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(null, conn))
                {
                    cmd.Connection.Open();
                    cmd.CommandText = @"INSERT INTO [OutlookConversationSequence] ([conversationid], [sequenceid], [documentid], [contenthash], [messageid]) VALUES (@conversationid, @sequenceid, @documentId, @contenthash, @messageid)";
                    cmd.Parameters.Add("@conversationid", System.Data.SqlDbType.UniqueIdentifier).Value = conversationId;
                    cmd.Parameters.Add("@sequenceid", System.Data.SqlDbType.BigInt).Value = sequenceId;
                    cmd.Parameters.Add("@documentId", System.Data.SqlDbType.Int).Value = documentId;
                    cmd.Parameters.Add("@contenthash", System.Data.SqlDbType.VarChar).Value = contentHash;
                    // A null messageId is stored as SQL NULL, which is why the column was added as
                    // nullable.
                    cmd.Parameters.Add("@messageId", System.Data.SqlDbType.VarChar).Value = (object)messageId ?? DBNull.Value;
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                    return true;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Returns true whenever the UPDATE runs without error, even if no row has that
        /// conversationid and nothing changes.
        /// </summary>
        public bool Activate(Guid conversationId)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(null, conn))
                {
                    cmd.Connection.Open();
                    cmd.CommandText = @"UPDATE [OutlookConversation] SET [active]=1 WHERE [conversationid]=@conversationid";
                    cmd.Parameters.Add("@conversationid", System.Data.SqlDbType.UniqueIdentifier).Value = conversationId;
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                    return true;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// True when an OutlookConversation row exists, whether it is active or not.
        /// </summary>
        public bool IsConversation(Guid conversationId)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(null, conn))
                {
                    cmd.Connection.Open();
                    cmd.CommandText = String.Format(@"SELECT * FROM [OutlookConversation] WHERE [conversationid]=@conversationid");
                    cmd.Parameters.Add("@conversationid", System.Data.SqlDbType.UniqueIdentifier).Value = conversationId;
                    SqlDataReader reader = cmd.ExecuteReader();
                    bool rtn = reader.Read();
                    reader.Close();
                    cmd.Connection.Close();
                    return rtn;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// False when the row is missing, when active is 0, or when the query fails.
        /// </summary>
        public bool IsActive(Guid conversationId)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(null, conn))
                {
                    cmd.Connection.Open();
                    cmd.CommandText = String.Format(@"SELECT [active] FROM [OutlookConversation] WHERE [conversationid]=@conversationid");
                    cmd.Parameters.Add("@conversationid", System.Data.SqlDbType.UniqueIdentifier).Value = conversationId;
                    SqlDataReader reader = cmd.ExecuteReader();
                    bool rtn = reader.Read() && (bool)reader["active"];
                    reader.Close();
                    cmd.Connection.Close();
                    return rtn;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// count(*) always returns exactly one row as an int, so the Read() check only matters if
        /// the query itself misbehaves.
        /// </summary>
        public bool HasProperties(Guid conversationId)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(null, conn))
                {
                    cmd.Connection.Open();
                    cmd.CommandText = String.Format(@"SELECT count(*) FROM [OutlookConversationProperties] WHERE [conversationid]=@conversationid");
                    cmd.Parameters.Add("@conversationid", System.Data.SqlDbType.UniqueIdentifier).Value = conversationId;
                    SqlDataReader reader = cmd.ExecuteReader();
                    bool rtn = reader.Read() && ((int)reader[0] != 0);
                    reader.Close();
                    cmd.Connection.Close();
                    return rtn;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Replaces the whole property set by deleting the existing rows and then inserting one row
        /// per dictionary entry. The statements are not in a transaction, so an exception partway
        /// through leaves only the rows inserted up to that point, and the method returns false. An
        /// empty dictionary just clears the properties.
        /// </summary>
        public bool SaveProperties(Guid conversationId, Dictionary<string, string> properties)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(null, conn))
                {
                    cmd.Connection.Open();
                    cmd.CommandText = String.Format(@"DELETE FROM [OutlookConversationProperties] where [conversationid]=@conversationid");
                    cmd.Parameters.Add("@conversationid", System.Data.SqlDbType.UniqueIdentifier).Value = conversationId;
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = String.Format(@"INSERT INTO [OutlookConversationProperties] ([conversationid], [name], [value]) VALUES (@conversationid, @name, @value)");
                    // The @name and @value parameters are added once with their column sizes (50
                    // and 500) and then reused for each insert; only their values change in the
                    // loop. @conversationid, added for the DELETE, stays attached and serves the
                    // INSERT as well.
                    cmd.Parameters.Add("@name", System.Data.SqlDbType.NVarChar, 50).Value = String.Empty;
                    cmd.Parameters.Add("@value", System.Data.SqlDbType.NVarChar, 500).Value = String.Empty;
                    foreach (string key in properties.Keys)
                    {
                        cmd.Parameters["@name"].Value = key;
                        cmd.Parameters["@value"].Value = properties[key];
                        cmd.ExecuteNonQuery();
                    }
                    cmd.Connection.Close();
                    return true;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Returns null, not an empty dictionary, when the conversation has no properties. Callers
        /// must check for null.
        /// </summary>
        public Dictionary<string, string> GetProperties(Guid conversationId)
        {
            Dictionary<string, string> properties = null;
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(null, conn))
                {
                    cmd.Connection.Open();
                    cmd.CommandText = String.Format(@"SELECT * FROM [OutlookConversationProperties] where [conversationid]=@conversationid");
                    cmd.Parameters.Add("@conversationid", System.Data.SqlDbType.UniqueIdentifier).Value = conversationId;
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        if (properties == null)
                            properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        properties[(string)reader["name"]] = (string)reader["value"];
                    }
                    reader.Close();
                    cmd.Connection.Close();
                    return properties;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                // After an error partway through reading, this returns whatever was collected so
                // far: null or a partial set.
                return properties;
            }
        }

        /// <summary>
        /// A conversation counts as filed once it has at least one row in
        /// OutlookConversationSequence. Its row in OutlookConversation plays no part here.
        /// </summary>
        public bool IsConversationFiled(Guid conversationId)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(null, conn))
                {
                    cmd.Connection.Open();
                    cmd.CommandText = String.Format(@"SELECT [sequenceid] FROM [OutlookConversationSequence] WHERE [conversationid]=@conversationid");
                    cmd.Parameters.Add("@conversationid", System.Data.SqlDbType.UniqueIdentifier).Value = conversationId;
                    SqlDataReader reader = cmd.ExecuteReader();
                    bool rtn = reader.Read();
                    reader.Close();
                    cmd.Connection.Close();
                    return rtn;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Returns the conversation of the first matching sequence row, or Guid.Empty when there is
        /// none. Because sequenceid is not unique, the result is whichever row the server returns
        /// first.
        /// </summary>
        public Guid GetConversationForSequenceID(long sequenceId)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(null, conn))
                {
                    cmd.Connection.Open();
                    cmd.CommandText = String.Format(@"SELECT [conversationid] FROM [OutlookConversationSequence] WHERE [sequenceid]=@sequenceid");
                    cmd.Parameters.Add("@sequenceid", System.Data.SqlDbType.BigInt).Value = sequenceId;
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Returning from inside the loop still disposes the reader, command
                            // and connection through the using blocks.
                            return (Guid)reader[0];
                        }
                    }

                    cmd.Connection.Close();
                    return Guid.Empty;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Checks for a duplicate in three steps, returning at the first match. First it looks for
        /// the message id in any conversation. Then it looks for the same sequence id within this
        /// conversation. Finally it compares the content hash against every stored hash in this
        /// conversation. For example, a forwarded copy with a new sequence id and no message id can
        /// still match on its content hash.
        /// </summary>
        public bool IsAlreadyFiled(Guid conversationId, long sequenceId, string contentHash, string messageId)
        {
            try
            {
                var results = new List<Tuple<long, string>>();

                //if we have a message Id, try to match it against any of the filed messages 
                if (!String.IsNullOrEmpty(messageId))
                {
                    using (SqlConnection conn = ConnectionManager.NewConnection)
                    using (SqlCommand cmd = new SqlCommand(null, conn))
                    {
                        cmd.Connection.Open();
                        cmd.CommandText = String.Format(@"SELECT [documentid] FROM [OutlookConversationSequence] WHERE [messageId]=@messageId");
                        cmd.Parameters.Add("@messageId", System.Data.SqlDbType.VarChar).Value = messageId;
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                var documentId = (int)reader["documentid"];
                                CMSLogger.Logger.DebugFormat("Found existing email {0} for messageId {1}", documentId, messageId);
                                return true;
                            }
                        }
                    }
                }

                //if this is an ongoing conversation, look for the sequenceId that was just filed. if it's 
                //already been filed return true. if this is a forwarded sequence that has not been filed yet, 
                //maybe it's an old sequence that has been updated since it was filed... it will match on content
                using (SqlConnection conn = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(null, conn))
                {
                    cmd.Connection.Open();
                    // All sequence rows of the conversation are loaded once and then tested in
                    // memory against both the sequence id and the content hash.
                    cmd.CommandText = String.Format(@"SELECT [sequenceid], [contentHash] FROM [OutlookConversationSequence] WHERE [conversationid]=@conversationid");
                    cmd.Parameters.Add("@conversationid", System.Data.SqlDbType.UniqueIdentifier).Value = conversationId;
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Rows added before the contenthash column existed hold an empty
                            // string here, because of the column default.
                            results.Add(new Tuple<long, string>((long)reader["sequenceid"], (string)reader["contentHash"]));
                        }
                    }
                }

                if (results.Any(x => x.Item1 == sequenceId))
                {
                    CMSLogger.Logger.DebugFormat("Matched sequence ID for {0}", conversationId);
                    return true;
                }

                foreach (var result in results)
                {
                    // ContentHash.IsMatch decides what counts as a match. The first stored hash
                    // that matches ends the search.
                    if (ContentHash.IsMatch(contentHash, result.Item2))
                    {
                        CMSLogger.Logger.DebugFormat("Matched content hash for {0}", conversationId);
                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns the document linked to the conversation, or InfoBase.INVALID_ID when there is no
        /// row or the query fails.
        /// </summary>
        public int GetConversationDocumentId(Guid conversationId)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(null, conn))
                {
                    cmd.Connection.Open();
                    cmd.CommandText = String.Format(@"SELECT [documentid] FROM [OutlookConversation] WHERE [conversationid]=@conversationid");
                    cmd.Parameters.Add("@conversationid", System.Data.SqlDbType.UniqueIdentifier).Value = conversationId;
                    SqlDataReader reader = cmd.ExecuteReader();
                    int rtn = reader.Read() ? (int)reader["documentid"] : Business.Util.InfoBase.INVALID_ID;
                    reader.Close();
                    cmd.Connection.Close();
                    return rtn;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return Business.Util.InfoBase.INVALID_ID;
            }
        }

    }
}
