using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Business.Doc.Audit;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc.Transfer;
using CMS.Business.FollowUp;
using CMS.Business.Search;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Config;
using CMS.Shared;

namespace CMS.Ui.Doc
{
	/// <summary>
	/// Routes each document call to either the master archive or the site archive session. Imports,
	/// linked imports, check-in, document move and document copy go to the site archive; all other
	/// calls go to the master.
	/// </summary>
	public class DocumentMgmtSessionProxy : IDocumentMgmtSession, IFollowUpMgmtSession
	{
		#region "Fields"
		/// <summary>
		/// Lazily created singleton with no locking, so two threads that first read Instance at the
		/// same time can each build a proxy.
		/// </summary>
		private static IDocumentMgmtSession _instance = null;
		private int _siteId = -1;

		private IDocumentMgmtSession _siteArchive = null;
		private IDocumentMgmtSession _masterArchive = null;
		#endregion

		private DocumentMgmtSessionProxy()
		{
			// -1 is the value used when the cms.site.id setting is absent.
			_siteId = CMSConfigurationSettings.GetConfigInt("cms.site.id", -1);
			// Both sessions are read once here and held for the life of the singleton.
			_masterArchive = DocumentMgmtSessionSingleton.MasterSession;
			_siteArchive = DocumentMgmtSessionSingleton.SiteSession;
		}

		#region "Properties"
		/// <summary>
		/// Gets an instance of this session
		/// </summary>
		public static IDocumentMgmtSession Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new DocumentMgmtSessionProxy();
				}
				return _instance;
			}
		}

		/// <summary>
		/// Updates the ACL of a provided factory descriptor
		/// </summary>
		public IDocumentInfo UpdateAccessControlList(IDDInfoDescriptor oid, AccessControlList accessControlList)
		{
			return _masterArchive.UpdateAccessControlList(oid, accessControlList);
		}

		/// <summary>
		/// Cancels the currently running document version purge scheduled task 
		/// </summary>
		public void CancelDocumentVersionPurgeTask()
		{
			_masterArchive.CancelDocumentVersionPurgeTask();
		}

		/// <summary>
		/// Removes data for document versions from the historical records table for all registered archives
		/// This is used when settng the document version retention policy. 
		/// </summary>
		/// <param name="from">The start date of the removed records</param>
		/// <param name="to">The end date of the removed records</param>
		/// <param name="versionsToKeep">The number of historical records to keep</param>
		/// <param name="comment">The comment associated with the purging</param>
		public void PurgeDocumentVersions(DateTime from, DateTime to, int versionsToKeep, string comment)
		{
			_masterArchive.PurgeDocumentVersions(from, to, versionsToKeep, comment);
		}

		/// <summary>
		/// Gets the siteID of the ui implementation of the mersion management session.
		/// </summary>
		public int SiteId
		{
			get
			{
				return _siteId;
			}
		}

		/// <summary>
		/// This is a unique ID of 16 chars that can be used as a file prefix to distinguish duplicate
		/// filed between federated systems that share a single archive between them 
		/// </summary>
		/// <remarks>This equates to the master archives GetUID property</remarks>
		public int GetUID
		{
			get
			{
				return _masterArchive.GetUID;
			}
		}

		/// <summary>
		/// Attribute indexed
		/// </summary>
		public Dictionary<string, IFileIndexer> ExtIndexerDict
		{
			get
			{
				return _masterArchive.ExtIndexerDict;
			}
		}

		/// <summary>
		/// Import a file into a site archive and link to a source archive
		/// </summary>
		/// <param name="documentInfo">Document</param>
		/// <param name="ftContext">File transfer context</param>
		/// <param name="fireNotifications">True to fire notifications on the import</param>
		public void Import(ref IDocumentInfo documentInfo, IFileTransferContext ftContext, bool fireNotifications = true)
		{
			// Checked here so a null argument fails before reaching the site archive; the
			// exception carries no parameter name.
			if (documentInfo == null || ftContext == null)
			{
				throw new ArgumentNullException();
			}
			_siteArchive.Import(ref documentInfo, ftContext, fireNotifications);
		}

		/// <summary>
		/// Import a file into a site archive and link to a source archive
		/// </summary>
		/// <param name="documentInfo">Document</param>
		/// <param name="ftContext">File transfer context</param>
		/// <param name="comment">Check-in comment</param>
		/// <param name="fireNotifications">True to fire notifications on the import</param>
		public void Import(ref IDocumentInfo documentInfo, IFileTransferContext ftContext, string comment, bool fireNotifications = true)
		{
			if (documentInfo == null || ftContext == null)
			{
				throw new ArgumentNullException();
			}
			_siteArchive.Import(ref documentInfo, ftContext, comment, fireNotifications);
		}

		/// <summary>
		/// Import a document and link it to a parent document.
		/// </summary>
		/// <param name="documentInfo">Document</param>
		/// <param name="parentDocInfo">Parent document</param>
		/// <param name="ftContext">File transfer context</param>
		/// <param name="comment">Check-in comment</param>
		/// <param name="fireNotification">True to fire notifications on the import</param>
		public void ImportLinked(ref IDocumentInfo documentInfo, IDocumentInfo parentDocInfo, IFileTransferContext ftContext, string comment, bool fireNotification = true)
		{
			if (documentInfo == null || parentDocInfo == null || ftContext == null)
			{
				throw new ArgumentNullException();
			}
			_siteArchive.ImportLinked(ref documentInfo, parentDocInfo, ftContext, comment, fireNotification);
		}

		/// <summary>
		/// Checkout a document
		/// </summary>
		/// <param name="documentInfo">Document</param>
		/// <param name="ownerMachine">String that represents the owner's machine</param>
		/// <returns></returns>
		public bool Checkout(ref IDocumentInfo documentInfo, string ownerMachine)
		{
			// An empty owner machine is rejected the same way as a null one.
			if (documentInfo == null || string.IsNullOrEmpty(ownerMachine))
			{
				throw new ArgumentNullException();
			}
			return _masterArchive.Checkout(ref documentInfo, ownerMachine);
		}

		/// <summary>
		/// Undo checkout a document
		/// </summary>
		/// <param name="docId">Unique ID for the document</param>
		/// <returns></returns>
		public IDocumentInfo UndoCheckout(int docId)
		{
			return _masterArchive.UndoCheckout(docId);
		}

		/// <summary>
		/// Checkin a checked out document
		/// </summary>
		/// <param name="docInfo">Document</param>
		/// <param name="ftContext">File transfer context</param>
		/// <param name="comment">Check-in comment</param>
		public void Checkin(ref IDocumentInfo docInfo, IFileTransferContext ftContext, string comment)
		{
			if (docInfo == null || ftContext == null)
			{
				throw new ArgumentNullException();
			}
			_siteArchive.Checkin(ref docInfo, ftContext, comment);
		}

		/// <summary>
		/// Get document descriptor by ID
		/// </summary>
		/// <param name="docId">Document info ID</param>
		/// <returns>Document descriptor</returns>
		public IDocumentInfoDescriptor GetDocumentDescriptor(int docId)
		{
			// -1 is treated as "no ID" and rejected; other values, including 0, are passed through
			// unchecked.
			if (docId == -1)
			{
				throw new ArgumentNullException();
			}
			return _masterArchive.GetDocumentDescriptor(docId);
		}

		/// <summary>
		/// Get a document by identifier
		/// </summary>
		/// <param name="documentId">Document ID</param>
		/// <returns>Document instance</returns>
		public IDocumentInfo GetDocument(int documentId)
		{
			// A null attribute list is passed through to the master archive unchanged.
			return GetDocument(documentId, null);
		}

		/// <summary>
		/// Get a document by identifier
		/// </summary>
		/// <param name="documentId">Document ID</param>
		/// <param name="attributes"></param>
		/// <returns>Document instance</returns>
		public IDocumentInfo GetDocument(int documentId, List<string> attributes)
		{
			if (documentId == -1)
			{
				throw new ArgumentNullException();
			}
			return _masterArchive.GetDocument(documentId, attributes);
		}
		public IDocumentInfo GetDocument(int documentId, bool includeDeleted, List<string> attributes)
		{
			if (documentId == -1)
			{
				throw new ArgumentNullException();
			}
			return _masterArchive.GetDocument(documentId, includeDeleted, attributes);
		}

		/// <summary>
		/// Get documents by identifier
		/// </summary>
		/// <param name="documentIds">Document ID list</param>
		/// <returns>List of document instance</returns>
		public List<IDocumentInfo> GetDocuments(List<int> documentIds)
		{
			return GetDocuments(documentIds, null);
		}

		/// <summary>
		/// Get a document visible from this site
		/// </summary>
		/// <param name="documentIds"></param>
		/// <param name="attributes"></param>
		/// <returns></returns>
		public List<IDocumentInfo> GetDocuments(List<int> documentIds, List<string> attributes)
		{
			if (documentIds == null)
			{
				throw new ArgumentNullException();
			}
			return _masterArchive.GetDocuments(documentIds, attributes);
		}

		/// <summary>
		/// Get documents by name
		/// </summary>
		/// <param name="documentName">Document name</param>
		/// <returns>List of document instance</returns>
		public List<IDocumentInfo> GetDocuments(string documentName)
		{
			// Unlike the other checks, this throws ArgumentException with a message.
			if (string.IsNullOrEmpty(documentName))
			{
				throw new ArgumentException("documentName cannot be null or empty");
			}
			return _masterArchive.GetDocuments(documentName);
		}

		/// <summary>
		/// Get documents by date
		/// </summary>
		/// <param name="fromDateTime"></param>
		/// <param name="toDateTime"></param>
		/// <param name="docTime"></param>
		/// <returns></returns>
		public List<IDocumentInfo> GetDocuments(DateTime fromDateTime, DateTime toDateTime, DocumentTime docTime)
		{
			return _masterArchive.GetDocuments(fromDateTime, toDateTime, docTime);
		}

		/// <summary>
		/// Return a collection of documents owned by the specified <paramref name="ownerId"/>.
		/// This does not include documents owned by the owners colleagues.
		/// </summary>
		/// <param name="ownerId">The id of the user who owns the document</param>
		/// <returns>A collection of <see cref="IDocumentInfo"/></returns>
		public List<IDocumentInfo> GetDocumentsFromOwnerSite(int ownerId)
		{
			return _masterArchive.GetDocumentsFromOwnerSite(ownerId);
		}

		/// <summary>
		/// Return a collection of documents owned by the system site.
		/// </summary>
		public List<IDocumentInfo> GetDocumentsFromMasterSite(int siteId)
		{
			return _masterArchive.GetDocumentsFromMasterSite(siteId);
		}

		/// <summary>
		/// Return all versions of the specified document, starting with the most recent.
		/// </summary>
		/// <param name="documentId">The ID of the document of which to return revisions.</param>
		public List<IDocumentVersionInfo> GetDocumentVersions(int documentId)
		{
			return _masterArchive.GetDocumentVersions(documentId);
		}

		/// <summary>
		/// Returns a list of documents that are stale.  This is used during the documents synch process from the client's perspective.  This
		/// is where the client sends whatever versions of docs it has to the server and the server responds with a list of those document ids whose versions
		/// are not equal to the ones in the list.
		/// 
		/// The int in the dictionary is the document id and the document version.
		/// </summary>
		public List<int> GetStaleDocuments(Dictionary<int, int> versions)
		{
			return _masterArchive.GetStaleDocuments(versions);
		}

		/// <summary>
		/// Returns a list of document ids that are shared documents for the site provided.
		/// </summary>
		public List<int> GetSharedDocumentIds()
		{
			return _masterArchive.GetSharedDocumentIds();
		}

		/// <summary>
		/// Get a collection of documents in the specified <paramref name="folderId"/>.
		/// </summary>
		/// <param name="folderId">ID of the folder</param>
		/// <returns>A collection of documents</returns>
		public List<int> GetDocumentIdsByFolder(int folderId)
		{
			return _masterArchive.GetDocumentIdsByFolder(folderId);
		}

		/// <summary>
		/// Determine the documents that are applicable for export.
		/// </summary>
		/// <param name="docIdList">Selected documents</param>
		/// <returns>Documents that are applicable for export</returns>
		public List<int> GetDocumentWithChildren(List<int> docIdList)
		{
			return _masterArchive.GetDocumentWithChildren(docIdList);
		}

		/// <summary>
		/// Retrieves the parent document for the given <paramref name="documentId"/>. If the parent
		/// doesn't exist null is returned.
		/// </summary>
		/// <param name="documentId">The document id</param>
		/// <returns></returns>
		public IDocumentInfo GetParentDocument(int documentId)
		{
			return _masterArchive.GetParentDocument(documentId);
		}

		/// <summary>
		/// Get a document by guid that is visible from this site
		/// </summary>
		/// <param name="uniqueId"></param>
		/// <returns></returns>
		public IDocumentInfo GetDocumentByUniqueId(Guid uniqueId)
		{
			return _masterArchive.GetDocumentByUniqueId(uniqueId);
		}

		/// <summary>
		/// Gets the parent document id of the given <paramref name="documentId"/>.
		/// </summary>
		/// <param name="documentId">The document id</param>
		/// <returns></returns>
		public int GetParentDocumentId(int documentId)
		{
			return _masterArchive.GetParentDocumentId(documentId);
		}

		/// <summary>
		/// Get preview file path(s) for a document.
		/// </summary>
		/// <param name="documentInfo">Document information instance</param>
		/// <param name="page">Page number to generate preview, zero for all pages</param>
		/// <param name="previewServerLocation">Document preview file path(s) returned from this API</param>
		/// <returns>Preview exists</returns>
		public bool GetDocumentPreview(IDocumentInfo documentInfo, int page, out string previewServerLocation)
		{
			return _masterArchive.GetDocumentPreview(documentInfo, page, out previewServerLocation);
		}

		/// <summary>
		/// Gets the Document count and total file size for each case in the list
		/// </summary>
		/// <param name="caseIds">A list of Cases to retrieve document information for</param>
		/// <returns>A list of Tuples, where item1 is the CaseId, Item2 is the document count, Item3 is the total file size in bytes</returns>
		public List<Tuple<int, int, long>> GetCaseDocumentCountAndSize(List<int> caseIds)
		{
			return _masterArchive.GetCaseDocumentCountAndSize(caseIds);
		}

		/// <summary>
		/// Get the web portal document link for emailing document access.
		/// </summary>
		/// <param name="docInfo">Document information instance</param>
		/// <param name="baseUrl">Optional safe sites base url to generate site specific web urls ie: http://webserver</param>
		/// <param name="expiryTime">The time with which the document access token will expire</param>
		/// <returns>The web portal document hyperlink</returns>
		public string GetWebPortalDocumentLink(IDocumentInfo docInfo, string baseUrl, DateTime expiryTime)
		{
			return _masterArchive.GetWebPortalDocumentLink(docInfo, baseUrl, expiryTime);
		}

		/// <summary>
		/// Verify token for emailing document access.
		/// </summary>
		/// <param name="token">Document access token</param>
		/// <param name="id">The document info instance id, if valid</param>
		/// <returns>If token is valid</returns>
		public bool GetDocumentFromWebPortalLink(string token, out Guid? id)
		{
			return _masterArchive.GetDocumentFromWebPortalLink(token, out id);
		}

		/// <summary>
		/// Create a token for web portal emailed link
		/// </summary>
		/// <param name="docInfo">Document</param>
		/// <param name="expiryTime">The time the token expires</param>
		/// <returns>Token only version of emailed link</returns>
		/// <remarks>Since this does not specify the host portion of the emailed link to generate all website from the same application must specify a safe sites relative base url when generating the emailed link</remarks>
		public string CreateWebportalDocumentToken(IDocumentInfo docInfo, DateTime expiryTime)
		{
			return _masterArchive.CreateWebportalDocumentToken(docInfo, expiryTime);
		}

		/// <summary>
		/// Determines whether this instance contains document name.
		/// </summary>
		/// <param name="folderId">Folder ID</param>
		/// <param name="documentName">Document name</param>
		/// <returns>true or false</returns>
		public bool ContainsDocument(int folderId, string documentName)
		{
			return _masterArchive.ContainsDocument(folderId, documentName);
		}

		/// <summary>
		/// Deletes the document associated with the document info
		/// </summary>
		/// <param name="docInfo">Document</param>
		/// <returns>True or false</returns>
		public bool Delete(IDocumentInfo docInfo)
		{
			if (docInfo == null)
			{
				throw new ArgumentNullException();
			}
			return _masterArchive.Delete(docInfo);
		}

		/// <summary>
		/// Update the document information with the DD Info.
		/// </summary>
		/// <param name="docInfo">Document</param>
		/// <returns>True to indicate update</returns>
		public bool Update(ref IDocumentInfo docInfo)
		{
			if (docInfo == null)
			{
				throw new ArgumentNullException();
			}
			return _masterArchive.Update(ref docInfo);
		}

		/// <summary>
		/// Overwrite a document information.
		/// </summary>
		/// <param name="docInfo">Document</param>
		/// <param name="ftContext">File transfer context</param>
		public void Overwrite(ref IDocumentInfo docInfo, IFileTransferContext ftContext)
		{
			// No argument checks here, unlike Checkin; nulls go straight to the master archive.
			_masterArchive.Overwrite(ref docInfo, ftContext);
		}

		/// <summary>
		/// Get the file content from site to master archive if is not available.
		/// </summary>
		/// <param name="docInfo">Document info</param>
		/// <param name="ftContext">File transfer context</param>
		public void TransferFromSite(ref IDocumentInfo docInfo, IFileTransferContext ftContext)
		{
			_masterArchive.TransferFromSite(ref docInfo, ftContext);
		}

		/// <summary>
		/// Change the document name
		/// </summary>
		/// <param name="documentId">Document</param>
		/// <param name="newName">Document name</param>
		/// <returns>A newly created document info if renamed</returns>
		public IDocumentInfo Rename(int documentId, string newName)
		{
			// Throws ArgumentNullException for either a -1 ID or an empty name.
			if (documentId == -1 || string.IsNullOrEmpty(newName))
			{
				throw new ArgumentNullException();
			}
			return _masterArchive.Rename(documentId, newName);
		}

		/// <summary>
		/// Change the document version name/version tag
		/// </summary>
		/// <param name="documentId">Document ID</param>
		/// <param name="documentVersionId">Version document ID</param>
		/// <param name="newName">New document name</param>
		/// <param name="versionTag">New document version tag</param>
		/// <returns></returns>
		public IDocumentVersionInfo RenameVersion(int documentId, int documentVersionId, string newName, string versionTag)
		{
			if (documentId == -1 || documentVersionId == -1 || string.IsNullOrEmpty(newName))
			{
				throw new ArgumentNullException();
			}
			return _masterArchive.RenameVersion(documentId, documentVersionId, newName, versionTag);
		}

		/// <summary>
		/// Move a document to a specified folder
		/// </summary>
		/// <param name="docInfo">Document to move</param>
		/// <param name="fsid">File server that the document will move to.</param>
		/// <param name="infoId">Info that the document will move to</param>
		/// <param name="folderId">Folder that the document will move to</param>
		/// <param name="toParentDocumentId">The parent document to link to if 0 then do not link the document with any parent document.</param>
		/// <returns>Document info</returns>
		public List<IDocumentInfo> Move(IDocumentInfo docInfo, int fsid, int infoId,
			int folderId, int toParentDocumentId)
		{
			if (docInfo == null)
			{
				throw new ArgumentNullException();
			}
			// Document moves go to the site archive, while folder moves further down go to the
			// master.
			return _siteArchive.Move(docInfo, fsid, infoId, folderId, toParentDocumentId);
		}

		/// <summary>
		/// Moves all documents associated with the provided FileServer and Info just to a new FileServer so infoid will stay the same.
		/// 
		/// This will delete records on the file server and info tables.
		/// </summary>
		/// <param name="existingFsId">The existing fsid for all documents either linked or unlinked.</param>
		/// <param name="existingInfoId">The existing infoid for all documents either linked or unlinkged.</param>
		/// <param name="newFsId">the new fsid to use for the files.</param>
		public void MoveAllToNewFsId(int existingFsId, int existingInfoId, int newFsId)
		{
			_masterArchive.MoveAllToNewFsId(existingFsId, existingInfoId, newFsId);
		}

		/// <summary>
		/// Moves all documents associated with the provided FileServer and Info just to a new FileServer and InfoId.
		/// 
		/// This will delete records on the file server and info tables.
		/// </summary>
		/// <param name="existingFsId">The existing fsid for all documents either linked or unlinked.</param>
		/// <param name="existingInfoId">The existing infoid for all documents either linked or unlinkged.</param>
		/// <param name="newFsId">the new fsid to use for the files.</param>
		/// <param name="newInfoId">the new infoid to use for the files.</param>
		public void MoveAll(int existingFsId, int existingInfoId, int newFsId, int newInfoId)
		{
			_masterArchive.MoveAll(existingFsId, existingInfoId, newFsId, newInfoId);
		}

		/// <summary>
		/// Copies a document to a different fsid/infoid/folder and documents the parent it should be linked to
		/// </summary>
		/// <param name="docInfo">Document to copy</param>
		/// <param name="toFsId">File server to copy document in to</param>
		/// <param name="toInfoId">Info to copy document to</param>
		/// <param name="toFolder">Folder to copy the document to</param>
		/// <param name="toParentDocId">Parent document to link the document to if 0 do not link the dawg</param>
		/// <param name="coppiedDocumentName">Name of document after it is copied.</param>
		/// <param name="includeChildDocs">If true includes child documents otherwise file a document only</param>
		/// <returns>A list of copied documents</returns>
		public List<IDocumentInfo> Copy(IDocumentInfo docInfo, int toFsId, int toInfoId, int toFolder,
			int toParentDocId, string coppiedDocumentName, bool includeChildDocs = true)
		{
			// Document copies go to the site archive with no argument checks; folder copies go to
			// the master.
			return _siteArchive.Copy(docInfo, toFsId, toInfoId, toFolder, toParentDocId, coppiedDocumentName, includeChildDocs);
		}

		/// <summary>
		/// Log the document information and action
		/// </summary>
		/// <param name="docInfo">Document</param>
		/// <param name="action">Action</param>
		/// <param name="comment">Comment describing the action</param>
		/// <param name="dateTime">Date time of the log entry.</param>
		/// <returns>History about document that has been logged</returns>
		public DocumentHistoryInfo Log(IDocumentInfo docInfo, string action, string comment, DateTime? dateTime = null)
		{
			if (docInfo == null || string.IsNullOrEmpty(action))
			{
				throw new ArgumentNullException();
			}
			return _masterArchive.Log(docInfo, action, comment, dateTime);
		}

		/// <summary>
		/// Add a child document to the parent document
		/// </summary>
		/// <param name="parentDocId">Parent document ID</param>
		/// <param name="childDocId">Child document ID</param>
		public void AddChildDocument(int parentDocId, int childDocId)
		{
			if (parentDocId == -1 || childDocId == -1)
			{
				throw new ArgumentNullException();
			}
			_masterArchive.AddChildDocument(parentDocId, childDocId);
		}

		/// <summary>
		/// Remove a child document to the parent document
		/// </summary>
		/// <param name="parentDocId">Parent document ID</param>
		/// <param name="childDocId">Child document ID</param>
		public void RemoveChildDocument(int parentDocId, int childDocId)
		{
			if (parentDocId == -1 || childDocId == -1)
			{
				throw new ArgumentNullException();
			}
			_masterArchive.RemoveChildDocument(parentDocId, childDocId);
		}

		/// <summary>
		/// Get document child documents
		/// </summary>
		/// <param name="documentId">Document ID</param>
		/// <param name="recursive">True or false to include sub documents</param>
		/// <returns>List of associated child documents</returns>
		public List<IDocumentInfo> GetChildDocuments(int documentId, bool recursive)
		{
			if (documentId == -1)
			{
				throw new ArgumentNullException();
			}
			return _masterArchive.GetChildDocuments(documentId, recursive);
		}

		/// <summary>
		/// Add a document to a parent folder
		/// </summary>
		/// <param name="parentFolderId">Parent folder ID</param>
		/// <param name="documentId">Document ID</param>
		public void AddDocument(int parentFolderId, int documentId)
		{
			if (parentFolderId == -1 || documentId == -1)
			{
				throw new ArgumentNullException();
			}
			_masterArchive.AddDocument(parentFolderId, documentId);
		}

		/// <summary>
		/// Remove a document from a parent folder
		/// </summary>
		/// <param name="parentFolderId">Parent folder ID</param>
		/// <param name="documentId">Document ID</param>
		public void RemoveDocument(int parentFolderId, int documentId)
		{
			if (parentFolderId == -1 || documentId == -1)
			{
				throw new ArgumentNullException();
			}
			_masterArchive.RemoveDocument(parentFolderId, documentId);
		}

		/// <summary>
		/// Get a collection of documents stored at the folder
		/// </summary>
		/// <param name="folderId">Folder ID</param>
		/// <returns>List of documents</returns>
		public List<IDocumentInfo> GetDocuments(int folderId)
		{
			// Null paging asks for the whole folder, excluding deleted and linked documents, and
			// only the Values list is returned.
			return GetDocuments(folderId, null, null, false, false).Values;
		}

		/// <summary>
		/// Get a collection of documents matching the mask.
		/// </summary>
		/// <param name="parameters">The query parameters to find documents for</param>
		/// <param name="attributes">Attributes</param>
		/// <param name="pageDetail">Page details</param>
		/// <param name="includeDeleted">True to include documents that are deleted</param>
		/// <param name="includeLinked">True to include linked documents</param>
		/// <returns>Paginated collection of documents</returns>
		public DataDrivenPagedCollection<IDocumentInfo> GetDocuments(List<DDQueryParameter> parameters, List<string> attributes, DataDrivenPageDetail pageDetail, bool includeDeleted, bool includeLinked)
		{
			return _masterArchive.GetDocuments(parameters, attributes, pageDetail, includeDeleted, includeLinked);
		}

		/// <summary>
		/// Get a paginated collection of documents contained in the folder
		/// </summary>
		/// <param name="folderId">Folder ID</param>
		/// <param name="attributes">Attributes</param>
		/// <param name="pageDetail">Page details</param>
		/// <param name="includeDeleted">True to include documents that are deleted</param>
		/// <param name="includeLinked">True to include linked documents</param>
		/// <returns>Paginated collection of documents</returns>
		public DataDrivenPagedCollection<IDocumentInfo> GetDocuments(int folderId, List<string> attributes, DataDrivenPageDetail pageDetail, bool includeDeleted, bool includeLinked)
		{
			// This check runs only here, so the single-argument overload above reaches it too.
			if (folderId == -1)
			{
				throw new ArgumentNullException();
			}
			return _masterArchive.GetDocuments(folderId, attributes, pageDetail, includeDeleted, includeLinked);
		}

		/// <summary>
		/// Get the total checkout documents in a folder.
		/// </summary>
		/// <param name="infoId">FsId</param>
		/// <returns>Number of checked out documents</returns>
		public int GetCheckedOutDocumentCount(int infoId)
		{
			return _masterArchive.GetCheckedOutDocumentCount(infoId);
		}

		/// <summary>
		/// Get a list of documents that a particular user has checked out across all archives.
		/// </summary>
		/// <param name="userId">The user's account id.</param>
		/// <returns>List of document info</returns>
		public List<IDocumentInfo> GetDocumentsByUser(int userId)
		{
			return _masterArchive.GetDocumentsByUser(userId);
		}

		/// <summary>
		/// Get a list of documents that a particular user has checked out in a particular archive.
		/// </summary>
		/// <param name="userId">The user's account id.</param>
		/// <param name="infoId">The info ID of the archive.</param>
		/// <returns>List of document info</returns>
		public List<IDocumentInfo> GetDocumentsByUser(int userId, int infoId)
		{
			return _masterArchive.GetDocumentsByUser(userId, infoId);
		}

		/// <summary>
		/// Get a list of documents that are checked out across all archives.
		/// </summary>
		/// <param name="status">Document status</param>
		/// <returns>List of document information</returns>
		public List<IDocumentInfo> GetDocumentsByStatus(int status)
		{
			return _masterArchive.GetDocumentsByStatus(status);
		}

		/// <summary>
		/// Get a collection of documents given the DDInfoDesctiptor.
		/// </summary>
		/// <param name="infoDes">The info des.</param>
		/// <returns>Collection of documents</returns>
		public List<IDocumentInfo> GetDocuments(IDDInfoDescriptor infoDes)
		{
			if (infoDes == null)
			{
				throw new ArgumentNullException();
			}
			return _masterArchive.GetDocuments(infoDes);
		}

		/// <summary>
		/// Change document status.
		/// </summary>
		/// <param name="docId">Document ID</param>
		/// <param name="newStatus">New status</param>
		/// <returns>True or false</returns>
		public bool ChangeStatus(int docId, int newStatus)
		{
			return _masterArchive.ChangeStatus(docId, newStatus);
		}

		/// <summary>
		/// Change document version tag.
		/// </summary>
		/// <param name="documentId">Document ID</param>
		/// <param name="versionTag">New version tag</param>
		public void ChangeVersionTag(int documentId, string versionTag)
		{
			_masterArchive.ChangeVersionTag(documentId, versionTag);
		}

		/// <summary>
		/// Get document statuses
		/// </summary>
		/// <returns>List of document statuses</returns>
		public Dictionary<int, string> GetDocumentStatuses()
		{
			return _masterArchive.GetDocumentStatuses();
		}

		/// <summary>
		/// Undelete a document
		/// </summary>
		/// <param name="documentId">Document ID</param>
		/// <param name="folderId">Folder ID</param>
		public void Undelete(int documentId, int folderId)
		{
			_masterArchive.Undelete(documentId, folderId);
		}

		/// <summary>
		/// Create a shortcut for document and add a document to the folder
		/// </summary>
		/// <param name="documentShortcutInfo">Document shortcut</param>
		/// <param name="parentDocumentInfo">Parent document</param>
		/// <returns>Document shortcut</returns>
		public IDocumentShortcutInfo CreateShortcut(IDocumentShortcutInfo documentShortcutInfo, IDocumentInfo parentDocumentInfo)
		{
			return _masterArchive.CreateShortcut(documentShortcutInfo, parentDocumentInfo);
		}

		/// <summary>
		/// Find all shortcuts that links back to the document
		/// </summary>
		/// <param name="documentId">Shortcut document ID</param>
		/// <returns>List of 0 or more shortcuts</returns>
		public List<IDocumentShortcutInfo> FindShortcuts(int documentId)
		{
			return _masterArchive.FindShortcuts(documentId);
		}

		/// <summary>
		/// Get the shortcut document (either shortcut or original doc) depending on if the security privilege allow access to the shortcut
		/// </summary>
		/// <param name="reader">Reader</param>
		/// <returns>List of document info either shortcut or origin document</returns>
		public List<IDocumentInfo> GetShortcutDocuments(SqlDataReader reader)
		{
			return _masterArchive.GetShortcutDocuments(reader);
		}

		/// <summary>
		/// Returns a recursive list of all the documents in a folder
		/// </summary>
		/// <param name="folderInfo">Folder Info</param>
		/// <returns>List of document instance</returns>
		public List<IDocumentInfo> GetRootDocumentsRecursive(IFolderInfo folderInfo)
		{
			return _masterArchive.GetRootDocumentsRecursive(folderInfo);
		}

		/// <summary>
		/// Copy the folder object
		/// </summary>
		/// <param name="folderToCopy">Folder to copy</param>
		/// <param name="parentFolderToCopyTo">Parent folder</param>
		/// <param name="toFsId">File system id</param>
		/// <param name="toInfoId">Info id</param>
		/// <param name="progressUpdater"></param>
		/// <returns>New folder created</returns>
		public IFolderInfo Copy(IFolderInfo folderToCopy, IFolderInfo parentFolderToCopyTo,
			int toFsId, int toInfoId, IProgressServerUpdater progressUpdater)
		{
			return _masterArchive.Copy(folderToCopy, parentFolderToCopyTo, toFsId, toInfoId, progressUpdater);
		}

		/// <summary>
		/// Moves a folder to a specified folder
		/// </summary>
		/// <param name="folderToMove">Folder to move</param>
		/// <param name="parentFolderToMoveTo">Parent folder</param>
		/// <param name="toFsId">File system id</param>
		/// <param name="toInfoId">Info id</param>
		/// <param name="progressUpdater"></param>
		public void Move(IFolderInfo folderToMove, IFolderInfo parentFolderToMoveTo, int toFsId, int toInfoId, IProgressServerUpdater progressUpdater)
		{
			_masterArchive.Move(folderToMove, parentFolderToMoveTo, toFsId, toInfoId, progressUpdater);
		}

		/// <summary>
		/// Get the documents in a particular folder that are checked across the the archives used by this system.
		/// </summary>
		/// <param name="folderInfo">Folder for which we're retrieving documents that are checked out in</param>
		/// <param name="recursive">Specify if we want to search through sub folders</param>
		/// <returns></returns>
		public List<IDocumentInfo> GetCheckedOutDocuments(IFolderInfo folderInfo, bool recursive)
		{
			return _masterArchive.GetCheckedOutDocuments(folderInfo, recursive);
		}

		/// <summary>
		/// Get the page count of the document
		/// </summary>
		/// <param name="documentId">Document ID</param>
		/// <returns>Page count</returns>
		public int GetPageCount(int documentId)
		{
			if (documentId == -1)
			{
				throw new ArgumentNullException();
			}
			return _masterArchive.GetPageCount(documentId);
		}

		/// <summary>
		/// Get the page count of the document
		/// </summary>
		/// <param name="documentInfo">Document ID</param>
		/// <returns>Page count</returns>
		public int GetPageCount(IDocumentInfo documentInfo)
		{
			if (documentInfo == null)
			{
				throw new ArgumentNullException();
			}
			return _masterArchive.GetPageCount(documentInfo);
		}

		/// <summary>
		/// Get the page count of the document
		/// </summary>
		/// <param name="filename">File path to the local temp directory</param>
		/// <param name="documentname">Real document name to determine the file type</param>
		/// <returns>Page count</returns>
		public int GetPageCount(string filename, string documentname = "")
		{
			return _masterArchive.GetPageCount(filename, documentname);
		}

		/// <summary>
		/// Move the documents of the provided cases from the provided list of docids to their case sub folders
		/// in the secondary archive 
		/// </summary>
		/// <returns></returns>
		/// <param name="docInfo">list of documents to be moved to secondary arhive </param>
		/// <param name="endTime">endDateTime of the closed cases</param>
		public bool MoveAllClosedCasesDocsToSecondaryArchive(List<IDocumentInfo> docInfo, string endTime = "")
		{
			return _masterArchive.MoveAllClosedCasesDocsToSecondaryArchive(docInfo, endTime);
		}

		/// <summary>
		/// if CMS is integrated with OES, the check for master archives is done to allow integrated security
		/// </summary>
		/// <returns>If the CMS is operating in integration mode with OES </returns>
		public bool IntegrationModeEnabled()
		{
			return _masterArchive.IntegrationModeEnabled();
		}

		#endregion "Properties"

		#region "Methods"
		/// <summary>
		/// Adds an entry to the document history
		/// </summary>
		/// <param name="documentHistory">Document history</param>
		void IDocumentMgmtSession.AddToDocumentHistory(IDocumentAuditInfo documentHistory)
		{
			// Explicit implementation, so it is reachable only through an IDocumentMgmtSession
			// reference.
			_masterArchive.AddToDocumentHistory(documentHistory);
		}
		#endregion

		#region IFollowUpMgmtSession Implementation

		/// <summary>
		/// The follow-up calls go to the master session through IDocumentMgmtSession, so that
		/// interface must carry these members.
		/// </summary>
		public bool SetFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo)
		{
			return _masterArchive.SetFollowUp(followUpInfo, userInfo);
		}

		public bool RemoveFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo)
		{
			return _masterArchive.RemoveFollowUp(followUpInfo, userInfo);
		}

		public FollowUpIterator GetFollowUps(IUserInfo userInfo, DateTime start, DateTime end)
		{
			return _masterArchive.GetFollowUps(userInfo, start, end);
		}

		#endregion IFollowUpMgmtSession Implementation

		/// <summary>
		/// Get the ACL for a collection of documents
		/// </summary>
		/// <param name="documentIds">Document ids to get the ACL for</param>
		/// <returns>The ACL for documents</returns>
		public Dictionary<int, AccessControlList> GetAccessControlLists(List<int> documentIds)
		{
			return _masterArchive.GetAccessControlLists(documentIds);
		}

		/// <summary>
		/// lock the document in the database and copy the file contents to a user directory.
		/// Documents of a specified document must exist under this directory ie "documentInfo-$InfoId" folder.
		/// </summary>
		/// <param name="documentInfo">Document info to check out</param>
		/// <param name="documentDownloadLocation">Specified document download location</param>
		/// <returns>True or false</returns>
		public bool CheckOutWithPath(IDocumentInfo documentInfo, string documentDownloadLocation)
		{
			return _masterArchive.CheckOutWithPath(documentInfo, documentDownloadLocation);
		}

		/// <summary>
		/// Validate that the user is able to check out the specified document
		/// </summary>
		/// <param name="documentInfo">Document info to check out</param>
		/// <param name="message">The message to use: cannot check in overwrite, checked out by other user etc</param>
		/// <returns>True or false</returns>
		public bool CanCheckOut(IDocumentInfo documentInfo, ref string message)
		{
			return _masterArchive.CanCheckOut(documentInfo, ref message);
		}

		/// <summary>
		/// Service interface method GetLocalAppDataPath could not be marshalled because it doesn't return a SoapType value.
		/// Used mainly for OES/CMS Integration, not a general proxy method.
		/// </summary>
		/// <returns>path containing the local application data folder for the server</returns>
		public string ServerLocalAppDataPath()
		{
			// Evaluated on this machine, not on the server, because the result comes from the
			// local Environment rather than from an archive session.
			return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
		}
	}
}
