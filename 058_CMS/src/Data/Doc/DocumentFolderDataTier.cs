/*
 * Stores and reads a folder tree in SQL Server across three tables: DOCUMENT_FOLDER holds each
 * folder's id, name and acl, INFO_FOLDER ties top-level folders to an info id, and FOLDER_FOLDER
 * links each child folder to its parent. Schema setup goes through GetTableDescriptors, whose
 * hooks add indexes and, when the acl column is first added, fill it for existing rows. Methods
 * open a fresh connection for their own work, and many of them log a failure and rethrow it as
 * CMSException. Looking up a folder's root by folder id uses three in-memory dictionaries that
 * GetRootFolder loads in full on its first call. After that load, CreateFolder, CreateProfile,
 * AddSubFolder, AddRootFolder and MoveAll patch those dictionaries alongside their writes, while
 * the other writes leave them unchanged.
 */
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc.Folder.Impl;
using CMS.Business.DataDriven;
using CMS.Business.Exceptions;
using CMS.Business.Feature.Shared;
using CMS.Business.Util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using CMS.Business.Security;
using CMS.Business.Security.Shared;
using static CMS.Data.SqlUtil;

namespace CMS.Data.Doc
{
    /// <summary>
    /// Data access to the database
    /// </summary>
    public class DocumentFolderDataTier : ASqlDataTier, IRootFolderManager
    {
        public const int MAX_FOLDER_NAME_LENGTH = 200;

        /// <summary>
        /// This is the generation Id for the Document Folder table.
        /// </summary>
        public const string DOC_FOLDER_GEN_UID = "doc_fldr";

        /// <summary>
        /// Maps any folder id to the FolderInfo of its root. Null means LoadFolderCaches has not
        /// run yet, and every write method checks for null before patching, so no cache is touched
        /// before the first GetRootFolder(int) call. LoadFolderCaches assigns a new empty
        /// dictionary before filling it.
        /// </summary>
        private ConcurrentDictionary<int, IFolderInfo> folderToRootFolderCache = null;
        /// <summary>
        /// Maps a root folder id to its FolderInfo, built from INFO_FOLDER rows joined to their
        /// names. Every upward walk (LoadFolderCaches, AddSubFolder, FindCachedRoot) stops
        /// successfully when it reaches a key of this dictionary.
        /// </summary>
        private ConcurrentDictionary<int, IFolderInfo> rootFolderCache = new ConcurrentDictionary<int, IFolderInfo>();
        /// <summary>
        /// Maps a child folder id to its parent id, taken from FOLDER_FOLDER. A folder without a
        /// parent row maps to itself. When a walk reaches such an entry it stops: in FindCachedRoot
        /// and AddSubFolder through the visited set, and in LoadFolderCaches through the start-id
        /// check or the step limit.
        /// </summary>
        private ConcurrentDictionary<int, int> folderLinks = new ConcurrentDictionary<int, int>();

        /// <summary>
        /// Holds the instance that the Instance getter creates the first time it is read.
        /// </summary>
        private static DocumentFolderDataTier instance;

        /// <summary>
        /// Every construction overwrites the static RootFolderFormatter.RootFolderManager, so the
        /// most recently constructed instance is the one the formatter calls back into.
        /// </summary>
        public DocumentFolderDataTier()
        {
            RootFolderFormatter.RootFolderManager = this;
        }

        /// <summary>
        /// Returns singleton instance of the class.
        /// </summary>
        public static DocumentFolderDataTier Instance
        {
            // The first read builds the instance, which also runs the constructor's registration
            // with RootFolderFormatter. Later reads return that same object with its loaded
            // caches.
            get
            {
                if (instance == null)
                {
                    instance = new DocumentFolderDataTier();
                }

                return instance;
            }
        }      

        /// <summary>
        /// This is called only if we are verifying the DOCUMENT_FOLDER_REL table.
        /// </summary>
        private void CreateFolderFolderIndexes()
        {
            // Runs as the FOLDER_FOLDER verify hook, but it also adds the two FOLDER_DOCUMENT
            // indexes. Each CreateIndex call runs only when VerifyIndexExists reports that name
            // missing, so repeated verification does not try to create an index twice.
            if (VerifyIndexExists("IX-FOLDER_FOLDER-CHILD_ID_FK-C-NU") == false)
            {
                CreateIndex("FOLDER_FOLDER", "IX-FOLDER_FOLDER-CHILD_ID_FK-C-NU", "child_id_fk", INDEX_TYPE.CLUSTERED_UNIQUE, false);
            }

            if (VerifyIndexExists("IX-FOLDER_FOLDER-PARENT_ID_FK-NC-NU") == false)
            {
                CreateIndex("FOLDER_FOLDER", "IX-FOLDER_FOLDER-PARENT_ID_FK-NC-NU", "parent_id_fk", INDEX_TYPE.NONCLUSTERED, false);
            }
            
            if (VerifyIndexExists("IX-FOLDER_DOCUMENT-FOLDER_ID_FK-NC-NU") == false)
            {
                CreateIndex("FOLDER_DOCUMENT", "IX-FOLDER_DOCUMENT-FOLDER_ID_FK-NC-NU", "folder_id_fk", INDEX_TYPE.NONCLUSTERED, false);
            }

            if (VerifyIndexExists("IX-FOLDER_DOCUMENT-DOCUMENT_ID_FK-NC-NU") == false)
            {
                CreateIndex("FOLDER_DOCUMENT", "IX-FOLDER_DOCUMENT-DOCUMENT_ID_FK-NC-NU", "document_id_fk", INDEX_TYPE.NONCLUSTERED, false);
            }
        }

        /// <summary>
        /// This is called only if we are verifying the DOCUMENT_FOLDER_REL_18.2.0 table.
        /// </summary>
        private void CreateInfoFolderIndex()
        {
            // Runs as the INFO_FOLDER verify hook. As in CreateFolderFolderIndexes, each index is
            // created only when VerifyIndexExists reports its name missing, so the hook can run on
            // every verification.
            if (VerifyIndexExists("IX-INFO_FOLDER-FOLDER_ID_FK-C-U") == false)
            {
                CreateIndex("INFO_FOLDER", "IX-INFO_FOLDER-FOLDER_ID_FK-C-U", "folder_id_fk", INDEX_TYPE.CLUSTERED_UNIQUE, true);
            }

            if (VerifyIndexExists("IX-INFO_FOLDER-INFO_ID_FK-NC-NU") == false)
            {
                CreateIndex("INFO_FOLDER", "IX-INFO_FOLDER-INFO_ID_FK-NC-NU", "info_id_fk", INDEX_TYPE.NONCLUSTERED, false);
            }
        }

        /// <summary>
        /// Describes the three folder tables for the base class's schema checks. DOCUMENT_FOLDER
        /// comes first in the list, and the create text of INFO_FOLDER and FOLDER_FOLDER declares
        /// foreign keys on its id column. The index hooks are attached to the two link tables only.
        /// </summary>
        protected override List<TableDescriptor> GetTableDescriptors()
        {
            List<TableDescriptor> tables = new List<TableDescriptor>();
            
            // The acl column is not part of DOCUMENT_FOLDER's create text. It is added by this
            // ALTER, whose DEFAULT('') gives existing rows an empty string;
            // PostAclColumnCreateHook then overwrites those empty values.
            List<TableDescriptor.ColumnDescriptor> columnDescriptors = new List<TableDescriptor.ColumnDescriptor>()
            {
                new TableDescriptor.ColumnDescriptor("acl", @"ALTER TABLE [document_folder] ADD [acl] [NVarChar](max) DEFAULT('') NOT NULL", "2011.1.0.0", null,
                    PostAclColumnCreateHook)
            };

            TableDescriptor docFldr = new TableDescriptor("DOCUMENT_FOLDER", GetDocumentFolderRelCreateText(), columnDescriptors);
            TableDescriptor dbInfoFldr = new TableDescriptor("INFO_FOLDER", GetInfoFolderRelCreateText(), null);
            TableDescriptor folderFolder = new TableDescriptor("FOLDER_FOLDER", GetFolderFolderRelCreateText(), null);

            // The hooks are assigned after construction because the TableDescriptor constructor
            // calls here take only name, create text and column list.
            folderFolder.PostTableVerifyHook = CreateFolderFolderIndexes;
            dbInfoFldr.PostTableVerifyHook = CreateInfoFolderIndex;

            tables.Add(docFldr);
            tables.Add(dbInfoFldr);
            tables.Add(folderFolder);

            return tables;
        }

        /// <summary>
        /// Fills the newly added acl column on existing rows. It counts folders first and returns
        /// when there are none. Otherwise it builds one ACL from every role mapped to the feature
        /// of the "oe.doc.folder" model and writes that same ACL string to every row of the model's
        /// table.
        /// </summary>
        private void PostAclColumnCreateHook()
        {
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (var comm = new SqlCommand("select count(id) from document_folder", conn))
                {
                    // With no folders there is no acl to fill.
                    comm.Connection.Open();


                    using (var reader = comm.ExecuteReader())
                    {
                        // COUNT always yields one row, so Read() succeeds, and the value is an
                        // int, which makes the direct cast valid.
                        if (reader.Read() && (int)reader[0] == 0)
                        {
                            //no existing stuff, return
                            return;
                        }
                    }
                }

            }
            // The table to update and the feature whose role grants become the default ACL are
            // both found through this model; a missing feature ends the hook with a plain
            // Exception rather than CMSException.
            IDataDrivenModel model = DDMdlCache.Instance.GetModel("oe.doc.folder");
            IFeature feature = FeatureCache.Instance.GetFeature(model.ModelName);

            if (feature == null)
            {
                throw new Exception(string.Format("Cannot find feature for model with name {0}", model.ModelName));
            }

            ISecurityMgmtSession securityMgmtSession = SessionResolver.Resolve<ISecurityMgmtSession>("SecurityMgmtSession");

            List<IRoleToFeature> rolesToFeatures = securityMgmtSession.GetRolesToFeatures(feature.Id);

            // Builds one entry per role-to-feature row, carrying that role's permissions on the
            // feature. For example, two roles mapped to the feature give a two-entry list.
            List<AccessControlEntry> aceArray = new List<AccessControlEntry>();

            foreach (IRoleToFeature roleToFeature in rolesToFeatures)
            {
                aceArray.Add(new AccessControlEntry(roleToFeature.RoleId, roleToFeature.Permissions));
            }

            AccessControlList acl = new AccessControlList(aceArray);

            StringBuilder sqlBuf = new StringBuilder();

            // Builds UPDATE [t] SET [t].[acl]=@acl with no WHERE clause. With SqlName
            // "document_folder", for example, the text is UPDATE [document_folder] SET
            // [document_folder].[acl]=@acl, so every folder receives the same default ACL.
            sqlBuf.Append("UPDATE ");
            sqlBuf.Append("[");
            sqlBuf.Append(model.SqlName);
            sqlBuf.Append("]");
            sqlBuf.Append(" SET ");
            sqlBuf.Append("[");
            sqlBuf.Append(model.SqlName);
            sqlBuf.Append("]");
            sqlBuf.Append(".");
            sqlBuf.Append("[");
            sqlBuf.Append("acl");
            sqlBuf.Append("]");
            sqlBuf.Append("=");
            sqlBuf.Append("@");
            sqlBuf.Append("acl");

            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand command = new SqlCommand(sqlBuf.ToString(), connection))
                {
                    // CommandTimeout is in seconds, so 60 * 60 * 2 = 7200 seconds, i.e. two hours
                    // for the single update over the whole table.
                    command.CommandTimeout = 60 * 60 * 2;
                    string aclString = AclPersistenceHelper.ToACLString(acl);
                    command.Parameters.Add(new SqlParameter("@acl", aclString));

                    connection.Open();
                    command.ExecuteNonQuery();
                    CMSLogger.Logger.Info("Populated document table with default acl entries.");
                }
            }
        }

        /// <summary>
        /// Return the create text for the DOCUMENT_FOLDER_REL.
        /// </summary>
        string GetDocumentFolderRelCreateText()
        {
            // The name column allows 200 characters, the same value as MAX_FOLDER_NAME_LENGTH.
            // There is no acl column in this text; on tables created from it, the acl column comes
            // from the column descriptor in GetTableDescriptors.
            return "CREATE TABLE [DOCUMENT_FOLDER](" +
                        "[id] [int] PRIMARY KEY NOT NULL," +
                        "[name] [NVarChar](200) DEFAULT('') NOT NULL" +
                    ") ON [PRIMARY]";
        }

        /// <summary>
        /// Return the create text for the INFO_FOLDER_REL.
        /// </summary>
        string GetInfoFolderRelCreateText()
        {
            // info_id_fk has no foreign key, but folder_id_fk references DOCUMENT_FOLDER. A folder
            // row must exist before it is linked, and the link must be removed before the folder
            // row is deleted.
            return  "CREATE TABLE [INFO_FOLDER](" +
                        "[info_id_fk] [int] NOT NULL, " +
                        "[folder_id_fk] [int] NOT NULL REFERENCES DOCUMENT_FOLDER(id)" +
                    ") ON [PRIMARY]";
        }

        /// <summary>
        /// Return the create text for the FOLDER_FOLDER_REL.
        /// </summary>
        string GetFolderFolderRelCreateText()
        {
            // Both columns reference DOCUMENT_FOLDER, so a parent-child link can only be inserted
            // once both folder rows exist. It also blocks deleting either folder while the link
            // remains.
            return "CREATE TABLE [FOLDER_FOLDER](" +
                      "[parent_id_fk] [int] NOT NULL REFERENCES DOCUMENT_FOLDER(id)," +
                      "[child_id_fk] [int] NOT NULL REFERENCES DOCUMENT_FOLDER(id)" +
                    ") ON [PRIMARY]";
        }

        /// <summary>
        /// Add root folder to document_folder table.
        /// </summary>
        /// <param name="folderInfo">folder info containing folder id and folder name</param>
        public void CreateFolder(IFolderInfo folderInfo, bool rootFolder = true, bool matterCreation = false)
        {
            // Inserts only the DOCUMENT_FOLDER row with id, name and serialized ACL. Linking the
            // folder as a root or as a subfolder is a separate call to AddRootFolder or
            // AddSubFolder.
            string sql = "INSERT INTO DOCUMENT_FOLDER ([id], [name], [acl]) VALUES (@id, @name, @acl)";

            try
            {
                // The ACL is serialized before any connection opens, so a serialization failure
                // ends in the same CMSException as a database failure.
                String acl = AclPersistenceHelper.ToACLString(folderInfo.AccessControlList);

                using (SqlConnection cn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(sql, cn))
                    {
                        cmd.Parameters.Add("@id", SqlDbType.Int).Value = folderInfo.ID;
                        // A null name is stored as an empty string, and the same is done for a
                        // null ACL string. This matches the columns' NOT NULL empty defaults.
                        cmd.Parameters.Add("@name", SqlDbType.NVarChar).Value = folderInfo.Name ?? string.Empty;
                        cmd.Parameters.Add("@acl", SqlDbType.NVarChar).Value = acl ?? string.Empty;

                        cmd.Connection.Open();

                        cmd.ExecuteNonQuery();

                        cmd.Connection.Close();                        

                        // The root cache is updated only once the lookup caches have been loaded.
                        // folderToRootFolderCache maps the new root to itself.
                        if (rootFolder && folderToRootFolderCache != null)
                        {
                            // folderLinks gets no entry here. FindCachedRoot on this id still
                            // succeeds, because a walk stops at once on a key of rootFolderCache.
                            rootFolderCache[folderInfo.ID] = folderInfo;
                            folderToRootFolderCache[folderInfo.ID] = folderInfo;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Failed to create folder.";
                CMSLogger.Logger.Error(message, ex);
                // The original exception only reaches the log. Callers see a CMSException carrying
                // just this message.
                throw new CMSException(message);
            }
        }

        /// <summary>
        /// Create profile folders.
        /// </summary>
        /// <param name="infoId">info id</param>
        /// <param name="rootFolders">root folder list</param>
        /// <param name="subfolderDict">subfolders dictionary. Key is the folder and value is it's parent folder id.</param>
        /// <param name="model">data driven model</param>
        public void CreateProfile(int infoId, List<IFolderInfo> rootFolders, Dictionary<IFolderInfo, int> subfolderDict, IDataDrivenModel model)
        {
            // Builds one SQL batch for a whole profile. Folder ids are formatted into the text and
            // names go in as numbered parameters. Each folder insert is guarded by IF NOT EXISTS,
            // so an already existing folder id is skipped; the INFO_FOLDER and FOLDER_FOLDER link
            // inserts are not guarded and run each time.
            string rootSql = " BEGIN " +
                                " IF NOT EXISTS(SELECT * FROM [DOCUMENT_FOLDER] WHERE [id] = {0}) " + 
                                " BEGIN " + 
                                " INSERT INTO DOCUMENT_FOLDER ([id], [name]) VALUES ({0}, {1}) " + 
                                " END " +
                            " END ";

            // The info id is placed into the template once, leaving {0} for each root folder's id;
            // subSql takes parent id then child id.
            string rootSqlLink = "INSERT INTO [INFO_FOLDER] ([info_id_fk], [folder_id_fk]) VALUES (" + infoId.ToString() + ", {0})";
            string subSql = "INSERT INTO [FOLDER_FOLDER] ([parent_id_fk], [child_id_fk]) VALUES ({0}, {1})";

            try
            {
                using (SqlConnection cn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(String.Empty, cn))
                    {
                        StringBuilder stmBuf = new StringBuilder();
                        // A single counter runs across both loops, so parameter names stay
                        // distinct. For example, two roots and one subfolder get @name0, @name1
                        // and @name2.
                        int nameIndex = 0;

                        foreach (IFolderInfo f in rootFolders)
                        {
                            string nameParam = "@name" + nameIndex++;
                            cmd.Parameters.Add(nameParam, SqlDbType.NVarChar).Value = f.Name ?? string.Empty;

                            // Trace for root A(10) and subfolder B(11) under 10: the batch becomes
                            // ";BEGIN IF NOT EXISTS(... [id] = 10) ... VALUES (10, @name0) ... END
                            // ;INSERT INTO [INFO_FOLDER] ... VALUES (infoId, 10);BEGIN ... 11 ...
                            // @name1 ... END ;INSERT INTO [FOLDER_FOLDER] ... VALUES (10, 11)".
                            stmBuf.Append(';');
                            stmBuf.Append(String.Format(rootSql,
                                f.ID,
                                nameParam
                                ));
                            stmBuf.Append(';');
                            stmBuf.Append(String.Format(rootSqlLink, f.ID));

                            // Roots go into both root dictionaries at once, mapping to themselves.
                            // The caches are patched while the batch is still being built, before
                            // it runs.
                            if (folderToRootFolderCache != null)
                            {
                                rootFolderCache[f.ID] = f;
                                folderToRootFolderCache[f.ID] = f;
                            }
                        }

                        foreach (IFolderInfo f in subfolderDict.Keys)
                        {
                            int parentId = subfolderDict[f];
                            string nameParam = "@name" + nameIndex++;
                            cmd.Parameters.Add(nameParam, SqlDbType.NVarChar).Value = f.Name ?? string.Empty;

                            stmBuf.Append(';');
                            stmBuf.Append(String.Format(rootSql,
                                f.ID,
                                nameParam
                                ));

                            stmBuf.Append(';');
                            stmBuf.Append(String.Format(subSql, parentId, f.ID));

                            if (folderToRootFolderCache != null)
                            {
                                // The parent link is recorded here; roots are resolved once all
                                // links are in place.
                                folderLinks[f.ID] = parentId;
                            }                            
                        }

                        // Example: roots {10}, subfolders {C(12): 11, B(11): 10}. Whatever the key
                        // order, both links 12→11 and 11→10 are already in folderLinks here, so
                        // C's walk 12→11→10 ends at root 10. Resolving inside the first loop could
                        // miss B's link.
                        if (folderToRootFolderCache != null)
                        {
                            foreach (IFolderInfo f in subfolderDict.Keys)
                            {
                                IFolderInfo root = FindCachedRoot(f.ID);
                                if (root != null)
                                {
                                    folderToRootFolderCache[f.ID] = root;
                                }
                            }
                        }

                        cmd.Connection.Open();

                        // The whole batch, with all its parameters, runs in one ExecuteNonQuery
                        // call.
                        cmd.CommandText = stmBuf.ToString();

                        cmd.ExecuteNonQuery();

                        cmd.Connection.Close();                        
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Failed to create profile folders.";
                CMSLogger.Logger.Error(message, ex);
                throw new CMSException(message);
            }
        }

        /// <summary>
        /// Deletes the folder's child-link row, its INFO_FOLDER rows and then the folder row, in
        /// one transaction. Rows where this folder is the parent are not removed here. Such rows
        /// must already be gone, or the final DELETE breaks the foreign key and throws. The
        /// transaction is then disposed without Commit, and SQL Server rolls it back. Errors are
        /// not wrapped, and no cache is updated.
        /// </summary>
        public void DeleteFolder(int folderId)
        {
            const string sqlSub = "DELETE FROM [DOCUMENT_FOLDER] WHERE [id]={0}";
            const string sqlFolderLink = "DELETE FROM [FOLDER_FOLDER] WHERE [child_id_fk]={0}";
            const string sqlRootFolderLink = "DELETE FROM [INFO_FOLDER] WHERE [folder_id_fk]={0}";

            using (SqlConnection sqlConnection = ConnectionManager.NewConnection)
            {
                sqlConnection.Open();
                using (SqlTransaction sqlTran = sqlConnection.BeginTransaction())
                {
                    // The link rows go first because both link tables reference DOCUMENT_FOLDER.
                    // Deleting the folder row first would be refused while they exist.
                    string sql = String.Format(sqlFolderLink, folderId);

                    using (SqlCommand sqlCmd = new SqlCommand(sql, sqlConnection, sqlTran))
                    {
                        sqlCmd.ExecuteNonQuery();
                    }

                    sql = String.Format(sqlRootFolderLink, folderId);

                    using (SqlCommand sqlCmd = new SqlCommand(sql, sqlConnection, sqlTran))
                    {
                        sqlCmd.ExecuteNonQuery();
                    }

                    sql = String.Format(sqlSub, folderId);

                    using (SqlCommand sqlCmd = new SqlCommand(sql, sqlConnection, sqlTran))
                    {
                        sqlCmd.ExecuteNonQuery();
                    }

                    // Commit runs only after all three deletes succeed; an exception skips it and
                    // the using block disposes the uncommitted transaction.
                    sqlTran.Commit();
                }
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Update root folder to document_folder table.
        /// </summary>
        /// <param name="folderInfo">folder info containing folder id and folder name</param>
        public void UpdateFolder(IFolderInfo folderInfo)
        {
            // Changes only the stored name; the acl and both link tables stay as they are. A
            // FolderInfo already held in rootFolderCache keeps the name it was loaded or created
            // with.
            try
            {
                using (SqlConnection cn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(String.Empty, cn))
                    {
                        cmd.CommandText = "UPDATE DOCUMENT_FOLDER SET [name]=@name WHERE [id]=@id";
                        cmd.Parameters.Add("@name", SqlDbType.NVarChar).Value = folderInfo.Name ?? string.Empty;
                        cmd.Parameters.Add("@id", SqlDbType.Int).Value = folderInfo.ID;
                        cmd.Connection.Open();

                        cmd.ExecuteNonQuery();

                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Failed to delete folder.";
                CMSLogger.Logger.Error(message, ex);
                throw new CMSException(message);
            }
        }

        /// <summary>
        /// Add root folder to info_folder_rel table.
        /// </summary>
        /// <param name="infoId">info id</param>
        /// <param name="childFolderId">child folder id</param>
        public void AddRootFolder(int infoId, int childFolderId)
        {
            // Inserts the INFO_FOLDER link for an existing folder. With caches loaded, only
            // folderLinks is patched, mapping the folder to itself as a parentless folder.
            // rootFolderCache and folderToRootFolderCache are left unchanged.
            string sql = "INSERT INTO [INFO_FOLDER] ([info_id_fk], [folder_id_fk]) VALUES ({0}, {1})";
            SqlConnection conn = null;

            try
            {
                string fullSql = String.Format(sql, infoId, childFolderId);
                // conn is declared outside the using so the finally block can still see it; the
                // using disposes it before finally runs.
                using (conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand(fullSql, conn))
                    {
                        cmd.ExecuteNonQuery();
                        
                        if (folderToRootFolderCache != null)
                        {
                            folderLinks[childFolderId] = childFolderId;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Failed to add root folder.";
                CMSLogger.Logger.Error(message, ex);
                throw new CMSException(message);
            }
            finally
            {
                // Closes the connection only if it is still open. Errors from Close are swallowed
                // so they cannot replace the CMSException thrown in the catch block.
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    try
                    {
                        conn.Close();
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Remove root folder from info_folder_rel table.
        /// </summary>
        /// <param name="infoId">info id</param>
        /// <param name="childFolderId">child folder id</param>
        public void RemoveRootFolder(int infoId, int childFolderId)
        {
            // Removes only the link that matches both ids. The DOCUMENT_FOLDER row and all caches
            // are left as they are, so the folder itself remains.
            string sql = "DELETE FROM [INFO_FOLDER] WHERE [info_id_fk]={0} AND [folder_id_fk]={1}";
            SqlConnection conn = null;

            try
            {
                string fullSql = String.Format(sql, infoId, childFolderId);
                using (conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand(fullSql, conn))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Failed to delete root folder.";
                CMSLogger.Logger.Error(message, ex);
                throw new CMSException(message);
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    try
                    {
                        conn.Close();
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Moves all documents from source folder to destination folder
        /// </summary>
        /// <param name="sourceInfoId">id of the matter to move documents from</param>
        /// <param name="destinationInfoId">id of the matter to move documents to</param>
        public void MoveAll(int sourceInfoId, int destinationInfoId)
        {
            // Get source and destination root folders
            List<IFolderInfo> sourceRootFolders = GetRootFolders(sourceInfoId);
            // For each source root, the code looks for a destination root with the same name,
            // ignoring case; the first match wins. With a match, documents, shortcuts and direct
            // subfolders are moved into the destination folder, and the emptied source folder row
            // and its INFO_FOLDER link stay. Without a match, the source folder's INFO_FOLDER link
            // is re-pointed to the destination info id. Example: source roots "Mail" and "Docs",
            // destination "mail": Mail's content merges into mail, and Docs becomes a destination
            // root.
            List<IFolderInfo> destinationRootFolders = GetRootFolders(destinationInfoId);

            // Move all source into destination
            foreach (var sourceFolder in sourceRootFolders)
            {
                IFolderInfo destinationFolder = null;

                // Get destination match or store the source if none
                foreach (var destFolder in destinationRootFolders)
                {
                    // string.Compare with ignoreCase true compares using the current culture.
                    if (string.Compare(sourceFolder.Name, destFolder.Name, true) == 0)
                    {
                        destinationFolder = destFolder;
                        break;
                    }
                }

                if (destinationFolder != null)
                {
                    ////////////
                    // Move into the existing folder with the same name as the source folder

                    using (var conn = ConnectionManager.NewConnection)
                    {
                        // Each source folder gets its own connection. The three updates run as
                        // separate statements with no surrounding transaction.
                        using (var cmd = new SqlCommand(null, conn))
                        {
                            cmd.Connection.Open();

                            // Update documents to be in destination
                            cmd.CommandText = string.Format("UPDATE [DOCUMENT] SET [FOLDER_ID_FK]={0} WHERE [FOLDER_ID_FK]={1}",
                                destinationFolder.ID, sourceFolder.ID);
                            cmd.ExecuteNonQuery();

                            // Update shortcuts to be in destination
                            cmd.CommandText = string.Format("UPDATE [DOCUMENT_SHORTCUT] SET [FOLDER_ID_FK]={0} WHERE [FOLDER_ID_FK]={1}",
                                destinationFolder.ID, sourceFolder.ID);
                            cmd.ExecuteNonQuery();

                            // Update sub folders parent_id to be the destination
                            cmd.CommandText = string.Format("UPDATE [FOLDER_FOLDER] SET [parent_id_fk]={0} WHERE [parent_id_fk]={1}",
                                destinationFolder.ID, sourceFolder.ID);
                            // Only direct subfolders are re-parented; deeper folders move with
                            // them because their own links still point at those subfolders.
                            cmd.ExecuteNonQuery();

                            if (folderToRootFolderCache != null)
                            {
                                // A ConcurrentDictionary may be written while it is being
                                // enumerated without its enumerator throwing, so entries can be
                                // changed inside this loop. Each folder whose parent was the
                                // source root now points at the destination folder. The source
                                // root's own self entry is skipped.
                                foreach (var link in folderLinks)
                                {
                                    if (link.Value == sourceFolder.ID && link.Key != sourceFolder.ID)
                                    {
                                        folderLinks[link.Key] = destinationFolder.ID;
                                    }
                                }

                                // The destination folder's root is looked up through the links. If
                                // the walk does not end at a known root, the destination folder
                                // itself is used.
                                IFolderInfo destinationRoot = FindCachedRoot(destinationFolder.ID) ?? destinationFolder;

                                // Every folder whose cached root was the source root is moved to
                                // the destination root, except the source root, which keeps
                                // pointing at itself.
                                foreach (var entry in folderToRootFolderCache)
                                {
                                    if (entry.Value.ID == sourceFolder.ID && entry.Key != sourceFolder.ID)
                                    {
                                        folderToRootFolderCache[entry.Key] = destinationRoot;
                                    }
                                }
                            }

                            cmd.Connection.Close();
                        }
                    }
                }
                else
                {
                    ////////////
                    // Move the folder to be a destination root folder
                    using (var conn = ConnectionManager.NewConnection)
                    {
                        // An unmatched folder keeps its identity as a root, so the cached root
                        // mappings stay correct and only the INFO_FOLDER row changes.
                        using (var cmd = new SqlCommand(null, conn))
                        {
                            cmd.Connection.Open();
                            cmd.CommandText = string.Format("UPDATE [INFO_FOLDER] SET [INFO_ID_FK]={0} WHERE [INFO_ID_FK]={1} AND [FOLDER_ID_FK]={2}",
                                destinationInfoId, sourceInfoId, sourceFolder.ID);
                            cmd.ExecuteNonQuery();
                            cmd.Connection.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns root folders given the info id.
        /// </summary>
        /// <param name="infoId">info id</param>
        /// <returns>root folder list</returns>
        public List<IFolderInfo> GetRootFolders(int infoId, IDataDrivenModel model)
        {
            // The model argument is not used; the call is the same as GetRootFolders(infoId).
            return GetRootFolders(infoId);
        }

        /// <summary>
        /// Returns root folders given the info id.
        /// </summary>
        /// <param name="infoId">info id</param>
        /// <returns>root folder list</returns>
        public List<IFolderInfo> GetRootFolders(int infoId)
        {
            // The query selects no parent column, so MakeFolders is called with rootFolder true:
            // it skips parent_id_fk and leaves each ParentFolderId at -1. No linked folders give
            // an empty list.
            SqlConnection conn = null;

            try
            {
                using (conn = ConnectionManager.NewConnection)
                {
                    conn.Open();

                    using (SqlCommand cmd = new SqlCommand(null, conn))
                    {
                        cmd.CommandText = String.Format("SELECT [id], [name] FROM [DOCUMENT_FOLDER] INNER JOIN [INFO_FOLDER] ON [DOCUMENT_FOLDER].[ID]=[INFO_FOLDER].[folder_id_fk] WHERE [INFO_FOLDER].[info_id_fk]=@infoid");
                        cmd.Parameters.Add(new SqlParameter("@infoid", SqlDbType.Int)).Value = infoId;

                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            return MakeFolders(reader, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Failed to get root folders.";
                CMSLogger.Logger.Error(message, ex);
                throw new CMSException(message);
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    try
                    {
                        conn.Close();
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Returns root folders given the info id.
        /// </summary>
        /// <param name="infoId">info id</param>
        /// <returns>root folder list</returns>
        public List<IFolderInfo> GetRootFolders(List<int> infoIds)
        {
            // An empty id list returns at once. Joining it would produce "in (  )", which SQL
            // Server rejects.
            if (infoIds.Count == 0)
                return new List<IFolderInfo>();

            SqlConnection conn = null;

            try
            {
                using (conn = ConnectionManager.NewConnection)
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand(null, conn))
                    {
                        // The ids are joined into the IN list, e.g. [3, 7] gives "in ( 3,7 )". The
                        // info id is aliased as parent_id_fk, so with rootFolder false MakeFolders
                        // puts each root's info id into its ParentFolderId, which lets callers
                        // group the roots by info id.
                        string inclause = string.Join(",", infoIds);
                        cmd.CommandText = "SELECT [id], [name], [INFO_FOLDER].[info_id_fk] as 'parent_id_fk' FROM [DOCUMENT_FOLDER] INNER JOIN [INFO_FOLDER] ON [DOCUMENT_FOLDER].[ID]=[INFO_FOLDER].[folder_id_fk] WHERE [INFO_FOLDER].[info_id_fk] in ( " + inclause + " )";
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            return MakeFolders(reader, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Failed to get root folders.";
                CMSLogger.Logger.Error(message, ex);
                throw new CMSException(message);
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    try
                    {
                        conn.Close();
                    }
                    catch (Exception) { }
                }
            }
        }        

        /// <summary>
        /// Returns root folder given the folder id.
        /// </summary>
        /// <param name="folderId">folder id</param>
        /// <returns>root folder info</returns>
        public IFolderInfo GetRootFolder(int folderId)
        {
            // The first call reads all of FOLDER_FOLDER, DOCUMENT_FOLDER and INFO_FOLDER into
            // memory. Later calls answer from the dictionaries only and never query the database
            // again.
            if (folderToRootFolderCache == null)
            {
                LoadFolderCaches();
            }

            // Returns null for folders whose root could not be resolved, for folders added since
            // the cache was loaded without going through CreateFolder, CreateProfile or
            // AddSubFolder, and during loading.
            return folderToRootFolderCache.ContainsKey(folderId) ? folderToRootFolderCache[folderId] : null;
        }

        /// <summary>
        /// Get the root folder with the corresponding name, or null if it doesn't exist
        /// </summary>
        public IFolderInfo GetRootFolder(int infoId, string folderName)
        {
            // infoId is appended as an int and the name is bound as @name, with null sent as an
            // empty string. With no ORDER BY, if several roots of that info share the name, the
            // first row the reader returns is used.
            StringBuilder sqlBuf = new StringBuilder("SELECT [id],[name] FROM [DOCUMENT_FOLDER] INNER JOIN [INFO_FOLDER] ");
            sqlBuf.Append("ON [DOCUMENT_FOLDER].[ID]=[INFO_FOLDER].[folder_id_fk] WHERE [INFO_FOLDER].[info_id_fk]=");
            sqlBuf.Append(infoId);
            sqlBuf.Append(" AND [DOCUMENT_FOLDER].NAME=@name");

            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
           {
               connection.Open();

               using (SqlCommand cmd = new SqlCommand(sqlBuf.ToString(), connection))
               {
                   cmd.Parameters.Add("@name", SqlDbType.NVarChar).Value = folderName ?? string.Empty;
                   using (SqlDataReader reader = cmd.ExecuteReader())
                   {
                       List<IFolderInfo> rootFolders = MakeFolders(reader, true);

                       if (rootFolders.Count == 0)
                       {
                           return null;
                       }

                       return rootFolders[0];
                   }
               }
           }
        }

        /// <summary>
        /// Returns root folder id given the folder id.
        /// </summary>
        /// <param name="folderId">folder id</param>
        /// <returns>root folder id</returns>
        public int GetInfoIdForFolder(int folderId)
        {
            // The first element of the path is the root, because MakeFolderPathFolders orders it
            // root first. Its INFO_FOLDER row gives the info id. Example: path [1, 5, 9] queries
            // folder_id_fk=1. An empty path, or a root with no link row, gives -1; if several rows
            // match, the last one read wins.
            List<IFolderInfo> folderPath = GetFolderPath(folderId);

            if (folderPath == null || folderPath.Count == 0)
            {
                return -1;
            }

            StringBuilder sqlBuf = new StringBuilder("SELECT [info_id_fk] FROM [info_folder] WHERE [folder_id_fk]=");
            sqlBuf.Append(folderPath[0].ID);

            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                connection.Open();

                using (SqlCommand cmd = new SqlCommand(sqlBuf.ToString(), connection))
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        int infoId = -1;

                        while (reader.Read())
                        {
                            infoId = (int)reader["info_id_fk"];
                        }

                        return infoId;
                    }
                }
            }
        }

        /// <summary>
        /// Return list of workflow folder ids.
        /// </summary>
        /// <returns>List of workflow folder ids</returns>
        public List<int> GetWorkflowFolderIds()
        {
            List<int> workflowFolderIds = new List<int>();

            using (SqlConnection cn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
                {
                    // The subquery is compared with =, so it must return at most one library id.
                    // No library with that name makes the comparison unknown, and the result is an
                    // empty list.
                    cmd.CommandText = String.Format("SELECT [id] FROM [DOCUMENT_FOLDER] INNER JOIN [INFO_FOLDER] ON [DOCUMENT_FOLDER].[ID]=[INFO_FOLDER].[folder_id_fk] WHERE [INFO_FOLDER].[info_id_fk]=(SELECT  id FROM dddocumentlibrary where libraryname = {0})", "'WorkflowTemplates'");
                    cmd.Connection.Open();

                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        workflowFolderIds.Add((int)reader["id"]);
                    }

                    cmd.Connection.Close();

                    return workflowFolderIds;
                }
            }
        }

        /// <summary>
        /// Add sub folder to folder_folder_rel table.
        /// </summary>
        /// <param name="parentFolderId">parent folder id</param>
        /// <param name="childFolderId">child folder id</param>
        public void AddSubFolder(int parentFolderId, int childFolderId)
        {
            // Inserts the parent-child link. With caches loaded, it then records the link and
            // resolves the child's root by walking up from the new parent. Only the child's own
            // folderToRootFolderCache entry is set; folders already below the child keep their
            // cached roots.
            string sql = "INSERT INTO [FOLDER_FOLDER] ([parent_id_fk], [child_id_fk]) VALUES ({0}, {1})";
            SqlConnection conn = null;

            try
            {
                string fullSql = String.Format(sql, parentFolderId, childFolderId);
                using (conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand(fullSql, conn))
                    {
                        cmd.ExecuteNonQuery();
                        
                        if (folderToRootFolderCache != null)
                        {
                            // The link is recorded before the walk, although the walk starts from
                            // the parent and does not read the child's new entry.
                            folderLinks[childFolderId] = parentFolderId;

                            int searchId = parentFolderId;
                            HashSet<int> visited = new HashSet<int>();

                            // Walks up from the new parent to its root the same way as
                            // LoadFolderCaches, stopping when a folder repeats.
                            while (!rootFolderCache.ContainsKey(searchId) && folderLinks.ContainsKey(searchId) && visited.Add(searchId))
                            {
                                searchId = folderLinks[searchId];
                            }

                            // If the walk ends on an id that is not a root, no entry is written,
                            // and GetRootFolder later returns null for the child.
                            if (rootFolderCache.ContainsKey(searchId) && folderToRootFolderCache != null)
                            {
                                folderToRootFolderCache[childFolderId] = rootFolderCache[searchId];
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Failed to add sub folder.";
                CMSLogger.Logger.Error(message, ex);
                throw new CMSException(message);
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    try
                    {
                        conn.Close();
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Remove sub folder from folder_folder_rel table.
        /// </summary>
        /// <param name="parentFolderId">parent folder id</param>
        /// <param name="childFolderId">child folder id</param>
        public void RemoveSubFolder(int parentFolderId, int childFolderId)
        {
            // Deletes only the link row with this exact parent and child pair. The folder row
            // stays, and folderLinks still holds the old parent for the child.
            string sql = "DELETE FROM [FOLDER_FOLDER] WHERE [parent_id_fk]={0} AND [child_id_fk]={1}";
            SqlConnection conn = null;

            try
            {
                string fullSql = String.Format(sql, parentFolderId, childFolderId);
                using (conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand(fullSql, conn))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Failed to delete sub folder.";
                CMSLogger.Logger.Error(message, ex);
                throw new CMSException(message);
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    try
                    {
                        conn.Close();
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Returns sub folders given the parent folder id.
        /// </summary>
        /// <param name="parentFolderId">parent folder id</param>
        /// <returns>sub folder list</returns>
        public List<IFolderInfo> GetSubFolders(int parentFolderId)
        {
            // Returns direct children only, each with ParentFolderId taken from its link row.
            SqlConnection conn = null;

            try
            {
                using (conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    conn.Open();

                    using (SqlCommand cmd = new SqlCommand(null, conn))
                    {
                        cmd.CommandText = String.Format("SELECT [id], [name], [parent_id_fk] FROM [DOCUMENT_FOLDER] INNER JOIN [FOLDER_FOLDER] ON [DOCUMENT_FOLDER].[id]=[FOLDER_FOLDER].[child_id_fk] WHERE [FOLDER_FOLDER].[parent_id_fk]=@id");
                        cmd.Parameters.Add("@id", SqlDbType.Int).Value = parentFolderId;

                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            return MakeFolders(reader, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Failed to get root folders.";
                CMSLogger.Logger.Error(message, ex);
                throw new CMSException(message);
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    try
                    {
                        conn.Close();
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Returns sub folders given the parent folder id.
        /// </summary>
        /// <param name="parentFolderId">parent folder id</param>
        /// <returns>sub folder list</returns>
        public List<IFolderInfo> GetSubFolders(List<int> parentFolderIds)
        {
            SqlConnection conn = null;

            try
            {
                using (conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    conn.Open();

                    using (SqlCommand cmd = new SqlCommand(null, conn))
                    {
                        // parentFolderIds must hold at least one id. Unlike
                        // GetRootFolders(List<int>), an empty list is not handled first and would
                        // leave the IN list empty.
                        string inclause = string.Join(",", parentFolderIds);

                        cmd.CommandText = "SELECT [id], [name], [parent_id_fk] FROM [DOCUMENT_FOLDER] INNER JOIN [FOLDER_FOLDER] ON [DOCUMENT_FOLDER].[id]=[FOLDER_FOLDER].[child_id_fk] WHERE [FOLDER_FOLDER].[parent_id_fk] in ( " + inclause + " )";
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            return MakeFolders(reader, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Failed to get sub folders.";
                CMSLogger.Logger.Error(message, ex);
                throw new CMSException(message);
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    try
                    {
                        conn.Close();
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Returns subfolder by name
        /// </summary>
        /// <param name="parentFolderId">id of parent folder</param>
        /// <param name="folderName">folder name</param>
        /// <returns>folder info or Null if not found</returns>
        public IFolderInfo GetSubFolder(int parentFolderId, string folderName)
        {
            // Filters by parent id and exact name, both bound as parameters. With no ORDER BY, the
            // first matching row is used when names repeat.
            StringBuilder sqlBuf = new StringBuilder("SELECT [id], [name], [parent_id_fk] FROM [DOCUMENT_FOLDER] INNER JOIN [FOLDER_FOLDER] ");                
            
            sqlBuf.Append("ON [DOCUMENT_FOLDER].[id]=[FOLDER_FOLDER].[child_id_fk] WHERE [FOLDER_FOLDER].[parent_id_fk]=@id AND [DOCUMENT_FOLDER].[NAME]=@name");

            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                connection.Open();

                using (SqlCommand cmd = new SqlCommand(sqlBuf.ToString(), connection))
                {
                    cmd.Parameters.Add("@id", SqlDbType.Int).Value = parentFolderId;
                    cmd.Parameters.Add("@name", SqlDbType.NVarChar, MAX_FOLDER_NAME_LENGTH).Value = folderName;                    
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        List<IFolderInfo> subfolders = MakeFolders(reader, false);

                        if (subfolders == null || subfolders.Count == 0)
                        {
                            return null;
                        }

                        return subfolders[0];
                    }
                }
            }
        }

        /// <summary>
        /// Get a list of folder IDs that contain children that the current user is allowed to see. Permissions
        /// is not checked at this level.
        /// </summary>
        public List<int> GetFoldersWithChildren(List<IFolderInfo> folders)
        {
            // Returns, among the given folders, those that have a subfolder, a non-deleted
            // document or a non-deleted shortcut in FOLDER_DOCUMENT. Permissions are not checked
            // here. An empty or null input returns an empty list without a query.
            if (folders == null || folders.Count == 0)
            {
                return new List<int>();
            }

            StringBuilder sb = new StringBuilder();

            foreach (IFolderInfo folder in folders)
            {
                if (sb.Length != 0)
                {
                    sb.Append(" OR ");
                }
                // This is a hack allowing us to use one class to fill in both tables, and
                // protects us from injection attack because ID is an int.
                sb.AppendFormat("[{{0}}].[{{1}}]={0}", folder.ID);
            }

            // The loop builds a template whose doubled braces survive the first format, e.g.
            // "[{0}].[{1}]=5 OR [{0}].[{1}]=9". Each String.Format below then fills in the alias
            // and column, e.g. "[T1].[id]=5 OR [T1].[id]=9". Only int ids enter the text.
            StringBuilder sql = new StringBuilder();
            // query for all the parent folderIds of the folder passed in
            sql.AppendFormat("SELECT distinct T1.[id] from [DOCUMENT_FOLDER] as T1 INNER JOIN [FOLDER_FOLDER] AS T2 ON T1.[id] = T2.[parent_id_fk] WHERE ({0}) ",  
                String.Format(sb.ToString(), "T1","id"));
            // Reads run left to right: the UNION removes duplicates between the first two selects,
            // but the final UNION ALL keeps the shortcut rows as they are. A folder id can
            // therefore appear more than once in the result.
            sql.AppendFormat("UNION SELECT T2.[folder_id_fk] FROM [FOLDER_DOCUMENT] AS T2 INNER JOIN [document] ON T2.[document_id_fk] = [document].[id] WHERE ({0}) AND [document].[deleted] = 0 ",
                String.Format(sb.ToString(),"T2","folder_id_fk"));
            sql.AppendFormat("UNION ALL SELECT T3.[folder_id_fk] FROM [FOLDER_DOCUMENT] AS T3 INNER JOIN [document_shortcut] ON T3.[document_id_fk] = [document_shortcut].[id] WHERE ({0}) AND [document_shortcut].[deleted]=0", 
                String.Format(sb.ToString(), "T3","folder_id_fk"));

            List<int> idsList = new List<int>();

            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(sql.ToString(), conn))
                {
                    try
                    {
                        cmd.Connection.Open();

                        SqlDataReader reader = cmd.ExecuteReader();

                        while (reader.Read())
                        {
                            // The combined result set takes its column name from the first SELECT,
                            // T1.[id]. That is why "id" can be read for rows that come from the
                            // FOLDER_DOCUMENT selects too.
                            idsList.Add((int)reader["id"]);
                        }

                        reader.Close();
                        cmd.Connection.Close();
                    }
                    catch (Exception ex)
                    {
                        string message = "Failed to get folders with children.";
                        CMSLogger.Logger.Error(message, ex);
                        throw new CMSException(message);
                    }
                }
            }

            return idsList;
        }

        /// <summary>
        /// Returns parent folder given the folder id.
        /// </summary>
        /// <param name="folderId">folder id</param>
        /// <returns>root folder info</returns>
        public IFolderInfo GetParentFolder(int folderId)
        {
            // Joins from the child's link row to the parent's folder row. The folder is returned
            // only when exactly one link row exists; none, or several, give null.
            StringBuilder sql = new StringBuilder("SELECT [id], [name], [parent_id_fk] FROM [DOCUMENT_FOLDER] INNER JOIN [FOLDER_FOLDER] ");
            sql.Append("ON [FOLDER_FOLDER].[parent_id_fk]=[DOCUMENT_FOLDER].[id] WHERE [FOLDER_FOLDER].[child_id_fk]=@id");

            SqlConnection conn = null;

            try
            {
                using (conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    conn.Open();

                    using (SqlCommand cmd = new SqlCommand(sql.ToString(), conn))
                    {
                        cmd.Parameters.Add("@id", SqlDbType.Int).Value = folderId;
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            List<IFolderInfo> folders = MakeFolders(reader, false);

                            return folders != null && folders.Count == 1 ? folders[0] : null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Failed to get parent folder.";
                CMSLogger.Logger.Error(message, ex);
                throw new CMSException(message);
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    try
                    {
                        conn.Close();
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Returns the path from root folder to the folder given.
        /// </summary>
        /// <param name="folderId"></param>
        /// <returns></returns>
        public List<IFolderInfo> GetFolderPath(int folderId)
        {
            // Returns the chain from the root down to folderId in one recursive query. Example
            // with links 9→5 and 5→1: t1 holds (9,5) and (5,1). The final select gives 9 from the
            // folder's own link row, then parents 5 and 1 from t2. MakeFolderPathFolders reverses
            // these rows into [1, 5, 9].
            DateTime start = DateTime.Now;

            //build the query
            StringBuilder sql = new StringBuilder();
            sql.Append("WITH t1 (child_id_fk, parent_id_fk) AS ( ");
            //get children
            sql.Append("SELECT [child_id_fk], [parent_id_fk] FROM [folder_folder] WHERE [child_id_fk]=");
            sql.Append(folderId.ToString());

            sql.Append(" UNION ALL SELECT t2.child_id_fk, t2.parent_id_fk FROM [folder_folder] AS t2, t1 WHERE t2.child_id_fk = t1.parent_id_fk) ");
            // t2 adds one row (null, folderId) only when t1 is empty, i.e. when the folder has no
            // parent link. The NOT IN test is true against an empty t1, but false or unknown once
            // t1 holds folderId. So a root such as 1 still yields the single row for itself, and
            // its path is [1].
            sql.Append(", t2 as (select [child_id_fk], [parent_id_fk] from t1 union all select top 1 null, document_folder.id from document_folder");
            sql.Append(" LEFT JOIN folder_folder ON folder_folder.parent_id_fk = document_folder.id  WHERE document_folder.id = ");
            sql.Append(folderId.ToString());
            sql.Append(" AND parent_id_fk NOT IN (select child_id_fk FROM t1))");

            // The first half returns the folder itself only when it has a parent link; the second
            // half returns every ancestor, or the folder itself through t2's extra row when it has
            // none.
            sql.Append(" SELECT [folder_folder].child_id_fk AS [id], [document_folder].name FROM [folder_folder] JOIN [document_folder]");
            sql.Append(" ON [folder_folder].child_id_fk=[document_folder].id WHERE [folder_folder].child_id_fk=");

            sql.Append(folderId.ToString());
            
            sql.Append(" UNION ALL ");
            //add parents
            sql.Append("SELECT t2.parent_id_fk, [document_folder].name FROM t2 JOIN [document_folder] ON t2.parent_id_fk=[document_folder].[id]");
                        
            SqlConnection conn = null;

            try
            {
                using (conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    conn.Open();

                    using (SqlCommand cmd = new SqlCommand(sql.ToString(), conn))
                    {
                        // MakeFolderPathFolders reverses the rows, so root-first order depends on
                        // the rows arriving child first, as in the trace above.
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            //Ensure that order of results are ordered in root-child order
                            List<IFolderInfo> folders = MakeFolderPathFolders(reader);                            

                            return folders;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Failed to get parent path.";
                CMSLogger.Logger.Error(message, ex);
                throw new CMSException(message);
            }
            finally
            {
                // Log how long this took
                if (CMSLogger.Logger.IsDebugEnabled)
                {
                    // The elapsed time is computed from DateTime.Now ticks taken at entry, and it
                    // is logged whether the query succeeded or threw.
                    CMSLogger.Logger.Debug(
                        string.Format("GetFolderPath for folder {0} in {1}", folderId, new TimeSpan(DateTime.Now.Ticks - start.Ticks))
                    );
                }

                if (conn != null && conn.State == ConnectionState.Open)
                {
                    try
                    {
                        conn.Close();
                    }
                    catch (Exception) { }
                }
            }
        }

        public IFolderInfo GetFolder(int folderId)
        {
            // The left join keeps folders that have no parent link; their parent_id_fk is DBNull,
            // which MakeFolders turns into -1. No row at all ends in a CMSException.
            StringBuilder sqlBuf = new StringBuilder("select [id], [name], [parent_id_fk] from [document_folder] left join [folder_folder] on [document_folder].[id] = [folder_folder].[child_id_fk] WHERE [id]=@id");            

            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                connection.Open();

                using (SqlCommand cmd = new SqlCommand(sqlBuf.ToString(), connection))
                {
                    cmd.Parameters.Add("@id", SqlDbType.Int).Value = folderId;
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        List<IFolderInfo> subfolders = MakeFolders(reader, false);

                        if (subfolders.Count > 0)
                        {
                            return subfolders[0];
                        }
                        else
                        {
                            throw new CMSException("Folder not found");
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// If we don't have a folder->parent folder relationship, we can obviously
        /// just return the folder
        /// 
        /// If we do have a folder->parent folder relationship, we want to search
        /// the folder's parent folder tree to find the root parent.  To do this,
        /// we get all folder relationships and folder root information into hash
        /// tables (we're searching through a local data structure instead of the
        /// database at this point) and verify that folder relationship exists.
        /// If it does, simply move up to the parent; else we have found the root
        /// folder...if it exists...return null if no root folder found.
        /// </summary>
        private void LoadFolderCaches()
        {
            // The dictionary is assigned before any data is read, so from this point other methods
            // treat the caches as loaded and GetRootFolder can see a partial map. folderLinks and
            // rootFolderCache are not cleared; each key read from the database overwrites the
            // entry already there.
            folderToRootFolderCache = new ConcurrentDictionary<int, IFolderInfo>();

            using (SqlConnection cn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
                {
                    cmd.CommandText = "SELECT * FROM [folder_folder]";

                    cmd.Connection.Open();

                    SqlDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        // A child with several parent rows keeps the parent from the last row
                        // read.
                        folderLinks[(int)reader["child_id_fk"]] = (int)reader["parent_id_fk"];
                    }

                    reader.Close();

                    cmd.CommandText = "SELECT [id] FROM [document_folder]";

                    reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        int id = (int)reader["id"];

                        // Folders that are never a child map to themselves, so every folder id
                        // gets a key and the walk below visits each one.
                        if (!folderLinks.ContainsKey(id))
                        {
                            folderLinks[id] = id;
                        }
                    }

                    reader.Close();

                    cmd.CommandText = "SELECT [folder_id_fk], [name] FROM [info_folder] INNER JOIN [document_folder] ON [info_folder].[folder_id_fk] = [document_folder].[id]";

                    reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        int id = (int)reader["folder_id_fk"];
                        // Root entries are built with ParentFolderId -1; the name cast relies on
                        // the name column being NOT NULL.
                        rootFolderCache[id] = new FolderInfo(id, (string)reader["name"], -1);
                    }

                    foreach (int folderId in folderLinks.Keys)
                    {
                        int searchId = folderId;
                        int count = 0;

                        // Example with links 9→5, 5→1, 1→1 and root {1}: folder 9 steps to 5, then
                        // to 1, stops on the root, and maps to folder 1. An orphan 20→20 that is
                        // not a root steps back to 20, hits the start-id check, and gets no entry.
                        while (!rootFolderCache.ContainsKey(searchId) && folderLinks.ContainsKey(searchId))
                        {
                            searchId = folderLinks[searchId];

                            // Returning to the starting folder ends a self link or a cycle through
                            // the start. A cycle that does not pass through the start runs until
                            // count reaches 100000, and the folder then gets no root unless the
                            // last id reached happens to be a root.
                            if (searchId == folderId)
                            {
                                break;
                            }
                            else
                            {
                                count++;

                                if (count == 100000)
                                {
                                    break;
                                }
                            }
                        }

                        if (rootFolderCache.ContainsKey(searchId) && folderToRootFolderCache != null)
                        {
                            folderToRootFolderCache[folderId] = rootFolderCache[searchId];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Create a list of IFolderInfo objects corresponding to the Folder Path
        /// </summary>
        /// <param name="reader">SqlDataReader object with the correct resultset (see array fetching logic for folder path)</param>
        /// <returns>list of IFolderInfo objects ordered by traversal (e.g. root first, child folder last)</returns>
        private List<IFolderInfo> MakeFolderPathFolders(SqlDataReader reader)
        {
            // Each row is inserted at index 0, which reverses the reader order. Rows read as 9, 5,
            // 1 become [1, 5, 9]. Each folder after the first then gets the id of the one before
            // it as its parent, so 5→1 and 9→5, while the root keeps -1.
            List<IFolderInfo> folders = new List<IFolderInfo>();
            
            while (reader.Read())
            {                 
                IFolderInfo folderInfo = new FolderInfo((int)reader["id"], (string)reader["name"], -1);
                folders.Insert(0, folderInfo);
            }

            for (int i = folders.Count - 1; i > 0; --i)
            {
                folders[i].ParentFolderId = folders[i - 1].ID;
            }

            return folders;
        }

        /// <summary>
        /// With rootFolder false, the result set must contain a parent_id_fk column, since the
        /// reader indexer throws for an unknown column name. A DBNull parent gives -1. With
        /// rootFolder true the column is never read, which lets root queries leave it out.
        /// </summary>
        private List<IFolderInfo> MakeFolders(SqlDataReader reader, bool rootFolder)
        {
            List<IFolderInfo> folders = new List<IFolderInfo>();

            while (reader.Read())
            {
                int parentFolderId = -1;
                if (!rootFolder && reader["parent_id_fk"] != null && !(reader["parent_id_fk"] is DBNull) )
                {
                    parentFolderId = (int)reader["parent_id_fk"];
                }

                IFolderInfo folderInfo = new FolderInfo((int)reader["id"], (string)reader["name"], parentFolderId);

                folders.Add(folderInfo);
            }

            return folders;
        }

        /// <summary>
        /// Follows folderLinks upward from folderId until it reaches a root. The visited set stops
        /// the walk at the first repeated id, so self links and cycles end after one loop. Example:
        /// links 12→11, 11→10, root {10} returns folder 10. A chain ending at a non-root self link
        /// returns null.
        /// </summary>
        private IFolderInfo FindCachedRoot(int folderId)
        {
            int searchId = folderId;
            HashSet<int> visited = new HashSet<int>();

            while (!rootFolderCache.ContainsKey(searchId) && folderLinks.ContainsKey(searchId) && visited.Add(searchId))
            {
                searchId = folderLinks[searchId];
            }

            IFolderInfo root;
            return rootFolderCache.TryGetValue(searchId, out root) ? root : null;
        }

        /// <summary>
        /// Collects the int "id" column of every row, in reader order, into a list.
        /// </summary>
        private List<int> MakeFoldersIds(SqlDataReader reader)
        {
            List<int> folders = new List<int>();

            while (reader.Read())
            {
                folders.Add((int)reader["id"]);
            }

            return folders;
        }
    }
}
