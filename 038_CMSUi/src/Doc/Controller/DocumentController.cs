/*
 * Drives document transfers between the local workarea and the server sessions for the UI. It
 * imports single files, linked files and whole folder trees, checks documents out and in, and
 * downloads or uploads workarea copies. Each import first uploads the file through
 * FileTransferClient, then builds a new document record and registers it with the site session
 * along with the transfer context. Checkout records the owner on the server and puts an editable
 * copy at a non-versioned workarea path. Check-in uploads that copy, then deletes or moves it. A
 * process-wide pending set blocks a second check-in of the same document while one is running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using CMS.Business;
using CMS.Business.Doc;
using CMS.Config;
using log4net;

using CMS.Business.Domain;
using CMS.Business.Doc.Transfer;
using CMS.Business.Exceptions;

using CMS.Ui.Util;
using CMS.Ui.Notification;
using CMS.Business.Util;
using CMS.Business.Doc.Folder;
using CMS.Business.Security.Shared;
using CMS.Business.DataDriven;
using CMS.Business.Notification;

namespace CMS.Ui.Doc.Controller
{
	public class DocumentController
	{
		/// <summary>
		/// These overloads all forward to the ten-argument Import. Where a value is not given they
		/// pass -1 for status and empty strings for version, comment and uniqueId, and the full
		/// method treats those values as "keep the record's default".
		/// </summary>
		public static IDocumentInfo Import(int fsId, int infoId, int folderId, string name, string docLocation, IProgressCallback progress)
		{
			return Import(fsId, infoId, folderId, name, docLocation, -1, string.Empty, string.Empty, progress, string.Empty);
		}

		public static IDocumentInfo Import(int fsId, int infoId, int folderId, string name, string docLocation, string comment, IProgressCallback progress)
		{
			return Import(fsId, infoId, folderId, name, docLocation, -1, string.Empty, comment, progress, string.Empty);
		}

		public static IDocumentInfo Import(int fsId, int infoId, int folderId, string name, string docLocation, int status, string version, IProgressCallback progress)
		{
			return Import(fsId, infoId, folderId, name, docLocation, status, version, string.Empty, progress, string.Empty);
		}

		public static IDocumentInfo Import(int fsId, int infoId, int folderId, string name, string docLocation, int status, IProgressCallback progress)
		{
			return Import(fsId, infoId, folderId, name, docLocation, status, string.Empty, string.Empty, progress, string.Empty);
		}

		public static IDocumentInfo Import(int fsId, int infoId, int folderId, string name, string docLocation, IProgressCallback progress, string uniqueId)
		{
			return Import(fsId, infoId, folderId, name, docLocation, -1, string.Empty, string.Empty, progress, uniqueId);
		}

		/// <summary>
		/// Import a document
		/// </summary>
		public static IDocumentInfo Import(int fsId, int infoId, int folderId, string name, string docLocation, int status, string version, string comment, IProgressCallback progress, string uniqueId)
		{
			FileTransferClient client = new FileTransferClient();
			// The upload happens before any metadata is read, so the transfer context exists
			// before the site session Import call that consumes it.
			IFileTransferContext ftContext = client.Upload(docLocation, progress);

			IDocumentInfo info = new Business.Doc.Impl.DocumentInfo(null, true);
			info.Name = DocumentHelper.GetValidDocumentName(name);
			info.FSID = fsId;
			info.InfoID = infoId;
			info.FolderID = folderId;
			info.Created = FileSystemLayer.GetFileCreationTime(docLocation);
			info.Size = FileSystemLayer.GetFileSize(docLocation);

			// -1 is the marker for "no status given", so the record keeps the status that
			// DocumentInfo starts with.
			if (status != -1)
			{
				info.Status = status;
			}

			if (!string.IsNullOrEmpty(version))
			{
				info.VersionTag = version;
			}

			if (!string.IsNullOrEmpty(uniqueId))
			{
				Guid uid = Guid.Empty;

				// A uniqueId that does not parse as a Guid is ignored without error and no
				// cloud-unique attribute is set.
				if (Guid.TryParse(uniqueId, out uid))
				{
					EntityUtil.SetAttributeValue(KnownDocumentAttributeRoles.CLOUDUNIQUE, info, uid);
				}
			}

			// When the configuration flag is true the document date is left unset instead of
			// copying the file creation time.
			if (!CMSConfigurationSettings.GetConfigBoolean("cms.document.default.documentdate.blank", false))
			{
				// initial value for document date is the creation date
				info.DocumentDate = FileSystemLayer.GetFileCreationTime(docLocation);
			}

			info.Modified = FileSystemLayer.GetFileLastWriteTime(docLocation);

			// Prevent 0 byte files from being imported.
			if (CMSConfigurationSettings.GetConfigBoolean("cms.document.prevent.0byte.files", false))
			{
				// raise an exception for import failure because its size is 0 Bytes
				if (info.Size == 0)
					throw new RetrieveException("Failed to import a document because its size is 0 Bytes.");
			}

			// Passed by ref, so the session can replace the record; the caller gets whatever the
			// session leaves in info.
			DocumentMgmtSessionSingleton.SiteSession.Import(ref info, ftContext, comment, true);

			return info;
		}

		public static IDocumentInfo ImportLinked(IDocumentInfo parentDocInfo, string name, string docLocation, IProgressCallback progress)
		{
			return ImportLinked(parentDocInfo, name, docLocation, -1, string.Empty, progress);
		}

		/// <summary>
		/// Import a linked a document
		/// </summary>
		public static CMS.Business.Doc.IDocumentInfo ImportLinked(CMS.Business.Doc.IDocumentInfo parentDocInfo, string name, string docLocation, int status, string versionTag, IProgressCallback progress)
		{
			FileTransferClient client = new FileTransferClient();
			IFileTransferContext ftContext = client.Upload(docLocation, progress);

			IDocumentInfo info = new Business.Doc.Impl.DocumentInfo(null, true);
			info.Name = DocumentHelper.GetValidDocumentName(name);
			info.FSID = parentDocInfo.FSID;
			info.InfoID = parentDocInfo.InfoID;
			info.FolderID = parentDocInfo.FolderID;

			if (!CMSConfigurationSettings.GetConfigBoolean("cms.document.default.documentdate.blank", false))
			{
				// initial value for document date is the creation date
				info.DocumentDate = FileSystemLayer.GetFileCreationTime(docLocation);
			}

			info.Created = FileSystemLayer.GetFileCreationTime(docLocation);
			info.Modified = FileSystemLayer.GetFileLastWriteTime(docLocation);

			if (status != -1)
			{
				info.Status = status;
			}

			if (!string.IsNullOrEmpty(versionTag))
			{
				info.VersionTag = versionTag;
			}

			DocumentMgmtSessionSingleton.SiteSession.ImportLinked(ref info, parentDocInfo, ftContext, string.Empty, true);

			return info;
		}

		/// <summary>
		/// Checkout document to the local workarea path
		/// Document should be current version from the server
		/// </summary>
		/// <returns>new file path in workarea if succesful, empty if not checked out</returns>
		public static string Checkout(ref IDocumentInfo documentInfo, int userId, IProgressCallback progress)
		{
			try
			{
				string warningMessage = string.Empty;
				string filePath = string.Empty;

				// Checkout proceeds at once if the server allows it, or if it refuses without
				// giving any warning text. A non-empty warning either blocks the checkout or
				// becomes a Yes/No prompt.
				if (DocumentMgmtSessionSingleton.MasterSession.CanCheckOut(documentInfo, ref warningMessage) || string.IsNullOrEmpty(warningMessage))
				{
					filePath = CheckOutDocument(ref documentInfo, userId, progress);
					DocumentMgmtSessionSingleton.SiteSession.CheckOutWithPath(documentInfo, filePath);
				}
				else if (warningMessage.StartsWith("You cannot perform this operation"))
				{
					MessageBox.Show(warningMessage, "Document CheckOut", MessageBoxButtons.OK, MessageBoxIcon.Question);
				}
				else
				{
					if (MessageBox.Show(warningMessage, "Document CheckOut", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						filePath = CheckOutDocument(ref documentInfo, userId, progress);
						DocumentMgmtSessionSingleton.SiteSession.CheckOutWithPath(documentInfo, filePath);
					}
				}

				return filePath;
			}
			catch (RetrieveException rex)
			{
				// Clears the owner that CheckOutDocument set locally, so the in-memory record does
				// not claim a checkout that failed.
				documentInfo.Owner = DocumentHelper.NO_OWNER_ID;
				throw rex;
			}
			catch (Exception ex)
			{
				// For any other failure the record is reloaded from the server, which may yield
				// null, and an update notification lets open views show the server's state before
				// the exception is rethrown.
				documentInfo = DocumentMgmtSessionSingleton.SiteSession.GetDocument(documentInfo.ID);

				// fire doc updated notification
				if (documentInfo != null)
				{
					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT,
						NotificationType.UPDATE, documentInfo));
				}

				throw ex;
			}
		}

		private static string CheckOutDocument(ref IDocumentInfo documentInfo, int userId, IProgressCallback progress)
		{
			// set this document as checked out to this user in this database so
			// other checkouts are prevented.
			documentInfo.Owner = userId;
			bool success = DocumentMgmtSessionSingleton.SiteSession.Checkout(ref documentInfo, Environment.MachineName);

			if (!success)
			{
				throw new CMSException(string.Format("Failed to checkout document - '{0}'", documentInfo.Name));
			}

			// download the document
			string filePath = DownloadDocumentForCheckout(documentInfo, progress);
			// The copy may come from the read-only versioned cache, so it is made writable for
			// editing.
			FileSystemLayer.SetFileToNormalAttribute(filePath);
			return filePath;
		}

		private static void DisplayPendingCheckInMessage(IDocumentInfo docInfo, IProgressCallback progress)
		{
			MessageBox.Show((progress as IWin32Window), string.Format("The document '{0}' is currently being checked in.", docInfo.Name), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public static void Checkin(ref IDocumentInfo docInfo, string comment, int userId, IProgressCallback progress)
		{
			// Prevent 0 byte files from being imported.
			if (CMSConfigurationSettings.GetConfigBoolean("cms.document.prevent.0byte.files", false))
			{
				// raise an exception for Check-in failure because its size is 0 Bytes
				if (docInfo.Size == 0)
					throw new RetrieveException("Failed to Check-in a document because its size is 0 Bytes.");
			}

			// Prevent double check-ins for the same document.
			if (PendingDocumentCheckins.Instance.Contains(docInfo.ID))
			{
				// Display message notifying that this document is currently being checked in.
				DisplayPendingCheckInMessage(docInfo, progress);
				// A duplicate request only shows a warning and returns; it does not throw, so the
				// caller cannot tell it apart from success by the outcome.
				return;
			}

			// Registered before the try so the finally block removes the ID even when the upload
			// or the server check-in throws.
			PendingDocumentCheckins.Instance.Add(docInfo.ID);

			try
			{
				// checkin file in workarea to server
				IFileTransferContext ftContext = UploadCheckedOutDocument(docInfo, progress);

				// checkin document
				Checkin(ref docInfo, ftContext, comment);
			}
			finally
			{
				PendingDocumentCheckins.Instance.Remove(docInfo.ID);
			}
		}

		/// <summary>
		/// The server check-in runs first; the local editable copy is deleted only after it
		/// succeeds.
		/// </summary>
		private static void Checkin(ref IDocumentInfo docInfo, IFileTransferContext ftContext, string comment)
		{
			// checkout in database and increment version
			DocumentMgmtSessionSingleton.SiteSession.Checkin(ref docInfo, ftContext, comment);

			// delete non version workarea file if it exists
			string nonVersFilePath = DocPathFormatter.MakeNonVersionedWorkareaLocation(docInfo.FSID, docInfo.InfoID, docInfo.ID, docInfo.Name);
			FileSystemLayer.DeleteIfExists(nonVersFilePath);
		}

		public static void CheckinAndRename(ref IDocumentInfo docInfo, string newName, string comment, int userId, IProgressCallback progress, string versionTag, int? status)
		{
			// Prevent double check-ins for the same document.
			if (PendingDocumentCheckins.Instance.Contains(docInfo.ID))
			{
				// Display message notifying that this document is currently being checked in.
				DisplayPendingCheckInMessage(docInfo, progress);
				return;
			}

			try
			{
				PendingDocumentCheckins.Instance.Add(docInfo.ID);

				// cache the original name of the document in the workarea
				string originalName = docInfo.Name;

				// checkin file in workarea to server
				IFileTransferContext ftContext = UploadCheckedOutDocument(docInfo, progress);

				docInfo.Name = DocumentHelper.GetValidDocumentName(newName);

				// Null status or null versionTag leaves the existing value; unlike Import, an
				// empty string version tag is applied.
				if (status != null)
					docInfo.Status = (int)status;

				if (versionTag != null)
					docInfo.VersionTag = versionTag;

				// checkin document
				DocumentMgmtSessionSingleton.SiteSession.Checkin(ref docInfo, ftContext, comment);

				// delete non version workarea file if it exists
				string nonVersFilePath = DocPathFormatter.MakeNonVersionedWorkareaLocation(docInfo.FSID, docInfo.InfoID, docInfo.ID, originalName);
				// After check-in the editable copy is moved to the versioned workarea path built
				// from the new name. It keeps the server's Modified time and is made read-only,
				// like a normal download.
				string newFilePath = DocPathFormatter.MakeWorkareaLocation(docInfo);

				FileSystemLayer.MoveFile(nonVersFilePath, newFilePath);
				FileSystemLayer.SetFileLastWriteTime(newFilePath, docInfo.Modified);
				FileSystemLayer.SetFileToReadOnly(newFilePath);
			}
			finally
			{
				PendingDocumentCheckins.Instance.Remove(docInfo.ID);
			}
		}

		/// <summary>
		/// Imports the contents of a folder.
		/// </summary>
		public static IFolderInfo ImportFolder(int fsId, int infoId, int folderId, string folderLocation, IProgressCallback progress)
		{
			if (string.IsNullOrEmpty(folderLocation))
			{
				throw new ArgumentNullException();
			}

			if (FileSystemLayer.DirectoryExists(folderLocation) == false)
			{
				throw new ArgumentException("Folder does not exist-" + folderLocation);
			}

			// create a folder in the specified location - root folder if folderId == -1
			IDocumentFolderMgmtSession fmSession = (IDocumentFolderMgmtSession)SessionResolver.Resolve(
					typeof(IDocumentFolderMgmtSession), DocumentFolderMgmtSessionName.NAME);

			// extract the folder name
			DirectoryInfo dirInfo = new DirectoryInfo(folderLocation);
			string folderName = dirInfo.Name;
			IFolderInfo folderInfo = null;

			// -1 for folderId means the imported directory becomes a new root folder; otherwise it
			// becomes a subfolder of folderId.
			if (folderId == -1)
			{
				folderInfo = fmSession.CreateRootFolder(infoId, folderName, false);
			}
			else
			{
				folderInfo = fmSession.CreateSubFolder(folderId, folderName);
			}

			Dictionary<string, IFolderPath> folderDictionary = new Dictionary<string, IFolderPath>();

			// Both listings are recursive, so every nested directory and file under folderLocation
			// is included.
			string[] subFolders = Directory.GetDirectories(folderLocation, "*.*", SearchOption.AllDirectories);

			string[] subFiles = Directory.GetFiles(folderLocation, "*.*", SearchOption.AllDirectories);

			int count = 0;
			if (progress != null)
			{
				// The range is sized from the file count, but the counter is also advanced once
				// per subdirectory in the loop below.
				progress.SetRange(count, subFiles.Length + 1);
				progress.SetText("Importing folder structure");
			}

			// iterate through the subfolder hierarchy
			foreach (string path in subFolders)
			{
				if (progress != null)
				{
					progress.StepTo(count++);
				}

				// The relative path strips the root prefix and separators. For example, root
				// "C:\Docs" and "C:\Docs\A\B" give "A\B", which is the key used for the folder
				// cache below.
				string relPath = path.Substring(folderLocation.Length);
				relPath = relPath.Trim('\\', '/');

				IFolderPath folderPath = fmSession.GetFolderPath(infoId, folderInfo.ID, relPath, true);
				if (folderPath != null)
				{
					folderDictionary[relPath] = folderPath;
				}
			}

			// With 200 or fewer files this flag is true and is passed to each session Import call
			// below.
			bool smallImport = subFiles.Length <= 200;

			// iterate through the subfile structure
			foreach (string docPathAndName in subFiles)
			{
				if (progress != null)
				{
					progress.StepTo(count++);
				}

				try
				{
					FileInfo fileInfo = new FileInfo(docPathAndName);
					string fileName = fileInfo.Name;

					// Takes the text between the root and the file name. For "C:\Docs\A\x.txt" (15
					// characters), with a root of 7 characters and a name of 5, it is Substring(7,
					// 3) = "\A\", which trims to "A". A file directly in the root gives an empty
					// string and stays in the root folder.
					string folderRelPath = docPathAndName.Substring(folderLocation.Length, docPathAndName.Length - fileName.Length - folderLocation.Length);
					folderRelPath = folderRelPath.Trim('\\', '/');

					int docFolderId = folderInfo.ID;

					if (!string.IsNullOrEmpty(folderRelPath))
					{
						IFolderPath folderPath = null;
						if (folderDictionary.ContainsKey(folderRelPath))
						{
							folderPath = folderDictionary[folderRelPath];
						}
						else
						{
							folderPath = fmSession.GetFolderPath(infoId, folderInfo.ID, folderRelPath, true);
							// A null result is cached too, so a folder path that cannot be
							// resolved is not requested again, and its files fall back to the root
							// folder.
							folderDictionary[folderRelPath] = folderPath;
						}

						if (folderPath != null)
						{
							docFolderId = folderPath.LeafFolder.ID;
						}
					}

					// upload the file for each document, create the document and add it
					FileTransferClient client = new FileTransferClient();
					IFileTransferContext ftContext = client.Upload(docPathAndName, progress);

					IDocumentInfo docInfo = new Business.Doc.Impl.DocumentInfo(null, true);
					docInfo.Name = DocumentHelper.GetValidDocumentName(fileName);
					docInfo.FSID = fsId;
					docInfo.Created = FileSystemLayer.GetFileCreationTime(fileInfo.FullName);
					docInfo.Modified = FileSystemLayer.GetFileLastWriteTime(fileInfo.FullName);
					docInfo.InfoID = infoId;
					docInfo.FolderID = docFolderId;

					DocumentMgmtSessionSingleton.SiteSession.Import(ref docInfo, ftContext, smallImport);

					bool show = CMSConfigurationSettings.GetConfigBoolean("cms.document.create.properties.show", false);
					if (show)
					{
						// When enabled, a properties dialog opens for every imported file,
						// blocking the loop until it is closed.
						DocumentPropertiesDialog.ShowDialog(docInfo, progress as Control);
					}
				}
				catch (PathTooLongException)
				{
					// Only an over-long path is skipped and logged; any other exception stops the
					// import partway, leaving the folders and documents already created.
					CMSLogger.Logger.WarnFormat("Unable to import file as the path is too long - " + docPathAndName);
				}
			}

			// fire document and folder updated notification
			EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.FOLDER, NotificationType.CREATE, folderInfo));

			return folderInfo;
		}

		public static string DownloadDocument(IDocumentInfo docInfo, IProgressCallback progress)
		{
			// Uses the current-version workarea path for the logged-on user; an existing file
			// there is returned without checking it against the server.
			string filePath = DocPathFormatter.MakeCurrentWorkareaLocation(docInfo, Authentication.Instance.LoggedOnUser.ID);

			if (FileSystemLayer.FileExists(filePath))
			{
				return filePath;
			}
			else
			{
				return DownloadDocument(docInfo.FSID, docInfo.InfoID, docInfo.ID, docInfo.Version, filePath, docInfo.Created, docInfo.Modified, null, false, progress);
			}
		}

		public static string DownloadDocumentForCheckout(IDocumentInfo docInfo, IProgressCallback progress)
		{
			// delete any old files from non version workarea if they exist
			string nonVersFilePath = DocPathFormatter.MakeNonVersionedWorkareaLocation(docInfo.FSID, docInfo.InfoID, docInfo.ID, docInfo.Name);
			FileSystemLayer.DeleteIfExists(nonVersFilePath);

			string filePath = DocPathFormatter.MakeWorkareaLocation(docInfo);

			if (FileSystemLayer.FileExists(filePath))
			{
				// A cached versioned copy is copied instead of downloaded. Otherwise the file is
				// downloaded with the checkout download actions and left writable.
				FileSystemLayer.FileCopy(filePath, nonVersFilePath);
				return nonVersFilePath;
			}
			else
			{
				return DownloadDocument(docInfo.FSID, docInfo.InfoID, docInfo.ID, docInfo.Version, nonVersFilePath, docInfo.Created, docInfo.Modified, DocumentDownloadActionsCache.Instance.GetActionNames(DocumentDownloadActionType.CHECKOUT), true, progress);
			}
		}

		public static string DownloadVersionedDocument(IDocumentInfo docInfo, IProgressCallback progress)
		{
			string filePath = DocPathFormatter.MakeWorkareaLocation(docInfo);

			if (FileSystemLayer.FileExists(filePath))
			{
				return filePath;
			}
			else
			{
				return DownloadDocument(docInfo.FSID, docInfo.InfoID, docInfo.ID, docInfo.Version, filePath, docInfo.Created, docInfo.Modified, null, false, progress);
			}
		}

		public static string DownloadDocument(int fsId, int infoId, int documentId, int version, string fullFilePath, DateTime created, DateTime modified, List<string> actions, bool editable, IProgressCallback progress)
		{
			// guarantee only one thread per process can attempt to download a particular document to prevent collisions when the document does not exist
			lock (string.Intern(fullFilePath))
			{
				// File already exists in the workarea and is the desired version.
				// Do not re-download.
				// Must re-download the document if a Document Storage Plugin is being used.
				if (FileSystemLayer.FileExists(fullFilePath) && !CalnoTec.DocumentStoragePluginManager.Instance.PluginPresent)
					return fullFilePath;

				FileTransferClient client = new FileTransferClient();

				// create temp file to avoid download doc collisions between threads after backup if request thread is aborted.
				string filePath = string.Format(@"{0}\{1}", FileSystemLayer.GetFilePath(fullFilePath), System.Guid.NewGuid());
				// A null or empty action list selects the plain download; otherwise the named
				// actions go to the server with the request.
				if (actions == null || actions.Count == 0)
				{
					client.Download(fsId, infoId, documentId, version, filePath, progress);
				}
				else
				{
					client.Download(fsId, infoId, documentId, version, filePath, actions, progress);
				}

				// Timestamps and the read-only flag are applied to the temporary file before the
				// move, so the final file appears with them already set.
				FileSystemLayer.SetFileCreationTime(filePath, created);
				FileSystemLayer.SetFileLastWriteTime(filePath, modified);

				if (!editable)
				{
					FileSystemLayer.SetFileToReadOnly(filePath);
				}

				FileSystemLayer.MoveFile(filePath, fullFilePath);

				return fullFilePath;
			}
		}

		public static IFileTransferContext UploadDocument(IDocumentInfo docInfo, IProgressCallback progress)
		{
			// Uploads the versioned workarea copy. It throws if that file is absent rather than
			// downloading it.
			string fullFilePath = DocPathFormatter.MakeWorkareaLocation(docInfo);

			if (!FileSystemLayer.FileExists(fullFilePath))
			{
				throw new CMSException("Cannot upload as local file does not exist - " + fullFilePath);
			}

			FileTransferClient client = new FileTransferClient();
			IFileTransferContext context = client.Upload(docInfo.FSID, docInfo.InfoID, fullFilePath, progress);

			return context;
		}

		public static IFileTransferContext UploadCheckedOutDocument(IDocumentInfo docInfo, IProgressCallback progress)
		{
			// Uploads the non-versioned editable copy written by checkout, which check-in relies
			// on; it throws if that copy is missing.
			string fullFilePath = DocPathFormatter.MakeNonVersionedWorkareaLocation(docInfo.FSID, docInfo.InfoID, docInfo.ID, docInfo.Name);

			if (!FileSystemLayer.FileExists(fullFilePath))
			{
				throw new CMSException("Cannot upload as local file does not exist - " + fullFilePath);
			}

			FileTransferClient client = new FileTransferClient();
			IFileTransferContext context = client.Upload(docInfo.FSID, docInfo.InfoID, fullFilePath, progress);

			return context;
		}

		/// <summary>
		/// Helper function to retrieve the document category.
		/// </summary>
		/// <returns>Document category as the first folder of the parent's path</returns>
		public static string GetDocumentCategory(int folderId)
		{
			try
			{

				IDocumentFolderMgmtSession fmSession = (IDocumentFolderMgmtSession)SessionResolver.Resolve(
					typeof(IDocumentFolderMgmtSession), DocumentFolderMgmtSessionName.NAME);

				IFolderPath folderPath = fmSession.GetFolderPath(folderId);

				// The category is the name of the first element of the folder's path; a null path
				// or an empty one gives an empty string.
				if (folderPath != null && folderPath.Path.Count > 0)
				{
					return folderPath.Path[0].Name;
				}

				return string.Empty;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return string.Empty;
			}
		}

		public static Dictionary<string, string> GetDisplayProperties(IDocumentInfo documentInfo)
		{
			try
			{
				Dictionary<string, string> properties = new Dictionary<string, string>();
				properties["ID"] = documentInfo.ID.ToString();
				properties["Document Name"] = documentInfo.Name;
				properties["First Created"] = DateTimeUtil.ToLocalDt(documentInfo.Created).ToString(DateTimeUtil.DATE_FORMAT);
				properties["Last Modified"] = DateTimeUtil.ToLocalDt(documentInfo.Modified).ToString(DateTimeUtil.DATE_FORMAT);
				properties["Document Type"] = DocumentController.GetDocumentCategory(documentInfo.FolderID);

				Dictionary<int, string> documentStatuses = DocumentStatusesUiCache.Instance.Statuses;
				// Status is included only when its code is in the UI status cache; an unknown code
				// leaves the key out.
				if (documentStatuses != null && documentStatuses.ContainsKey(documentInfo.Status))
				{
					properties["Status"] = documentStatuses[documentInfo.Status];
				}

				return properties;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return new Dictionary<string, string>();
			}
		}
	}
}
