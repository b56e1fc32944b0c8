/*
 * Runs the document-assembly operations of a server session, mostly by handing each one to another
 * part. Tag reads and compiles go to the file-type handler that
 * DocumentAssemblyFileTypeHandlerManager picks for a document. Document storage goes to
 * DocumentMgmtSessionSingleton.MasterSession, kept tags to DocumentTagUtil's session, assembly to
 * AssembledDocumentFactory, and extra tags to the loaded tag source plugins. Changing or deleting
 * a template purges its kept tags. Usage rows are plain SQL against document_usage, which
 * ComponentStartupPhase1 must create before GetUsageByDocumentId or SaveUsage runs, and the Raw
 * methods carry tag lists as compressed serialised bytes through ZipUtil.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CMS.Business.Archive.Util;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Business.Plugin;
using CMS.Business.Tag.Language;
using CMS.Business.Util;
using CMS.Data;

namespace CMS.Business.Archive
{
    /// <summary>
    /// Server session "DocumentAssemblyMgmtSession": the tags of library documents read by their
    /// file-type handlers, and of the tag source plugins for a record; a template's compile and
    /// delete; tag renames written into the Word templates of libraries; documents assembled from
    /// templates into a record's folder by AssembledDocumentFactory; the use of a library document
    /// by a user (table document_usage, created on startup when missing).
    /// </summary>
    public class DocumentAssemblyMgmtSession : AMgmtSession, IDocumentAssemblyMgmtSession
    {
        public const string SESSION_NAME = "DocumentAssemblyMgmtSession";

        /// <summary>
        /// Holds the tag source plugins that GetAdditionalTags asks in turn, typed by
        /// ITagSourcePlugin.
        /// </summary>
        private readonly PluginManager<ITagSourcePlugin> tagSources = new PluginManager<ITagSourcePlugin> { PluginType = typeof(ITagSourcePlugin) };

        public override string Name
        {
            get { return SESSION_NAME; }
        }

        public override bool ComponentStartupPhase1()
        {
            // The table is created only when it is missing, so an existing document_usage and its
            // rows are kept. The method always reports success, and a failing CREATE throws out of
            // startup instead.
            if (!SqlUtil.VerifyTableExists("document_usage"))
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(@"CREATE TABLE [dbo].[document_usage](
                        [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
                        [document_id] [int] NOT NULL,
                        [user_id] [int] NOT NULL,
                        [timestamp] [datetime] NOT NULL)", connection))
                    {
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Gathers every document of every library into one list before reading tags, so the
        /// replace-on-repeat rule of the other overload also holds across libraries. An empty
        /// library list gives an empty tag list.
        /// </summary>
        public List<ITag> GetTags(List<IDocumentLibraryInfoDescriptor> libraries)
        {
            var documents = new List<IDocumentInfo>();
            foreach (IDocumentLibraryInfoDescriptor library in libraries)
            {
                documents.AddRange(DocumentMgmtSessionSingleton.MasterSession.GetDocuments(library));
            }
            return GetTags(documents);
        }

        /// <summary>
        /// Each document's tags as its file-type handler reads them; a tag met again replaces the
        /// earlier one.
        /// </summary>
        public List<ITag> GetTags(List<IDocumentInfo> documents)
        {
            var tags = new List<ITag>();
            foreach (IDocumentInfo document in documents)
            {
                // The indexer picks the handler for this document's file type, and TagHelper.Add
                // merges that handler's tags into the running list.
                TagHelper.Add(DocumentAssemblyFileTypeHandlerManager.Instance[document].GetTags(document), tags);
            }
            return tags;
        }

        /// <summary>
        /// Gives the same tags as GetTags, serialised and compressed;
        /// ZipUtil.DecompressSerialisedBytes, as AddDocumentRaw uses it, turns them back into a
        /// List of ITag.
        /// </summary>
        public byte[] GetTagsRaw(List<IDocumentInfo> documents)
        {
            return ZipUtil.SerialiseAndCompressToBytes(GetTags(documents));
        }

        /// <summary>
        /// Each old tag text ("&lt;Client&gt;") is replaced by its new text in every Word template of
        /// the libraries; a template that changed is checked in as a new version and its kept tags
        /// are purged. A template that fails is logged and the others go on.
        /// </summary>
        public void UpdateTags(List<IDocumentLibraryInfoDescriptor> libraries, Dictionary<string, string> updateTags)
        {
            foreach (IDocumentLibraryInfoDescriptor library in libraries)
            {
                foreach (IDocumentInfo found in DocumentMgmtSessionSingleton.MasterSession.GetDocuments(library))
                {
                    // Copies the loop variable because Checkout and Checkin take it by ref, and a
                    // foreach variable cannot be passed by ref. The info they hand back is then
                    // used for the purge and the log.
                    IDocumentInfo documentInfo = found;
                    // Only documents handled by the Aspose Words handler are opened; every other
                    // file type is skipped untouched.
                    if (!(DocumentAssemblyFileTypeHandlerManager.Instance[documentInfo] is DocumentAssemblyAsposeWordsFileTypeHandler))
                    {
                        continue;
                    }
                    string working = null;
                    try
                    {
                        // Item1 is the path of a readable file, and when Item2 is true that file
                        // is deleted once copied, so only the temp copy in working is edited.
                        Tuple<string, bool> downloaded = AssembledDocumentFactory.DownloadOrDecryptDocument(documentInfo);
                        working = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(documentInfo.Name));
                        FileSystemLayer.FileCopy(downloaded.Item1, working);
                        if (downloaded.Item2)
                        {
                            FileSystemLayer.DeleteIfExists(downloaded.Item1);
                        }

                        var document = new Aspose.Words.Document(working);
                        int replaced = 0;
                        foreach (KeyValuePair<string, string> update in updateTags)
                        {
                            // Range.Replace returns how many matches it changed, and the counts
                            // are summed over all pairs; with two pairs matching 3 and 0 times,
                            // replaced is 3.
                            replaced += document.Range.Replace(update.Key, update.Value);
                        }
                        // With no match the template stays as it is, with no save, checkout or new
                        // version. The continue still passes through finally, so the temp copy is
                        // removed.
                        if (replaced == 0)
                        {
                            continue;
                        }
                        document.Save(working);

                        // The edited file must be saved before the upload, and the checkout must
                        // come before the Checkin that stores the upload under the given comment.
                        DocumentMgmtSessionSingleton.MasterSession.Checkout(ref documentInfo, Environment.MachineName);
                        IFileTransferContext context = new FileTransferClient().Upload(working, null);
                        DocumentMgmtSessionSingleton.MasterSession.Checkin(ref documentInfo, context, "Document tags updated");
                        // Runs after Checkin, so it purges by the checked-in document's ID; the
                        // purge also drops the tags of documents read through this one.
                        DocumentTagUtil.Instance.Session.Purge(documentInfo.ID);
                        CMSLogger.Logger.InfoFormat("Updated {0} tags in '{1}'", replaced, documentInfo.Name);
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error(string.Format("Failed to update the tags of '{0}'", documentInfo.Name), e);
                    }
                    finally
                    {
                        // Runs on success, skip and failure alike.
                        FileSystemLayer.TryDeleteIfExists(working);
                    }
                }
            }
        }

        /// <summary>
        /// The handler for the document's file type does the work. output goes by ref so the
        /// handler can fill or replace the list, and the bool result is the handler's.
        /// </summary>
        public bool Compile(IDocumentInfo documentInfo, IFileTransferContext ftContext, ref List<ICompilerOutput> output, bool final)
        {
            return DocumentAssemblyFileTypeHandlerManager.Instance[documentInfo].Compile(documentInfo, ftContext, ref output, final);
        }

        /// <summary>
        /// A deleted template's kept tags go too, with those of the documents read through it.
        /// </summary>
        public bool Delete(IDocumentInfo documentInfo)
        {
            // Kept tags are purged only after the document store reports the delete; a failed
            // delete leaves them as they were.
            if (!DocumentMgmtSessionSingleton.MasterSession.Delete(documentInfo))
            {
                return false;
            }
            DocumentTagUtil.Instance.Session.Purge(documentInfo.ID);
            return true;
        }

        /// <summary>
        /// The tags that each tag source plugin gives for the record; a plugin that fails is logged
        /// and left out.
        /// </summary>
        public List<ITag> GetAdditionalTags(ref IDataDrivenInfo info)
        {
            var tags = new List<ITag>();
            foreach (ITagSourcePlugin plugin in tagSources.GetPlugins())
            {
                try
                {
                    // info goes by ref, so a plugin may hand back a changed record, which the next
                    // plugin then sees. A null result counts as no tags.
                    tags.AddRange(plugin.GetTags(ref info) ?? new List<ITag>());
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(string.Format("Tag source '{0}' failed", plugin.Name), e);
                }
            }
            return tags;
        }

        public IDocumentInfo AddDocument(IDocumentInfo documentInfo, int infoId, int fsId, IFolderInfoDescriptor folderDes, List<ITag> tags, int userId)
        {
            // The one-document case of AddMergedDocument: the assembled document takes the
            // template's own name.
            return AddMergedDocument(new List<IDocumentInfo> { documentInfo }, documentInfo.Name, infoId, fsId, folderDes, tags, userId);
        }

        public IDocumentInfo AddDocumentRaw(IDocumentInfo documentInfo, int infoId, int fsId, IFolderInfoDescriptor folderDes, byte[] tags, int userId)
        {
            // tags must be bytes made the way GetTagsRaw makes them.
            return AddDocument(documentInfo, infoId, fsId, folderDes, ZipUtil.DecompressSerialisedBytes<List<ITag>>(tags), userId);
        }

        public IDocumentInfo AddMergedDocument(List<IDocumentInfo> documents, string documentName, int infoId, int fsId, IFolderInfoDescriptor folderDes, List<ITag> tags, int userId)
        {
            // Assembling and storing, and the value returned, are all done by
            // AssembledDocumentFactory.
            return AssembledDocumentFactory.Instance.AssembleDocument(documents, documentName, infoId, fsId, folderDes, tags, userId);
        }

        /// <summary>
        /// The latest use first.
        /// </summary>
        public List<DocumentUsage> GetUsageByDocumentId(int documentId)
        {
            // An unused document id gives an empty list.
            var usage = new List<DocumentUsage>();
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand("SELECT [id], [document_id], [user_id], [timestamp] FROM [document_usage] WHERE [document_id]=@document_id ORDER BY [timestamp] DESC", connection))
                {
                    command.Parameters.Add("@document_id", SqlDbType.Int).Value = documentId;
                    command.Connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            usage.Add(new DocumentUsage(reader.GetInt32(0), reader.GetInt32(1), reader.GetInt32(2), reader.GetDateTime(3)));
                        }
                    }
                }
            }
            return usage;
        }

        /// <summary>
        /// The use is added and given its id.
        /// </summary>
        public bool SaveUsage(ref DocumentUsage usage)
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                // SCOPE_IDENTITY in the same batch returns the identity made by this INSERT, and
                // the cast to int lets ExecuteScalar's result be unboxed as int.
                using (SqlCommand command = new SqlCommand("INSERT INTO [document_usage] ([document_id], [user_id], [timestamp]) VALUES (@document_id, @user_id, @timestamp); SELECT CAST(SCOPE_IDENTITY() AS int)", connection))
                {
                    command.Parameters.Add("@document_id", SqlDbType.Int).Value = usage.DocumentId;
                    command.Parameters.Add("@user_id", SqlDbType.Int).Value = usage.UserId;
                    command.Parameters.Add("@timestamp", SqlDbType.DateTime).Value = usage.Timestamp;
                    command.Connection.Open();
                    usage.Id = (int)command.ExecuteScalar();
                    // Always true when it returns; a database error is thrown rather than reported
                    // as false.
                    return true;
                }
            }
        }
    }
}
