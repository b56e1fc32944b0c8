/*
 * Declares the document management contract and the interfaces around it. IDocumentInfo describes
 * a stored document record, and IDocumentVersionInfo and IDocumentShortcutInfo extend it in a
 * chain. A shortcut therefore also carries a version id and every document field.
 * IDocumentMgmtSession covers import, checkout and checkin, and retrieval by id, folder, user,
 * status, date or site. It also covers renaming, moving, copying, deletion, child documents,
 * version purging, page counts, access lists and web portal links. Smaller interfaces add
 * post-create and post-open hooks, copy naming, version generation, cache clearing and handling of
 * deleted documents.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using CMS.Business.DataDriven;
using CMS.Business.Doc.Audit;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc.Transfer;
using CMS.Business.FollowUp;
using CMS.Business.Search;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Shared;

namespace CMS.Business.Doc
{

    public interface ICustomDMS
    {
        bool UseCustomDMS();
    }

    /// <summary>
    /// Combines the document session and the follow-up session, and adds permanent deletion and
    /// lookup of deleted documents. Deleted documents can be looked up by id or by a from-to range
    /// returned as a BatchCollection.
    /// </summary>
    public interface IDeleteDocumentMgmtSession : IDocumentMgmtSession, IFollowUpMgmtSession
    {
        bool PermanentlyDeleteDocuments(List<IDocumentInfo> docInfos);
        void PermanentlyDeleteDocument(IDocumentInfo docInfo);

        List<IDocumentInfo> GetDeleted(List<int> infoIds);
        BatchCollection<IDocumentInfo> GetDeleted(int @from, int to);
    }

    public interface IDocumentCache
    {
        void ClearDocumentCache(int documentId);
    }

    public interface IDocumentCopyNameGenerator
    {
        /// <summary>
        /// Given the name of the copied document and the target folder id, returns the name to give
        /// the copy.
        /// </summary>
        string GenerateCopyName(string copyDocumentName, int toFolderId);
    }

    /// <summary>
    /// Hooks for the post-create and post-open steps, each given the document and a user id and
    /// returning a bool.
    /// </summary>
    public interface IDocumentCrudHook : IDDHook
    {
        bool PostCreateHook(IDocumentInfo docInfo, int userId);
        bool PostOpenHook(IDocumentInfo docInfo, int userId);
    }

    /// <summary>
    /// Stored document record. FSID, InfoID and FolderID match the placement arguments that Move
    /// and Copy take, and ParentDocumentId matches their parent document argument.
    /// </summary>
    public interface IDocumentInfo : IDataDrivenInfo
    {
        Int32 FSID { get; set; }
        Int32 InfoID { get; set; }
        Int32 FolderID { get; set; }
        DateTime Created { get; set; }
        DateTime Modified { get; set; }
        DateTime DocumentDate { get; set; }
        Int64 Size { get; set; }
        Int32 Status { get; set; }
        String VersionTag { get; set; }
        Int32 Version { get; set; }
        Int32 MasterSite { get; set; }
        Int32 OwnerSite { get; set; }
        Int32 Owner { get; set; }
        String OwnerMachine { get; set; }
        Int32 CreatedBy { get; set; }
        Int32 LastModifiedBy { get; set; }
        AccessControlList AccessControlList { get; set; }
        Int32 ParentDocumentId { get; set; }
        Int32 PageCount { get; set; }
        /// <summary>
        /// Deleted documents can still be read: one GetDocument overload and the paged GetDocuments
        /// take an includeDeleted flag.
        /// </summary>
        Boolean Deleted { get; set; }
        /// <summary>Marks on the client that the document's file was taken into the work area as checked out.</summary>
        Boolean IsCheckedOut { get; set; }
    }

    public interface IDocumentMgmtSession : IFollowUpMgmtSession
    {
        /// <summary>
        /// Replaces a document's access control list and returns the resulting document.
        /// </summary>
        IDocumentInfo UpdateAccessControlList(
            IDDInfoDescriptor oid, 
            AccessControlList accessControlList);

        IDocumentShortcutInfo CreateShortcut(
            IDocumentShortcutInfo documentShortcutInfo,
            IDocumentInfo parentDocumentInfo);

        List<IDocumentShortcutInfo> FindShortcuts(int documentId);

        Int32 SiteId { get; }
        Int32 GetUID { get; }
        String ServerLocalAppDataPath();

        /// <summary>
        /// Import, ImportLinked, Checkout, Checkin, Overwrite and TransferFromSite take the
        /// document by ref so the implementation can replace the caller's reference. The
        /// notification flag defaults to true.
        /// </summary>
        void Import(ref IDocumentInfo docInfo, IFileTransferContext ftContext, Boolean fireNotifications = true);

        void Import(
            ref IDocumentInfo docInfo,
            IFileTransferContext ftContext,
            String comment,
            Boolean fireNotifications = true);

        /// <summary>
        /// The notification parameter here is named fireNotification, singular, which matters to
        /// callers using named arguments.
        /// </summary>
        void ImportLinked(
            ref IDocumentInfo docInfo,
            IDocumentInfo parentDocInfo,
            IFileTransferContext ftContext,
            String comment,
            Boolean fireNotification = true);

        void AddToDocumentHistory(IDocumentAuditInfo documentHistory);

        Boolean Checkout(ref IDocumentInfo docInfo, String ownerMachine);
        IDocumentInfo UndoCheckout(Int32 docId);

        void Checkin(ref IDocumentInfo docInfo, IFileTransferContext ftContext, String comment);

        void Overwrite(ref IDocumentInfo docInfo, IFileTransferContext ftContext);

        void TransferFromSite(ref IDocumentInfo docInfo, IFileTransferContext ftContext);

        IDocumentInfoDescriptor GetDocumentDescriptor(Int32 docId);

        [Obsolete("Use GetDocument with null attributes instead")]
        IDocumentInfo GetDocument(Int32 documentId);

        IDocumentInfo GetDocument(Int32 documentId, List<string> attributes);

        IDocumentInfo GetDocument(int documentId, bool includeDeleted, List<string> attributes);

        List<IDocumentInfo> GetRootDocumentsRecursive(IFolderInfo folderInfo);

        [Obsolete("Use GetDocuments with null attributes instead")]
        List<IDocumentInfo> GetDocuments(List<Int32> documentIds);

        List<IDocumentInfo> GetDocuments(List<Int32> documentIds, List<string> attributes);

        List<IDocumentInfo> GetDocuments(IDDInfoDescriptor infoDes);

        List<IDocumentInfo> GetDocuments(string documentName);

        List<IDocumentInfo> GetDocumentsByUser(Int32 userId);
        List<IDocumentInfo> GetDocumentsByUser(Int32 userId, int infoId);
        List<IDocumentInfo> GetDocumentsByStatus(Int32 status);

        List<IDocumentInfo> GetDocuments(DateTime fromDateTime, DateTime toDateTime, DocumentTime docTime);

        List<IDocumentVersionInfo> GetDocumentVersions(Int32 documentId);

        List<Int32> GetStaleDocuments(Dictionary<Int32, Int32> versions);

        List<Int32> GetSharedDocumentIds();

        List<IDocumentInfo> GetDocumentsFromOwnerSite(Int32 ownerSiteId);
        List<IDocumentInfo> GetDocumentsFromMasterSite(Int32 masterSiteId);

        /// <summary>
        /// Reads documents from a SqlDataReader that the caller opens and passes in.
        /// </summary>
        List<IDocumentInfo> GetShortcutDocuments(SqlDataReader reader);

        List<IDocumentInfo> GetCheckedOutDocuments(IFolderInfo folderInfo, bool recursive);

        List<Int32> GetDocumentIdsByFolder(Int32 folderId);

        List<Int32> GetDocumentWithChildren(List<Int32> docIdList);

        /// <summary>
        /// Reports success as a bool and returns the preview location for the given page through
        /// the out parameter.
        /// </summary>
        bool GetDocumentPreview(IDocumentInfo documentInfo, int page, out string previewServerLocation);

        bool ContainsDocument(Int32 folderId, String documentName);

        Int32 GetCheckedOutDocumentCount(int infoId);

        List<Tuple<int, int, long>> GetCaseDocumentCountAndSize(List<int> caseIds);

        /// <summary>
        /// Links and tokens take an expiry time. GetDocumentFromWebPortalLink takes a token,
        /// reports success and returns a nullable Guid as its out value.
        /// </summary>
        string GetWebPortalDocumentLink(IDocumentInfo docInfo, string baseUrl, DateTime expiryTime);

        string CreateWebportalDocumentToken(IDocumentInfo docInfo, DateTime expiryTime);

        bool GetDocumentFromWebPortalLink(string token, out Guid? id);

        Boolean Delete(IDocumentInfo docInfo);
        Boolean Update(ref IDocumentInfo docInfo);
        IDocumentInfo Rename(int documentId, string newName);
        IDocumentVersionInfo RenameVersion(int documentId, int documentVersionId, string newName, string versionTag);

        Boolean ChangeStatus(Int32 docId, Int32 newStatus);
        void ChangeVersionTag(int documentId, string versionTag);
        Dictionary<Int32, String> GetDocumentStatuses();

        List<IDocumentInfo> Move(IDocumentInfo docInfo, Int32 fsid, Int32 infoId, Int32 folderId, Int32 parentDocumentId);

        List<IDocumentInfo> Copy(IDocumentInfo docInfo, Int32 toFsId, Int32 toInfoId, Int32 toFolder, Int32 toParentDocId, String coppiedDocumentName, Boolean includeChildDocs);

        /// <summary>
        /// Folder copy and move take an IProgressServerUpdater for progress reporting.
        /// </summary>
        IFolderInfo Copy(IFolderInfo folderToCopy, IFolderInfo parentFolderToCopyTo, int toFsId, int toInfoId, IProgressServerUpdater progressUpdater);

        void Move(IFolderInfo folderToMove, IFolderInfo parentFolderToMoveTo, int toFsId, int toInfoId, IProgressServerUpdater progressUpdater);

        /// <summary>
        /// MoveAllToNewFsId keeps the existing info id, while MoveAll takes both a new fs id and a
        /// new info id.
        /// </summary>
        void MoveAllToNewFsId(Int32 existingFsId, Int32 existingInfoId, Int32 newFsId);

        void MoveAll(Int32 existingFsId, Int32 existingInfoId, Int32 newFsId, Int32 newInfoId);

        void Undelete(Int32 documentId, Int32 folderId);

        void AddDocument(Int32 parentFolderId, Int32 documentId);

        void RemoveDocument(Int32 parentFolderId, Int32 documentId);

        [Obsolete("Use GetDocuments with null attributes instead")]
        List<IDocumentInfo> GetDocuments(Int32 folderId);

        /// <summary>
        /// Paged overloads take the attributes to load, a page detail, and flags for deleted and
        /// linked documents. The second filters by a DDQueryParameter list instead of a folder id.
        /// </summary>
        DataDrivenPagedCollection<IDocumentInfo> GetDocuments(Int32 folderId, List<string> attributes, DataDrivenPageDetail pageDetail, bool includeDeleted, bool includeLinked);
        DataDrivenPagedCollection<IDocumentInfo> GetDocuments(List<DDQueryParameter> parameters, List<string> attributes, DataDrivenPageDetail pageDetail, bool includeDeleted, bool includeLinked);

        void AddChildDocument(Int32 parentDocId, Int32 childDocId);

        void RemoveChildDocument(Int32 parentDocId, Int32 childDocId);

        List<IDocumentInfo> GetChildDocuments(Int32 documentId, Boolean recursive);

        void PurgeDocumentVersions(DateTime from, DateTime to, int versionsToKeep, string comment);

        void CancelDocumentVersionPurgeTask();

        IDocumentInfo GetParentDocument(Int32 documentId);
        Int32 GetParentDocumentId(Int32 documentId);

        /// <summary>
        /// dateTime defaults to null, leaving the log time to the implementation.
        /// </summary>
        DocumentHistoryInfo Log(IDocumentInfo docInfo, String action, String comment, DateTime? dateTime = null);

        /// <summary>
        /// Page count can be read by document id, from a document record, or from a file directly,
        /// where documentname defaults to an empty string.
        /// </summary>
        Int32 GetPageCount(Int32 docId);
        Int32 GetPageCount(IDocumentInfo documentInfo);
        Int32 GetPageCount(String filename, String documentname = "");

        Dictionary<Int32, AccessControlList> GetAccessControlLists(List<Int32> documentIds);

        Dictionary<string, IFileIndexer> ExtIndexerDict { get; }


        /// <summary>
        /// moves the passed docs to the secondary archive - so we don't index it anymore on the primary.
        /// Used for Archive folder set ups.
        /// </summary>
        /// <param name="docs">the docs to move</param>
        /// <param name="endTime">if called as a scheduled task - we need to know when to stop.</param>
        /// <returns>true if completed - false if paused (scheduled task only - will be run again on predefined schedule)</returns>
        bool MoveAllClosedCasesDocsToSecondaryArchive(List<IDocumentInfo> docs, String endTime = "");

        bool IntegrationModeEnabled();

        bool CheckOutWithPath(IDocumentInfo documentInfo, string documentDownloadLocation);

        /// <summary>
        /// Returns whether checkout is allowed and can hand back a message through the ref
        /// parameter.
        /// </summary>
        bool CanCheckOut(IDocumentInfo documentInfo, ref string message);

        IDocumentInfo GetDocumentByUniqueId(Guid uniqueId);
    }

    public interface IDocumentMgmtSessionContentIndexer
    {
        /// <summary>
        /// Adds a reindex flag to the Checkin shape declared on IDocumentMgmtSession.
        /// </summary>
        void Checkin(ref IDocumentInfo documentInfo, IFileTransferContext ftContext, String comment, Boolean reindex);
    }

    public interface IDocumentShortcutCrudHook : IDDHook
    {
        bool PostCreateHook(IDocumentShortcutInfo docInfo, int userId);
        bool PostOpenHook(IDocumentShortcutInfo docInfo, int userId);
    }

    public interface IDocumentShortcutInfo : IDocumentVersionInfo
    {
        /// <summary>
        /// Id of the document the shortcut points at; CreateShortcut and FindShortcuts on the
        /// session create and list shortcuts.
        /// </summary>
        int TargetDocumentId { get; }
    }

    /// <summary>
    /// IsSupported is given any object and answers whether this generator applies. GenerateVersion
    /// returns a version string for a document. UpdateDocumentName takes the current name and a new
    /// version and returns a name.
    /// </summary>
    public interface IDocumentVersionGenerator
    {
        String Name { get; }

        Boolean IsSupported(Object sourceObj);

        String GenerateVersion(IDocumentInfo documentInfo);

        String UpdateDocumentName(String currentDocName, String newVersion);
    }

    public interface IDocumentVersionInfo : IDocumentInfo
    {
        Int32 VersionId { get; }
    }
}
