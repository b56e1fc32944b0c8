/*
 * ScanMgmtSession is the business-tier service for scans. Each operation checks the logged-on
 * user's rights on "Scans" and delegates record work to ScanDataSession. It then moves or deletes
 * the file at the archive path that ScanInfo.GetScanFilename builds and fires a SCAN notification.
 * The component must run both startup phases before use: phase 1 sets the data session and phase 2
 * resolves the notification session, and until then both fields are null. Most failures are logged
 * and rethrown as ScanException. Contains, GetScanDocument and MakeScanFilename throw CMSException
 * instead, and GetAllScans lets NotAuthorizedException through unchanged.
 */
using System;
using System.IO;
using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Business.Exceptions;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Data.Scanning;

namespace CMS.Business.Scanning
{
	public class ScanMgmtSession : AMgmtSession
	{
		/// <summary>
		/// Set in ComponentStartupPhase1.
		/// </summary>
		private ScanDataSession innerDataSession = null;
		/// <summary>
		/// Set in ComponentStartupPhase2; every method that fires an event needs it.
		/// </summary>
		private NotificationMgmtSession notificationConnection = null;

		public ScanMgmtSession()
		{}

		override public	string Name
		{
			get { return "ScanMgmtSession"; }
		}

		override public bool ComponentStartupPhase1()
		{
			innerDataSession = ScanDataSession.Instance;
			return true;
		}

		override public bool ComponentStartupPhase2()
		{
			notificationConnection = (NotificationMgmtSession)SessionResolver.Resolve(
				typeof(NotificationMgmtSession), "NotificationMgmtSession");

			return true;
		}

		public void CreateScan(ref ScanInfo scanInfo, IFileTransferContext ftContext, IUserInfo userInfo)
		{
			// These checks sit outside the try, so their ScanException is thrown directly and is
			// not wrapped a second time.
			if (null == scanInfo)
			{
				CMSLogger.Logger.Error("A Null scanInfo was passed");
				throw new ScanException( "A valid scan descriptor was not supplied");
			}

			if (null == scanInfo.Name)
			{
				CMSLogger.Logger.Error("A Null scanInfo name was passed");
				throw new ScanException("A valid scan descriptor name was not supplied");
			}

			try 
			{				
				// Validate security
				UserLogonContext context = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Scans", new [] {"CREATE"}, context.UserId);
				
				// The uploaded file must exist before any record is created, so a missing upload
				// leaves nothing in the database.
				string tempFilename = ftContext.UniqueName;
				if(!FileSystemLayer.FileExists(tempFilename))
				{
					throw new CMSException("It is not possible to create the scan as the uploaded file was not found");
				}
				
				// Persist to DB
				innerDataSession.Create(ref scanInfo);
				
				// Move from temp storage to permanent storage
				string scanFilename = ScanInfo.GetScanFilename(scanInfo);
				// The path is built from the ID that scanInfo holds after Create. For ID 42 and
				// name "scan.pdf" it is {PrimaryArchive}\Scans\42\scan.pdf. A name such as ".."
				// yields null, and the record just created is then permanently deleted so that no
				// record is left without its file.
				if (null == scanFilename)
				{
					innerDataSession.PermanentlyDelete(ref scanInfo);
					throw new CMSException("It is not possible to create the scan as its name is not a valid file name");
				}
				// The per-scan folder is created before the upload is moved into it.
				FileSystemLayer.GetOrCreateDirectory(FileSystemLayer.GetFilePath(scanFilename));
				FileSystemLayer.MoveFile(tempFilename, scanFilename);
			
				// Fire the change event
				ObjectEventArgs args = new ObjectEventArgs(NotificationClass.SCAN, NotificationType.CREATE, scanInfo , userInfo.ID);
				// The event fires only after the file is in its final place.
				notificationConnection.Fire(args);
			}				
			catch(Exception e) 
			{
				// Every failure above, including the CMSException thrown inside the try, reaches
				// the caller as a ScanException with the original exception as inner.
				CMSLogger.Logger.Error(e);
				throw new ScanException(e);
			}
		}
		
		public void UpdateScan(ref ScanInfo scanInfo, IUserInfo userInfo)
		{
			try 
			{
				UserLogonContext context = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Scans", new [] {"UPDATE"}, context.UserId);

				innerDataSession.Update(ref scanInfo);

				string scanFilename = ScanInfo.GetScanFilename(scanInfo);
				// Handles a rename. If scan 12 was renamed from "a.pdf" to "b.pdf", the updated
				// path ends in \Scans\12\b.pdf and does not exist yet. The first file that
				// GetFiles returns in \Scans\12 (here a.pdf) is then moved to the new name.
				if (!FileSystemLayer.FileExists(scanFilename))
				{
					// GetFiles throws when the folder is missing; the catch below wraps that.
					string[] files = Directory.GetFiles(ScanInfo.GetScanFolderName(scanInfo));
					if (files.Length > 0)
					{
						string tempFilename = files[0];
						FileSystemLayer.MoveFile(files[0], scanFilename);
					}
				}
				
				//Fire the change event	
				ObjectEventArgs args = new ObjectEventArgs(NotificationClass.SCAN, NotificationType.UPDATE, scanInfo, userInfo.ID);
				notificationConnection.Fire(args);
			}				
			catch(Exception e) 
			{
				CMSLogger.Logger.Error(e);
				throw new ScanException(e);
			}
		}

		/// <summary>
		/// Needs the DELETE right and reports the restore as an UPDATE event; the data session
		/// alone does the restoring.
		/// </summary>
		public void RestoreDeletedScan(ScanInfo scanInfo, IUserInfo userInfo)
		{
			try 
			{
				// Validate security
				UserLogonContext context = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Scans", new [] {"DELETE"}, context.UserId);

				innerDataSession.RestoreDeletedScan(scanInfo);

				// Fire the change event
				ObjectEventArgs args = new ObjectEventArgs(NotificationClass.SCAN, NotificationType.UPDATE, scanInfo, userInfo.ID);
				notificationConnection.Fire(args);
			}				
			catch(Exception e) 
			{
				CMSLogger.Logger.Error(e);
				throw new ScanException(e);
			}
		}

		public void DeleteScan(ref ScanInfo scanInfo, IUserInfo userInfo)
		{
			try 
			{
				// Validate security
				UserLogonContext context = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Scans", new [] {"DELETE"}, context.UserId);

				// Only the data session's Delete is called, and the file stays on disk, unlike
				// PermanentlyDeleteScan.
				innerDataSession.Delete(ref scanInfo);
				
				// Fire the change event
				ObjectEventArgs args = new ObjectEventArgs(NotificationClass.SCAN, NotificationType.DELETE, scanInfo, userInfo.ID);
				notificationConnection.Fire(args);
			}				
			catch(Exception e) 
			{
				CMSLogger.Logger.Error(e);
				throw new ScanException(e);
			}
		}
		
		public void PermanentlyDeleteScan(ref ScanInfo scanInfo, IUserInfo userInfo)
		{
			try 
			{
				// Validate security
				UserLogonContext context = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Scans", new [] {"DELETE"}, context.UserId);

				innerDataSession.PermanentlyDelete(ref scanInfo);
				// The record goes first. Cleanup never throws, so the DELETE event fires even when
				// the file or folder could not be removed.
				CleanScanArchive(scanInfo);

				// Fire the change event
				ObjectEventArgs args = new ObjectEventArgs(NotificationClass.SCAN, NotificationType.DELETE, scanInfo, userInfo.ID);
				notificationConnection.Fire(args);
			}				
			catch(Exception e) 
			{
				CMSLogger.Logger.Error(e);
				throw new ScanException(e);
			}
		}
		
		public void ImportScanAsDocument(ScanInfo scanInfo, ref IDocumentInfo newDocInfo)
		{
			try
			{
				// Validate security
				UserLogonContext context = UserLogonContextHelper.LogonContext;
				// The import checks the DELETE right, not CREATE or READ.
				RoleController.Instance.Check("Scans", new [] {"DELETE"}, context.UserId);

				// At this point the scan file exists within the file system
				// and merely needs to be referenced by the document module
				FileTransferContext ftContext = new FileTransferContext();
				// The scan's archive path is passed as the transfer name, so the document module
				// reads the file where it already lies.
				ftContext.UniqueName = MakeScanFilename(scanInfo);
				
				DocumentMgmtSessionSingleton.MasterSession.Import(ref newDocInfo, ftContext, "Imported from Scans", true);
				
				// Delete the corresponding scan from database and disk
				innerDataSession.Delete(ref scanInfo);
				// Import runs before this while the file still exists; the record is then removed
				// with Delete, and the file and folder are then removed.
				CleanScanArchive(scanInfo);

				// No user parameter is given here, so the event carries the logged-on user's ID.
				ObjectEventArgs args = new ObjectEventArgs(NotificationClass.SCAN, NotificationType.DELETE, scanInfo, context.UserId);
				notificationConnection.Fire(args);
			}
			catch(Exception e) 
			{
				CMSLogger.Logger.Error(e);
				throw new ScanException(e);
			}		
		}

		public bool Contains(ScanInfo scanInfo)
		{
			try
			{
				// Validate security
				UserLogonContext context = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Scans", new [] {"READ"}, context.UserId);

				// Checks only the file on disk, not the database record.
				return FileSystemLayer.FileExists(ScanInfo.GetScanFilename(scanInfo));
			}
			catch(Exception e) 
			{
				// The original exception is only logged; the caller gets a fixed message.
				CMSLogger.Logger.Error(e);
				throw new CMSException("ScanningBusinessTier: Failed to call Contains()");
			}
		}

		public string GetScanDocument(ScanInfo scanInfo)
		{
			try
			{
				// Validate security
				UserLogonContext context = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Scans", new [] {"READ"}, context.UserId);

				// Returns the path without checking that the file exists, and null for a name that
				// is not a plain file name.
				return ScanInfo.GetScanFilename(scanInfo);
			}
			catch(Exception e) 
			{
				CMSLogger.Logger.Error(e);
				throw new CMSException("ScanningBusinessTier: Failed to call GetScanDocument()");
			}
		}

		public ScanInfo GetScanByID(int scanID)
		{
			try
			{
				// Validate security
				UserLogonContext context = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Scans", new [] {"READ"}, context.UserId);

				return innerDataSession.FindByPrimaryKey(scanID);
			}
			catch(Exception e) 
			{
				CMSLogger.Logger.Error(e);
				throw new ScanException(e);
			}		
		}
        
		public ScanIterator GetScansForCreator(IUserInfo creator)
		{
			try
			{
				// Validate security
				UserLogonContext context = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Scans", new [] {"READ"}, context.UserId);
                
				// The data session's list is wrapped in a ScanIterator; the user lookups below do
				// the same.
				return new ScanIterator(innerDataSession.FindByCreatorID(creator.ID));
			}
			catch(Exception e) 
			{
				CMSLogger.Logger.Error(e);
				throw new ScanException(e);
			}
		}

		public ScanIterator GetScansForUser(IUserInfo userInfo)
		{
			try
			{
				// Validate security
				UserLogonContext context = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Scans", new [] {"READ"}, context.UserId);
                
				return new ScanIterator(innerDataSession.FindByUserID(userInfo.ID));
			}
			catch(Exception e) 
			{
				CMSLogger.Logger.Error(e);
				throw new ScanException(e);
			}
		}

		public ScanIterator GetDeletedScansForUser(IUserInfo userInfo)
		{
			try
			{
				// Validate security
				UserLogonContext context = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Scans", new [] {"READ"}, context.UserId);
                
				return new ScanIterator(innerDataSession.FindDeletedByUserID(userInfo.ID));
			}
			catch(Exception e) 
			{
				CMSLogger.Logger.Error(e);
				throw new ScanException(e);
			}
		}

		public ScanIterator GetAllScans()
		{
			try
			{
				// Validate security
				UserLogonContext context = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Scans", new [] {"READ"}, context.UserId);
                
				return new ScanIterator(innerDataSession.FindAll());
			}
			catch(NotAuthorizedException)
			{
				// A failed rights check is rethrown as is, while the other failures are wrapped.
				throw;
			}
			catch(Exception e) 
			{
				CMSLogger.Logger.Error(e);
				throw new ScanException(e);
			}
		}

		/// <summary>
		/// Unlike GetScanDocument, this checks no rights.
		/// </summary>
		public string MakeScanFilename(ScanInfo scanInfo)
		{
			try
			{
				return ScanInfo.GetScanFilename(scanInfo);
			}
			catch(Exception e) 
			{
				CMSLogger.Logger.Error(e);
				throw new CMSException("ScanningBusinessTier: Failed to call MakeScanFilename()");
			}	
		}

		private void CleanScanArchive(ScanInfo scanInfo)
		{
			try
			{
				string scanFilename = ScanInfo.GetScanFilename(scanInfo);
				// The attributes are reset to Normal first, so a read-only file can still be
				// deleted.
				if (File.Exists(scanFilename))
				{
					File.SetAttributes(scanFilename, FileAttributes.Normal);
					FileSystemLayer.DeleteIfExists(scanFilename);
				}

				// Remove the scan folder too
				Directory.Delete(Path.GetDirectoryName(scanFilename));
			}
			catch (Exception e)
			{
				// Directory.Delete is not recursive, so it fails while the folder still holds
				// other files; that failure, like any other here, is only logged.
				CMSLogger.Logger.Error(e);
				// DO NOT THROW THE EXCEPTION! The file does not reside in
				// the database, so preventing database cleaning is redundant!
			}
		}
	}
}
