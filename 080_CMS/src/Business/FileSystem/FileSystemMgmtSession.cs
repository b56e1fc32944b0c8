using System;
using System.IO;
using System.Collections;
using System.Threading;
using System.Runtime.Serialization;

using CMS.Data.Precedent;
using CMS.Config;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Business.Doc.Transfer;
using CMS.Business.Exceptions;

namespace CMS.Business.FileSystem
{
	/// <summary>
	/// Management session for the file system repositories.
	/// </summary>
	public class FileSystemMgmtSession : AMgmtSession
	{
		#region Data Manipulators & Accessors
		
		/// <summary>
		/// Constructor
		/// </summary>
		public FileSystemMgmtSession()
		{
		}

		public override string Name
		{
			get
			{
				return "FileSystemMgmtSession";
			}
		
		}

		#region Folder

		/// <summary>
		/// Creates a folder
		/// </summary>
		/// <param name="folderName"></param>
		public string CreateFolder(string configKey, string path, string folderName)
		{
			// Every failure below, including the AlreadyExistsException, is logged and rethrown as
			// a plain CMSException, so callers cannot tell an existing folder from other errors by
			// type.
			try
			{
				string root = FileSystemLayer.GetFullPath(CMSConfigurationSettings.AppSettings[configKey]);
				if (root.Length == 0 || !Directory.Exists(root))
				{
					CMSLogger.Logger.Error("The configKey " + configKey + " does not return a valid path");
					throw new CMSException("The configKey " + configKey + " does not return a valid path");
				}

				// root is an existing directory here, so MakeDestination uses it directly rather
				// than as a config key. Example: root D:\Repo, path "A" and folderName "B" give
				// D:\Repo\A\B. A result outside the root throws.
				string destination = FileSystemLayer.GetFullPath(this.MakeDestination(root, path, folderName));

				// if the folder already exists, exception
				if (Directory.Exists(destination))
				{
					CMSLogger.Logger.Error("The folder " + destination + " already exists");
					throw new CMS.Business.Exceptions.AlreadyExistsException("The folder " + destination + " already exists");
				}

				Directory.CreateDirectory(destination);

				// ensure directory has been made
				if (!Directory.Exists(destination))
				{
					CMSLogger.Logger.Error("Failed to create the folder " + destination + " correctly");
					throw new CMSException("Failed to create the folder " + destination + " correctly");
				}

				// The new folder is returned relative to the root, with a leading separator:
				// D:\Repo\A\B becomes \A\B.
				return destination.Replace(root, string.Empty);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException("FileSystemMgmtSession: Failed to CreateFolder");
			}
		}

		/// <summary>
		/// Deletes a folder
		/// </summary>
		/// <param name="folderName"></param>
		public void DeleteFolder(string configKey, string folderName)
		{
			// get config setting
			try
			{
				// Doubled backslashes in the configured root are collapsed to single ones. Every
				// method here that reads a root from configuration does the same.
				string mainPath = CMSConfigurationSettings.AppSettings[configKey].Replace(@"\\", @"\");
				if (mainPath.Length == 0 || !Directory.Exists(mainPath))
				{
					CMSLogger.Logger.Error("The configKey " + configKey + " does not return a valid path");
					throw new CMSException("The configKey " + configKey + " does not return a valid path");
				}

				// This overload resolves configKey again and treats folderName as relative to that
				// root.
				string path = this.MakeDestination(configKey, folderName);

				// if the folder does not exist, exception
				if (!Directory.Exists(path))
				{
					CMSLogger.Logger.Error("The folder " + path + " does not exist");
					throw new CMSException(string.Format("The folder {0} does not exist", path));
				}

				// if the folder has children, exception
				ArrayList folders = new ArrayList();

				folders.AddRange(Directory.GetFiles(path));
				folders.AddRange(Directory.GetDirectories(path));

				// The folder is deleted only when it holds no files and no subfolders. The
				// CMSDirectoryNotEmptyException raised here is wrapped by the catch below, so the
				// caller receives a plain CMSException.
				if (folders.Count != 0)
				{
					CMSLogger.Logger.Error("The folder " + path + " has children");
					throw new CMSDirectoryNotEmptyException(string.Format("The folder {0} has children", path));
				}

				// delete the folder
				Directory.Delete(path, false);

				// ensure the folder has been deleted
				if (Directory.Exists(path))
				{
					CMSLogger.Logger.Error("Failed to delete the folder " + path + " correctly");
					throw new CMSException("Failed to delete the folder " + path + " correctly");
				}
			}
			catch (Exception ioe)
			{
				CMSLogger.Logger.Error(ioe);
				throw new CMSException("FileSystemMgmtSession: Failed to DeleteFolder");
			}
		}

		/// <summary>
		/// Gets an iterator associated with all folders in the file system
		/// </summary>
		/// <returns></returns>
		public FileSystemIterator GetAllDirectories(string configKey)
		{
			try
			{
				string path = CMSConfigurationSettings.AppSettings[configKey].Replace(@"\\", @"\");
				// Unlike most methods here, an unusable root yields an empty iterator instead of
				// an exception.
				if (path.Length == 0 || !Directory.Exists(path))
				{
					CMSLogger.Logger.Error("The configKey " + configKey + " does not return a valid path");
					return new FileSystemIterator(new ArrayList(0));
				}

				// Lists subfolders at every depth, each relative to the root.
				return new FileSystemIterator(this.GetDirectories(path));
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMS.Business.Exceptions.CMSException("FileSystemMgmtSession: Failed to GetAllDirectories");
			}
		}

		#endregion

		#region File

		/// <summary>
		/// Copys a file
		/// </summary>
		/// <param name="filename">full path of file to move (NOT assumed to be under configKey)</param>
		public string CopyFile(string configKey, string filename, string newName)
		{
			try
			{
				// filename is joined to the configured root, so it is read as relative to it. A
				// path that resolves outside the root throws.
				string origin = this.MakeDestination(configKey, filename);
				if (!File.Exists(origin))
				{
					CMSLogger.Logger.Error("The source document " + origin + " does not exist");
					throw new CMSException("The source document " + origin + " does not exist");
				}

				string mainPath = CMSConfigurationSettings.AppSettings[configKey].Replace(@"\\", @"\");
				if (mainPath.Length == 0 || !Directory.Exists(mainPath))
				{
					CMSLogger.Logger.Error("The configKey " + configKey + " does not return a valid path");
					throw new CMSException("The configKey " + configKey + " does not return a valid path");
				}

				// The copy goes next to the source, takes newName as its bare name and keeps the
				// source extension. Example: D:\Repo\A\x.docx with newName "y" gives
				// D:\Repo\A\y.docx.
				string destination = EnsureUnderRoot(mainPath, string.Format(@"{0}\{1}{2}", Path.GetDirectoryName(origin), newName, Path.GetExtension(origin)).Replace(@"\\", @"\"));

				// if the destination already exists, exception
				if (File.Exists(destination))
				{
					CMSLogger.Logger.Error("The destination document " + destination + " already exists");
					throw new CMS.Business.Exceptions.AlreadyExistsException("The destination document " + destination + " already exists");
				}

				File.Copy(origin, destination);

				// Tags are compiled for the new copy only, and the id returned to the caller comes
				// from this compilation.
				string id = TagExtractor.Compile(mainPath, destination);
				// For the precedent repository the precedent cache is refreshed on a thread-pool
				// thread. The call returns without waiting, and a failed refresh is only logged.
				// The other methods below follow the same rule.
				if (string.Compare(configKey, "cms.precedent.repository", true) == 0)
				{
					ThreadPool.QueueUserWorkItem(new WaitCallback(this.ThreadSafeRefreshPrecedentCache));
				}

				return id;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMS.Business.Exceptions.CMSException("FileSystemMgmtSession: Failed to CopyFile");
			}
		}

		/// <summary>
		/// Renames a file
		/// </summary>
		/// <param name="filename">full path of file to move (NOT assumed to be under configKey)</param>
		public string RenameFile(string configKey, string filename, string newName)
		{
			try
			{
				string mainPath = CMSConfigurationSettings.AppSettings[configKey].Replace(@"\\", @"\");
				if (mainPath.Length == 0 || !Directory.Exists(mainPath))
				{
					CMSLogger.Logger.Error("The configKey " + configKey + " does not return a valid path");
					throw new CMSException("The configKey " + configKey + " does not return a valid path");
				}

				string source = this.MakeDestination(configKey, filename);
				if (!File.Exists(source))
				{
					CMSLogger.Logger.Error("The source document " + source + " does not exist");
					throw new CMSException("The source document " + source + " does not exist");
				}

				string destination = EnsureUnderRoot(mainPath, string.Format(@"{0}\{1}{2}", Path.GetDirectoryName(source), newName, Path.GetExtension(source)).Replace(@"\\", @"\"));

				// if the destination already exists, exception
				if (File.Exists(destination))
				{
					CMSLogger.Logger.Error("The destination document " + destination + " already exists");
					throw new CMS.Business.Exceptions.AlreadyExistsException("The destination document " + destination + " already exists");
				}

				// Move the file
				File.SetAttributes(source, FileAttributes.Normal);
				// Attributes were cleared on the source first so the later File.Delete can remove
				// a read-only file. The rename is copy, then recompile, then delete. Recompile
				// gets both paths while the source still exists. If any step throws, the source
				// stays in place, possibly alongside the new copy.
				File.Copy(source, destination);
				string id = TagExtractor.Recompile(mainPath, source, destination);
				File.Delete(source);

				if (string.Compare(configKey, "cms.precedent.repository", true) == 0)
				{
					ThreadPool.QueueUserWorkItem(new WaitCallback(this.ThreadSafeRefreshPrecedentCache));
				}

				return id;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMS.Business.Exceptions.CMSException("FileSystemMgmtSession: Failed to RenameFile");
			}
		}

		/// <summary>
		/// Moves a file
		/// </summary>
		/// <param name="filename">full path of file to move (NOT assumed to be under configKey)</param>
		/// <param name="directoryName"></param>
		public string MoveFile(string configKey, string filename, string directoryName)
		{
			try
			{
				string origin = this.MakeDestination(configKey, filename);
				if (!File.Exists(origin))
				{
					CMSLogger.Logger.Error("The source document " + origin + " does not exist");
					throw new CMSException("The source document " + origin + " does not exist");
				}

				string mainPath = CMSConfigurationSettings.AppSettings[configKey].Replace(@"\\", @"\");
				if (mainPath.Length == 0 || !Directory.Exists(mainPath))
				{
					CMSLogger.Logger.Error("The configKey " + configKey + " does not return a valid path");
					throw new CMSException("The configKey " + configKey + " does not return a valid path");
				}

				// The moved file keeps its name, and directoryName is relative to the root.
				// Example: x.docx moved into "B" under D:\Repo gives D:\Repo\B\x.docx.
				string destination = this.MakeDestination(mainPath, directoryName, Path.GetFileName(filename));

				// if the destination already exists, exception
				if (File.Exists(destination))
				{
					CMSLogger.Logger.Error("The destination document " + destination + " already exists");
					throw new CMS.Business.Exceptions.AlreadyExistsException("The destination document " + destination + " already exists");
				}

				// Move the file 
				File.SetAttributes(origin, FileAttributes.Normal);
				// The old path's compilation is removed and the new path compiled only after the
				// file has moved. If either tag step throws, the file is already at its new
				// location.
				File.Move(origin, destination);
				TagExtractor.DeleteCompilation(origin);
				string id = TagExtractor.Compile(mainPath, destination);

				if (string.Compare(configKey, "cms.precedent.repository", true) == 0)
				{
					ThreadPool.QueueUserWorkItem(new WaitCallback(this.ThreadSafeRefreshPrecedentCache));
				}

				return id;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMS.Business.Exceptions.CMSException("FileSystemMgmtSession: Failed to MoveFile");
			}
		}

		/// <summary>
		/// Deletes a file
		/// </summary>
		/// <param name="filename">full path of file to delete. Not assumed to be under config key</param>
		public void DeleteFile(string configKey, string filename)
		{
			try
			{
				string destination = this.MakeDestination(configKey, filename);
				if (!File.Exists(destination))
				{
					CMSLogger.Logger.Error("The destination document " + destination + " does not exist");
					throw new CMSException("The destination document " + destination + " does not exist");
				}

				try
				{
					// Attributes are reset so a read-only file can be deleted. The tag compilation
					// is removed only after the file itself is gone.
					File.SetAttributes(destination, FileAttributes.Normal);
					File.Delete(destination);
					TagExtractor.DeleteCompilation(destination);

					if (string.Compare(configKey, "cms.precedent.repository", true) == 0)
					{
						ThreadPool.QueueUserWorkItem(new WaitCallback(this.ThreadSafeRefreshPrecedentCache));
					}
				}
				catch (Exception ex)
				{
					// Both this handler and the outer one log, so one failure is logged twice and
					// reaches the caller as the outer CMSException.
					CMSLogger.Logger.Error(ex);
					throw new CMSException("Failed to delete the file");
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException("FileSystemMgmtSession: Failed to DeleteFile");
			}
		}

		/// <summary>
		/// Gets an iterator associated with all files in the file system
		/// </summary>
		/// <returns></returns>
		public FileSystemIterator GetAllFiles(string configKey)
		{
			try
			{
				string rootPath = CMSConfigurationSettings.AppSettings[configKey].Replace(@"\\", @"\");
				// As in GetAllDirectories, an unusable root gives an empty iterator rather than an
				// exception.
				if (rootPath.Length == 0 || !Directory.Exists(rootPath))
				{
					CMSLogger.Logger.Error("The configKey " + configKey + " does not return a valid path");
					return new FileSystemIterator(new ArrayList(0));
				}

				return new FileSystemIterator(TagExtractor.GetTaggedFiles(rootPath, true));
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMS.Business.Exceptions.CMSException("FileSystemMgmtSession: Failed to GetAllFiles");
			}
		}

		// Is file existant
		public bool Exists(string configKey, string path, string filename)
		{
			try
			{
				string rootPath = CMSConfigurationSettings.AppSettings[configKey].Replace(@"\\", @"\");
				// An unusable root throws here rather than answering false.
				if (rootPath.Length == 0 || !Directory.Exists(rootPath))
				{
					CMSLogger.Logger.Error("The configKey " + configKey + " does not return a valid path");
					throw new CMSException("An invalid configKey " + configKey + " was passed");
				}

				// If path and filename resolve outside the root, this throws instead of returning
				// false.
				return File.Exists(this.MakeDestination(rootPath, path, filename));
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMS.Business.Exceptions.CMSException("FileSystemMgmtSession: Failed to Exists");
			}
		}

		/// <summary>
		/// Gets the attributes for a file
		/// </summary>
		/// <param name="filename">full path to the file - not assumed to be under config key</param>
		/// <param name="modifyDate"></param>
		/// <returns></returns>
		public bool GetAttributes(string configKey, string filename, ref DateTime modifyDate)
		{
			try
			{
				string destination = this.MakeDestination(configKey, filename);
				// A missing or unreadable file returns false and leaves modifyDate unchanged. true
				// means modifyDate holds the last write time in local time.
				if (!File.Exists(destination))
				{
					return false;
				}

				try
				{
					modifyDate = File.GetLastWriteTime(destination);
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
					return false;
				}

				return true;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMS.Business.Exceptions.CMSException("FileSystemMgmtSession: Failed to GetAttributes");
			}
		}

		public string MakeDestination(string rootPath, string path, string name)
		{
			try
			{
				// rootPath may be an existing directory or a config key naming one. A key that
				// does not resolve to an existing directory yields an empty string rather than an
				// exception.
				if (!Directory.Exists(rootPath))
				{
					rootPath = CMSConfigurationSettings.AppSettings[rootPath];
					if (rootPath.Length == 0 || !Directory.Exists(rootPath))
					{
						return string.Empty;
					}
				}
				// Example: D:\Repo, "A" and "x.docx" give D:\Repo\A\x.docx. An empty path gives
				// D:\Repo\\x.docx, which collapses to D:\Repo\x.docx.
				return EnsureUnderRoot(rootPath, string.Format(@"{0}\{1}\{2}", rootPath, path, name).Replace(@"\\", @"\"));
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMS.Business.Exceptions.CMSException("FileSystemMgmtSession: Failed to MakeDestination");
			}
		}

		/// <summary>
		/// Makes a destination path using the config key provided
		/// </summary>
		/// <param name="configKey"></param>
		/// <param name="filename"></param>
		/// <returns></returns>
		public string MakeDestination(string configKey, string filename)
		{
			try
			{
				string rootPath = CMSConfigurationSettings.AppSettings[configKey].Replace(@"\\", @"\");
				if (rootPath.Length == 0 || !Directory.Exists(rootPath))
				{
					CMSLogger.Logger.Error("The configKey " + configKey + " does not return a valid path [" + rootPath + "]");
					throw new CMSException("An invalid configKey " + configKey + " was passed");
				}

				if (!Directory.Exists(rootPath))
				{
					rootPath = CMSConfigurationSettings.AppSettings[rootPath];
					if (rootPath.Length == 0 || !Directory.Exists(rootPath))
					{
						return string.Empty;
					}
				}

				// Example: root D:\Repo and filename \A\x.docx join to D:\Repo\\A\x.docx, which
				// collapses to D:\Repo\A\x.docx.
				return EnsureUnderRoot(rootPath, string.Format(@"{0}\{1}", rootPath, filename).Replace(@"\\", @"\"));
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMS.Business.Exceptions.CMSException("FileSystemMgmtSession: Failed to MakeDestination");
			}
		}

		/// <summary>
		/// Returns the destination if it resolves to the root folder or a location below it
		/// </summary>
		private static string EnsureUnderRoot(string rootPath, string destination)
		{
			// Both paths are made absolute so ".." segments are resolved before comparison.
			// Trailing separators are trimmed from the root so D:\Repo\ and D:\Repo compare alike.
			string fullRoot = Path.GetFullPath(rootPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			string fullDestination = Path.GetFullPath(destination);
			// Accepts the root itself or anything under the root plus a separator, ignoring case.
			// The separator stops a sibling such as D:\Repo2 passing for root D:\Repo.
			// D:\Repo\A\..\..\x resolves to D:\x and is rejected.
			if (!string.Equals(fullDestination.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), fullRoot, StringComparison.OrdinalIgnoreCase)
				&& !fullDestination.StartsWith(fullRoot + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
			{
				CMSLogger.Logger.Error("The path " + destination + " is outside the repository " + rootPath);
				throw new CMSException("The path " + destination + " is outside the repository " + rootPath);
			}
			// The caller's string is returned as given, not its resolved form. It may still hold
			// ".." segments, but they resolve inside the root.
			return destination;
		}

		/// <summary>
		/// Gets the compiled document id
		/// </summary>
		/// <param name="configKey"></param>
		/// <param name="path"></param>
		/// <param name="documentName"></param>
		/// <returns></returns>
		public int GetFileID(string configKey, string path, string documentName)
		{
			try
			{
				string mainPath = CMSConfigurationSettings.AppSettings[configKey].Replace(@"\\", @"\");
				if (mainPath.Length == 0 || !Directory.Exists(mainPath))
				{
					CMSLogger.Logger.Error("The configKey " + configKey + " does not return a valid path");
					throw new CMSException("An invalid configKey " + configKey + " was passed");
				}

				return TagExtractor.GetFileID(this.MakeDestination(mainPath, path, documentName));
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMS.Business.Exceptions.CMSException("FileSystemMgmtSession: Failed to GetFileID");
			}
		}

		/// <summary>
		/// Gets the compiled document id
		/// </summary>
		/// <param name="configKey"></param>
		/// <param name="filename"></param>
		/// <returns></returns>
		public int GetFileID(string configKey, string filename)
		{
			try
			{
				string rootPath = CMSConfigurationSettings.AppSettings[configKey].Replace(@"\\", @"\");
				if (rootPath.Length == 0 || !Directory.Exists(rootPath))
				{
					CMSLogger.Logger.Error("The configKey " + configKey + " does not return a valid path");
					throw new CMSException("An invalid configKey " + configKey + " was passed");
				}

				return TagExtractor.GetFileID(this.MakeDestination(configKey, filename));
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMS.Business.Exceptions.CMSException("FileSystemMgmtSession: Failed to GetFileID");
			}
		}


		/// <summary>
		/// Imports a file from rspace to the cms
		/// </summary>
		/// <param name="configKey"></param>
		/// <param name="path"></param>
		/// <param name="ftContext"></param>
		/// <param name="docName"></param>
		/// <returns></returns>
		public string ImportFile(string configKey, string path, IFileTransferContext ftContext, string docName)
		{
			// configKey, ftContext and docName are required, but path may be empty. A missing one
			// throws ArgumentNullException outside the try, so it is not wrapped in CMSException.
			if (!string.IsNullOrEmpty(configKey) && ftContext != null && !string.IsNullOrEmpty(docName))
			{
				try
				{
					string basePath = CMSConfigurationSettings.AppSettings[configKey].Replace(@"\\", @"\");
					if (basePath.Length == 0 || !Directory.Exists(basePath))
					{
						CMSLogger.Logger.Error("The configKey " + configKey + " does not return a valid path");
						throw new CMSException("An invalid configKey " + configKey + " was passed");
					}

					if (!FileSystemLayer.FileExists(ftContext.UniqueName))
					{
						throw new CMSException("Import file failed as file was not transferred to server");
					}

					// An existing file at the destination is deleted and replaced. CopyFile,
					// RenameFile and MoveFile instead refuse an existing destination.
					string destination = this.MakeDestination(basePath, path, docName);

					// ensure the destination file does not already exist (delete)
					FileSystemLayer.DeleteIfExists(destination);

					// store file in the file system
					FileSystemLayer.MoveFile(ftContext.UniqueName, destination);

					// ensure the file was transferred over correctly
					if (!File.Exists(destination))
					{
						throw new CreateException("The document [" + destination + "] to be imported was not transferred to the server correctly.");
					}

					// Tags are compiled only after the file is confirmed at its destination, and
					// the returned id comes from this compilation.
					string id = TagExtractor.Compile(basePath, destination);

					if (string.Compare(configKey, "cms.precedent.repository", true) == 0)
					{
						ThreadPool.QueueUserWorkItem(new WaitCallback(this.ThreadSafeRefreshPrecedentCache));
					}

					return id;
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
					throw new CMS.Business.Exceptions.CMSException("FileSystemMgmtSession: Failed to ImportFile");
				}
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		/// <summary>
		/// Uploads a file from the client to the server. All other methods exposed in IFSMgmtSession 
		/// assume that the physical files are local to the server e.g. they just need to store the
		/// existing file in the file system. This method is responsible for getting the physical file
		/// across from the client machine and then storing it in the file system.
		/// </summary>
		/// <param name="configKey"></param>
		/// <param name="filename"></param>
		/// <param name="ftContext"></param>
		public void UploadFile(string configKey, string filename, IFileTransferContext ftContext)
		{
			// configKey, filename and ftContext are all required. A missing one throws
			// ArgumentNullException, unwrapped.
			if (!string.IsNullOrEmpty(configKey) && !string.IsNullOrEmpty(filename) && ftContext != null)
			{
				try
				{
					string basePath = CMSConfigurationSettings.AppSettings[configKey].Replace(@"\\", @"\");
					if (basePath.Length == 0 || !Directory.Exists(basePath))
					{
						CMSLogger.Logger.Error("The configKey " + configKey + " does not return a valid path");
						throw new CMSException("An invalid configKey " + configKey + " was passed");
					}

					// get the actual source
					bool hasBeenCompiled = false;
					// filename is split and rejoined under the root. Example: A\B\x.docx gives
					// directory A\B and name x.docx, so D:\Repo\A\B\x.docx. hasBeenCompiled
					// records whether a file was there before the upload replaces it.
					string destination = this.MakeDestination(basePath, Path.GetDirectoryName(filename), Path.GetFileName(filename));
					if (File.Exists(destination))
					{
						hasBeenCompiled = true;
					}

					// verify the file was transferred over correctly
					if (!FileSystemLayer.FileExists(ftContext.UniqueName))
					{
						throw new UpdateException("The document [" + ftContext.UniqueName + "] to be imported was not transferred to the server correctly.");
					}

					// ensure the destination file does not already exist (delete)
					FileSystemLayer.DeleteIfExists(destination);

					// store file in the file system
					FileSystemLayer.MoveFile(ftContext.UniqueName, destination);

					// A file new to the repository has any earlier compilation for its path
					// cleared and is compiled afresh. A replaced file is recompiled. The ids
					// returned are not used.
					if (!hasBeenCompiled)
					{
						// ensure all vestiges are gone
						TagExtractor.DeleteCompilation(destination);
						TagExtractor.Compile(basePath, destination);
					}
					else
					{
						TagExtractor.Recompile(basePath, destination);
					}

					if (string.Compare(configKey, "cms.precedent.repository", true) == 0)
					{
						ThreadPool.QueueUserWorkItem(new WaitCallback(this.ThreadSafeRefreshPrecedentCache));
					}
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
					throw new CMS.Business.Exceptions.CMSException("FileSystemMgmtSession: Failed to UploadFile");
				}
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread. Every exception is caught and logged, because an unhandled
		/// exception on a pool thread ends the process.
		/// </summary>
		private void ThreadSafeRefreshPrecedentCache(object threadData)
		{
			try
			{
				PrecedentDataSession.Instance.Refresh();
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error(exception);
			}
		}

		/// <summary>
		/// Gets a file from the server. Note: could move this logic
		/// into the FSDataAccess but the document management session takes
		/// a path (rather than the FSID, which would be require a data access call
		/// </summary>
		/// <param name="configKey"></param>
		/// <param name="fileId"></param>
		/// <returns></returns>
		public string GetFile(string configKey, int fileId)
		{
			try
			{
				System.Diagnostics.Stopwatch sw;
				sw = new System.Diagnostics.Stopwatch();
				sw.Start();

				string basePath = CMSConfigurationSettings.AppSettings[configKey].Replace(@"\\", @"\");
				if (basePath.Length == 0 || !Directory.Exists(basePath))
				{
					CMSLogger.Logger.Error("The configKey " + configKey + " does not return a valid path");
					throw new CMSException("An invalid configKey " + configKey + " was passed");
				}

				// Scans every tagged file under the root and reads each one's id until the first
				// match, so the cost grows with the size of the repository.
				ArrayList	compiledFiles = TagExtractor.GetTaggedFiles(basePath, false);
				string		compiledFilename = string.Empty;

				foreach (string compiledDocument in compiledFiles)
				{
					if (TagExtractor.GetFileID(compiledDocument) == fileId)
					{
						compiledFilename = compiledDocument;
						break;
					}
				}

				// No match returns null rather than throwing, unlike the filename overload.
				if (string.IsNullOrEmpty(compiledFilename) || !File.Exists(compiledFilename))
				{
					CMSLogger.Logger.Error(string.Format("It was not possible to find the compilation for {0}.", fileId));
					return null;
				}
				// Elapsed time is logged only when a file is found and debug logging is on.
				sw.Stop();
				if (CMSLogger.Logger.IsDebugEnabled)
				{
					CMSLogger.Logger.Debug(string.Format("FileSystemMgmtSession.GetFile read document {0} in {1}", Path.GetFileName(compiledFilename), sw.Elapsed));
				}
				
				return compiledFilename;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMS.Business.Exceptions.CMSException("FileSystemMgmtSession: Failed to GetFile");
			}
		}

		/// <summary>
		/// Gets a file from the server. Note: could move this logic
		/// into the FSDataAccess but the document management session takes
		/// a path (rather than the FSID, which would be require a data access call
		/// </summary>
		/// <param name="configKey"></param>
		/// <param name="filename"></param>
		/// <returns></returns>
		public string GetFile(string configKey, string filename)
		{
			try
			{
				System.Diagnostics.Stopwatch sw;
				sw = new System.Diagnostics.Stopwatch();
				sw.Start();

				// Returns the resolved full path, not the file contents. A missing file raises
				// OverwriteException, which the catch below turns into a plain CMSException.
				string destination = this.MakeDestination(configKey, filename);
				if (!File.Exists(destination))
				{
					CMSLogger.Logger.Error("The source file '" + destination + "' does not exist.");
					throw new OverwriteException("The source file '" + destination + "' does not exist.");
				}
				sw.Stop();
				if (CMSLogger.Logger.IsDebugEnabled)
				{
					CMSLogger.Logger.Debug(string.Format("FileSystemMgmtSession.GetFile read document {0} in {1}", Path.GetFileName(destination), sw.Elapsed));
				}
				
				return destination;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMS.Business.Exceptions.CMSException("FileSystemMgmtSession: Failed to GetFile");
			}
		}

		#endregion

		#region Wrappers
		
		/// <summary>
		/// Gets the folders within a given path
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		private ArrayList GetDirectories(string path)
		{
			if (!Directory.Exists(path))
			{
				return new ArrayList(0);
			}

			// Subfolders at every depth are returned with the root text removed. Example: root
			// D:\Repo and D:\Repo\A\B give \A\B.
			ArrayList directoriesWithRootPath = new ArrayList(Directory.GetDirectories(path, "*", System.IO.SearchOption.AllDirectories));
			ArrayList directories = new ArrayList(directoriesWithRootPath.Count);
			foreach (string directory in directoriesWithRootPath)
			{
				directories.Add(directory.Replace(path, string.Empty));
			}

			return directories;
		}
		
		#endregion

		#endregion
	}

	/// <summary>
	/// Iterator of file system information
	/// </summary>
	public class FileSystemIterator : IteratorBase
	{
		public FileSystemIterator(ArrayList objects)
			: base(objects)
		{
		}
	}

	/// <summary>
	/// Thrown when a folder to be deleted is not empty.
	/// </summary>
	[Serializable]
	public class CMSDirectoryNotEmptyException : CMS.Business.Exceptions.CMSException
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public CMSDirectoryNotEmptyException()
			: base()
		{
		}

		/// <summary>
		/// Overloaded constructor.
		/// </summary>
		public CMSDirectoryNotEmptyException(string msg)
			: base(msg)
		{
		}

		/// <summary>
		/// Overloaded constructor.
		/// </summary>
		public CMSDirectoryNotEmptyException(string msg, System.Exception inner)
			: base(msg, inner)
		{
		}

		/// <summary>
		/// Overloaded constructor.
		/// </summary>
		public CMSDirectoryNotEmptyException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}


}
