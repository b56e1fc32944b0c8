/*
 * Stores documents, document shortcuts, their version rows and their links to folders and parent
 * documents in SQL Server, and creates or upgrades the tables, view and indexes that hold them.
 * Schema work runs through GetTableDescriptors, whose hooks add columns, indexes, a primary key
 * and default access lists, while the constructor loads the document and shortcut models from the
 * model cache and drops any foreign keys on the two link tables. Entity reads and writes mostly
 * pass DDQueryParameter filters to DataDrivenEntityPersistence, while version rows, links, moves
 * and counts use direct SqlCommand text. Document queries run once per model, or, when a page is
 * requested, through one ROW_NUMBER query whose ids are then loaded per model. Deletion here sets
 * a deleted flag, and several writes stamp the user taken from the thread's UserLogonContext
 * principal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Collections.Concurrent;

using CMS.Business.DataDriven;
using CMS.Business.Exceptions;
using CMS.Business.Feature.Shared;
using CMS.Business.Security;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.FollowUp;
using System.Linq;
using CMS.Cache;


namespace CMS.Data.Doc
{
    /// <summary>
    /// Serves documents, shortcuts, their access lists, folder links and follow-ups from one
    /// instance, and every one of these roles reads the same two models set in the constructor. A
    /// change to an attribute role in either model therefore reaches all of the interfaces listed
    /// here at once, so check each query that resolves that role before renaming or removing it.
    /// </summary>
    public class DocumentDataTier : ASqlDataTier, IDocumentDataTier, IDocumentDataSource, IDocumentShortcutDataSource, IDocumentSecurityDataSource, IDocumentFolderDataSource, IDocumentFollowUpDataSource
	{
        /// <summary>
        /// Placeholders in order are the fs_id value, info id, folder id, last-modified user id and
        /// document id. Values are formatted into the text as they are, so callers pass integers
        /// and the WHERE matches one row by primary key.
        /// </summary>
        private const string MOVE_DOC_COMMAND_TEXT = "UPDATE [DOCUMENT] SET [fs_id]={0},[info_id_fk]={1},[folder_id_fk]={2}, [last_modified_by_id_fk]={3} WHERE [id]={4}";
        /// <summary>
        /// Same shape as the document move but with no last-modified column; placeholders are the
        /// fs_id value, info id, folder id and shortcut id, and Move picks this text when
        /// moveShortcut is true.
        /// </summary>
        private const string MOVE_SHORTCUT_DOC_COMMAND_TEXT = "UPDATE [DOCUMENT_SHORTCUT] SET [fs_id]={0},[info_id_fk]={1},[folder_id_fk]={2} WHERE [id]={3}";
        /// <summary>
        /// A row here places a document or shortcut directly under a folder. Create,
        /// CreateShortcut, Undelete, AddDocument and Move all insert with this text, folder id
        /// first and document id second.
        /// </summary>
        private const string ADD_DOC_TO_FOLDER_TEXT = "INSERT INTO [FOLDER_DOCUMENT] ([folder_id_fk], [document_id_fk]) VALUES ({0}, {1})";
        /// <summary>
        /// A row here hangs the child under a parent document instead of a folder. Move chooses
        /// this text over the folder link whenever toParentDocId is not -1, and CreateLinked and
        /// CreateShortcut use it when a parent info is given.
        /// </summary>
        private const string ADD_DOC_TO_DOC_TEXT = "INSERT INTO [DOCUMENT_DOCUMENT] ([parent_id_fk], [child_id_fk]) VALUES ({0}, {1})";
        /// <summary>
        /// Removes only the one folder-to-document pair named; other folder links of the same
        /// document stay, unlike RemoveAllParentFolderRelationships, which removes every folder
        /// link of the document.
        /// </summary>
        private const string DELETE_FOLDER_TO_DOC_TEXT = "DELETE FROM [FOLDER_DOCUMENT] WHERE [folder_id_fk]={0} AND [document_id_fk]={1}";

		/// <summary>
		/// A fixed label returned as it is; it reads no state and is the same for every instance.
		/// </summary>
		public string SourceName
		{
			get
			{
				return "IxmeVex Internal";
			}
		}

        /// <summary>
        /// Holds documentModel first and shortcutModel second; the non-paged GetDocuments walks
        /// this list in order, so document results are added to the collection before shortcut
        /// results.
        /// </summary>
        List<IDataDrivenModel> models = null;
        /// <summary>
        /// Model of the document entity, loaded once in the constructor; its SqlName and attribute
        /// roles supply the table and column names for most queries in this class.
        /// </summary>
        IDataDrivenModel documentModel = null;
        /// <summary>
        /// Model of the shortcut entity; the shortcut table name, the target document id attribute
        /// and the shortcut access-list backfill all read from it.
        /// </summary>
        IDataDrivenModel shortcutModel = null;

        public DocumentDataTier()
        {
            // Both models must already be in DDMdlCache; a null model here makes later reads such
            // as shortcutModel.SqlName throw.
            documentModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT);
            shortcutModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT_SHORTCUT);

            models = new List<IDataDrivenModel> { documentModel, shortcutModel };

            // Every construction drops whatever foreign keys exist on DOCUMENT_DOCUMENT and
            // FOLDER_DOCUMENT, so none of them survives past this point and link inserts are never
            // checked against the document or folder rows they name.
            DeleteDocumentDocumentFoeignKeys();
            DeleteFolderDocumentForeignKeys();
        }

        /// <summary>
        /// Do all needed validations.
        /// </summary>
        public void DoDatabaseValidation()
        {
        }

        /// <summary>
        /// Looks up every foreign key name on folder_document and drops each in turn; when the
        /// table has none the loop does nothing and nothing is logged.
        /// </summary>
        private void DeleteFolderDocumentForeignKeys()
        {
            List<string> constraints = SqlUtil.GetForeignKeysByTable("folder_document");
            foreach (string c in constraints)
            {
                SqlUtil.DropConstraint("folder_document", c);

                // Checking IsDebugEnabled first keeps the message from being formatted when debug
                // logging is off.
                if (CMSLogger.Logger.IsDebugEnabled)
                {
                    CMSLogger.Logger.Debug(string.Format("Deleted folder_document fk constraint {0}", c));
                }
            }
        }

        /// <summary>
        /// Same pass as DeleteFolderDocumentForeignKeys for document_document: each foreign key
        /// found is dropped and, with debug logging on, named in the log.
        /// </summary>
        private void DeleteDocumentDocumentFoeignKeys()
        {
            List<string> constraints = SqlUtil.GetForeignKeysByTable("document_document");
            foreach (string c in constraints)
            {
                SqlUtil.DropConstraint("document_document", c);

                if (CMSLogger.Logger.IsDebugEnabled)
                {
                    CMSLogger.Logger.Debug(string.Format("Deleted document_document fk constraint {0}", c));
                }
            }
        }

        /// <summary>
        /// Runs after the view is verified. A view made from GetDocumentsShortcutsCreateText has no
        /// s_acl column, so on that first pass the check below fails and the view is replaced
        /// through the ALTER text, which adds s_acl.
        /// </summary>
        private void AlterDocumentsAndShortcutsViewHook()
        {
            //alter the view with the new columns
            bool b = 
                SqlUtil.VerifyColumnExists("DOCUMENTS_SHORTCUTS_VIEW", "s_acl") &
                SqlUtil.VerifyColumnExists("DOCUMENTS_SHORTCUTS_VIEW", "acl") &
                SqlUtil.VerifyColumnExists("DOCUMENTS_SHORTCUTS_VIEW", "last_modified_by_id_fk") &
                SqlUtil.VerifyColumnExists("DOCUMENTS_SHORTCUTS_VIEW", "created_by_id_fk");
            // The single & evaluates all four column checks instead of stopping at the first false
            // one; b is true only when the view already has every one of the four columns, and
            // then no ALTER runs.
            if (b)
            {
                return;
            }

            // The ALTER VIEW runs on its own connection as the only statement of this hook; if it
            // throws, the exception leaves the hook.
            using (SqlConnection cn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand(GetDocumentsShortcutsAlterText(), cn))
                {
                    cn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Describes six schema objects: DOCUMENT, DOCUMENT_VERSION, the FOLDER_DOCUMENT and
        /// DOCUMENT_DOCUMENT link tables, DOCUMENT_SHORTCUT, and the view that joins DOCUMENT with
        /// DOCUMENT_SHORTCUT. Each descriptor carries its create text, any added columns, and hooks
        /// for indexes, keys or view changes.
        /// </summary>
        protected override List<TableDescriptor> GetTableDescriptors()
        {
            List<TableDescriptor> others = new List<TableDescriptor>();

            // Columns that the DOCUMENT create text does not contain are listed here with the
            // ALTER that adds each; the acl entry also names PostAclColumnCreateHook so that rows
            // already present get a default access list.
            List<TableDescriptor.ColumnDescriptor> cols = new List<TableDescriptor.ColumnDescriptor>
            {
                new TableDescriptor.ColumnDescriptor("last_modified_by_id_fk", "ALTER TABLE [document] ADD [last_modified_by_id_fk] [int] DEFAULT(-1) NOT NULL","2011.1.0.0"),
                new TableDescriptor.ColumnDescriptor("created_by_id_fk", "ALTER TABLE [document] ADD [created_by_id_fk] [int] DEFAULT(-1) NOT NULL", "2011.1.0.0"),
                new TableDescriptor.ColumnDescriptor("acl", "ALTER TABLE [document] ADD [acl] [NVarChar](max) DEFAULT('') NOT NULL", "2011.1.0.0", null, PostAclColumnCreateHook)
            };
            // CreateDocumentIndexes is handed to the DOCUMENT descriptor; besides the DOCUMENT
            // indexes it also makes the document_id_fk index on DOCUMENT_VERSION.
            TableDescriptor td = new TableDescriptor("DOCUMENT", GetDocumentCreateSqlText(), cols, CreateDocumentIndexes);
            // DOCUMENT_VERSION has no added columns here; its primary key comes from the verify
            // hook set further down.
            TableDescriptor docVersionTd = new TableDescriptor("DOCUMENT_VERSION", GetDocumentVersionCreateSqlText(), null);

            // The folder link table has no added columns and no hook of its own.
            TableDescriptor folderDocTd = new TableDescriptor("FOLDER_DOCUMENT", GetFolderDocumentRelCreateText(), null);
            // The document-to-document link table gets its indexes from the verify hook on the
            // next line.
            TableDescriptor docDocTd = new TableDescriptor("DOCUMENT_DOCUMENT", GetDocumentDocumentRelCreateText(), null);
            // The clustered parent index and the child index are built after DOCUMENT_DOCUMENT has
            // been verified.
            docDocTd.PostTableVerifyHook = CreateDocumentDocumentIndexes;

            // The shortcut table gains only acl, and PostAclShortcutColumnCreateHook fills that
            // column for shortcuts already present.
            List<TableDescriptor.ColumnDescriptor> shortCols = new List<TableDescriptor.ColumnDescriptor> {                
                new TableDescriptor.ColumnDescriptor("acl", "ALTER TABLE [document_shortcut] ADD [acl] [NVarChar](max) DEFAULT('') NOT NULL", "2011.1.0.0", null, PostAclShortcutColumnCreateHook)
            };
            TableDescriptor tdShortcut = new TableDescriptor("DOCUMENT_SHORTCUT", GetDocumentShortcutCreateText(), shortCols, CreateDocumentShortcutIndexes);

            // The view is described from its create text, which has no s_acl column; the hook on
            // the next line brings it up to the full column set.
            TableDescriptor tdShortcutJoinView = new TableDescriptor("DOCUMENTS_SHORTCUTS_VIEW", GetDocumentsShortcutsCreateText(), null);
            tdShortcutJoinView.PostTableVerifyHook = AlterDocumentsAndShortcutsViewHook;

            // The primary key hook first renumbers rows that share an id, then adds the key.
            docVersionTd.PostTableVerifyHook = CreateDocumentVersionPrimaryKey;

            // The view is added after both tables it selects from.
            others.Add(td);
            others.Add(docVersionTd);
            others.Add(folderDocTd);
            others.Add(docDocTd);
            others.Add(tdShortcut);
            others.Add(tdShortcutJoinView);

            //alter the size of the name column
            AlterColumnSize("DOCUMENT", "name", DocumentHelper.MAX_NAME_LENGTH);
            // These resizes run every time the descriptors are requested, directly rather than
            // from a hook, so they act on the tables as they stand at that moment.
            AlterColumnSize("DOCUMENT_VERSION", "checksum", 64);

            return others;
        }

        /// <summary>
        /// Fills the acl column of every document row with one shared list built from the roles
        /// granted to the document feature, so rows that existed before the column was added get
        /// that feature's permissions.
        /// </summary>
        void PostAclColumnCreateHook()
        {
            using (SqlConnection cn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("select count(id) from document", cn))
                {
                    cmd.Connection.Open();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        // An empty table needs no backfill, so a count of zero returns here; if
                        // the read yields no row at all, the backfill goes ahead.
                        if (reader.Read() && (int)reader[0] == 0)
                        {
                            return;
                        }
                    }
                }
            }

            // With no feature for the model, the hook throws before anything is written.
            IFeature feature = FeatureCache.Instance.GetFeature(documentModel.ModelName);
            if ( feature == null )
                throw new Exception(string.Format("Cannot find feature for model with name {0}", documentModel.ModelName));
            ISecurityMgmtSession session = SessionResolver.Resolve<ISecurityMgmtSession>("SecurityMgmtSession");
            List<IRoleToFeature> rtfs = session.GetRolesToFeatures(feature.Id);
            List<AccessControlEntry> entries = new List<AccessControlEntry>();
            // One entry per role-to-feature record, carrying that role's id and permissions; with
            // no records the list is empty and every row gets the serialized form of an empty
            // list.
            foreach (IRoleToFeature rtf in rtfs)
            {
                entries.Add(new AccessControlEntry(rtf.RoleId, rtf.Permissions));
            }

            AccessControlList acl = new AccessControlList(entries);

            // Builds "UPDATE [T] SET [T].[acl]=@acl" with T as the model's SqlName and no WHERE
            // clause, so every row gets the same value; for SqlName DOCUMENT the text is UPDATE
            // [DOCUMENT] SET [DOCUMENT].[acl]=@acl.
            StringBuilder cmdText = new StringBuilder();
            cmdText.Append("UPDATE ");
            cmdText.Append("[");
            cmdText.Append(documentModel.SqlName);
            cmdText.Append("]");
            cmdText.Append(" SET ");
            cmdText.Append("[");
            cmdText.Append(documentModel.SqlName);
            cmdText.Append("]"); 
            cmdText.Append(".");
            cmdText.Append("[");
            cmdText.Append("acl");
            cmdText.Append("]");
            cmdText.Append("=");
            cmdText.Append("@");
            cmdText.Append("acl");

            using (SqlConnection cn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(cmdText.ToString(), cn))
                {
                    // 7200 seconds, two hours, gives one statement time to update every row of a
                    // large table.
                    cmd.CommandTimeout = 7200;
                    // The serialized list goes in as a parameter rather than inside the command
                    // text.
                    string aclString = AclPersistenceHelper.ToACLString(acl);
                    cmd.Parameters.Add(new SqlParameter("@acl", aclString) );

                    cn.Open();
                    cmd.ExecuteNonQuery();

                    CMSLogger.Logger.Info("Populated document table with default acl entries.");
                }
            }
        }

        /// <summary>
        /// Same backfill as PostAclColumnCreateHook, for the shortcut table and the shortcut
        /// feature; this one keeps the default command timeout and its own connection.
        /// </summary>
        void PostAclShortcutColumnCreateHook()
        {
            using (SqlConnection cn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("select count(id) from document_shortcut", cn))
                {
                    cmd.Connection.Open();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        // An empty shortcut table needs no backfill and returns here.
                        if (reader.Read() && (int)reader[0] == 0)
                        {
                            return;
                        }
                    }
                }
            }

            IDataDrivenModel model = shortcutModel;

            IFeature feature = FeatureCache.Instance.GetFeature(model.ModelName);
            // A shortcut model with no feature throws before any role lookup or update.
            if (feature == null)
                throw new Exception(string.Format("Cannot find feature for model with name {0}", model.ModelName));
            ISecurityMgmtSession session = SessionResolver.Resolve<ISecurityMgmtSession>("SecurityMgmtSession");
            List<IRoleToFeature> rtfs = session.GetRolesToFeatures(feature.Id);
            List<AccessControlEntry> entries = new List<AccessControlEntry>();
            foreach (IRoleToFeature rtf in rtfs)
            {
                entries.Add(new AccessControlEntry(rtf.RoleId, rtf.Permissions));
            }

            AccessControlList acl = new AccessControlList(entries);

            // Produces UPDATE [S] SET [S].[acl]=@acl with S as the shortcut model's SqlName; with
            // no WHERE, every shortcut row gets the list.
            StringBuilder cmdText = new StringBuilder();
            cmdText.Append("UPDATE ");
            cmdText.Append("[");
            cmdText.Append(shortcutModel.SqlName);
            cmdText.Append("]");
            cmdText.Append(" SET ");
            cmdText.Append("[");
            cmdText.Append(shortcutModel.SqlName);
            cmdText.Append("]");
            cmdText.Append(".");
            cmdText.Append("[");
            cmdText.Append("acl");
            cmdText.Append("]");
            cmdText.Append("=");
            cmdText.Append("@");
            cmdText.Append("acl");

            using (SqlConnection cn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand(cmdText.ToString(), cn))
                {
                    string aclString = AclPersistenceHelper.ToACLString(acl);
                    cmd.Parameters.Add(new SqlParameter("@acl", aclString));

                    cn.Open();
                    cmd.ExecuteNonQuery();

                    CMSLogger.Logger.Info("Populated shortcut table with default acl entries.");
                }
            }
        }

        /// <summary>
        /// A primary key on id needs unique ids, so rows that share an id each get a new id from
        /// UidGenerater first, and the key is added afterwards. An existing primary key ends the
        /// hook at once.
        /// </summary>
        private void CreateDocumentVersionPrimaryKey()
        {
            if (VerifyPrimaryKeyExists("DOCUMENT_VERSION"))
            {
                return;
            }

            // Each entry holds id, document_id_fk, version, timestamp and the new id, at positions
            // 0 to 4; the update below reads them by those positions.
            List<ArrayList> list = new List<ArrayList>();
            try
            {
                using (SqlConnection cn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(GetDocumentVersionDuplicateIdText(), cn))
                    {
                        cmd.Connection.Open();
                        cmd.CommandTimeout = 900;  // second
                        // All duplicate rows are read and the reader closed before any update,
                        // because the updates reuse cn.
                        SqlDataReader reader = cmd.ExecuteReader();

                        while (reader.Read())
                        {
                            ArrayList current = new ArrayList();
                            current.Add((int)reader["id"]);
                            current.Add((int)reader["document_id_fk"]);
                            current.Add((int)reader["version"]);
                            current.Add((decimal)reader["timestamp"]);
                            // add a unique key to each row
                            current.Add(UidGenerater.Instance.Next);
                            list.Add(current);
                        }

                        reader.Close();
                        cmd.Connection.Close();
                    }

                    // unique each duplicated row        
                    foreach (ArrayList current in list)
                    {
                        // Each update matches on all four original columns, so among rows sharing
                        // an id only the row read into this entry takes the new id.
                        using (SqlCommand cmd = new SqlCommand(null, cn))
                        {
                            cmd.Connection.Open();
                            StringBuilder sb = new StringBuilder();
                            sb.AppendLine("UPDATE Document_Version");
                            sb.AppendLine("SET id=@uid");
                            sb.AppendLine("WHERE id=@id AND ");
                            sb.AppendLine("document_id_fk=@document_id_fk AND ");
                            sb.AppendLine("version=@version AND ");
                            sb.AppendLine("timestamp=@timestamp");
                            cmd.CommandText = sb.ToString();
                            cmd.Parameters.Add("@uid", System.Data.SqlDbType.Int).Value = current[4];
                            cmd.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = current[0];
                            cmd.Parameters.Add("@document_id_fk", System.Data.SqlDbType.Int).Value = current[1];
                            cmd.Parameters.Add("@version", System.Data.SqlDbType.Int).Value = current[2];
                            cmd.Parameters.Add("@timestamp", System.Data.SqlDbType.Decimal).Value = current[3];
                            int returnValue = cmd.ExecuteNonQuery();
                            // Any count but one aborts. Two rows equal in all four columns each
                            // match the first update, so the count is 2, and the CreateException
                            // thrown here lands in the catch below, which logs and returns before
                            // the key is tried.
                            if (returnValue != 1)
                            {
                                string msg = string.Format("Failed to set new id [{0}].  SQL Update command: [{1}]", current[4], sb);
                                CMSLogger.Logger.Error(msg);
                                throw new CreateException(msg);
                            }
                            cmd.Connection.Close();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failure while finding or renumbering duplicates skips the primary key step,
                // since a key cannot be added over ids that still repeat.
                CMSLogger.Logger.Error("Failed to identify duplicates rows in table 'DOCUMENT_VERSION' : " + e.ToString());
                return;
            }

            // add a primary key for id in document_version
            try
            {
                // A failure here is only logged; the hook ends without the key and without
                // rethrowing.
                AddPrimaryKey("DOCUMENT_VERSION", new string[] { "id" });
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to add primary key 'id' in table 'DOCUMENT_VERSION' : " + e.ToString());
            }
        }

        /// <summary>
        /// Each index is created only when no index of that name exists, so repeated runs add
        /// nothing new; every index here is non-clustered and non-unique.
        /// </summary>
        private void CreateDocumentIndexes()
        {
            if (!VerifyIndexExists("IX-DOCUMENT-OWNER-NC-NU"))
            {
                this.CreateIndex("DOCUMENT", "IX-DOCUMENT-OWNER-NC-NU", "owner_id_fk", SqlUtil.INDEX_TYPE.NONCLUSTERED,  false);
            }
            if (!VerifyIndexExists("IX-DOCUMENT-INFO_ID_FK-NC-NU"))
            {
                this.CreateIndex("DOCUMENT", "IX-DOCUMENT-INFO_ID_FK-NC-NU", "info_id_fk", SqlUtil.INDEX_TYPE.NONCLUSTERED, false);
            }
            if ( !VerifyIndexExists("IX-DOCUMENT-FOLDER_ID_FK-NC-NU"))
            {
                this.CreateIndex("DOCUMENT", "IX-DOCUMENT-FOLDER_ID_FK-NC-NU", "folder_id_fk", SqlUtil.INDEX_TYPE.NONCLUSTERED, false);
            }
            if (!VerifyIndexExists("IX-DOCUMENT-NAME-NC-NU"))
            {
                this.CreateIndex("DOCUMENT", "IX-DOCUMENT-NAME-NC-NU", "name", SqlUtil.INDEX_TYPE.NONCLUSTERED, false);
            }
            if (!VerifyIndexExists("IX-DOCUMENT-DELETED-NC-NU"))
            {
                this.CreateIndex("DOCUMENT", "IX-DOCUMENT-DELETED-NC-NU", "deleted", SqlUtil.INDEX_TYPE.NONCLUSTERED, false);
            }
            if (!VerifyIndexExists("IX-DOCUMENT-UNIQUEID-NC-NU"))
            {
                this.CreateIndex("DOCUMENT", "IX-DOCUMENT-UNIQUEID-NC-NU", "uniqueid", SqlUtil.INDEX_TYPE.NONCLUSTERED, false);
            }

            //verify the primary index on version. seems this may be missing
            if (!SqlUtil.VerifyIndexExists("IX-DOCUMENT_VERSION-DOCUMENT_ID_FK"))
            {
                // This one check calls SqlUtil.VerifyIndexExists directly, while the checks above
                // use the inherited VerifyIndexExists.
                this.CreateIndex("DOCUMENT_VERSION", "IX-DOCUMENT_VERSION-DOCUMENT_ID_FK", "document_id_fk", SqlUtil.INDEX_TYPE.NONCLUSTERED, false);
            }

            // Logged on every call, whether or not any index was actually created.
            CMSLogger.Logger.Info("Created indexes on DOCUMENT");
        }

        /// <summary>
        /// Indexes the three shortcut columns filtered or joined on here: target_id_fk, info_id_fk
        /// and folder_id_fk, each created only when its name is not found.
        /// </summary>
        private void CreateDocumentShortcutIndexes()
        {
            if (!VerifyIndexExists("IX-DOCUMENT_SHORTCUT-TARGET-NC-NU"))
            {
                this.CreateIndex("DOCUMENT_SHORTCUT", "IX-DOCUMENT_SHORTCUT-TARGET-NC-NU", "target_id_fk", SqlUtil.INDEX_TYPE.NONCLUSTERED, false);
            }
            if (!VerifyIndexExists("IX-DOCUMENT_SHORTCUT-INFO_ID_FK-NC-NU"))
            {
                this.CreateIndex("DOCUMENT_SHORTCUT", "IX-DOCUMENT_SHORTCUT-INFO_ID_FK-NC-NU", "info_id_fk", SqlUtil.INDEX_TYPE.NONCLUSTERED, false);
            }
            if (!VerifyIndexExists("IX-DOCUMENT_SHORTCUT-FOLDER_ID_FK-NC-NU"))
            {
                this.CreateIndex("DOCUMENT_SHORTCUT", "IX-DOCUMENT_SHORTCUT-FOLDER_ID_FK-NC-NU", "folder_id_fk", SqlUtil.INDEX_TYPE.NONCLUSTERED, false);
            }

            CMSLogger.Logger.Info("Created indexes on DOCUMENT_SHORTCUT");
        }

        /// <summary>
        /// The clustered index on parent_id_fk stores a parent's link rows together, which serves
        /// the parent lookups in GetChildDocuments and GetDocumentWithChildren; child_id_fk gets a
        /// non-clustered index for GetParentDocumentId and the child deletes.
        /// </summary>
        private void CreateDocumentDocumentIndexes()
        {
            if (!VerifyIndexExists("IX-DOCUMENT_DOCUMENT-PARENT_ID_FK-C-NU"))
            {
                this.CreateIndex("DOCUMENT_DOCUMENT", "IX-DOCUMENT_DOCUMENT-PARENT_ID_FK-C-NU", "parent_id_fk", SqlUtil.INDEX_TYPE.CLUSTERED, false);
            }
            if (!VerifyIndexExists("IX-DOCUMENT_DOCUMENT-CHILD_ID_FK-NC-NU"))
            {
                this.CreateIndex("DOCUMENT_DOCUMENT", "IX-DOCUMENT_DOCUMENT-CHILD_ID_FK-NC-NU", "child_id_fk", SqlUtil.INDEX_TYPE.NONCLUSTERED, false);
            }
        }

        /// <summary>
        /// Returns every DOCUMENT_VERSION row whose id occurs more than once. For stored ids 7, 7
        /// and 9 it returns both rows with id 7 and leaves out 9.
        /// </summary>
        private string GetDocumentVersionDuplicateIdText()
        {
            StringBuilder str = new StringBuilder();
            str.AppendLine("SELECT id, document_id_fk, version, timestamp ");
            str.AppendLine("FROM Document_Version ");
            str.AppendLine("WHERE id IN( ");
            str.AppendLine("SELECT id ");
            str.AppendLine("FROM Document_Version ");
            str.AppendLine("GROUP BY id ");
            str.AppendLine("HAVING COUNT(*) > 1)");
            return str.ToString();
        }

        /// <summary>
        /// DOCUMENT with id as primary key. created, modified and version timestamps are
        /// decimal(18, 0), the type the version inserts here bind DateTimeUtil.ToDecimal values as.
        /// created_by_id_fk and last_modified_by_id_fk are not in this text; they come from the
        /// column descriptors.
        /// </summary>
        private string GetDocumentCreateSqlText()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("CREATE TABLE [DOCUMENT](");

            sb.Append("[id] [int] PRIMARY KEY NOT NULL,");
            sb.Append("[name] [nvarchar](300) DEFAULT('') NOT NULL,");
            sb.Append("[fs_id] [int] NOT NULL,");
            sb.Append("[info_id_fk] [int] NOT NULL,");
            sb.Append("[folder_id_fk] [int] NOT NULL,");
            sb.Append("[created] [decimal](18, 0) NOT NULL,");
            sb.Append("[modified] [decimal](18, 0) NOT NULL,");
            sb.Append("[status] [int] DEFAULT(-1) NOT NULL,");
            sb.Append("[owner_id_fk] [int] DEFAULT(-1) NOT NULL,");
            sb.Append("[owner_machine] [NVarChar](50) DEFAULT('') NOT NULL,");
            sb.Append("[master_site] int DEFAULT(-1) NOT NULL,");
            sb.Append("[owner_site] int DEFAULT(-1) NOT NULL,");
            sb.Append("[version] [int] DEFAULT(1) NOT NULL,");
            sb.Append("[version_tag] [NVarChar](30) DEFAULT('') NOT NULL,");
            sb.Append("[size] [bigint] NOT NULL,");
            sb.Append("[deleted] [bit] DEFAULT(0) NOT NULL,");
            sb.Append("[acl] [NVarChar](200) DEFAULT('') NOT NULL");
            sb.Append(") ON [PRIMARY]");

            return sb.ToString();
        }

        /// <summary>
        /// No key in this text; version ids come from the doc_ver generator in Create and Checkin,
        /// and the primary key is added later by CreateDocumentVersionPrimaryKey.
        /// </summary>
        private string GetDocumentVersionCreateSqlText()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("CREATE TABLE [DOCUMENT_VERSION](");

            sb.Append("[id] [int] NOT NULL,");
            sb.Append("[document_id_fk] [int] NOT NULL,");
            sb.Append("[name] [nvarchar](300) NOT NULL,");
            sb.Append("[version] [int] NOT NULL,");
            sb.Append("[size] [bigint] NOT NULL,");
            sb.Append("[timestamp] [decimal](18, 0) NOT NULL,");
            sb.Append("[checksum] [NVarChar](64) DEFAULT('') NOT NULL");
            sb.Append(") ON [PRIMARY]");

            return sb.ToString();
        }

        /// <summary>
        /// Both columns are nullable int with no key, so the same folder-to-document pair can be
        /// inserted more than once.
        /// </summary>
        private string GetFolderDocumentRelCreateText()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("CREATE TABLE [FOLDER_DOCUMENT](");
            sb.Append("[folder_id_fk] [int],");
            sb.Append("[document_id_fk] [int]");
            sb.Append(") ON [PRIMARY]");

            return sb.ToString();
        }

        /// <summary>
        /// Parent-to-child pairs with no key of their own, so one child can have rows under several
        /// parents; GetParentDocumentId reads whichever row comes back first.
        /// </summary>
        private string GetDocumentDocumentRelCreateText()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("CREATE TABLE [DOCUMENT_DOCUMENT](");
            sb.Append("[parent_id_fk] [int],");
            sb.Append("[child_id_fk] [int]");
            sb.Append(") ON [PRIMARY]");

            return sb.ToString();
        }

        /// <summary>
        /// Clustered primary key on id. target_id_fk holds the id of the DOCUMENT row the shortcut
        /// points at, which the view joins on and GetShortcuts filters on.
        /// </summary>
        private string GetDocumentShortcutCreateText()
        {
            string createSql = @"CREATE TABLE [dbo].[DOCUMENT_SHORTCUT](
	                [id] [int] NOT NULL,
	                [name] [nvarchar](700) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	                [version_id_fk] [int] NOT NULL,
	                [folder_id_fk] [int] NOT NULL,
	                [deleted] [bit] NOT NULL,
	                [target_id_fk] [int] NOT NULL,
	                [fs_id] [int] NOT NULL,
	                [info_id_fk] [int] NOT NULL,
                 CONSTRAINT [PK_DOCUMENT_SHORTCUT] PRIMARY KEY CLUSTERED 
                (
	                [id] ASC
                )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                ) ON [PRIMARY]
                ";

            return createSql;
        }

        /// <summary>
        /// The same view as GetDocumentsShortcutsCreateText plus s_acl in both halves; the two
        /// halves of the UNION ALL must keep the same column count and order, so a column added to
        /// one half needs a matching column in the other.
        /// </summary>
        private string GetDocumentsShortcutsAlterText()
        {
            string createSql = @"ALTER VIEW [dbo].[DOCUMENTS_SHORTCUTS_VIEW]
	                  AS SELECT     dbo.[DOCUMENT].id, dbo.[DOCUMENT].name, dbo.[DOCUMENT].fs_id, dbo.[DOCUMENT].info_id_fk, dbo.[DOCUMENT].folder_id_fk, dbo.[DOCUMENT].created, 
	                  dbo.[DOCUMENT].modified, dbo.[DOCUMENT].status, dbo.[DOCUMENT].owner_id_fk, dbo.[DOCUMENT].owner_machine, dbo.[DOCUMENT].master_site, 
	                  dbo.[DOCUMENT].owner_site, dbo.[DOCUMENT].version, dbo.[DOCUMENT].version_tag, dbo.[DOCUMENT].size, dbo.[DOCUMENT].deleted, dbo.[DOCUMENT].acl,
                      dbo.[DOCUMENT].created_by_id_fk, dbo.[DOCUMENT].last_modified_by_id_fk,
	                  dbo.DOCUMENT_SHORTCUT.id AS s_id, dbo.DOCUMENT_SHORTCUT.name AS s_name, dbo.DOCUMENT_SHORTCUT.version_id_fk AS s_version_id_fk, 
	                  dbo.DOCUMENT_SHORTCUT.folder_id_fk AS s_folder_id_fk, dbo.DOCUMENT_SHORTCUT.deleted AS s_deleted, 
	                  dbo.DOCUMENT_SHORTCUT.target_id_fk AS s_target_id,
	                  dbo.DOCUMENT_SHORTCUT.fs_id AS s_fs_id,
	                  dbo.DOCUMENT_SHORTCUT.info_id_fk AS s_info_id_fk,
                      dbo.DOCUMENT_SHORTCUT.acl AS s_acl
                			
                    FROM         dbo.[DOCUMENT] INNER JOIN
                                          dbo.DOCUMENT_SHORTCUT ON dbo.[DOCUMENT].id = dbo.DOCUMENT_SHORTCUT.target_id_fk
                    UNION ALL
                    SELECT		id, name, fs_id, info_id_fk, folder_id_fk, created, modified, status, owner_id_fk, owner_machine, master_site, owner_site, version, version_tag, size, deleted, acl, created_by_id_fk, last_modified_by_id_fk,
				                NULL AS s_id, NULL AS s_name, NULL AS s_version_id_fk, NULL AS s_folder_id_fk,
				                NULL AS s_deleted, NULL AS s_target_id, NULL as s_fs_id, NULL as s_info_id_fk, NULL as s_acl
                    FROM         dbo.[DOCUMENT] AS DOCUMENT_1";

            return createSql;
        }

        /// <summary>
        /// The first half yields one row per shortcut with its target document's columns plus the
        /// s_ columns; the second half yields every document once with NULL s_ columns. A document
        /// with two shortcuts therefore appears three times in the view.
        /// </summary>
        private string GetDocumentsShortcutsCreateText()
        {
            string createSql = @"CREATE VIEW [dbo].[DOCUMENTS_SHORTCUTS_VIEW]
	                  AS SELECT     dbo.[DOCUMENT].id, dbo.[DOCUMENT].name, dbo.[DOCUMENT].fs_id, dbo.[DOCUMENT].info_id_fk, dbo.[DOCUMENT].folder_id_fk, dbo.[DOCUMENT].created, 
	                  dbo.[DOCUMENT].modified, dbo.[DOCUMENT].status, dbo.[DOCUMENT].owner_id_fk, dbo.[DOCUMENT].owner_machine, dbo.[DOCUMENT].master_site, 
	                  dbo.[DOCUMENT].owner_site, dbo.[DOCUMENT].version, dbo.[DOCUMENT].version_tag, dbo.[DOCUMENT].size, dbo.[DOCUMENT].deleted, dbo.[DOCUMENT].acl,
                      dbo.[DOCUMENT].created_by_id_fk, dbo.[DOCUMENT].last_modified_by_id_fk,
	                  dbo.DOCUMENT_SHORTCUT.id AS s_id, dbo.DOCUMENT_SHORTCUT.name AS s_name, dbo.DOCUMENT_SHORTCUT.version_id_fk AS s_version_id_fk, 
	                  dbo.DOCUMENT_SHORTCUT.folder_id_fk AS s_folder_id_fk, dbo.DOCUMENT_SHORTCUT.deleted AS s_deleted, 
	                  dbo.DOCUMENT_SHORTCUT.target_id_fk AS s_target_id,
	                  dbo.DOCUMENT_SHORTCUT.fs_id AS s_fs_id,
	                  dbo.DOCUMENT_SHORTCUT.info_id_fk AS s_info_id_fk
                			
                    FROM         dbo.[DOCUMENT] INNER JOIN
                                          dbo.DOCUMENT_SHORTCUT ON dbo.[DOCUMENT].id = dbo.DOCUMENT_SHORTCUT.target_id_fk
                    UNION ALL
                    SELECT		id, name, fs_id, info_id_fk, folder_id_fk, created, modified, status, owner_id_fk, owner_machine, master_site, owner_site, version, version_tag, size, deleted, acl, created_by_id_fk, last_modified_by_id_fk,
				                NULL AS s_id, NULL AS s_name, NULL AS s_version_id_fk, NULL AS s_folder_id_fk,
				                NULL AS s_deleted, NULL AS s_target_id, NULL as s_fs_id, NULL as s_info_id_fk
                    FROM         dbo.[DOCUMENT] AS DOCUMENT_1";

            return createSql;
        }

        /// <summary>
        /// Persists the shortcut entity, then links it in a separate statement: under its FolderID
        /// when parentDocInfo is null, otherwise under the parent document. A failed create returns
        /// without linking, and the two steps share no transaction.
        /// </summary>
        public void CreateShortcut(IDocumentShortcutInfo documentShortcutInfo, IDocumentInfo parentDocInfo)
        {
            IDataDrivenInfo ddModel = documentShortcutInfo;
            bool b = DataDrivenEntityPersistence.Instance.Create(ddModel.Model, ref ddModel);
            if (!b)
                return;

            using (SqlConnection cn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
                {
                    cmd.CommandText = parentDocInfo == null ?
                        string.Format(ADD_DOC_TO_FOLDER_TEXT, documentShortcutInfo.FolderID, documentShortcutInfo.ID) :
                        string.Format(ADD_DOC_TO_DOC_TEXT, parentDocInfo.ID, documentShortcutInfo.ID);
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                }
            }
        }

        /// <summary>
        /// Writes the shortcut's changed fields through the entity layer; the result of Update is
        /// not checked.
        /// </summary>
        public void UpdateShortcut(ref IDocumentInfo documentShortcutInfo)
        {
            IDataDrivenInfo ddModel = documentShortcutInfo;

            DataDrivenEntityPersistence.Instance.Update(ddModel.Model, ref ddModel);
        }

        /// <summary>
        /// Sets deleted on the shortcut row with this id, leaving the row in place. Returns false
        /// when the update touches anything but exactly one row, for example an unknown id; SQL
        /// errors are logged and rethrown as DeleteException with only the message.
        /// </summary>
        public bool DeleteShortcut(int documentId)
        {
            using (SqlConnection cn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
                {
                    cmd.CommandText = string.Format("UPDATE [{0}] SET [deleted]=1 where [id]=@id", shortcutModel.SqlName);
                    cmd.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = documentId;
                    cmd.Connection.Open();
                    try
                    {
                        if (cmd.ExecuteNonQuery() != 1)
                            return false;
                    }
                    catch (Exception e)
                    {
                        string msg = string.Format("Failure deleting document id={0}.", documentId);
                        CMSLogger.Logger.Error(msg, e);
                        throw new DeleteException(msg);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Copies GetShortcuts into a list typed as IDocumentInfo.
        /// </summary>
        public List<IDocumentInfo> FindShortcuts(int documentId)
        {
            List<IDocumentInfo> shortcuts = new List<IDocumentInfo>(GetShortcuts(documentId).ToArray());
            return shortcuts;
        }

        /// <summary>
        /// Picks the model from isShortcut, loads the entity by primary key with the given flags,
        /// and passes what was loaded to the entity layer's Delete.
        /// </summary>
        public void PermanentlyDelete(int documentId, bool isShortcut)
        {
            IDataDrivenModel model = isShortcut ? shortcutModel : documentModel;
            IDataDrivenInfo ddModel = DataDrivenEntityPersistence.Instance.FindByPrimaryKey(model, documentId, null, false, false, true);
            DataDrivenEntityPersistence.Instance.Delete(ddModel.Model, ddModel);
        }

        /// <summary>
        /// Loads the document, replaces its AccessControlList and writes it back. A missing id, or
        /// a loaded entity that is not an IDocumentInfo, is logged and returns without writing.
        /// </summary>
        public void UpdateAccessControlList(int documentId, AccessControlList acl)
        {
            IDataDrivenInfo ddModel = DataDrivenEntityPersistence.Instance.FindByPrimaryKey(documentModel, documentId, null, false);
            if (ddModel == null || !(ddModel is IDocumentInfo))
            {
                CMSLogger.Logger.ErrorFormat("Could not find the document {0}", documentId);
                return;
            }

            (ddModel as IDocumentInfo).AccessControlList = acl;
            DataDrivenEntityPersistence.Instance.Update(ddModel.Model, ref ddModel);
        }

        /// <summary>
        /// Same as UpdateAccessControlList for the shortcut model; the loaded entity must be an
        /// IDocumentShortcutInfo.
        /// </summary>
        public void UpdateShortcutAccessControlList(int documentId, AccessControlList acl)
        {
            IDataDrivenInfo ddModel = DataDrivenEntityPersistence.Instance.FindByPrimaryKey(shortcutModel, documentId, null, false);
            if (ddModel == null || !(ddModel is IDocumentShortcutInfo))
            {
                CMSLogger.Logger.ErrorFormat("Could not find the document {0}", documentId);
                return;
            }

            (ddModel as IDocumentShortcutInfo).AccessControlList = acl;
            DataDrivenEntityPersistence.Instance.Update(ddModel.Model, ref ddModel);
        }

        /// <summary>
        /// Filters the shortcut model on the attribute with the target document id role, so the
        /// result is the shortcuts that point at documentId.
        /// </summary>
        public List<IDocumentShortcutInfo> GetShortcuts(int documentId)
        {
            IDataDrivenAttributeModel docIdAttribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.TARGETDOCUMENTID, shortcutModel, false);

            List<DDQueryParameter> parameters = new List<DDQueryParameter>();
            parameters.Add(new DDQueryParameter(docIdAttribute.SqlName, documentId, " AND ", " = "));

            return DataDrivenEntityPersistence.Instance.FindAll<IDocumentShortcutInfo>(shortcutModel, parameters, null, null, 
                new ConcurrentDictionary<int, IInfo>(), false);
        }

        /// <summary>
        /// Starts with deleted = true joined by AND, then adds one info id equality per entry
        /// joined by OR; how FindAll combines those operators decides the final condition. An empty
        /// infoIds list leaves only the deleted filter.
        /// </summary>
        public List<IDocumentInfo> GetDeleted(List<int> infoIds)
        {
            List<DDQueryParameter> parameters = new List<DDQueryParameter>();
            IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.DELETED, documentModel, false);
            parameters.Add(new DDQueryParameter(attribute.SqlName, true, " AND ", " = "));
            attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.INFOID, documentModel, false);

            foreach (int i in infoIds)
            {
                parameters.Add(new DDQueryParameter(attribute.SqlName, i, " OR ", " = "));
            }

            return DataDrivenEntityPersistence.Instance.FindAll<IDocumentInfo>(documentModel, parameters, null, null,
                new ConcurrentDictionary<int, IInfo>(), false);
        }

        /// <summary>
        /// Bounds the document id from both sides: id &gt;= to and id &lt;= from, so to=100 and
        /// from=200 select ids 100 through 200. Total is the count of items fetched.
        /// </summary>
        public BatchCollection<IDocumentInfo> GetDeleted(int to, int from)
        {
            List<DDQueryParameter> parameters = new List<DDQueryParameter>();
            IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.ID, documentModel, false);
            parameters.Add(new DDQueryParameter(attribute.SqlName, to, " AND ", " >= "));
            parameters.Add(new DDQueryParameter(attribute.SqlName, from, " AND ", " <= "));
           
            BatchCollection<IDocumentInfo> infos = new BatchCollection<IDocumentInfo>();
            infos.Items = DataDrivenEntityPersistence.Instance.FindAll<IDocumentInfo>(documentModel, parameters, null, null,
                new ConcurrentDictionary<int, IInfo>(), false);
            infos.Total = infos.Items.Count;
            return infos;
        }

        /// <summary>
        /// Restores a document or shortcut: it is put back in folderId, its owner is cleared,
        /// deleted is turned off and the current user is stamped as last modifier. The thread
        /// principal must be a UserLogonContext.
        /// </summary>
        public void Undelete(int documentId, int folderId, bool isShortcut)
        {
            IDataDrivenModel model = isShortcut ? shortcutModel : documentModel;
            IDataDrivenInfo ddModel = DataDrivenEntityPersistence.Instance.FindByPrimaryKey(model, documentId, null, false, true, true);
            // A missing entity, or one that is not an IDocumentInfo, returns without any change.
            if (ddModel == null || !(ddModel is IDocumentInfo))
                return;

            (ddModel as IDocumentInfo).FolderID = folderId;
            (ddModel as IDocumentInfo).Owner = InfoBase.INVALID_ID;
            (ddModel as IDocumentInfo).Deleted = false;
            (ddModel as IDocumentInfo).LastModifiedBy = (Thread.CurrentPrincipal as UserLogonContext).UserId;
            bool b = DataDrivenEntityPersistence.Instance.Update(model, ref ddModel);

            if (!b)
                return;

            // The folder link is added only after a successful update, in its own statement; if
            // that insert fails, the row stays undeleted but no new folder link exists.
            AddDocument(folderId, documentId);
        }

        /// <summary>
        /// Creates a document linked under its own FolderID.
        /// </summary>
        public int Create(ref IDocumentInfo documentInfo)
        {
            if (documentInfo == null)
            {
                throw new System.ArgumentNullException();
            }

            // The link text is formatted here from the FolderID and ID the info holds now, before
            // the entity is persisted.
            return Create(ref documentInfo, string.Format(ADD_DOC_TO_FOLDER_TEXT, documentInfo.FolderID, documentInfo.ID));
        }

        /// <summary>
        /// Creates a document linked under parentDocInfo instead of a folder; both arguments are
        /// required.
        /// </summary>
        public int CreateLinked(ref IDocumentInfo documentInfo, IDocumentInfo parentDocInfo)
        {
            if (documentInfo == null || parentDocInfo == null)
            {
                throw new System.ArgumentNullException();
            }

            // The link text uses parentDocInfo.ID and documentInfo.ID as they are before
            // persistence.
            return Create(ref documentInfo, string.Format(ADD_DOC_TO_DOC_TEXT, parentDocInfo.ID, documentInfo.ID));
        }

        /// <summary>
        /// Writes the entity if the master session does not know it yet, then writes a version row
        /// and the given link row. Returns the new version id on success, INVALID_ID when the
        /// entity create fails, and -1 when the version or link insert fails.
        /// </summary>
        protected int Create(ref IDocumentInfo documentInfo, string addToFoldercommandText)
        {
            if (documentInfo == null)
            {
                throw new System.ArgumentNullException();
            }

            // An info already known to the master session is not created again; only its version
            // and link rows are written.
            IDocumentInfo docInfo = DocumentMgmtSessionSingleton.MasterSession.GetDocument(documentInfo.ID, null);
            if (docInfo == null)
            {
                IDataDrivenInfo ddInfo = documentInfo;

                bool isSuccess = DataDrivenEntityPersistence.Instance.Create(ddInfo.Model, ref ddInfo);
                if (!isSuccess)
                    return InfoBase.INVALID_ID;
            }

            // The returned value is this version row id, not the document id; one is drawn even
            // for shortcuts, which get no version row.
            int newId = UidGenerater.GetInstance("doc_ver").Next;
            CMSLogger.Logger.Debug(newId.ToString());
            using (SqlConnection cn = ConnectionManager.NewConnection)
            {
                List<SqlCommand> queue = new List<SqlCommand>();
                // Shortcut infos get no version row; only their link row, if any, is written.
                if (!(documentInfo is IDocumentShortcutInfo))
                {
                    SqlCommand cmd = new SqlCommand("INSERT INTO [DOCUMENT_VERSION] ([id], [document_id_fk], [name], [version], [size], [timestamp], [checksum]) VALUES (@id, @document_id_fk, @name, @version, @size, @timestamp, @checksum)", cn);
                    cmd.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = newId;
                    cmd.Parameters.Add("@document_id_fk", System.Data.SqlDbType.Int).Value = documentInfo.ID;
                    cmd.Parameters.Add("@name", System.Data.SqlDbType.NVarChar, 300).Value = documentInfo.Name;
                    cmd.Parameters.Add("@version", System.Data.SqlDbType.Int).Value = documentInfo.Version;
                    cmd.Parameters.Add("@size", System.Data.SqlDbType.BigInt).Value = documentInfo.Size;
                    // The first version is stamped with the document's Created time.
                    cmd.Parameters.Add("@timestamp", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(documentInfo.Created);
                    cmd.Parameters.Add("@checksum", System.Data.SqlDbType.NVarChar, 64).Value = string.Empty;
                    queue.Add(cmd);
                }
                // A null or empty text adds no link row; with a shortcut and no text the queue is
                // empty, no connection is opened, and newId is still returned.
                if (!string.IsNullOrEmpty(addToFoldercommandText))
                {
                    queue.Add(new SqlCommand(addToFoldercommandText, cn));
                }
                if (queue.Count > 0)
                {
                    cn.Open();
                    // The version insert and the link insert run in one transaction, so both rows
                    // are written or neither is.
                    using (SqlTransaction transaction = cn.BeginTransaction())
                    {
                        try
                        {
                            foreach (SqlCommand command in queue)
                            {
                                command.Transaction = transaction;
                                command.ExecuteNonQuery();
                            }

                            transaction.Commit();
                        }
                        catch (System.Exception sqlError)
                        {
                            transaction.Rollback();
                            CMSLogger.Logger.Error(sqlError);
                            // On failure the transaction rolls back and -1 is returned; the entity
                            // written above is outside the transaction and stays.
                            return -1;
                        }
                    }
                }
            }
            return newId;
        }

        /// <summary>
        /// Sets deleted on the document row and stamps the current user from the thread's
        /// UserLogonContext. Returns false when anything but exactly one row changes; SQL errors
        /// are logged and rethrown as DeleteException.
        /// </summary>
        public bool Delete(int docId)
        {
            using (SqlConnection cn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
                {
                    cmd.CommandText = "UPDATE [DOCUMENT] SET [deleted]=1,[last_modified_by_id_fk]=@last_modified_by_id_fk where [id]=@id";
                    cmd.Parameters.Add("@last_modified_by_id_fk", System.Data.SqlDbType.Int).Value = (Thread.CurrentPrincipal as UserLogonContext).UserId;
                    cmd.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = docId;
                    cmd.Connection.Open();
                    try
                    {
                        if (cmd.ExecuteNonQuery() != 1)
                            return false;
                    }
                    catch (Exception e)
                    {
                        string msg = string.Format("Failure deleting document id={0}.", docId);
                        CMSLogger.Logger.Error(msg, e);
                        throw new DeleteException(msg);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Stamps Modified with the current UTC time and LastModifiedBy with the thread's user
        /// before writing, so callers' own values for those two fields are replaced. A false result
        /// from Update returns quietly; exceptions are logged and rethrown as CreateException.
        /// </summary>
        public void Update(ref IDocumentInfo documentInfo)
        {
            if (documentInfo == null)
            {
                throw new System.ArgumentNullException();
            }

            try
            {
                documentInfo.Modified = DateTimeUtil.CurrentUtcTime;
                documentInfo.LastModifiedBy = (Thread.CurrentPrincipal as UserLogonContext).UserId;

                IDataDrivenInfo ddInfo = documentInfo;

                bool isSuccess = DataDrivenEntityPersistence.Instance.Update(ddInfo.Model, ref ddInfo);
                if (!isSuccess)
                    return;
            }
            catch (Exception e)
            {
                string msg = "Failed to update document " + documentInfo.ID;
                CMSLogger.Logger.Error(msg, e);
                throw new CreateException(msg);
            }
        }

        /// <summary>
        /// Marks the document as held by userId on ownerMachine and writes it, returning the entity
        /// layer's result. Exceptions are logged and rethrown as CreateException.
        /// </summary>
        public bool Checkout(ref IDocumentInfo documentInfo, int userId, string ownerMachine)
        {
            try
            {
                documentInfo.Owner = userId;
                documentInfo.OwnerMachine = ownerMachine;
                IDataDrivenInfo ddInfo = documentInfo;

                return DataDrivenEntityPersistence.Instance.Update(ddInfo.Model, ref ddInfo);

            }
            catch (Exception e)
            {
                string msg = string.Format("Failed to checkout document [{0}] for user [{1}]", documentInfo.ID, userId);
                CMSLogger.Logger.Error(msg, e);
                throw new CreateException(msg);
            }
        }

        /// <summary>
        /// Clears the owner to INVALID_ID and the machine to empty, then writes; the write result
        /// is returned and no exception is caught.
        /// </summary>
        public bool UndoCheckout(ref IDocumentInfo documentInfo)
        {
            documentInfo.Owner = InfoBase.INVALID_ID;
            documentInfo.OwnerMachine = string.Empty;
            IDataDrivenInfo ddInfo = documentInfo;

            return DataDrivenEntityPersistence.Instance.Update(ddInfo.Model, ref ddInfo);
        }

        /// <summary>
        /// Writes the document, then adds a version row for its current Version. Returns the new
        /// version id, or INVALID_ID if the write fails; an insert failure is logged and thrown as
        /// CreateException.
        /// </summary>
        public int Checkin(IDocumentInfo documentInfo)
        {
            IDataDrivenInfo ddInfo = documentInfo;
            bool isSuccess = DataDrivenEntityPersistence.Instance.Update(ddInfo.Model, ref ddInfo);
            if (!isSuccess)
                return InfoBase.INVALID_ID;

            using (SqlConnection cn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
                {
                    try
                    {
                        cmd.CommandText = "INSERT INTO [DOCUMENT_VERSION] ([id], [document_id_fk], [name], [version], [size], [timestamp], [checksum]) VALUES (@id, @document_id_fk, @name, @version, @size, @timestamp, @checksum)";
                        int newId = UidGenerater.GetInstance("doc_ver").Next;
                        cmd.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = newId;
                        cmd.Parameters.Add("@document_id_fk", System.Data.SqlDbType.Int).Value = documentInfo.ID;
                        cmd.Parameters.Add("@name", System.Data.SqlDbType.NVarChar, 300).Value = documentInfo.Name;
                        cmd.Parameters.Add("@version", System.Data.SqlDbType.Int).Value = documentInfo.Version;
                        cmd.Parameters.Add("@size", System.Data.SqlDbType.BigInt).Value = documentInfo.Size;
                        // A check-in version takes its timestamp from Modified, while the first
                        // version written by Create uses Created.
                        cmd.Parameters.Add("@timestamp", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(documentInfo.Modified);
                        cmd.Parameters.Add("@checksum", System.Data.SqlDbType.NVarChar, 64).Value = string.Empty;
                        cmd.Connection.Open();

                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();

                        return newId;
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error("Failed to checkin in a Document.", e);
                        throw new CreateException("Failed to checkin a document due to: " + e.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Returns true without reading its arguments.
        /// </summary>
        public bool CheckOutWithPath(CMS.Business.Doc.IDocumentInfo documentInfo, string path)
        {
            return true;
        }

        /// <summary>
        /// Returns true and leaves message as passed.
        /// </summary>
        public bool CanCheckOut(CMS.Business.Doc.IDocumentInfo documentInfo, ref string message)
        {
            return true;
        }

        /// <summary>
        /// One OR filter per id, then the non-paged GetDocuments including linked items. An empty
        /// id list builds no id filter, so only the deleted filter, when deleted items are
        /// excluded, limits the query.
        /// </summary>
        public List<IDocumentInfo> Get(List<int> documentIds, bool includeDeleted, List<string> attributes)
        {
            List<DDQueryParameter> parameters = new List<DDQueryParameter>();
            foreach (int id in documentIds)
            {
                parameters.Add(new DDQueryParameter(KnownDocumentAttributeRoles.ID, id, " OR ", " = "));
            }

            return GetDocuments(parameters, attributes, null, includeDeleted, true).Values;
        }

        /// <summary>
        /// Loads the document, sets name, last modifier and modified date, and writes it. The
        /// Update result is not checked, so the changed info is returned even if the write fails;
        /// null comes back only when the load finds no IDocumentInfo.
        /// </summary>
        public IDocumentInfo Rename(int docId, string newName, int lastModifiedBy, DateTime modifiedDate)
        {
            IDataDrivenInfo ddInfo = DataDrivenEntityPersistence.Instance.FindByPrimaryKey(documentModel, docId, null, false);
            if (ddInfo == null || !(ddInfo is IDocumentInfo))
                return null;

            (ddInfo as IDocumentInfo).Name = newName;
            (ddInfo as IDocumentInfo).LastModifiedBy = lastModifiedBy;
            (ddInfo as IDocumentInfo).Modified = modifiedDate;
            DataDrivenEntityPersistence.Instance.Update(ddInfo.Model, ref ddInfo);

            return ddInfo as IDocumentInfo;
        }

        /// <summary>
        /// A null name is stored as an empty string, since the column is NOT NULL.
        /// </summary>
        public void RenameVersion(int docVersionId, string newFileName)
        {
            using (SqlConnection cn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
                {
                    cmd.CommandText = "UPDATE [DOCUMENT_VERSION] SET name =@name WHERE [id]=@id";
                    cmd.Parameters.Add("@name", System.Data.SqlDbType.NVarChar, 300).Value = (object)newFileName ?? string.Empty;
                    cmd.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = docVersionId;
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                }
            }
        }

        /// <summary>
        /// Deletes every version row of the document with that version number; with no key on that
        /// pair, duplicate rows are all removed.
        /// </summary>
        public void RemoveVersion(int documentID, int version)
        {
            using (SqlConnection cn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
                {
                    cmd.CommandText = string.Format("DELETE [DOCUMENT_VERSION] WHERE [document_id_fk]={0} AND [version]={1}", documentID, version);
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                }
            }
        }

        /// <summary>
        /// Returns version numbers in the order the server yields them, since the query has no
        /// ORDER BY; a document with no versions gives an empty list.
        /// </summary>
        public List<int> GetDocumentVersions(int documentID)
        {
            List<int> versions = new List<int>();
            using (SqlConnection cn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
                {
                    cmd.CommandText = string.Format("SELECT [version] FROM [DOCUMENT_VERSION] WHERE [document_id_fk]={0}", documentID);
                    cmd.Connection.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // The value is parsed from its text form into an int.
                        versions.Add(Int32.Parse(reader["version"].ToString()));
                    }

                    reader.Close();
                    cmd.Connection.Close();
                }
            }
            return versions;
        }

        /// <summary>
        /// Loads through the shortcut model but needs the result to be an IDocumentInfo; otherwise
        /// it returns without writing.
        /// </summary>
        public void RenameShortcut(int docId, string newName)
        {
            IDataDrivenInfo ddInfo = DataDrivenEntityPersistence.Instance.FindByPrimaryKey(shortcutModel, docId, null, false);
            if (ddInfo == null || !(ddInfo is IDocumentInfo))
                return;

            (ddInfo as IDocumentInfo).Name = newName;
            
            DataDrivenEntityPersistence.Instance.Update(ddInfo.Model, ref ddInfo);
        }

        /// <summary>
        /// Sets the version tag and last modifier and writes them; a missing document returns
        /// without change and the write result is not checked.
        /// </summary>
        public void ChangeVersionTag(int docId, string versionTag, int lastModifiedBy)
        {
            IDataDrivenInfo ddInfo = DataDrivenEntityPersistence.Instance.FindByPrimaryKey(documentModel, docId, null, false);
            if (ddInfo == null || !(ddInfo is IDocumentInfo))
                return;

            (ddInfo as IDocumentInfo).VersionTag = versionTag;
            (ddInfo as IDocumentInfo).LastModifiedBy = lastModifiedBy;

            DataDrivenEntityPersistence.Instance.Update(ddInfo.Model, ref ddInfo);
        }

        /// <summary>
        /// Inserts one folder link. Any failure is logged with its cause and rethrown as
        /// CMSException, which carries only the message.
        /// </summary>
        public void AddDocument(int parentFolderId, int documentId)
        {
            try
            {
                string cmdText = string.Format(ADD_DOC_TO_FOLDER_TEXT, parentFolderId, documentId);
                using (SqlConnection cn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(cmdText, cn))
                    {
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                string msg = "Failed to add document to folder.";
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// Deletes the one folder link named. Failures are logged and rethrown as CMSException.
        /// </summary>
        public void RemoveDocument(int parentFolderId, int documentId)
        {
            try
            {
                using (SqlConnection cn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
                    {
                        cmd.CommandText = string.Format(DELETE_FOLDER_TO_DOC_TEXT, parentFolderId, documentId);
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                string msg = "Failed to delete root folder.";
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// Non-deleted documents whose owner attribute equals userId.
        /// </summary>
        public List<IDocumentInfo> GetDocumentsByUser(int userId)
        {
            List<DDQueryParameter> parameters = new List<DDQueryParameter>();

            IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.OWNER, documentModel, false);
            parameters.Add(new DDQueryParameter(attribute.SqlName, userId, " AND ", " = "));
            attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.DELETED, documentModel, false);
            parameters.Add(new DDQueryParameter(attribute.SqlName, false, " AND ", " = "));

            return DataDrivenEntityPersistence.Instance.FindAll<IDocumentInfo>(documentModel, parameters, null, null, 
                new ConcurrentDictionary<int, IInfo>(), false);
        }

        /// <summary>
        /// Adds an info id equality to the owner and non-deleted filters, all joined by AND.
        /// </summary>
        public List<IDocumentInfo> GetDocumentsByUser(int userId, int infoId)
        {
            List<DDQueryParameter> parameters = new List<DDQueryParameter>();

            IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.OWNER, documentModel, false);
            parameters.Add(new DDQueryParameter(attribute.SqlName, userId, " AND ", " = "));
            attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.INFOID, documentModel, false);
            parameters.Add(new DDQueryParameter(attribute.SqlName, infoId, " AND ", " = "));
            attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.DELETED, documentModel, false);
            parameters.Add(new DDQueryParameter(attribute.SqlName, false, " AND ", " = "));

            return DataDrivenEntityPersistence.Instance.FindAll<IDocumentInfo>(documentModel, parameters, null, null, 
                new ConcurrentDictionary<int, IInfo>(), false);
        }

        /// <summary>
        /// Non-deleted documents with the given status value.
        /// </summary>
        public List<IDocumentInfo> GetDocumentsByStatus(int status)
        {
            List<DDQueryParameter> parameters = new List<DDQueryParameter>();
            IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.STATUS, documentModel, false);
            parameters.Add(new DDQueryParameter(attribute.SqlName, status, " AND ", " = "));
            attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.DELETED, documentModel, false);
            parameters.Add(new DDQueryParameter(attribute.SqlName, false, " AND ", " = "));

            return DataDrivenEntityPersistence.Instance.FindAll<IDocumentInfo>(documentModel, parameters, null, null, 
                new ConcurrentDictionary<int, IInfo>(), false);
        }

        /// <summary>
        /// Non-deleted documents whose master site equals masterSiteId.
        /// </summary>
        public List<IDocumentInfo> GetDocumentsFromMasterSite(int masterSiteId)
        {
            List<DDQueryParameter> parameters = new List<DDQueryParameter>();

            IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.MASTERSITE, documentModel, false);
            parameters.Add(new DDQueryParameter(attribute.SqlName, masterSiteId, " AND ", " = "));
            attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.DELETED, documentModel, false);
            parameters.Add(new DDQueryParameter(attribute.SqlName, false, " AND ", " = "));

            return DataDrivenEntityPersistence.Instance.FindAll<IDocumentInfo>(documentModel, parameters, null, null, 
                new ConcurrentDictionary<int, IInfo>(), false);

        }

        /// <summary>
        /// Non-deleted documents whose owner site equals ownerSiteId.
        /// </summary>
        public List<IDocumentInfo> GetDocumentsFromOwnerSite(int ownerSiteId)
        {
            List<DDQueryParameter> parameters = new List<DDQueryParameter>();
            IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.OWNERSITE, documentModel, false);
            parameters.Add(new DDQueryParameter(attribute.SqlName, ownerSiteId, " AND ", " = "));

            attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.DELETED, documentModel, false);
            parameters.Add(new DDQueryParameter(attribute.SqlName, false, " AND ", " = "));

            return DataDrivenEntityPersistence.Instance.FindAll<IDocumentInfo>(documentModel, parameters, null, null, 
                new ConcurrentDictionary<int, IInfo>(), false);
        }

        /// <summary>
        /// Filters on the info id role, excluding deleted items and including linked ones, through
        /// the non-paged path.
        /// </summary>
        public List<IDocumentInfo> GetDocuments(IDDInfoDescriptor infoDes)
        {
            List<DDQueryParameter> parameters = new List<DDQueryParameter>();
            parameters.Add(new DDQueryParameter(KnownDocumentAttributeRoles.INFOID, infoDes.ID));

            return GetDocuments(parameters, null, null, false, true).Values;
        }

        public List<IDocumentInfo> GetDocuments(string value)
        {
            // Uses like only when the value starts and ends with % and is longer than two
            // characters: "%abc%" searches with like, while "%%" or "%" fall back to equality.
            string op = value.StartsWith("%") && value.EndsWith("%") && (value.Length > 2) ? " like " : " = ";
            List<DDQueryParameter> parameters = new List<DDQueryParameter>();
            parameters.Add(new DDQueryParameter(KnownDocumentAttributeRoles.NAME, value, " AND ", op));

            return GetDocuments(parameters, null, null, false, true).Values;
        }

        /// <summary>
        /// With pageDetail set this goes to GetPagedDocuments; with null, both models are queried
        /// in full.
        /// </summary>
        public DataDrivenPagedCollection<IDocumentInfo> GetDocuments(int folderId, List<string> attributes, DataDrivenPageDetail pageDetail,
            bool includeDeleted, bool includeLinked)
        {
            List<DDQueryParameter> parameters = new List<DDQueryParameter>();
            parameters.Add(new DDQueryParameter(KnownDocumentAttributeRoles.FOLDERID, folderId));

            return GetDocuments(parameters, attributes, pageDetail, includeDeleted, includeLinked);
        }

        /// <summary>
        /// Passes includeDeleted as true, so the document matches whether or not its deleted flag
        /// is set.
        /// </summary>
        public List<IDocumentInfo> GetDeletedDocumentById(int documentId)
        {
            List<DDQueryParameter> parameters = new List<DDQueryParameter>();
            parameters.Add(new DDQueryParameter(KnownDocumentAttributeRoles.ID, documentId));

            return GetDocuments(parameters, null, null, true, true).Values;
        }

        /// <summary>
        /// Queries once per model in models and merges the results. Filter columns may be role
        /// names or attribute names; those that resolve in neither model are dropped.
        /// </summary>
        public DataDrivenPagedCollection<IDocumentInfo> GetDocuments(List<DDQueryParameter> filters, List<string> attributes, 
            DataDrivenPageDetail pageDetail, bool includeDeleted, bool includeLinked)
        {
            // Any page request goes to the ROW_NUMBER path, so pageDetail is null in the rest of
            // this method.
            if (pageDetail != null)
                return GetPagedDocuments(filters, attributes, pageDetail, includeDeleted, includeLinked);

            DataDrivenPagedCollection<IDocumentInfo> all = new DataDrivenPagedCollection<IDocumentInfo>(new List<IDocumentInfo>(), pageDetail);
            all.TotalRows = 0;
            foreach (IDataDrivenModel model in models)
            {
                //copy filters
                List<DDQueryParameter> attributeFilters = new List<DDQueryParameter>();
                List<DDQueryJoin> joins = new List<DDQueryJoin>();

                // When linked items are excluded, each pass joins folder_document on
                // document_id_fk, so only items linked directly under a folder come back; the
                // shortcut pass points the join at the shortcut table.
                if (!includeLinked)
                {
                    DDQueryJoin join = new DDQueryJoin("folder_document", "document_id_fk");
                    if (model == shortcutModel)
                    {
                        join.JoineeTableName = shortcutModel.SqlName;
                    }
                    joins.Add(join);
                }

                foreach (DDQueryParameter parameter in filters)
                {
                    // Each filter column is resolved against the document model first and then the
                    // shortcut model.
                    IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute(parameter.Column, documentModel, false);
                    if (attribute == null)
                    {
                        attribute = EntityUtil.GetAttribute(parameter.Column, shortcutModel, false);
                    }

                    if (attribute == null)
                        continue;

                    //if the lookup is over shortcut, the DOCUMENTID is target id
                    if (model == shortcutModel && filters.IndexOf(parameter) == 0)
                    {
                        IDataDrivenAttributeModel docIdAttribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.TARGETDOCUMENTID, shortcutModel, false);
                        if (docIdAttribute == null)
                            continue;
                        // For the shortcut pass, the first filter also puts a join on the shortcut
                        // table's target id at the front of the join list.
                        joins.Insert(0, new DDQueryJoin(shortcutModel.SqlName, docIdAttribute.SqlName, string.Empty, null));
                    }

                    // The copied filter keeps the caller's value and operators but uses the
                    // attribute's SqlName as its column.
                    attributeFilters.Add(new DDQueryParameter(attribute.SqlName, parameter.Value, parameter.BoolOp, parameter.ComparisonOp));
                }
                        
                IDataDrivenAttributeModel attr = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.DELETED, model, false);
                if (attr != null && !includeDeleted)
                {
                    // Reached only when includeDeleted is false, so the filter is deleted = false.
                    attributeFilters.Add(new DDQueryParameter(attr.SqlName, includeDeleted, " AND ", " = "));
                }

                List<string> attribs = null;
                if (attributes != null)
                {
                    // attribs is the caller's list itself, not a copy; the shortcut pass below
                    // appends the target id name to it and it stays there.
                    attribs = attributes;
                }

                if (attribs != null && model == shortcutModel)
                {
                    IDataDrivenAttributeModel atr = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.TARGETDOCUMENTID, shortcutModel, false);
                    if (!attribs.Contains(atr.Name, StringComparer.CurrentCultureIgnoreCase))
                    {
                        attribs.Add(atr.Name);
                    }
                }


                // Both passes query through documentModel; the shortcut pass differs only by its
                // joins, filters and attribute list.
                var col = DataDrivenEntityPersistence.Instance.FindAll<IDocumentInfo>(documentModel, attributeFilters, joins, attribs, 
                    model == documentModel ? pageDetail : null, new ConcurrentDictionary<int, IInfo>(), false, true, includeDeleted, true);
                all.AddRange(col);
                // pageDetail is null on this path, so each pass adds its own item count, and
                // TotalRows ends as documents plus shortcuts found.
                all.TotalRows += model == documentModel && pageDetail != null ? pageDetail.TotalRows : col.Values.Count;
            }
                       

            if ( pageDetail != null)
                pageDetail.TotalRows = all.TotalRows;

            return all;
        }

        /// <summary>
        /// Turns filters into a WHERE clause for one model and adds any needed SqlParameters to
        /// command. AND terms and OR terms are grouped apart and joined as "(AND terms) AND (OR
        /// terms)".
        /// </summary>
        string Parameters(IDataDrivenModel model, List<DDQueryParameter> parameters, bool includeDeleted, SqlCommand command)
        {
            if (parameters == null)
            {
                parameters = new List<DDQueryParameter>();
            }

            // When deleted items are excluded, a deleted = false AND filter is added unless one is
            // already present.
            if ( !includeDeleted)
            {
                string attr = "deleted";
                if (!string.IsNullOrWhiteSpace(attr))
                {
                    // found stays true unless some parameter already targets the deleted column,
                    // compared without case. The filter is added to the caller's list, so a second
                    // call with that same list sees it and adds none.
                    bool found = true;
                    foreach (DDQueryParameter p in parameters)
                    {
                        if (String.Compare(p.Column, attr, true) == 0)
                        {
                            found = false;
                            break;
                        }
                         
                    }
                    if (found)
                    {
                        parameters.Add(new DDQueryParameter(attr, false, " AND ", " = "));
                    }
                }
            }
            

            // WHERE is written whenever the list is non-empty, which after the step above includes
            // a list holding only the added deleted filter.
            StringBuilder where = new StringBuilder();
            if (parameters.Count > 0)
            {
                where.Append(" WHERE ");
            }
            StringBuilder and = new StringBuilder();
            StringBuilder or = new StringBuilder();

            List<DDQueryParameter> andList = new List<DDQueryParameter>();
            List<DDQueryParameter> orList = new List<DDQueryParameter>();

            if (parameters != null && parameters.Count > 0)
            {
                foreach (DDQueryParameter parameter in parameters)
                {
                    // Anything whose BoolOp is not " AND ", compared without case, goes to the OR
                    // group.
                    if (String.Compare(parameter.BoolOp, " AND ", true) == 0)
                    {
                        andList.Add(parameter);
                    }
                    else
                    {
                        orList.Add(parameter);
                    }
                }

                // Each builder is paired with its list, so one loop fills both groups.
                Dictionary<StringBuilder, List<DDQueryParameter>> dict = new Dictionary<StringBuilder, List<DDQueryParameter>>();
                dict[and] = andList;
                dict[or] = orList;
                

                foreach (StringBuilder builder in dict.Keys)
                {
                    for (int i = 0; i < dict[builder].Count; i++)
                    {
                        // The first term of each group gets no operator; each later term is
                        // prefixed with its own BoolOp.
                        if (builder.Length > 0)
                        {
                            builder.Append(dict[builder][i].BoolOp);
                        }

                        IDataDrivenAttributeModel attribute = null;
                        IDataDrivenModel m = model;
                        if (attribute == null)
                        {
                            attribute = EntityUtil.GetAttribute(dict[builder][i].Column, m, false);
                        }

                        // Attributes with an SQL class name are written as [table].[column] op
                        // @name and bound through a parameter.
                        if (attribute != null && attribute.SqlClass != null &&
                            !string.IsNullOrEmpty(attribute.SqlClass.ClassName))
                        {
                            string tableName = m.SqlName;
                            // The table defaults to the model's own. If a linked model, skipping
                            // those with no SqlName or marked accounts.table, lists this
                            // attribute, that model's table is used instead.
                            foreach (string modelId in m.ModelAttributeTable.Keys)
                            {
                                IDataDrivenModel attributeModel = DDMdlCache.Instance.GetModel(modelId);
                                if (attributeModel == null || string.IsNullOrWhiteSpace(attributeModel.SqlName) ||
                                    attributeModel.Attributes.GetBoolean("accounts.table", false))
                                {
                                    continue;
                                }

                                if (m.ModelAttributeTable[modelId].Contains(attribute.Name))
                                {
                                    tableName = attributeModel.SqlName;
                                    break;
                                }
                            }

                            builder.AppendFormat("[{0}].[{1}]", tableName, attribute.SqlName);
                            builder.Append(dict[builder][i].ComparisonOp);
                            // The parameter name is the attribute's SqlName plus the index within
                            // its group, for example @name0. A name already on the command is not
                            // added again, so the value bound first is the one used.
                            builder.AppendFormat("@{0}{1}", attribute.SqlName, i);

                            ISqlTypeFactory factory = SqlTypeFactoryCache.Instance[attribute];
                            if (factory == null)
                                continue;

                            IDataDrivenAttribute idModelAtr = new DataDrivenAttribute(m.ID, attribute);
                            idModelAtr.Value = dict[builder][i].Value;
                            SqlParameter param = factory.ToSqlParameter(idModelAtr);
                            param.ParameterName = string.Format("@{0}{1}", attribute.SqlName, i);
                            if (!command.Parameters.Contains(param.ParameterName))
                            {
                                command.Parameters.Add(param);
                            }
                        }
                        else
                        {
                            // Other columns become literals joined with "=" whatever the
                            // ComparisonOp: true becomes 1 and false 0, strings are quoted after
                            // single and double quotes are removed, and DateTime values are quoted
                            // in their default text form.
                            object val = dict[builder][i].Value;
                            string valp = val == null ? string.Empty : val.ToString();
                            if (val is bool)
                                valp = ((bool)val) ? "1" : "0";
                            else if ( val is string)
                                valp = string.Format("'{0}'", val.ToString().Replace("'", string.Empty).Replace("\"", string.Empty));
                            else if (val is DateTime)
                                valp = string.Format("'{0}'", val);

                            builder.AppendFormat(" [{0}].[{1}]={2}", m.SqlName, dict[builder][i].Column, valp);
                        }
                    }
                }
            }

            // With an AND term a and OR terms b and c the result is " WHERE (a) AND (b OR c)";
            // with only OR terms it is " WHERE (b OR c)".
            if (and.Length > 0)
            {
                where.AppendFormat("({0})", and);
            }
            if (and.Length > 0 && or.Length > 0)
            {
                where.Append(" AND ");
            }
            if (or.Length > 0)
            {
                where.AppendFormat("({0})", or);
            }

            return where.ToString();
        }


        /// <summary>
        /// Builds one page of documents and shortcuts with a ROW_NUMBER common table expression,
        /// then loads the full entities for just the ids on that page. The CTE is the union of a
        /// document half and a shortcut half. Each half numbers its own rows by the same order
        /// column, and the final select numbers the rows of both halves together and applies the
        /// page window to that numbering.
        /// </summary>
        DataDrivenPagedCollection<IDocumentInfo> GetPagedDocuments(List<DDQueryParameter> filters, List<string> attributes,
            DataDrivenPageDetail pageDetail, bool includeDeleted, bool includeLinked)
        {
            // support with cte (common table expression) SQL 2008
            // use row_number to support paginate
            StringBuilder sqlText = new StringBuilder();
            // The order column is the page's OrderByAttribute, or name when that is blank. An
            // attribute that is missing or has no SqlName also falls back to name, and with no
            // name attribute at all the method returns null.
            string attr = !string.IsNullOrWhiteSpace(pageDetail.OrderByAttribute) ? pageDetail.OrderByAttribute : "name";
            IDataDrivenAttributeModel orderByAttribute = EntityUtil.GetAttribute(attr, documentModel, false);
            if (orderByAttribute == null || string.IsNullOrWhiteSpace(orderByAttribute.SqlName))
            {
                orderByAttribute = EntityUtil.GetAttribute("name", documentModel, false);
                if (orderByAttribute == null)
                    return null;
            }

            // One command collects the parameters from both Parameters calls, and the count and
            // page queries both run on it.
            SqlCommand cmd = new SqlCommand();
            // Document half: a null target_id_fk marks these rows as documents when the results
            // are read back.
            sqlText.Append(string.Format("with _cte_ as (select distinct document.id as docid, document.[{0}], " +
                "row_number() over(order by document.[{0}] {1}) as _PageRowNumber, null as target_id_fk  from document ",
            orderByAttribute.SqlName, pageDetail.Ascending ? "asc" : "desc"));
            // Excluding linked items keeps only documents that have a row in folder_document.
            if (!includeLinked)
            {
                sqlText.Append(" inner join folder_document on document.id = folder_document.document_id_fk ");
            }

            // The document half's WHERE is built for documentModel and may add deleted = false to
            // filters itself.
            sqlText.Append(Parameters(documentModel, filters, includeDeleted, cmd));
            // UNION rather than UNION ALL removes rows that are equal across both halves.
            sqlText.Append(" union ");
            sqlText.Append(string.Format("select distinct document_shortcut.id as docid, document.[{0}], " +
                "row_number() over(order by document.[{0}] {1}) as _PageRowNumber, target_id_fk  from document ",
            orderByAttribute.SqlName, pageDetail.Ascending ? "asc" : "desc"));

            // The shortcut half joins document to document_shortcut on target_id_fk, and its docid
            // is the shortcut's own id.
            sqlText.Append("left join document_shortcut on DOCUMENT_SHORTCUT.target_id_fk = document.id");

            // The shortcut half's WHERE is built from the same filters against shortcutModel;
            // parameter names it shares with the document half keep their first bound value.
            sqlText.Append(Parameters(shortcutModel, filters, includeDeleted, cmd));
            // The count text closes the CTE and counts its rows; it is captured before the page
            // selection is appended.
            string countText = string.Format("{0}) select distinct count(*) from _cte_", sqlText.ToString());
            // Worked example: StartRowIndex 20 and MaxRows 10 select _GlobalRowNumber 21 through
            // 30, which is the third page of ten. _GlobalRowNumber numbers the rows of both halves
            // together in the final order.
            sqlText.Append(string.Format(") select _pg_.docid, _pg_.target_id_fk, _pg_._GlobalRowNumber from (select _cte_.docid, _cte_.target_id_fk, row_number() over(order by _cte_.[{0}] {3}) as _GlobalRowNumber from _cte_) as _pg_ where _GlobalRowNumber " +
                "between {1} and {2} order by _GlobalRowNumber",
                orderByAttribute.SqlName, pageDetail.StartRowIndex + 1, pageDetail.StartRowIndex + pageDetail.MaxRows, pageDetail.Ascending ? "asc" : "desc"));

            List<DDQueryParameter> documentIds = new List<DDQueryParameter>();
            List<DDQueryParameter> shortCutIds = new List<DDQueryParameter>();
            int count = 0;
            using (SqlConnection cn = ConnectionManager.NewConnection)
            {
                using (cmd)
                {
                    // The command runs on a connection of its own, opened here and closed after
                    // both readers.
                    cmd.Connection = ConnectionManager.NewConnection;
                    cmd.CommandText = countText;
                    cmd.Connection.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    // The count read becomes TotalRows; no row gives 0.
                    count = reader.Read() ? (int)reader[0] : 0;
                    reader.Close();
                    cmd.CommandText = sqlText.ToString();
                    reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // A DBNull target_id_fk marks a document row; any other value marks a
                        // shortcut, whose docid is the shortcut id.
                        List<DDQueryParameter> ids = reader["target_id_fk"] is DBNull ? documentIds : shortCutIds;
                        ids.Add(new DDQueryParameter("id", (int)reader["docid"], " OR ", " = "));
                    }
                    reader.Close();
                    cmd.Connection.Close();
                }
            }

            //map our parameters to each model
            Dictionary<IDataDrivenModel, List<DDQueryParameter>> map = new Dictionary<IDataDrivenModel, List<DDQueryParameter>>();
            // Only models with at least one id on the page are loaded.
            if (documentIds.Count > 0) map[documentModel] = documentIds;
            if (shortCutIds.Count > 0) map[shortcutModel] = shortCutIds;

            DataDrivenPagedCollection<IDocumentInfo> all = new DataDrivenPagedCollection<IDocumentInfo>(new List<IDocumentInfo>(), pageDetail);
            // TotalRows comes from the count query, not from the items loaded for this page.
            all.TotalRows = count;
            foreach (IDataDrivenModel m in map.Keys)
            {
                //copy filters
                
                List<DDQueryParameter> attributeFilters = new List<DDQueryParameter>();
                List<DDQueryJoin> joins = new List<DDQueryJoin>();

                // The folder_document join is repeated in the load so the same linked-item rule
                // applies.
                if ( !includeLinked )
                {
                     DDQueryJoin join = new DDQueryJoin("folder_document", "document_id_fk");
                     if (m == shortcutModel)
                     {
                         join.JoineeTableName = shortcutModel.SqlName;
                     }
                    joins.Add(join);
                }
                
                // The filters here are the id equalities read from the page, joined by OR.
                foreach (DDQueryParameter parameter in map[m])
                {
                    IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute(parameter.Column, documentModel, false);
                    if (attribute == null)
                    {
                        attribute = EntityUtil.GetAttribute(parameter.Column, shortcutModel, false);
                    }

                    if (attribute == null)
                        continue;

                    //if the lookup is over shortcut, the DOCUMENTID is target id
                    if (m == shortcutModel && filters.IndexOf(parameter) == 0)
			        {
				        IDataDrivenAttributeModel docIdAttribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.TARGETDOCUMENTID, shortcutModel, false);
				        if (docIdAttribute == null)
					        continue;
				        joins.Insert(0, new DDQueryJoin(shortcutModel.SqlName, docIdAttribute.SqlName, string.Empty, null));
			        }
					
                    attributeFilters.Add(new DDQueryParameter(attribute.SqlName, parameter.Value, parameter.BoolOp, parameter.ComparisonOp));
                }
                        
                // When deleted items are excluded, the load also filters deleted = false for this
                // model.
                IDataDrivenAttributeModel deletedAttribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.DELETED, m, false);
                if (deletedAttribute != null && !includeDeleted)
                {
                    attributeFilters.Add(new DDQueryParameter(deletedAttribute.SqlName, includeDeleted, " AND ", " = "));
                }
                List<string> attribs = null;
                if (attributes != null )
                {
                    // attribs is the caller's list, and the shortcut branch may append the target
                    // id name to it.
                    attribs = attributes;
                }

                if (attribs != null && m == shortcutModel)
                {
                    IDataDrivenAttributeModel atr = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.TARGETDOCUMENTID, shortcutModel, false);
                    if (!attribs.Contains(atr.Name, StringComparer.CurrentCultureIgnoreCase))
                    {
                        attribs.Add(atr.Name);
                    }
                }

                DataDrivenPagedCollection<IDocumentInfo> coll = new DataDrivenPagedCollection<IDocumentInfo>();
                // Shortcut entities are loaded through FindAllShortCuts. Their id filters are
                // first renamed to the shortcut id role, and a filter on the shortcut's own
                // deleted flag is added when deleted items are excluded.
                if (m.ID.Equals("oe.docshortcut"))
                {
                  // Ids are moved to the shortcut id role so that FindAllShortCuts filters on the
                  // shortcut's own id.
                  foreach (var item in attributeFilters)
                  {
                    if (item.Column == KnownDocumentAttributeRoles.ID)
                      item.Column = KnownDocumentAttributeRoles.SHORTCUTDOCID;
                  }
                  if (!includeDeleted)
                    attributeFilters.Add(new DDQueryParameter(KnownDocumentAttributeRoles.SHORTCUTDOCDELETED, includeDeleted, " AND ", " = "));
                  // FindAllShortCuts gets no joins and no page detail; the page was already chosen
                  // by the ROW_NUMBER query.
                  coll = DataDrivenEntityPersistence.Instance.FindAllShortCuts<IDocumentInfo>(m, attributeFilters, attribs, null);
                }
                else
                {
                  // Only ids on the page are filtered, so the page detail passed here is null and
                  // no paging is applied again.
                  coll = DataDrivenEntityPersistence.Instance.FindAll<IDocumentInfo>(m, attributeFilters, joins, attribs,
                      null, new ConcurrentDictionary<int, IInfo>(), false, true, includeDeleted, true);
                }
             
                all.AddRange(coll);
            }

            // pageDetail is required on this path, so its TotalRows always receives the count.
            if (pageDetail != null)
                pageDetail.TotalRows = all.TotalRows;

            return all;
        }

        /// <summary>
        /// Takes the highest version row id of the document, not the highest version number. With
        /// no version rows MAX yields DBNull and INVALID_ID is returned.
        /// </summary>
        public int GetLatestVersionId(int documentId)
        {
            using (SqlConnection cn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
                {
                    cmd.Connection.Open();
                    cmd.CommandText = string.Format("SELECT MAX([id]) AS [id] FROM [DOCUMENT_VERSION] WHERE [document_id_fk]={0}", documentId);
                    int newId = InfoBase.INVALID_ID;
                    object returnValue = cmd.ExecuteScalar();
                    if(!returnValue.Equals(System.DBNull.Value))
                        newId = (int)returnValue;
                    cmd.Connection.Close();

                    return newId;
                }
            }
        }

        /// <summary>
        /// With BOTH, the two queries run separately and their results are
        /// appended. A document matching both ranges appears twice.
        /// </summary>
        public List<IDocumentInfo> GetDocuments(DateTime fromDateTime, DateTime toDateTime, DocumentTime docTime)
        {
            // The map holds one filter list per requested time; each list becomes one FindAll
            // call.
            List<IDocumentInfo> docList = new List<IDocumentInfo>();
            Dictionary<DocumentTime, List<DDQueryParameter>> map = new Dictionary<DocumentTime, List<DDQueryParameter>>();

            IDataDrivenAttributeModel attribute = null;
            // CREATED and BOTH add a created range inclusive at both ends, plus a non-deleted
            // filter.
            if ((docTime == DocumentTime.CREATED) || (docTime == DocumentTime.BOTH))
            {
                List<DDQueryParameter> createParas = new List<DDQueryParameter>();

                attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.CREATED, documentModel, false);
                createParas.Add(new DDQueryParameter(attribute.SqlName, fromDateTime, " AND ", " >= "));
                createParas.Add(new DDQueryParameter(attribute.SqlName, toDateTime, " AND ", " <= "));
                attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.DELETED, documentModel, false);
                createParas.Add(new DDQueryParameter(attribute.SqlName, false, " AND ", " = "));
                map[DocumentTime.CREATED] = createParas;
            }

            // MODIFIED and BOTH add the same inclusive range on modified.
            if ((docTime == DocumentTime.MODIFIED) || (docTime == DocumentTime.BOTH))
            {
                List<DDQueryParameter> modifyParas = new List<DDQueryParameter>();

                attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.MODIFIED, documentModel, false);
                modifyParas.Add(new DDQueryParameter(attribute.SqlName, fromDateTime, " AND ", " >= "));
                modifyParas.Add(new DDQueryParameter(attribute.SqlName, toDateTime, " AND ", " <= "));
                attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.DELETED, documentModel, false);
                modifyParas.Add(new DDQueryParameter(attribute.SqlName, false, " AND ", " = "));
                map[DocumentTime.MODIFIED] = modifyParas;
            }

            // Results are appended without merging, so BOTH can return a document twice.
            foreach (List<DDQueryParameter> queryList in map.Values)
            {
                docList.AddRange(DataDrivenEntityPersistence.Instance.FindAll<IDocumentInfo>(documentModel, queryList, null, null, 
                    new ConcurrentDictionary<int, IInfo>(), false));
            }

            return docList;
        }

        /// <summary>
        /// True only when a row with this id has deleted = 1; an unknown id gives false. Errors are
        /// logged and rethrown as CMSException.
        /// </summary>
        public bool IsDeleted(int documentId)
        {
            using (SqlConnection cn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
                {
                    cmd.CommandText = string.Format("SELECT [document].[id] FROM [document] WHERE [document].[id]={0} AND [document].[deleted] = 1", documentId);
                    try
                    {
                        cmd.Connection.Open();
                        SqlDataReader r = cmd.ExecuteReader();
                        bool isDeleted = r.HasRows;
                        r.Close();
                        cmd.Connection.Close();
                        return isDeleted;
                    }
                    catch (Exception e)
                    {
                        string msg = string.Format("Failed to determine if document with id '{0}' was deleted.", documentId);
                        CMSLogger.Logger.Error(msg, e);
                        throw new CMSException(msg);
                    }
                }
            }
        }

        /// <summary>
        /// Resolves ddAttribute on the document model; an unknown attribute gives an empty list
        /// with no query. Without includeDeletedDocuments, deleted = false is added.
        /// </summary>
        public List<IDocumentInfo> GetDocumentsByDDAttribute(string ddAttribute, string value, bool includeDeletedDocuments)
        {
            List<DDQueryParameter> parameters = new List<DDQueryParameter>();

            IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute(ddAttribute, documentModel, false);
            if (attribute == null)
            {
                return new List<IDocumentInfo>();
            }
            parameters.Add(new DDQueryParameter(attribute.SqlName, value, " AND ", " = "));
            if (!includeDeletedDocuments)
            {
                attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.DELETED, documentModel, false);
                parameters.Add(new DDQueryParameter(attribute.SqlName, false, " AND ", " = "));
            }

            return DataDrivenEntityPersistence.Instance.FindAll<IDocumentInfo>(documentModel, parameters, null, null, 
                new ConcurrentDictionary<int, IInfo>(), false);
        }

        /// <summary>
        /// Resolves ddAttribute on the shortcut model; the deleted filter's column name comes from
        /// the document model's deleted attribute.
        /// </summary>
        public List<IDocumentInfo> GetDocumentShortcutsByDDAttribute(string ddAttribute, string value, bool includeDeletedDocuments)
        {
            List<DDQueryParameter> parameters = new List<DDQueryParameter>();

            IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute(ddAttribute, shortcutModel, false);
            if (attribute == null)
            {
                return new List<IDocumentInfo>();
            }
            parameters.Add(new DDQueryParameter(attribute.SqlName, value, " AND ", " = "));
            if (!includeDeletedDocuments)
            {
                attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.DELETED, documentModel, false);
                parameters.Add(new DDQueryParameter(attribute.SqlName, false, " AND ", " = "));
            }

            return DataDrivenEntityPersistence.Instance.FindAll<IDocumentInfo>(shortcutModel, parameters, null, null, 
                new ConcurrentDictionary<int, IInfo>(), false);
        }

        /// <summary>
        /// Hands the open reader to the entity layer, which builds the shortcut documents from it.
        /// </summary>
        public List<IDocumentInfo> GetShortcutDocuments(SqlDataReader reader)
        {
            return DataDrivenEntityPersistence.Instance.GetShortcutDocuments(reader);
        }

        /// <summary>
        /// Versions come back ordered by version number, each built by MakeVersionDocuments with
        /// the given document as parent.
        /// </summary>
        public List<IDocumentVersionInfo> GetDocumentVersions(IDocumentInfo documentInfo)
        {
            using (SqlConnection cn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
                {
                    cmd.CommandText = string.Format("SELECT * FROM [DOCUMENT_VERSION] WHERE [document_id_fk]={0} ORDER BY [version]", documentInfo.ID);
                    cmd.Connection.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    List<IDocumentVersionInfo> versions = MakeVersionDocuments(reader, documentInfo);
                    reader.Close();
                    cmd.Connection.Close();
                    return versions;
                }
            }
        }

		/// <summary>
		/// Selects document ids for the documents in the specified folder.
		/// </summary>
		public List<int> GetDocumentIdsByFolder(int folderId)
		{
			List<int> newDocIds = new List<int>();
			// -1 throws ArgumentNullException; any other id runs the query, and an empty folder
			// gives an empty list.
			if(folderId == -1)
			{
				throw new System.ArgumentNullException();
			}

			Stopwatch sw = Stopwatch.StartNew();

			try
			{
				using (SqlConnection cn = ConnectionManager.NewConnection)
				{
					using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
                    {
                        IDataDrivenAttributeModel deleted = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.DELETED, documentModel, false);
                        IDataDrivenAttributeModel id = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.ID, documentModel, false);
                        IDataDrivenAttributeModel folder = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.FOLDERID, documentModel, false);

                        // Selects ids of documents with deleted = 0 and the folder column equal to
                        // folderId, using the model's table and column names.
                        cmd.CommandText = string.Format("SELECT [{0}] FROM [{1}] WHERE [{2}] = 0 and [{3}]={4}", new[] {id.SqlName, documentModel.SqlName, deleted.SqlName, folder.SqlName, folderId.ToString()});
						cmd.Connection.Open();
						SqlDataReader reader = cmd.ExecuteReader();
						while ( reader.Read() )
							newDocIds.Add((int)reader["id"]);
						reader.Close();
						cmd.Connection.Close();
					}
				}
			}
			finally
			{
				// The elapsed time is logged in finally, so it is written even when the query
				// throws.
				CMSLogger.Logger.DebugFormat("DocMgmtSessionSingletonLite.GetDocumentIdsByFolder in " + sw.Elapsed.ToString());
			}

			return newDocIds;
		}

        /// <summary>
        /// Both dates are required; a null one throws on .Value. Rows are versions whose timestamp
        /// lies in the range inclusive at both ends, for documents whose info id is not in
        /// dddocumentlibrary.
        /// </summary>
        public List<IDocumentVersionInfo> GetAllDocumentVersionsByDateRange(DateTime? fromDate, DateTime? toDate)
        {
            using (SqlConnection cn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
                {
                    cmd.CommandText = string.Format("SELECT DV.version, DV.id, DV.document_id_fk, DV.name, DV.size, DV.timestamp " +
                        "FROM [DOCUMENT_VERSION] DV INNER JOIN [DOCUMENT] D ON DV.document_id_fk = D.id  " +
                        "WHERE D.[info_id_fk] NOT IN (SELECT ID FROM [dddocumentlibrary]) AND DV.[timestamp]>={0} AND DV.[timestamp]<={1} " +
                        "ORDER BY DV.[version]", DateTimeUtil.ToDecimal(fromDate.Value), DateTimeUtil.ToDecimal(toDate.Value));
                    cmd.Connection.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    // Each row also loads its parent document through the master session; see
                    // MakeVersionDocumentsForPurging.
                    List<IDocumentVersionInfo> versions = MakeVersionDocumentsForPurging(reader);
                    reader.Close();
                    cmd.Connection.Close();
                    return versions;
                }
            }
        }

        /// <summary>
        /// Returns those given ids that appear as a parent in document_document. A null or empty
        /// list returns an empty list without a query.
        /// </summary>
        public List<int> GetDocumentWithChildren(List<int> documentIds)
        {
            if (documentIds == null || documentIds.Count == 0)
            {
                return new List<int>();
            }

            List<int> docIdsWithChild = new List<int>();
            using (SqlConnection cn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
                {
                    StringBuilder where = new StringBuilder();
                    // Ids 4 and 9 produce "[parent_id_fk]=4 OR [parent_id_fk]=9"; if only 9 has
                    // children, the result is [9].
                    foreach (int docId in documentIds)
                    {
                        if (where.Length > 0)
                        {
                            where.Append(" OR ");
                        }
                        where.AppendFormat("[parent_id_fk]={0}", docId);
                    }

                    cmd.CommandText = string.Format("SELECT DISTINCT [parent_id_fk] as [id] FROM [document_document] WHERE {0}", where.ToString());
                    cmd.Connection.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        docIdsWithChild.Add((int)reader["id"]);
                    }
                    reader.Close();
                    cmd.Connection.Close();
                }
            }

            return docIdsWithChild;
        }

        /// <summary>
        /// Returns the parent from the first matching link row, -1 when there is none, and
        /// INVALID_ID when documentId is INVALID_ID or the query fails; failures are logged, not
        /// thrown.
        /// </summary>
        public int GetParentDocumentId(int documentId)
        {
            if (documentId == InfoBase.INVALID_ID)
            {
                return InfoBase.INVALID_ID;
            }
            int rtn = InfoBase.INVALID_ID;
            try
            {
                using (SqlConnection cn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
                    {
                        cmd.CommandText = string.Format("SELECT [parent_id_fk] FROM [document_document] WHERE [child_id_fk]={0}", documentId);
                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();

                        // -1 if there is no parent id
                        rtn = reader.Read() == true ? (int)reader["parent_id_fk"] : -1;
                        reader.Close();
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
            return rtn;
        }

        public IDocumentInfo GetParentDocument(int documentId)
        {
            DDQueryJoin join = new DDQueryJoin("document_document", "parent_id_fk");
            join.Where = "[child_id_fk]=@id";
            join.WhereParameter = new SqlParameter("@id", System.Data.SqlDbType.Int);
            join.WhereParameter.Value = documentId;

            IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.DELETED, documentModel, false);
            DDQueryParameter p = new DDQueryParameter(attribute.SqlName, false, " AND ", " = ");            

            List<IDocumentInfo> list = DataDrivenEntityPersistence.Instance.FindAll<IDocumentInfo>(documentModel, new List<DDQueryParameter> { p },
                new List<DDQueryJoin> { join }, null, new ConcurrentDictionary<int, IInfo>(), false);

            return list.Count == 0 ? null : list[0];
        }

        /// <summary>
        /// Looks up a non-deleted document by its cloud unique id and returns the first match or
        /// null.
        /// </summary>
        public IDocumentInfo GetDocumentByUniqueID(Guid uniqueId)
        {
            IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.DELETED, documentModel, false);
            DDQueryParameter p = new DDQueryParameter(attribute.SqlName, false, " AND ", " = ");

            attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.CLOUDUNIQUE, documentModel, false);
            DDQueryParameter cu = new DDQueryParameter(attribute.SqlName, uniqueId, " AND ", " = ");

            List<IDocumentInfo> list = DataDrivenEntityPersistence.Instance.FindAll<IDocumentInfo>(DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT),
                new List<DDQueryParameter> { p, cu }, null, null, new ConcurrentDictionary<int, IInfo>(), false);

            return list.Count == 0 ? null : list[0];
        }

        /// <summary>
        /// Searches through the interface's GetDocuments for the folder id and name filters,
        /// excluding deleted items and including linked ones. True when documents or shortcuts
        /// match.
        /// </summary>
        public bool ContainsDocument(int folderId, string documentName)
        {
            return (this as IDocumentDataTier).GetDocuments(
                new List<DDQueryParameter>
				{
                    new DDQueryParameter(KnownDocumentAttributeRoles.FOLDERID, folderId),
					new DDQueryParameter(KnownDocumentAttributeRoles.NAME, documentName)
				},
                null, null, false, true).Values.Count != 0;
        }

        /// <summary>
        /// Inserts one parent-to-child link; failures are logged and rethrown as CMSException.
        /// </summary>
        public void AddChildDocument(int parentDocId, int childDocId)
        {
            try
            {
                using (SqlConnection cn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
                    {
                        cmd.CommandText = string.Format(ADD_DOC_TO_DOC_TEXT, parentDocId, childDocId);
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                string msg = "Failed to add document to another document.";
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// Deletes the one parent-to-child link named; failures become CMSException.
        /// </summary>
        public void RemoveChildDocument(int parentDocId, int childDocId)
        {
            try
            {
                using (SqlConnection cn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
                    {
                        cmd.CommandText = string.Format("DELETE FROM [DOCUMENT_DOCUMENT] WHERE [parent_id_fk]={0} AND [child_id_fk]={1}", parentDocId, childDocId);
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                string msg = "Failed to delete document relationship.";
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// Removes every parent link of the child, leaving any folder links in place.
        /// </summary>
        public void RemoveAllParentDocRelationships(int childDocId)
        {
            try
            {
                using (SqlConnection cn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
                    {
                        cmd.CommandText = string.Format("DELETE FROM [DOCUMENT_DOCUMENT] WHERE [child_id_fk]={0}", childDocId);
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                string msg = "Failed to delete document relationship.";
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// Removes every folder link of the document, leaving any parent-document links in place.
        /// </summary>
        public void RemoveAllParentFolderRelationships(int childDocId)
        {
            try
            {
                using (SqlConnection cn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
                    {
                        cmd.CommandText = string.Format("DELETE FROM [FOLDER_DOCUMENT] WHERE [document_id_fk]={0}", childDocId);
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                string msg = "Failed to delete folder relationship for child-" + childDocId;
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// Finds child ids in document_document, direct ones or every level below, keeps those
        /// whose document or shortcut row is not deleted, then loads them through GetDocuments.
        /// </summary>
        public List<IDocumentInfo> GetChildDocuments(int parentDocumentId, bool recursive)
        {
            List<DDQueryParameter> parameters = new List<DDQueryParameter>();

            using (SqlConnection cn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
                {
                    StringBuilder sql = new StringBuilder();
                    if (recursive)
                    {
                        // The recursive CTE starts from the parent's direct links and follows each
                        // child as a new parent. For links 1→2 and 2→3 with parent 1, t1 holds
                        // (1,2) and (2,3), so ids 2 and 3 come back.
                        sql.AppendFormat("WITH t1 (parent_id_fk, child_id_fk) AS (SELECT parent_id_fk, child_id_fk from [document_document] WHERE parent_id_fk = {0} ", parentDocumentId);
                        sql.AppendFormat("UNION ALL SELECT t2.parent_id_fk, t2.child_id_fk FROM [document_document] AS t2, t1 where t2.parent_id_fk = t1.child_id_fk) ");
                        sql.AppendFormat("SELECT [id] FROM [{0}] INNER JOIN [T1] ON [{0}].[ID] = [T1].child_id_fk WHERE [{0}].[deleted]=0 ", documentModel.SqlName);
                        sql.AppendFormat("UNION ALL SELECT [id] FROM [{0}] INNER JOIN [T1] ON [{0}].[ID] = [T1].child_id_fk WHERE [{0}].[deleted]=0", shortcutModel.SqlName);
                    }
                    else
                    {
                        // Direct children only: document ids and shortcut ids whose link row names
                        // this parent.
                        sql.AppendFormat("SELECT [id] FROM [{0}] INNER JOIN [DOCUMENT_DOCUMENT] ON [{0}].[id]=[DOCUMENT_DOCUMENT].[child_id_fk] WHERE [{0}].deleted=0 ", documentModel.SqlName);
                        sql.AppendFormat("AND [DOCUMENT_DOCUMENT].[parent_id_fk]={0}", parentDocumentId);
                        sql.AppendFormat("UNION ALL SELECT [id] FROM [{0}] INNER JOIN [DOCUMENT_DOCUMENT] ON [{0}].[id]=[DOCUMENT_DOCUMENT].[child_id_fk] WHERE [{0}].deleted=0 ", shortcutModel.SqlName);
                        sql.AppendFormat("AND [DOCUMENT_DOCUMENT].[parent_id_fk]={0}", parentDocumentId);
                    }

                    cmd.CommandText = sql.ToString();
                    try
                    {
                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            parameters.Add(new DDQueryParameter(KnownDocumentAttributeRoles.ID, reader["id"], " OR ", " = "));
                        }
                        reader.Close();
                        cmd.Connection.Close();
                    }
                    catch (Exception e)
                    {
                        string msg = "Failed to get child documents of document - " + parentDocumentId;
                        CMSLogger.Logger.Error(msg, e);
                        throw new CMSException(msg);
                    }
                }
            }

            // No child ids means no load query; otherwise one OR filter per id goes through the
            // non-paged GetDocuments.
            List<IDocumentInfo> docs = parameters.Count == 0 ? new List<IDocumentInfo>() : GetDocuments(parameters, null, null, false, true).Values;
            foreach (IDocumentInfo d in docs)
            {
                // Every result is given parentDocumentId as its parent, including deeper
                // descendants in recursive mode.
                d.ParentDocumentId = parentDocumentId;
            }

            return docs;
        }

        /// <summary>
        /// Relinks and updates a document or shortcut in one transaction. The old link is removed
        /// from its current parent document if it has one, otherwise from existingFolderId; the new
        /// link goes under toParentDocId, or under toFolderId when that is -1.
        /// </summary>
        public void Move(int documentId, int toFsId, int toInfoId, int existingFolderId, int toFolderId, int toParentDocId, bool moveShortcut)
        {
            List<string> commands = new List<string>();
            IDocumentInfo parentDoc = (this as IDocumentDataTier).GetParentDocument(documentId);
            if (parentDoc != null)
            {
                commands.Add(string.Format("DELETE FROM [DOCUMENT_DOCUMENT] WHERE [parent_id_fk]={0} AND [child_id_fk]={1}", parentDoc.ID, documentId));
            }
            else
            {
                commands.Add(string.Format(DELETE_FOLDER_TO_DOC_TEXT, existingFolderId, documentId));
            }

            //Add to folder or document
            if (toParentDocId == -1)
            {
                commands.Add(string.Format(ADD_DOC_TO_FOLDER_TEXT, toFolderId, documentId));
            }
            else
            {
                commands.Add(string.Format(ADD_DOC_TO_DOC_TEXT, toParentDocId, documentId));
            }

            //Move the document
            if (moveShortcut)
            {
                // Shortcut moves update only the fs_id value, info id and folder; no user is
                // stamped.
                commands.Add(string.Format(MOVE_SHORTCUT_DOC_COMMAND_TEXT, toFsId, toInfoId, toFolderId, documentId));
            }
            else
            {
                // Document moves need the thread principal to be a UserLogonContext for the
                // last-modified stamp.
                UserLogonContext ctx = Thread.CurrentPrincipal as UserLogonContext;
                commands.Add(string.Format(MOVE_DOC_COMMAND_TEXT, toFsId, toInfoId, toFolderId, ctx.UserId, documentId)); 
            }

            using (SqlConnection cn = ConnectionManager.NewConnection)
            {
                cn.Open();
                using (SqlTransaction transaction = cn.BeginTransaction())
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = cn;
                        cmd.Transaction = transaction;
                        foreach (string sql in commands)
                        {
                            cmd.CommandText = sql;
                            // A statement that changes no rows throws. Commit is then never
                            // reached, and disposing the transaction rolls back the statements
                            // already run.
                            if (cmd.ExecuteNonQuery() == 0)
                            {
                                throw new CMSException("Move of document did not work for sql - " + cmd.CommandText);
                            }
                        }
                    }

                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Updates the document's fs_id value, info id and folder and stamps the current user,
        /// without touching any link rows. Zero rows changed throws CMSException.
        /// </summary>
        public void MoveDocument(int documentId, int toFsId, int toInfoId, int toFolderId)
        {
            using (SqlConnection cn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                cn.Open();

                UserLogonContext ctx = Thread.CurrentPrincipal as UserLogonContext;
                string cmdText = string.Format(MOVE_DOC_COMMAND_TEXT, toFsId, toInfoId, toFolderId, ctx.UserId, documentId);

                using (SqlCommand cmd = new SqlCommand(cmdText, cn))
                {
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        throw new CMSException("Move of linked document did not work for sql - " + cmd.CommandText);
                    }
                }
            }
        }

        /// <summary>
        /// Requires a non-deleted document with the follow-up's FollowUpInfoID; otherwise false.
        /// Creation errors are logged and give false.
        /// </summary>
        public bool SetFollowUp(IFollowUpInfo followUpInfo)
        {
            List<int> ids = new List<int>();
            ids.Add(followUpInfo.FollowUpInfoID);
            List<IDocumentInfo> Docs = (this as IDocumentDataTier).Get(ids, false, null);
            if (Docs == null || Docs.Count == 0) return false;
            try
            {
                IFollowUpDataMgmtSession mgmtSess = (IFollowUpDataMgmtSession)SessionResolver.Resolve(typeof(IFollowUpDataMgmtSession), "FollowUpDataMgmtSession");
                return mgmtSess.Create(followUpInfo);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Reads ids of documents with an oe.doc follow-up for this user, then for each loads the
        /// non-deleted document, fetches its follow-up and copies it in. Each result needs to be a
        /// DocumentInfo for the copy.
        /// </summary>
        public ArrayList FindDocumentFollowUps(IUserInfo userInfo, DateTime start, DateTime end)
        {
            using (SqlConnection cn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                cn.Open();
                StringBuilder str = new StringBuilder();
                str.Append("SELECT [document].[id] from [document], [followup] WHERE [document].[id] = [followup].[info_id] AND [followup].[info_modelid]=");
                str.Append("'oe.doc' ");
                str.Append("AND followup.userid = ");
                str.Append(userInfo.ID);
                string cmdText = str.ToString();

                using (SqlCommand cmd = new SqlCommand(cmdText, cn))
                {
                    SqlDataReader reader = cmd.ExecuteReader();
                    ArrayList infoList = new ArrayList();
                    
                    while (reader.Read())
                    {
                        List<int> ids = new List<int>();
                        ids.Add((int)reader["id"]);
                        // Each document is loaded in a separate query while this reader stays open
                        // on its own connection.
                        List<IDocumentInfo> Docs = (this as IDocumentDataTier).Get(ids, false, null);
                        if (Docs != null && Docs.Count > 0)
                        {
                            IDocumentInfo docInfo = Docs[0];
                            IFollowUpDataMgmtSession mgmtSess = (IFollowUpDataMgmtSession)SessionResolver.Resolve(typeof(IFollowUpDataMgmtSession), "FollowUpDataMgmtSession");
                        
                            IFollowUpInfo followUpDoc = mgmtSess.GetFollowUpByID(docInfo.ID, docInfo.ModelId);
                            (docInfo as DocumentInfo).CopyFollowUp(followUpDoc);
                            infoList.Add(docInfo);
                        }
                    }
                    reader.Close();
                    return infoList;
                }
            }
        }

        /// <summary>
        /// Counts every document row of the case, deleted ones included, and sums their sizes.
        /// ISNULL makes the sum 0 when no rows match.
        /// </summary>
        public KeyValuePair<int, long> GetCaseDocumentCountAndSize(int caseId)
        {
            string commandText = string.Format("SELECT COUNT(*), ISNULL(SUM([size]), 0) FROM [document] WHERE [info_id_fk]={0}", caseId);

            using (SqlConnection cn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                cn.Open();
                using (SqlCommand cmd = new SqlCommand(commandText, cn))
                {
                    int count = 0;
                    long size = 0;
                    SqlDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        count = (int)reader[0];
                        size = (long)reader[1];
                    }

                    return new KeyValuePair<int, long>(count, size);
                }
            }
        }

        /// <summary>
        /// Counts non-deleted documents of the info whose owner_id_fk is not -1; no row from the
        /// reader gives 0.
        /// </summary>
        public int GetCheckedOutCount(int infoId)
        {
            string cmdText = string.Format("SELECT COUNT(*) FROM [document] WHERE [info_id_fk]={0} AND [owner_id_fk]!=-1 AND [deleted]=0", infoId);

            using (SqlConnection cn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                cn.Open();
                using (SqlCommand cmd = new SqlCommand(cmdText, cn))
                {
                    SqlDataReader reader = cmd.ExecuteReader();

                    if (reader.Read())
                    {
                        return (int)reader[0];
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Collects ids and names of documents and shortcuts with the old fs_id value and info id,
        /// and moves each table to the new fs_id value. Statements run one by one with no
        /// transaction.
        /// </summary>
        public Dictionary<int, string> MoveAllToNewFsId(int existingFsId, int existingInfoId, int newFsId)
        {
            Dictionary<int, string> docsMoved = new Dictionary<int, string>();
            string getStr = string.Format("SELECT [id], [name] FROM [document] WHERE [fs_id]={0} AND [info_id_fk]={1}", existingFsId, existingInfoId);
            string shortGetStr = string.Format("SELECT [id], [name] FROM [document_shortcut] WHERE [fs_id]={0} AND [info_id_fk]={1}", existingFsId, existingInfoId);

            string updateStr = string.Format("UPDATE [document] SET [fs_id]={0} where [fs_id]={1} AND [info_id_fk]={2}", newFsId, existingFsId, existingInfoId);
            string shortUpdateStr = string.Format("UPDATE [document_shortcut] SET [fs_id]={0} where [fs_id]={1} AND [info_id_fk]={2}", newFsId, existingFsId, existingInfoId);

            using (SqlConnection cn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                cn.Open();

                using (SqlCommand cmd = new SqlCommand(getStr, cn))
                {
                    SqlDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        // Documents and shortcuts share one dictionary keyed by id, so a shortcut
                        // with a document's id replaces that entry's name.
                        docsMoved[(int)reader["id"]] = (string)reader["name"];
                    }
                    reader.Close();
                }

                using (SqlCommand cmd = new SqlCommand(updateStr, cn))
                {
                    cmd.ExecuteNonQuery();
                }
                using (SqlCommand cmd = new SqlCommand(shortGetStr, cn))
                {
                    SqlDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        docsMoved[(int)reader["id"]] = (string)reader["name"];
                    }
                    reader.Close();
                }

                using (SqlCommand cmd = new SqlCommand(shortUpdateStr, cn))
                {
                    cmd.ExecuteNonQuery();
                }
            }

            return docsMoved;
        }

        /// <summary>
        /// Like MoveAllToNewFsId but also changes the info id; both selects run before both
        /// updates, and no transaction spans them.
        /// </summary>
        public Dictionary<int, string> MoveAll(int existingFsId, int existingInfoId, int newFsId, int newInfoId )
        {
            Dictionary<int, string> docsMoved = new Dictionary<int, string>();
            string getStr = string.Format("SELECT [id], [name] FROM [document] WHERE [fs_id]={0} AND [info_id_fk]={1}", existingFsId, existingInfoId);
            string shortGetStr = string.Format("SELECT [id], [name] FROM [document_shortcut] WHERE [fs_id]={0} AND [info_id_fk]={1}", existingFsId, existingInfoId);

            string updateStr = string.Format("UPDATE [document] SET [fs_id]={0}, [info_id_fk]={1} where [fs_id]={2} AND [info_id_fk]={3}", newFsId, newInfoId, existingFsId, existingInfoId);
            string shortUpdateStr = string.Format("UPDATE [document_shortcut] SET [fs_id]={0}, [info_id_fk]={1} where [fs_id]={2} AND [info_id_fk]={3}", newFsId, newInfoId, existingFsId, existingInfoId);

            using (SqlConnection cn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                cn.Open();

                string[] selects = { getStr, shortGetStr };
                foreach (string s in selects)
                {
                    using (SqlCommand cmd = new SqlCommand(s, cn))
                    {
                        SqlDataReader reader = cmd.ExecuteReader();

                        while (reader.Read())
                        {
                            docsMoved[(int)reader["id"]] = (string)reader["name"];
                        }
                        reader.Close();
                    }
                }

                string[] updates = { updateStr, shortUpdateStr };

                foreach (string s in updates)
                {
                    using (SqlCommand cmd = new SqlCommand(s, cn))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            return docsMoved;
        }

        /// <summary>
        /// Reads the acl of each listed document and parses it into a list. Ids without a document
        /// row are absent from the result; shortcuts are not read.
        /// </summary>
        public Dictionary<int, AccessControlList> GetAccessControlLists(List<int> documentIds)
        {
            Dictionary<int, AccessControlList> result = new Dictionary<int, AccessControlList>();

            //max number of parameters allowed by sql server on a query
            //however we split this between getting document(s) and shortcut(s)
            //so we should keep the number of parameters on each statement
            //down by half
            //the sqlclient has a hard limit of 2100 parameters per query
            List<List<int>> split = new List<List<int>>();
            List<int> current = new List<int>();
            split.Add(current);
            int i = 1;
            int max = 2100;
			// Ids are grouped into batches; each non-empty batch becomes one IN-list query on the
			// one open connection, and an empty input returns an empty dictionary.
			foreach (int aDocumentId in documentIds)
            {
                if (i == max)
                {
                    current = new List<int>();
                    split.Add(current);
                }
                i++;
                current.Add(aDocumentId);
			}

            using (SqlConnection cn = ConnectionManager.NewConnection)
            {
                cn.Open();
                foreach (List<int> batch in split)
                {
                    if (batch.Count == 0)
                        continue;

                    using (SqlCommand cmd = new SqlCommand(string.Format("SELECT id, acl FROM document WHERE id in ({0})", string.Join(",", batch)), cn))
                        {
                            using (SqlDataReader r = cmd.ExecuteReader())
                            {
                                while (r.Read())
                                {
                                    // A repeated id simply overwrites its earlier entry with the
                                    // same parsed list.
                                    result[(int)r["id"]] = AclPersistenceHelper.ToAccessControlList((string)r["acl"]);
                                }
                            }
                        }
                }

                cn.Close();

            }

            return result;
        }

        /// <summary>
        /// MakeVersionDocumentsForPurging checks if the document exists in the table and populates the docversion entry
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected List<IDocumentVersionInfo> MakeVersionDocumentsForPurging(SqlDataReader reader)
        {
            // Builds one version info per row and loads its parent document through the master
            // session, one call per row.
            List<IDocumentVersionInfo> vers = new List<IDocumentVersionInfo>();
            while (reader.Read())
            {
                int docId = (int) reader["document_id_fk"];
                IDocumentInfo docInfo = DocumentMgmtSessionSingleton.MasterSession.GetDocument(docId, null);
                DocumentVersionInfo version = new DocumentVersionInfo(docInfo);
                int versionNumber = (int)reader["version"];

                version.VersionId = (int)reader["id"];
                version.Name = (string)reader["name"];
                version.Version = versionNumber;
                version.Size = (long)reader["size"];
                // The decimal timestamp is turned back into a DateTime with
                // DateTimeUtil.ToDateTime, the inverse of the ToDecimal used on insert.
                version.Modified = DateTimeUtil.ToDateTime((decimal)reader["timestamp"]);

                vers.Add(version);
            }

            return vers;
        }

        /// <summary>
        /// Builds one version info per row with docInfo as parent; rows follow the reader's order.
        /// </summary>
        protected List<IDocumentVersionInfo> MakeVersionDocuments(SqlDataReader reader, IDocumentInfo docInfo)
        {
            List<IDocumentVersionInfo> vers = new List<IDocumentVersionInfo>();
            while (reader.Read())
            {
                DocumentVersionInfo version = new DocumentVersionInfo(docInfo);
                int versionNumber = (int)reader["version"];

                // If the version download is not the latest then we don't need to lock/unlock
                if (docInfo.Version != versionNumber)
                {
                    // Versions other than the document's current one get owner -1 and an empty
                    // machine, so only the current version reports who holds the document.
                    version.Owner = -1;
                    version.OwnerMachine = string.Empty;
                }

                version.VersionId = (int)reader["id"];
                version.Name = (string)reader["name"];
                version.Version = versionNumber;
                version.Size = (long)reader["size"];
                version.Modified = DateTimeUtil.ToDateTime((decimal)reader["timestamp"]);

                vers.Add(version);
            }

            return vers;
        }
    }
}
