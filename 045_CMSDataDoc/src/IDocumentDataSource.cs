/*
 * Declares how document records are stored: create, link, update, check-out and check-in, rename,
 * move, delete and restore. It also declares many queries by id, folder, user, site, status, date
 * range and data-driven attribute. Several members that change a record take the IDocumentInfo by
 * ref, so an implementation can hand back a replaced object.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.FollowUp;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Data.Doc
{
    public interface IDocumentDataSource
    {
        /// <summary>
        /// The ref parameter means the caller's variable may point to a different object after the
        /// call, so read the document from that variable, not from a copy kept earlier.
        /// </summary>
        int Create( ref IDocumentInfo documentInfo );
        int CreateLinked( ref IDocumentInfo documentInfo, IDocumentInfo parentDocInfo );
        void Update( ref IDocumentInfo documentInfo );
        bool Checkout( ref IDocumentInfo documentInfo, int userId, string ownerMachine );
        bool UndoCheckout( ref IDocumentInfo documentInfo );
        int Checkin( IDocumentInfo documentInfo );
        bool CheckOutWithPath( IDocumentInfo documentInfo, string path );
        /// <summary>
        /// Returns the yes-or-no answer, and can also overwrite the caller's message through the
        /// ref string, so pass a variable and don't expect its old text to survive.
        /// </summary>
        bool CanCheckOut( IDocumentInfo documentInfo, ref string message );
        IDocumentInfo Rename( int docId, string newName, int lastModifiedBy, DateTime modifiedDate );
        void Move( int documentId, int toFsId, int toInfoId, int existingFolderId, int toFolderId, int toParentDocId, bool moveShortcut);
        void MoveDocument( int documentId, int toFsId, int toInfoId, int toFolderId );
        /// <summary>
        /// Both MoveAll variants return a dictionary with int keys and string values. This one
        /// takes no new info id.
        /// </summary>
        Dictionary<int, string> MoveAllToNewFsId(int existingFsId, int existingInfoId, int newFsId);
        Dictionary<int, string> MoveAll(int existingFsId, int existingInfoId, int newFsId, int newInfoId);
        bool Delete( int docId );
        List<IDocumentInfo> GetDeleted( List<int> infoIds );
        void Undelete( int documentId, int folderId, bool isShortcut );
        bool IsDeleted( int documentId );
        void PermanentlyDelete( int documentId, bool isShortcut);
        void RemoveAllParentDocRelationships( int childDocId );
		void RemoveAllParentFolderRelationships( int childDocId );
        bool ContainsDocument( int folderId, string documentName );
        List<IDocumentInfo> Get( List<int> documentIds, bool includeDeleted, List<string> attributes );
        List<IDocumentInfo> GetDocumentsByUser( int userId );
        List<IDocumentInfo> GetDocuments( IDDInfoDescriptor infoId );
        List<IDocumentInfo> GetDocuments( string value );
        /// <summary>
        /// This is a paged query driven by a list of filter parameters and a page detail. The two
        /// flags widen the result to deleted or linked documents.
        /// </summary>
        DataDrivenPagedCollection<IDocumentInfo> GetDocuments(List<DDQueryParameter> filters, List<string> attributes, DataDrivenPageDetail pageDetail, bool includeDeleted, bool includeLinked);
        DataDrivenPagedCollection<IDocumentInfo> GetDocuments(int folderId, List<string> attributes, DataDrivenPageDetail pageDetail, bool includeDeleted, bool includeLinked);
        List<IDocumentInfo> GetDeletedDocumentById( int documentId );
        List<IDocumentInfo> GetDocuments( DateTime fromDateTime, DateTime toDateTime, DocumentTime docTime );
        /// <summary>
        /// Both bounds are nullable, so either end of the range may be left open by passing null.
        /// </summary>
        List<IDocumentVersionInfo> GetAllDocumentVersionsByDateRange(DateTime? fromDate, DateTime? toDate);
        /// <summary>
        /// The parameters come in to-then-from order, so callers passing them by position must
        /// follow this order.
        /// </summary>
        BatchCollection<IDocumentInfo> GetDeleted( int to, int from );
        int GetParentDocumentId( int documentId );
        List<IDocumentInfo> GetDocumentsByUser( int userId, int infoId );
        List<IDocumentInfo> GetDocumentsFromMasterSite( int masterSiteId );
        List<IDocumentInfo> GetDocumentsFromOwnerSite( int ownerSiteId );
        List<IDocumentInfo> GetDocumentsByStatus(int status);
        List<int> GetDocumentIdsByFolder( int folderId );
        List<int> GetDocumentWithChildren( List<int> documentIds );
        List<IDocumentVersionInfo> GetDocumentVersions( IDocumentInfo documentInfo );
        /// <summary>
        /// Unlike the other getters, this one reads rows from a SqlDataReader the caller supplies,
        /// rather than looking them up by id or filter.
        /// </summary>
        List<IDocumentInfo> GetShortcutDocuments( SqlDataReader reader );
        int GetCheckedOutCount( int infoId );
        List<IDocumentInfo> GetDocumentsByDDAttribute( string ddAttribute, string value, bool includeDeletedDocuments );
        List<IDocumentInfo> GetDocumentShortcutsByDDAttribute( string ddAttribute, string value, bool includeDeletedDocuments );
        /// <summary>
        /// The pair holds an int key and an Int64 value, so the second number can go past the int
        /// range.
        /// </summary>
        KeyValuePair<int, Int64> GetCaseDocumentCountAndSize(int caseId); 
        void AddChildDocument(int parentDocId, int childDocId);
        void RemoveChildDocument(int parentDocId, int childDocId);
        IDocumentInfo GetParentDocument(int documentId);
        List<IDocumentInfo> GetChildDocuments(int parentDocumentId, bool recursive);
        void RenameVersion(int docVersionId, string newFileName);
        void ChangeVersionTag(int docId, string versionTag, int lastModifiedBy);
        int GetLatestVersionId(int documentId);
        IDocumentInfo GetDocumentByUniqueID(Guid uniqueId);
    }
}
