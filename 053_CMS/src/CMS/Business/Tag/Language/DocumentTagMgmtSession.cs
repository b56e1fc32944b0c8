/*
 * Stores each document's tag list as one compressed blob, and records the documents that list was
 * read through. Save writes both tables in one transaction. Find reads the blob back and
 * decompresses it with ZipUtil, matching how Save compressed it. Purge follows the dependency rows
 * outward from a document and deletes as it goes. ComponentStartupPhase1 must run first to create
 * both tables.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CMS.Business.Archive.Util;
using CMS.Business.Util;
using CMS.Data;

namespace CMS.Business.Tag.Language
{
    /// <summary>
    /// Server session "DocumentTagMgmtSession": the tags read from a document, kept compressed by
    /// document (table document_tag) with the documents they were read through (table
    /// document_tag_dependency), both created on startup when missing. Purging a document drops
    /// its tags and those of every document whose tags were read through it.
    /// </summary>
    public class DocumentTagMgmtSession : AMgmtSession, IDocumentTagMgmtSession
    {
        public override string Name
        {
            get { return DocumentTagConstants.SESSION; }
        }

        public override bool ComponentStartupPhase1()
        {
            // Each table is created only when missing. document_tag_dependency has no key, so a
            // repeated pair can be stored twice.
            Create("document_tag", @"CREATE TABLE [dbo].[document_tag](
                [document_id] [int] NOT NULL PRIMARY KEY,
                [tags] [varbinary](max) NOT NULL)");
            Create("document_tag_dependency", @"CREATE TABLE [dbo].[document_tag_dependency](
                [document_id] [int] NOT NULL,
                [dependency_id] [int] NOT NULL)");
            return true;
        }

        /// <summary>
        /// tags is left untouched when no row exists, and the result is also false when the blob
        /// decompresses to null.
        /// </summary>
        public bool Find(int documentId, ref List<ITag> tags)
        {
            byte[] bytes = null;
            if (!Find(documentId, ref bytes))
            {
                return false;
            }
            tags = ZipUtil.DecompressSerialisedBytes<List<ITag>>(bytes);
            return tags != null;
        }

        public bool Find(int documentId, ref byte[] tags)
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand("SELECT [tags] FROM [document_tag] WHERE [document_id]=@document_id", connection))
                {
                    command.Parameters.Add("@document_id", SqlDbType.Int).Value = documentId;
                    command.Connection.Open();
                    // No row makes ExecuteScalar return null, and the as cast turns any value that
                    // is not a byte[] into null, so both count as not found.
                    byte[] found = command.ExecuteScalar() as byte[];
                    if (found == null)
                    {
                        return false;
                    }
                    tags = found;
                    return true;
                }
            }
        }

        public void Save(int documentId, List<ITag> tags, List<int> dependencies)
        {
            Save(documentId, ZipUtil.SerialiseAndCompressToBytes(tags), dependencies);
        }

        /// <summary>
        /// The tags and dependencies given replace those kept for the document.
        /// </summary>
        public void Save(int documentId, byte[] tags, List<int> dependencies)
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                connection.Open();
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    // The old rows are deleted inside the transaction, so a failure before Commit
                    // leaves the earlier tags and dependencies in place once the uncommitted
                    // transaction is disposed.
                    Execute("DELETE FROM [document_tag] WHERE [document_id]=@document_id; DELETE FROM [document_tag_dependency] WHERE [document_id]=@document_id", connection, transaction, documentId);
                    using (SqlCommand command = new SqlCommand("INSERT INTO [document_tag] ([document_id], [tags]) VALUES (@document_id, @tags)", connection, transaction))
                    {
                        command.Parameters.Add("@document_id", SqlDbType.Int).Value = documentId;
                        command.Parameters.Add("@tags", SqlDbType.VarBinary, -1).Value = tags;
                        command.ExecuteNonQuery();
                    }
                    // A null list means no dependencies. A document listed as its own dependency
                    // is skipped, and a repeated ID is inserted twice.
                    foreach (int dependency in dependencies ?? new List<int>())
                    {
                        if (dependency == documentId)
                        {
                            continue;
                        }
                        using (SqlCommand command = new SqlCommand("INSERT INTO [document_tag_dependency] ([document_id], [dependency_id]) VALUES (@document_id, @dependency_id)", connection, transaction))
                        {
                            command.Parameters.Add("@document_id", SqlDbType.Int).Value = documentId;
                            command.Parameters.Add("@dependency_id", SqlDbType.Int).Value = dependency;
                            command.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Drops the document's tags, then those of the documents that depend on it, level by level;
        /// a document already dropped is not visited again.
        /// </summary>
        public void Purge(int documentId)
        {
            // purged holds every ID already visited and next holds the IDs for the following
            // level, so a cycle, such as A read through B and B read through A, still ends.
            var purged = new List<int>();
            var level = new List<int> { documentId };
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                connection.Open();
                while (level.Count != 0)
                {
                    var next = new List<int>();
                    foreach (int id in level)
                    {
                        purged.Add(id);
                        // Rows whose dependency_id is id name the documents whose tags were read
                        // through id. After Save(A, tags, [B]), Purge(B) finds A and deletes B's
                        // rows; the next level then deletes A's tags and the A-to-B row.
                        using (SqlCommand command = new SqlCommand("SELECT [document_id] FROM [document_tag_dependency] WHERE [dependency_id]=@document_id", connection))
                        {
                            command.Parameters.Add("@document_id", SqlDbType.Int).Value = id;
                            using (SqlDataReader reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    int dependent = reader.GetInt32(0);
                                    if (!purged.Contains(dependent) && !next.Contains(dependent))
                                    {
                                        next.Add(dependent);
                                    }
                                }
                            }
                        }
                        // Runs after the reader for id is closed, because an open reader blocks
                        // other commands on the connection. There is no transaction, so a failure
                        // midway leaves the levels already done deleted.
                        Execute("DELETE FROM [document_tag] WHERE [document_id]=@document_id; DELETE FROM [document_tag_dependency] WHERE [document_id]=@document_id", connection, null, id);
                    }
                    level = next;
                }
            }
        }

        private static void Execute(string sql, SqlConnection connection, SqlTransaction transaction, int documentId)
        {
            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
            {
                command.Parameters.Add("@document_id", SqlDbType.Int).Value = documentId;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns at once when the table exists, so its rows survive restarts.
        /// </summary>
        private static void Create(string table, string sql)
        {
            if (SqlUtil.VerifyTableExists(table))
            {
                return;
            }
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(sql, connection))
                {
                    command.Connection.Open();
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
