/*
 * Stores and queries the audit trail of document operations in a DOCUMENT_AUDIT SQL table, through
 * one shared instance. The table descriptor supplies the CREATE script and an auto_id identity
 * column that is added afterwards and made the primary key. Once the table is verified, a hook
 * ensures an index on document_id_fk and caches whether comment is nullable, and Create consults
 * that flag on every insert. The finder methods select rows by document or by user and share
 * MakeDocumentHistory to turn rows into DocumentHistoryInfo objects, while GetUserDocumentCounts
 * reads the DOCUMENT table instead. Each call opens and disposes its own connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using CMS.Business.Util;
using CMS.Config;
using CMS.Business.Exceptions;
using CMS.Business.Doc.Audit;
using CMS.Business.DataDriven;
using CMS.Business.User;
using Newtonsoft.Json;
using System.Linq;
using CMS.Business.Doc;
using Aspose.Words;
using Aspose.Pdf;
using Aspose;
using CMS.Util;
using Aspose.Cells;
using CMS.Business.Search;

namespace CMS.Data.Doc
{
    /// <summary>
    /// Data tier to create, find, update and delete DocumentHistory
    /// </summary>
    public class DocumentAuditDataTier:ASqlDataTier
    {
        // The uid of this data tier plugin
        public const string DOC_AUDIT_UID = "doc_audit";

        // singleton instance
        private static DocumentAuditDataTier instance = new DocumentAuditDataTier();
        /// <summary>
        /// Until the post-verify hook reads the column, this stays false, so inserts made before
        /// then pass the comment through unchanged.
        /// </summary>
        private bool commentIsNullable = false; //unknown until we verify the column's nullability below

        /// <summary>
        /// The instance of the DocumentAuditDataTier
        /// </summary>
        public static DocumentAuditDataTier Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Private so that the static instance is the only one; callers reach it through Instance.
        /// </summary>
        private DocumentAuditDataTier()
        {
        }

        /// <summary>
        /// Runs as the table's post-verify hook, after DOCUMENT_AUDIT exists. It adds the
        /// non-clustered index on document_id_fk only when it is missing, so running it again does
        /// nothing, and then it caches the comment column's nullability for Create.
        /// </summary>
        private void CreateDocumentIdIndex()
        {
            if (!VerifyIndexExists("IX_DOCUMENT_ID_FK"))
                CreateIndex("DOCUMENT_AUDIT", "IX_DOCUMENT_ID_FK", "document_id_fk", SqlUtil.INDEX_TYPE.NON_CLUSTERED, false);

            // Cache the nullability of the comment column
            commentIsNullable = SqlUtil.IsNullable("document_audit", "comment");
        }

        /// <summary>
        /// Describes the one table this tier owns. The column descriptor carries the ALTER
        /// statement for auto_id, which the CREATE script lacks, plus onAdd to run once that column
        /// has been created.
        /// </summary>
        protected override List<TableDescriptor> GetTableDescriptors()
        {
            // onAdd turns the newly added identity column into the primary key.
            TableDescriptor.ColumnDescriptor._PostColumnCreateHook onAdd = new TableDescriptor.ColumnDescriptor._PostColumnCreateHook(SetPrimaryKeyToAutoId);
            List<TableDescriptor.ColumnDescriptor> cols = new List<TableDescriptor.ColumnDescriptor>();
            cols.Add(new TableDescriptor.ColumnDescriptor("auto_id", "ALTER TABLE document_audit ADD auto_id INT NOT NULL IDENTITY", "2010.1.0.0", null, onAdd));

            // DOCUMENT_AUDIT
            List<TableDescriptor> tableDescriptors = new List<TableDescriptor>();
            TableDescriptor d = new TableDescriptor("DOCUMENT_AUDIT", GetCreateSqlText(), cols);
            // Setting this as the post-verify hook makes index creation and the nullability check
            // wait until the table has been verified.
            d.PostTableVerifyHook = new TableDescriptor.PostTableVerifyHookMethod(CreateDocumentIdIndex);
            tableDescriptors.Add(d);
            return tableDescriptors;
        }

        private void SetPrimaryKeyToAutoId()
        {
            // Makes auto_id the only primary key column. It is reached through the column hook,
            // after auto_id has been added.
            AddPrimaryKey("document_audit", new string[] { "auto_id" });
        }

        private string GetCreateSqlText()
        {
            StringBuilder s = new StringBuilder();
            s.Append("CREATE TABLE [DOCUMENT_AUDIT](");
            s.Append("[document_id_fk] [int] NOT NULL,");
            s.Append("[document_version_id_fk] [int] NOT NULL,");
            s.Append("[user_id_fk] [int] NOT NULL,");
            s.Append("[operation] [NVarChar](50) NOT NULL,");
            // Timestamps are kept as an 18-digit decimal. DateTimeUtil.ToDecimal produces it and
            // DateTimeUtil.ToDateTime turns it back on reading, so range queries compare plain
            // numbers.
            s.Append("[timestamp] [decimal](18, 0) NOT NULL,");
            // comment is the only column declared NULL here, which is why its nullability is
            // checked at run time; it defaults to an empty string.
            s.Append("[comment] [nvarchar](500) DEFAULT('') NULL,");
            s.Append("[version_tag] [NVarChar](30) DEFAULT('') NOT NULL");
            s.Append(") ON [PRIMARY]");
            return s.ToString();
        }
        
        /// <summary>
        /// Create document history to the Document History data store.
        /// </summary>
        /// <param name="documentHistory">the document history</param>
        /// <exception cref="Exception">when something went wrong while creating the DocumentHistory instance in the data store</exception>
        public void Create(IDocumentAuditInfo documentHistory)
        {
            // Any failure, from opening the connection to the insert, is logged and rethrown as
            // CreateException carrying the full text of the original exception.
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    // Create a new command object
                    using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                    {
                        // Create the query string
                        cmd.CommandText = "INSERT INTO [DOCUMENT_AUDIT] ([document_id_fk], [document_version_id_fk], [user_id_fk], [operation], [timestamp], [comment], [version_tag]) VALUES (@document_id_fk, @document_version_id_fk, @user_id_fk, @operation, @timestamp, @comment, @version_tag)";

                        // Fill the parameters
                        cmd.Parameters.Add("@document_id_fk", SqlDbType.Int).Value = documentHistory.DocumentId;
                        cmd.Parameters.Add("@document_version_id_fk", SqlDbType.Int).Value = documentHistory.VersionId;
                        cmd.Parameters.Add("@user_id_fk", SqlDbType.Int).Value = documentHistory.UserId;
                        cmd.Parameters.Add("@operation", SqlDbType.NVarChar, 50).Value = documentHistory.Action;
                        // Converts the timestamp into the same decimal form that the table stores
                        // and the finders read back.
                        cmd.Parameters.Add("@timestamp", SqlDbType.Decimal,18).Value = DateTimeUtil.ToDecimal(documentHistory.Timestamp);
                        SqlParameter sp = cmd.Parameters.Add("@comment", SqlDbType.NVarChar, 500);
                        // The comment is sent as it is when it has text, or when the column was
                        // not found nullable; only an empty or null comment on a nullable column
                        // becomes DBNull. Example: Comment "" stores NULL when commentIsNullable
                        // is true and the empty string when it is false.
                        sp.Value = string.IsNullOrEmpty(documentHistory.Comment) == false || commentIsNullable == false ? documentHistory.Comment : DBNull.Value;
                        cmd.Parameters.Add("@version_tag", SqlDbType.NVarChar, 30).Value = documentHistory.Version;

                        // Open the connection
                        cmd.Connection.Open();

                        // Execute the query
                        cmd.ExecuteNonQuery();

                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Error Creating a document history", e);
                throw new CreateException("Failed to create the Document History instance due to: " + e.ToString());
            }
        }

        /// <summary>
        /// Find document histories by document id in the Document History data store.
        /// </summary>
        /// <param name="documentID">the unique id of the document</param>
        /// <returns>the matching document histories</returns>
        /// <exception cref="Exception">when something went wrong while querying the DocumentHistory instance in the data store</exception>
        public List<IDocumentAuditInfo> FindByDocumentID(int documentID)
        {
            // Returns every audit row of the document in whatever order the database yields, since
            // the query has no ORDER BY. No match gives an empty list, and errors are logged and
            // rethrown as FindException.
            try
            {
                List<IDocumentAuditInfo> docHistories = new List<IDocumentAuditInfo>();
                // Open the database connection
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    // Create a new command object
                    using (SqlCommand cmd = new SqlCommand(string.Format("SELECT * FROM [DOCUMENT_AUDIT] WHERE [document_id_fk]={0}", documentID), conn))
                    {
                        // CommandTimeout is in seconds, so 100000 lets a large history query run
                        // for more than a day before ADO.NET gives up.
                        cmd.CommandTimeout = 100000;

                        // Open the connection
                        cmd.Connection.Open();

                        // Execute the reader
                        SqlDataReader reader = cmd.ExecuteReader();

                        // Make the document history
                        docHistories = MakeDocumentHistory(reader);

                        // Cleanup
                        reader.Close();

                        // Close the connection
                        cmd.Connection.Close();
                    }
                }
                CMSLogger.Logger.Debug(string.Format("{0} Document Histories found.", docHistories.Count));
                return docHistories;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Querying document history for document " + documentID, e);
                throw new FindException("Failed to find the Document History for Document " + documentID + " due to " + e.ToString());
            }
        }

        /// <summary>
        /// Deletes audit rows whose document_version_id_fk belongs to a DOCUMENT_VERSION row with
        /// this document id and version number; the match goes through version ids, not the
        /// version_tag stored here. If nothing matches, no rows are removed and no error is raised.
        /// </summary>
        public void RemoveDocumentversionHistory(int documentID, int version)
        {
            try
            {
                // Open the database connection
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    // Create a new command object
                    using (SqlCommand cmd = new SqlCommand(string.Format(
                        @"Delete from [DOCUMENT_AUDIT]
                        WHERE [document_version_id_fk] in (SELECT id from
                        [DOCUMENT_VERSION] WHERE[document_id_fk] = {0} AND[version] = {1})", documentID,version), conn))
                    {
                        // Open the connection
                        cmd.Connection.Open();

                        // Execute the query
                         cmd.ExecuteNonQuery();

                        // Close the connection
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are logged with both ids and rethrown as DeleteException.
                CMSLogger.Logger.Error(string.Format("Remove document version history of document {0} version {1}", documentID, version), e);
                throw new DeleteException(string.Format("Failed to remove document version history of document {0} version {1} due to {2}", documentID, version, e.ToString()));
            }
        }

        /// <summary>
        /// A method to query the Document History store for a user's activity
        /// </summary>
        /// <param name="userID">the user id to be queried</param>
        /// <returns>the matching document histories</returns>
        /// <exception cref="Exception">when something went wrong while querying the DocumentHistory instance in the data store</exception>
        public List<IDocumentAuditInfo> FindByUserID(int userID)
        {
            // Follows the same flow as FindByDocumentID, but filters on user_id_fk and keeps the
            // default command timeout.
            try
            {
                CMSLogger.Logger.Debug(string.Format("Querying Document History for user {0}", userID));
                List<IDocumentAuditInfo> docHistories = new List<IDocumentAuditInfo>();
                // Open the database connection
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    // Create a new command object
                    using (SqlCommand cmd = new SqlCommand(string.Format("SELECT * FROM [DOCUMENT_AUDIT] WHERE [user_id_fk]={0}", userID), conn))
                    {
                        // Open the connection
                        cmd.Connection.Open();

                        // Execute the reader
                        SqlDataReader reader = cmd.ExecuteReader();

                        // Make the document history
                        docHistories = MakeDocumentHistory(reader);

                        // Cleanup
                        reader.Close();

                        // Close the connection
                        cmd.Connection.Close();
                    }
                }
                CMSLogger.Logger.Debug(string.Format("{0} Document Histories found.", docHistories.Count));
                return docHistories;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Querying document history for user " + userID, e);
                throw new FindException("Failed to find the User History for Document " + userID + " due to " + e.ToString());
            }
        }

        /// <summary>
        /// Returns a user's rows for whole calendar days: the time of day is dropped, the start is
        /// inclusive and the end bound is the midnight after to, exclusive. Example: from at 14:00
        /// one day and to at 09:00 two days later covers three full days. Unlike the other finders,
        /// exceptions reach the caller unwrapped and unlogged.
        /// </summary>
        public List<IDocumentAuditInfo> FindByUserID(int userID, DateTime from, DateTime to)
        {
            StringBuilder s= new StringBuilder();
            s.Append(string.Format("SELECT * FROM [DOCUMENT_AUDIT] WHERE [user_id_fk]= {0}", userID));
            s.Append(string.Format(" AND [timestamp] >={0}", DateTimeUtil.ToDecimal(from.Date)));
            s.Append(string.Format("  AND [timestamp] <{0}", DateTimeUtil.ToDecimal(to.Date.AddDays(1d))));
            // Logs the SQL text itself at debug level.
            CMSLogger.Logger.Debug(s);
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                // Create a new command object
                using (SqlCommand cmd = new SqlCommand(s.ToString(), conn))
                {
                    // Open the connection
                    cmd.Connection.Open();

                    // Execute the reader
                    SqlDataReader reader = cmd.ExecuteReader();

                    // Make the document history
                    List<IDocumentAuditInfo> docHistories = MakeDocumentHistory(reader);
                    // Cleanup
                    reader.Close();

                    // Close the connection
                    cmd.Connection.Close();
                    return docHistories;
                }
            }
        }

        // This function returns the document counts per user
        public Dictionary<int, int> GetUserDocumentCounts(IDDInfoDescriptor infoDes, DateTime from, DateTime to, List<IUserInfo> theseUsersOnly)
        {
            // Counts, per user, the non-deleted documents of one info descriptor that were created
            // or modified within from and to, both bounds inclusive. Users with no matching
            // documents get no key at all.
            Dictionary<int, int> returnValue = new Dictionary<int, int>();
            // Open the database connection
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                // Create a new command object
                using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                {
                    // UNION ALL keeps duplicates, and the NOT IN subquery removes documents
                    // already counted as created. A document created and then modified in the
                    // range is therefore counted once, for its creator, even when someone else
                    // modified it. A document created earlier but modified in the range counts
                    // once for its last modifier.
                    cmd.CommandText = string.Format(@"SELECT sub.userId, Count(*) as 'Counts' FROM 
                                                        (SELECT created_by_id_fk AS userId FROM [DOCUMENT] 
                                                            WHERE info_id_fk = {0} AND deleted = 0 AND created >= {1} AND created <= {2} 
                                                        UNION ALL 
                                                                SELECT last_modified_by_id_fk AS userId FROM [DOCUMENT] 
                                                                    WHERE info_id_fk = {0} AND deleted = 0 AND modified >= {1} AND modified <= {2} 
                                                                    AND id NOT IN 
                                                                        (SELECT id FROM [DOCUMENT] 
                                                                            WHERE info_id_fk = {0} AND deleted = 0 AND created >= {1} AND created <= {2})) sub
                                                        GROUP BY sub.UserId",
                                                        infoDes.ID, DateTimeUtil.ToDecimal(from), DateTimeUtil.ToDecimal(to));
                    
                    // Open the connection
                    cmd.Connection.Open();

                    // Execute the reader
                    SqlDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        int userId = (int)reader["userId"];

                        // A null or empty filter keeps every user; otherwise only ids found in
                        // theseUsersOnly are kept, using a linear scan for each row.
                        if (theseUsersOnly == null || !theseUsersOnly.Any() || theseUsersOnly.Any(u => u.ID == userId))
                            returnValue[userId] = (int)reader["Counts"];
                    }

                    // Cleanup
                    reader.Close();

                    // Close the connection
                    cmd.Connection.Close();
                }
            }
            return returnValue;
        }

        #region Support methods

        /// <summary>
        /// Used by every finder. It reads the reader to its end and builds one DocumentHistoryInfo
        /// per row, while the caller keeps ownership of the reader and closes it. A direct cast
        /// throws on any column other than comment that is NULL or of another type.
        /// </summary>
        private List<IDocumentAuditInfo> MakeDocumentHistory(SqlDataReader reader)
        {
            List<IDocumentAuditInfo> result = new List<IDocumentAuditInfo>();

            // Convert the reader to Document Histories
            while (reader.Read())
            {
                IDocumentAuditInfo dh = new DocumentHistoryInfo();
                dh.DocumentId = (int)reader["document_id_fk"];
                dh.Version = (string)reader["version_tag"];
                dh.VersionId = (int)reader["document_version_id_fk"];
                dh.UserId = (int)reader["user_id_fk"];
                dh.Action = (string)reader["operation"];
                dh.Timestamp = DateTimeUtil.ToDateTime((decimal)reader["timestamp"]);
                // Create can store NULL here, and NULL reads back as an empty string, so a stored
                // NULL looks the same as a stored empty comment.
                dh.Comment = reader["comment"] is DBNull ? string.Empty : (string)reader["comment"];
                result.Add(dh);
            }

            return result;
        }
        #endregion
    }
}
