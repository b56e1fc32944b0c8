/*
 * Manages wills for the business layer. It checks arguments, hands storage to WillDataSession,
 * keeps each will's document in an archive folder named from ClientID and ID under the primary
 * archive, and fires a WILL notification after each create, update or delete. Startup has two
 * phases, and both act only when the cms.registrar.menu.enabled setting is true: phase 1 picks up
 * the data session and creates the Wills folder, and phase 2 resolves the notification session. If
 * both phases have not run with that flag on, the fields stay null and calls end in their catch
 * blocks. Create, update and delete report failure by returning false, while lookups either throw
 * CMSException or return an empty iterator.
 */
using System;
using System.Text;
using System.Collections;
using System.IO;

using CMS.Business.Util;
using CMS.Business.Doc.Transfer;
using CMS.Business.Doc;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Config;
using CMS.Data.Will;

using CMS.Business.Exceptions;

namespace CMS.Business.Will
{
	public class WillMgmtSession : AMgmtSession
	{
		/// <summary>
		/// Set in phase 1 and stays null when the registrar flag is off.
		/// </summary>
		private WillDataSession dataSession = null;
		/// <summary>
		/// Resolved in phase 2 and used to fire a notification after each successful data change.
		/// </summary>
		NotificationMgmtSession notificationConnection = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public WillMgmtSession()
		{
		}

		/// <summary>
		/// The Name of the component
		/// </summary>
		override public String Name
		{
			get
			{
				return "WillMgmtSession";
			}
		}

		/// <summary>
		/// Gives the component the chance to startup
		/// </summary>
		override public Boolean ComponentStartupPhase1()
		{
			/// Only if we have enabled it
			if (CMSConfigurationSettings.GetConfigBoolean("cms.registrar.menu.enabled", false))
			{
				dataSession = WillDataSession.Instance;

				/// Create Will directory if not there
				String dir = FileSystemLayer.CombinePaths(ServerDocumentHelper.PrimaryArchive, "Wills");
				// Only the Wills root is made here; each will's own subfolder is created later,
				// when a document is stored for it.
				FileSystemLayer.GetOrCreateDirectory(dir);
			}
			return true;
		}

		override public Boolean ComponentStartupPhase2()
		{
			/// Only if we have enabled it
			if (CMSConfigurationSettings.GetConfigBoolean("cms.registrar.menu.enabled", false))
			{
				this.notificationConnection = (NotificationMgmtSession)SessionResolver.Resolve(typeof(NotificationMgmtSession), "NotificationMgmtSession");
			}
			return true;
		}

		/// <summary>
		/// Create a new will
		/// </summary>
		public Boolean CreateWill(ref WillInfo willInfo, IUserInfo userInfo)
		{
			try
			{
				// Delegates with no file transfer, so only the record is created and a
				// notification fired; any exception that escapes the overload is logged and
				// reported as false.
				return CreateWill(ref willInfo, null, userInfo);
			}
			catch(Exception e)
			{
				CMSLogger.Logger.Error(e);
				return false;
			}
		}

		/// <summary>
		/// Create a new will
		/// </summary>
		public Boolean CreateWill(ref WillInfo willInfo, IFileTransferContext ftContext, IUserInfo userInfo)
		{
			/// Check the parameters
			if (willInfo == null)
			{	
				CMSLogger.Logger.Warn("A valid will object must be passed for Create");
				return false;
			}
			if (userInfo == null)
			{	
				CMSLogger.Logger.Error("Associated user was null.");
				return false;
			}
				
			try
			{
				// Runs before the file is placed because MakeWillFilename builds the folder name
				// from willInfo.ID and ClientID as the data session leaves them.
				dataSession.Create(ref willInfo);

				// A document is stored only when a transfer context is given and the file named by
				// its UniqueName exists; otherwise the will is created without a file.
				if (ftContext != null && FileSystemLayer.FileExists(ftContext.UniqueName))
				{
					String filename = MakeWillFilename(willInfo, willInfo.DocumentName);
					// Removes any file already at the target path and makes sure the per-will
					// folder exists, so the move has a free target in an existing folder.
					FileSystemLayer.DeleteIfExists(filename);
					FileSystemLayer.GetOrCreateDirectory(FileSystemLayer.GetFilePath(filename));
					FileSystemLayer.MoveFile(ftContext.UniqueName, filename);
				}

				/// Get the Notification Session
				ObjectEventArgs objectEventArgs = new ObjectEventArgs(NotificationClass.WILL, NotificationType.CREATE, willInfo, userInfo.ID);
				// Fired only after the record and any document are stored; if firing throws, the
				// stored will remains but the method returns false.
				notificationConnection.Fire(objectEventArgs);

				return true;
			}
			catch(Exception e)
			{
				CMSLogger.Logger.Warn(e.ToString());
			}
			return false;
		}
		
		/// <summary>
		/// Update the will
		/// </summary>
		public Boolean UpdateWill(WillInfo willInfo, IUserInfo userInfo)
		{
			/// Check the parameters
			if (willInfo == null)
			{	
				CMSLogger.Logger.Warn("A valid will object must be passed for Update");
				return false;
			}
			if (userInfo == null)
			{	
				CMSLogger.Logger.Error("Associated user was null.");
				return false;
			}

			try
			{
				dataSession.Update(ref willInfo);

				/// Get the Notification Session
				ObjectEventArgs objectEventArgs = new ObjectEventArgs(NotificationClass.WILL, NotificationType.UPDATE, willInfo, userInfo.ID);
				notificationConnection.Fire(objectEventArgs);

				return true;
			}
			catch(Exception e)
			{
				CMSLogger.Logger.Warn(e.ToString());
			}
			return false;
		}

		/// <summary>
		/// Update the will
		/// </summary>
		public Boolean UpdateWill(WillInfo willInfo, IFileTransferContext ftContext, IUserInfo userInfo)
		{
			/// Check the parameters
			if (willInfo == null)
			{	
				CMSLogger.Logger.Warn("A valid will object must be passed for Update");
				return false;
			}

			try
			{
				dataSession.Update(ref willInfo);
				
				// Without an uploaded file, the document already in the archive folder is left as
				// it is.
				if (ftContext != null && FileSystemLayer.FileExists(ftContext.UniqueName))
				{
					// The whole archive folder is emptied and removed before the uploaded file
					// takes its place.
					CleanWillArchive(willInfo);
					String filename = MakeWillFilename(willInfo, willInfo.DocumentName);
					FileSystemLayer.DeleteIfExists(filename);
					FileSystemLayer.GetOrCreateDirectory(FileSystemLayer.GetFilePath(filename));
					FileSystemLayer.MoveFile(ftContext.UniqueName, filename);
				}
				/// Get the Notification Session
				ObjectEventArgs objectEventArgs = new ObjectEventArgs(NotificationClass.WILL, NotificationType.UPDATE, willInfo, userInfo.ID);
				notificationConnection.Fire(objectEventArgs);

				return true;
			}
			catch(Exception e)
			{
				CMSLogger.Logger.Warn(e.ToString());
			}
			return false;
		}

		/// <summary>
		/// Delete a will
		/// </summary>
		public Boolean DeleteWill(WillInfo willInfo, IUserInfo userInfo)
		{
			/// Check the parameters
			if (willInfo == null)
			{	
				CMSLogger.Logger.Warn("A valid will object must be passed for Delete");
				return false;
			}
			if (userInfo == null)
			{	
				CMSLogger.Logger.Error("Associated user was null.");
				return false;
			}

			try
			{
				// The row is removed before the folder, so a failure while clearing files still
				// leaves the row deleted and the method returns false.
				dataSession.Delete(willInfo.ID);
				CleanWillArchive(willInfo);
				
				
				/// Get the Notification Session
				ObjectEventArgs objectEventArgs = new ObjectEventArgs(NotificationClass.WILL, NotificationType.DELETE, willInfo, userInfo.ID);
				notificationConnection.Fire(objectEventArgs);

				return true;
			}
			catch(Exception e)
			{
				CMSLogger.Logger.Warn(e.ToString());
			}
			return false;
		}

		/// <summary>
		/// Get the will document
		/// </summary>
		public String GetWillDocument(WillInfo willInfo)
		{
			try
			{
				// If the will folder does not exist, Directory.GetFiles throws, and the catch
				// below turns that into a CMSException.
				return GetWillFilename(willInfo);
			}
			catch(Exception e)
			{
				CMSLogger.Logger.Error(e);
				throw new CMSException("Failed to GetWillDocument");
			}
		}

		private void CleanWillArchive(WillInfo willInfo)
		{	
			// Builds the same ClientID-ID folder path as MakeWillFilename; for example, client 7
			// and will 42 give PrimaryArchive + "Wills\7-42". A missing folder is not treated as
			// an error.
			StringBuilder dir = new StringBuilder();
			dir.Append(ServerDocumentHelper.PrimaryArchive);
			dir.Append("Wills\\");
			dir.Append(willInfo.ClientID);
			dir.Append("-");
			dir.Append(willInfo.ID);
			String willDir = dir.ToString();

			if (!System.IO.Directory.Exists(willDir))
			{
				return;
			}
			else
			{

				String[] mF = System.IO.Directory.GetFiles(willDir);
				foreach (String filename in mF)
				{
					// Attributes are reset first because File.Delete refuses to remove read-only
					// files.
					System.IO.File.SetAttributes(filename, System.IO.FileAttributes.Normal);
					System.IO.File.Delete(filename);
				}
				// This delete is not recursive, so it needs an empty folder, and only top-level
				// files were removed above.
				System.IO.Directory.Delete(willDir);
			}
		}

		private String MakeWillFilename(WillInfo willInfo, String documentName)
		{
			StringBuilder filename = new StringBuilder();
			filename.Append(ServerDocumentHelper.PrimaryArchive);
			filename.Append("Wills\\");
			filename.Append(willInfo.ClientID);
			filename.Append("-");
			filename.Append(willInfo.ID);
			// The folder path is captured before the document name is appended, so the check below
			// has both the folder and the full file path.
			String willDir = filename.ToString();
			filename.Append("\\");
			filename.Append(documentName);

			// Normalises the folder to exactly one trailing separator so that a prefix match
			// cannot accept a sibling folder. For client 7 and will 42, the name "..\7-420\x.doc"
			// resolves into Wills\7-420, which does not start with the prefix ending in "7-42\"
			// and so is refused.
			String fullDir = Path.GetFullPath(willDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			String fullName = Path.GetFullPath(filename.ToString());
			// The comparison is ordinal and ignores case; any name that resolves outside the
			// folder throws CMSException, which CreateWill and UpdateWill catch and turn into
			// false.
			if (!fullName.StartsWith(fullDir, StringComparison.OrdinalIgnoreCase))
			{
				throw new CMSException("Will document name must refer to a file inside the will folder");
			}

			return filename.ToString();
		}

		private String GetWillFilename(WillInfo willInfo)
		{
			StringBuilder dir = new StringBuilder();
			dir.Append(ServerDocumentHelper.PrimaryArchive);
			dir.Append("Wills\\");
			dir.Append(willInfo.ClientID);
			dir.Append("-");
			dir.Append(willInfo.ID);

			String[] filenames = System.IO.Directory.GetFiles(dir.ToString());
			// Exactly one file is expected in a will folder; zero files or several files both
			// yield null.
			if (filenames.Length != 1)
			{
				return null;
			}
			return filenames[0];
		}

		/// <summary>
		/// Return the will with the given ID
		/// </summary>
		public WillInfo GetWillByID(int willID)
		{
			try
			{
				return dataSession.FindWillByPrimaryKey(willID);
			}
			catch(Exception e)
			{
				CMSLogger.Logger.Error(e);
				throw new CMSException("Failed to GetWillByID");
			}
		}

		/// <summary>
		/// Return an Iterator for all Will for the client
		/// </summary>
		public WillIterator GetWillsForClient(int clientId)
		{
			try
			{
				// Data-layer failures are logged and turned into an empty iterator rather than an
				// exception.
				return new WillIterator(dataSession.FindWillsByClientID(clientId));
			}
			catch(Exception e)
			{
				CMSLogger.Logger.Error(e);
				return new WillIterator(new ArrayList(0));
			}
		}

		/// <summary>
		/// Use this to return all wills for all client's
		/// </summary>
		public WillIterator GetAllWills()
		{
			try
			{
				return new WillIterator(dataSession.FindAll());
			}
			catch(Exception e)
			{
				CMSLogger.Logger.Error(e);
				return new WillIterator(new ArrayList(0));
			}
		}
	}
}
