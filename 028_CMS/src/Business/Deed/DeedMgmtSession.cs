/*
 * Coordinates deed records with their archived document files and change notifications. Startup is
 * gated on the registrar-menu config flag. It obtains the deed data session, makes sure a Deeds
 * folder exists under the primary archive, and resolves the notification session. Create, update
 * and delete write through the data session first, then move or remove files in the deed's folder,
 * which is named from its client id and deed id. Each then fires a DEED notification carrying the
 * acting user's id. Failures are logged and reported as false, null or an empty iterator, except
 * in GetDeedByID, which throws.
 */
using System;
using System.Collections;
using CMS.Business.Exceptions ;
using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Data.Deed;
using System.IO;
using System.Text ;

using CMS.Business.Notification;
using CMS.Config;

namespace CMS.Business.Deed
{
	/// <summary>
	/// Summary description for DeedMgmtSession.
	/// </summary>
	public class DeedMgmtSession : AMgmtSession
	{
        /// <summary>
        /// Set in startup phase 1 only when the registrar menu is enabled; while it is null, each
        /// data call below throws and is caught by its method's handler.
        /// </summary>
        private DeedDataSession dataSession = null;

        /// <summary>
        /// Resolved in phase 2 under the same flag; used by every create, update and delete to fire
        /// events.
        /// </summary>
        private NotificationMgmtSession notificationConnection = null;

        /////////////////////////////////////////////////
        // Constructor
        /////////////////////////////////////////////////
        public DeedMgmtSession(): base()
        {
        }
        
        public override string Name
        {
            get
            {
                return "DeedMgmtSession";
            }
        }

        public override bool ComponentStartupPhase1()
        {
            // With the flag off (its default is false), startup still reports success but leaves
            // the session unconfigured.
            if(!CMSConfigurationSettings.GetConfigBoolean("cms.registrar.menu.enabled", false)) {
                return true;
            }

            //	Obtain the data session.
            dataSession = DeedDataSession.Instance;

            // Creates the Deeds folder up front; per-deed subfolders are made later, when a file
            // is archived.
            string deedDir = FileSystemLayer.CombinePaths(ServerDocumentHelper.PrimaryArchive,"Deeds") ;		
            FileSystemLayer.GetOrCreateDirectory(deedDir); 
            return true;
        }

        /// <summary>
        /// Phase 2 of the component startup.
        /// </summary>
        /// <returns>True, if phase two startup was successful.</returns>
        public override bool ComponentStartupPhase2()
        {
            if (!CMSConfigurationSettings.GetConfigBoolean("cms.registrar.menu.enabled", false))
            {
                return true;
            }

            // Looked up by type and name; the cast throws if the resolved object is of another
            // type.
            notificationConnection = (NotificationMgmtSession)SessionResolver.Resolve(typeof(NotificationMgmtSession),"NotificationMgmtSession");
            return true;
        }

		/// <summary>
		/// Create deed reference based on deed data
		/// </summary>
		/// <param name="deedInfo">deedInfo</param>
		/// <param name="userInfo">userInfo</param>
		/// <returns>boolean</returns>
		public bool CreateDeed(ref DeedInfo deedInfo, IUserInfo userInfo)
		{
			// Without a transfer context, only the record is stored and notified; no file is
			// archived.
			return CreateDeed(ref deedInfo, null, userInfo);
		}
         
        public bool CreateDeed(ref DeedInfo deedInfo, IFileTransferContext ftContext, IUserInfo userInfo)
		{
			if (deedInfo == null)
			{
				CMSLogger.Logger.Warn("A valid deed object must be passed for Create");
				return false;
			}
			
			if (userInfo == null)
			{
				CMSLogger.Logger.Error("Associated user was null.");
				return false;
			}

			try
			{
                // The record is stored before the path is built because the folder name uses the
                // deed's ID. Since deedInfo is passed by ref, the data session may replace the
                // object, and the caller then receives it too.
                dataSession.Create(ref deedInfo);

                // A file is archived only when a transfer context is given and its uploaded file
                // exists; otherwise the deed is saved without a document.
                if (ftContext != null &&
                    FileSystemLayer.FileExists(ftContext.UniqueName)) {
                    // Example: client 12, deed 34 and document scan.pdf give
                    // <archive>Deeds\12-34\scan.pdf. A name that resolves outside that folder
                    // throws, and the method returns false.
                    string archivedFilename = MakeDeedFilename(deedInfo, deedInfo.DocumentName);
                    // Any file of the same name is cleared first so the move does not collide,
                    // then the deed folder is created if needed.
                    FileSystemLayer.DeleteIfExists(archivedFilename);
                    FileSystemLayer.GetOrCreateDirectory(
                        FileSystemLayer.GetFilePath(archivedFilename));
                    FileSystemLayer.MoveFile(ftContext.UniqueName, archivedFilename);
                }

                NotificationClass notificationClass = NotificationClass.DEED;
                NotificationType  notificationType  = NotificationType.CREATE;
                ObjectEventArgs   args              = new ObjectEventArgs(notificationClass,
                                                                          notificationType,
                                                                          deedInfo,
                                                                          userInfo.ID);

                // Fired only after storage and file handling succeed; the event carries the deed
                // and the acting user's id.
                notificationConnection.Fire      (args);
            }
			catch (Exception e)
			{
				// Any failure, including a rejected document name, is logged and reported as false
				// rather than thrown.
				CMSLogger.Logger.Warn(e.ToString());
				return false;
			}
			return true;
		}

		/// <summary>
		/// Update the deed
		/// </summary>
		/// <param name="deedInfo">deedInfo</param>
		/// <param name="userInfo">userInfo</param>
		/// <returns>boolean</returns>
		public bool UpdateDeed(DeedInfo deedInfo, IUserInfo userInfo)
		{
			if (deedInfo == null)
			{
				CMSLogger.Logger.Warn("A valid deed object must be passed for Update");
				return false;
			}

			if (userInfo == null)
			{
				CMSLogger.Logger.Error("Associated user was null.");
				return false;
			}

			try
			{
				// This overload never touches the archive, so any stored document stays as it is.
				dataSession.Update(ref deedInfo);

                NotificationClass notificationClass = NotificationClass.DEED;
                NotificationType  notificationType  = NotificationType.UPDATE;
                ObjectEventArgs   args              = new ObjectEventArgs(notificationClass,
                                                                          notificationType,
                                                                          deedInfo,
                                                                          userInfo.ID);

				notificationConnection.Fire(args);
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Warn(e.ToString());
				return false;
			}
			return true;
		}


       
        public bool UpdateDeed(DeedInfo deedInfo, IFileTransferContext ftContext, IUserInfo userInfo)
		{
			if (deedInfo == null)
			{
				CMSLogger.Logger.Warn("A valid deed object must be passed for Update");
				return false;
			}

			if (userInfo == null)
			{
				CMSLogger.Logger.Error("Associated user was null.");
				return false;
			}

			try
			{
                dataSession.Update(ref deedInfo);

                if (ftContext != null &&
                    FileSystemLayer.FileExists(ftContext.UniqueName)) {
                    // the Archivist might have changed the associated file so
                    // remove the old document from the Archive.
                    CleanDeedArchive(deedInfo);
                    // The whole deed folder was just removed, so it is recreated before the new
                    // file is moved in. This leaves the single file that GetDeedFilename expects.
                    string archivedFilename = MakeDeedFilename(deedInfo, deedInfo.DocumentName);
                    FileSystemLayer.DeleteIfExists(archivedFilename);
                    FileSystemLayer.GetOrCreateDirectory(
                        FileSystemLayer.GetFilePath(archivedFilename));
                    FileSystemLayer.MoveFile(ftContext.UniqueName, archivedFilename);
                }

                ObjectEventArgs args = new ObjectEventArgs(NotificationClass.DEED,
                                                           NotificationType.UPDATE,
                                                           deedInfo,
                                                           userInfo.ID);

				notificationConnection.Fire(args);
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Warn(e.ToString());
				return false;
			}
			return true;
		}

        public bool DeleteDeed(DeedInfo deedInfo, IUserInfo userInfo)
		{
			if (deedInfo == null)
			{
				CMSLogger.Logger.Warn("A valid deed object must be passed for Delete");
				return false;
			}

			if (userInfo == null)
			{
				CMSLogger.Logger.Error("Associated user was null.");
				return false;
			}

			try
			{
				// The record is deleted first; if archive cleanup then fails, the record is
				// already gone and the method returns false.
				dataSession.Delete(deedInfo.ID);

                // Removes the deed's folder and every file in it; a deed with no folder is
                // skipped.
                CleanDeedArchive(deedInfo);

                NotificationClass notificationClass = NotificationClass.DEED;
                NotificationType  notificationType  = NotificationType.DELETE;
                ObjectEventArgs   args              = new ObjectEventArgs(notificationClass,
                                                                          notificationType,
                                                                          deedInfo,
                                                                          userInfo.ID);

				notificationConnection.Fire(args);
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Warn(e.ToString());
				return false;
			}
			return true;
		}

        public string GetDeedDocument( DeedInfo deedInfo )
        {
            try {
                // Returns a path, not file content. It gives null when the folder holds zero or
                // several files. It also gives null when the folder is missing, because
                // Directory.GetFiles then throws and the exception is caught here.
                return GetDeedFilename(deedInfo);
            }
            catch (Exception e) {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        private void CleanDeedArchive( DeedInfo deedInfo ) 
        {
            // Builds the same folder path as MakeDeedFilename, but without the trailing separator.
            // PrimaryArchive is concatenated directly, so the path lands inside the archive only
            // when that value ends with a separator.
            StringBuilder sb = new StringBuilder();
            sb.Append(ServerDocumentHelper.PrimaryArchive);
            sb.Append("Deeds\\");
            sb.Append(deedInfo.ClientID);
            sb.Append("-");
            sb.Append(deedInfo.ID);

            string directory = sb.ToString();
            if (!Directory.Exists(directory)) {
                return;
            }

            string[] files = Directory.GetFiles(directory);
            foreach (string file in files) {
                // Clears attributes such as read-only, which would otherwise make File.Delete
                // fail.
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }
            // This delete is non-recursive and only top-level files were removed above, so a
            // subfolder makes it throw.
            Directory.Delete(directory);
        }

        private string MakeDeedFilename( DeedInfo deedInfo, string documentName ) 
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(ServerDocumentHelper.PrimaryArchive);
            sb.Append("Deeds\\");
            sb.Append(deedInfo.ClientID);
            sb.Append("-");
            sb.Append(deedInfo.ID);
            sb.Append("\\");
            // The folder prefix is captured before the name is appended, so the resolved full path
            // can be checked against it.
            string directory = sb.ToString();
            sb.Append(documentName);
            string filename = sb.ToString();
            // Both paths are resolved fully, so names such as ..\other.pdf or an absolute path
            // cannot place the file outside the deed's folder. The comparison ignores case.
            if (!Path.GetFullPath(filename).StartsWith(Path.GetFullPath(directory), StringComparison.OrdinalIgnoreCase)) {
                throw new CMSException("Invalid deed document name: " + documentName);
            }
            return filename;
        }

        private string GetDeedFilename( DeedInfo deedInfo ) 
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(ServerDocumentHelper.PrimaryArchive);
            sb.Append("Deeds\\");
            sb.Append(deedInfo.ClientID);
            sb.Append("-");
            sb.Append(deedInfo.ID);

            string directory = sb.ToString();
            // Throws when the deed has no folder; GetDeedDocument turns that into null.
            string[] files = Directory.GetFiles(directory);
            // Exactly one archived file is expected per deed; zero or several give null.
            if (files.Length != 1) {
                return null;
            }

            return files[0];
        }


		/// <summary>
		/// Gets the deed with the given primary key.
		/// </summary>
		/// <param name="deedID">deedID</param>
		/// <returns>DeedInfo</returns>
		public DeedInfo GetDeedByID(int deedID)
		{
			try
			{
				// Whatever the data session returns for an unknown id is passed through unchanged.
				return dataSession.FindDeedByPrimaryKey(deedID);
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
                // The original exception is only logged; callers receive a generic CMSException.
                throw new CMSException("Failed to GetDeedByID");
			}
		}

        public DeedIterator GetDeedsForClient( int clientId )
        {
            try {
                // On error this yields an empty iterator, so callers cannot tell a failure from a
                // client with no deeds.
                return new DeedIterator(dataSession.FindDeedsByClientID(clientId));
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return new DeedIterator(new ArrayList());
            }
        }

        public DeedIterator GetAllDeeds()
        {
            try {
                // Same fallback as GetDeedsForClient: any failure is logged and an empty list is
                // returned.
                return new DeedIterator(dataSession.FindAll());
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return new DeedIterator(new ArrayList());
            }
        }

	}
}
