/*
 * Polls one or more configured directories on a timer and hands each file found there to plugin
 * listeners, deleting the file once any listener consumes it. Startup phase 1 loads the supported
 * listener plugins and sorts them. Phase 2 starts the timer only when there is at least one
 * listener and the "Admin" user resolves. Each tick rereads the semicolon-separated directory
 * setting, marks new or failed files Pending in a shared registration map, and queues one
 * thread-pool work item per file. The work item copies the file into a fresh temporary folder,
 * shortening an overlong name first, offers the copy to the listeners, and records the outcome in
 * the map under the same writer lock.
 */
using System.Collections.Generic;

using CMS.Business.User;
using CMS.Business.Plugin;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Config;
using System;
using System.Threading;
using System.IO;
using CMS.Business.Configuration;
using CMS.Data.Configuration;

namespace CMS.Business.Doc.DataManagement
{
    public class FileSystemListenerMgmtSession : AMgmtSession, IFileSystemListenerMgmtSession
    {
        /// <summary>
        /// Resolves the user management session on every access and looks up the user named
        /// "Admin"; phase 2 will not start polling when this yields null.
        /// </summary>
        public IUserInfo AdminUser
        {
            get
            {
                IUserMgmtSession session = (IUserMgmtSession)SessionResolver.Resolve(typeof(IUserMgmtSession), "UserMgmtSession");
                return session.GetUserByName("Admin");
            }
        }

        /// <summary>
        /// Fires OnEvent every sleepInterval milliseconds; it is created in phase 2 and disposed on
        /// shutdown.
        /// </summary>
        private Timer timer = null;
        private List<string> directories = null;

        /// <summary>
        /// Status of a file path in the registration map: Pending while a work item owns the file,
        /// Error when the last attempt failed and the next tick should retry. A consumed file has
        /// its entry removed.
        /// </summary>
        enum RegistrationStatus
        {
            None,
            Pending,
            Error,
            Consumed
        }

        /// <summary>
        /// Keyed case-insensitively by full file path, and read and written under rwLock from both
        /// the timer callback and the work items.
        /// </summary>
        private Dictionary<string, RegistrationStatus> registration = null;

        /// <summary>
        /// Supported listener plugins in comparer order; each file is offered to them in this
        /// order.
        /// </summary>
        private List<IFileSystemListener> listeners = null;
        /// <summary>
        /// Limit that the temporary copy's full path must stay under; a longer path makes
        /// CreateProcessFile rename the source file.
        /// </summary>
        private static int maxPathLength = 260;
        private System.Threading.ReaderWriterLock rwLock = null;

        private int sleepInterval = 1000;
        /// <summary>
        /// Set while a tick is scanning, so an overlapping timer callback returns at once instead
        /// of scanning again.
        /// </summary>
        private bool checking = false;

        /// <summary>
        /// Cleared on shutdown, so work items still waiting in the thread pool return without
        /// touching their file.
        /// </summary>
        private bool keepAlive = false;

        public FileSystemListenerMgmtSession()
        {}

        public override string Name
        {
            get { return (FileSystemListenerConstants.SESSIONNAME); }
        }

        /// <summary>
        /// Discovers every plugin implementing IFileSystemListener, keeps the non-null ones whose
        /// IsSupported is true, and sorts them. Any exception is logged and reported as a failed
        /// startup.
        /// </summary>
        public override bool ComponentStartupPhase1()
        {
            try
            {
                PluginManager mgr =new PluginManager();
                mgr.InterfacePlugin = true;
                mgr.PluginType = typeof(IFileSystemListener);
                List<IFileSystemListener> tlisteners =  new List<IFileSystemListener>((IFileSystemListener[])mgr.GetPlugins().ToArray(typeof(IFileSystemListener)));
                //Add only if they are supported
                listeners = new List<IFileSystemListener>();
                foreach (IFileSystemListener listener in tlisteners)
                {
                    if (listener != null && listener.IsSupported)
                        listeners.Add(listener);
                }
                listeners.Sort(new FileSystemListenerComparer());
                return (true);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return (false);
            }
        }

        public override bool ComponentStartupPhase2()
        {
            try
            {
                // With no listeners nothing could consume a file, so the component starts
                // successfully without a timer, registration map or lock.
                if (listeners == null || listeners.Count == 0) return (true);

                IUserInfo user = AdminUser;
                if (user == null)
                {
                    CMSLogger.Logger.Error("It was not possible to Start the Viewables Listener as we couldn't resolve the Admin user.");
                    return (false);
                }

                string watchname = CMSConfigurationSettings.GetConfigString("cms.file.listener.directory", string.Empty);
                // Defaults to 30000 ms; the same value is both the delay before the first tick and
                // the period between ticks.
                sleepInterval = CMSConfigurationSettings.GetConfigInt("cms.file.listener.interval", 30000);

                registration = new Dictionary<string, RegistrationStatus>(StringComparer.OrdinalIgnoreCase);
                // keepAlive, the map and rwLock must exist before the timer is created, because
                // the first callback and its work items depend on them.
                keepAlive = true;
                rwLock = new System.Threading.ReaderWriterLock();
                timer = new Timer(new TimerCallback(OnEvent), directories, sleepInterval, sleepInterval);
                return (true);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return (false);
            }
        }

        /// <summary>
        /// Makes queued work items return early and stops the timer; work items already past the
        /// keepAlive check run to completion.
        /// </summary>
        public override bool ComponentShutdown()
        {
            keepAlive = false;

            if (timer != null)
                timer.Dispose();
            return (true);
        }

        /// <summary>
        /// Each tick holds the writer lock for the whole scan, so work items calling
        /// SetRegistration or RemoveRegistration wait until the scan ends. A file is queued when it
        /// has no entry or its entry is Error. Pending files are skipped, so each file has at most
        /// one work item in flight, and found counts only queued files.
        /// </summary>
        private void OnEvent(Object stateInfo)
        {
            int found = 0;
            if (checking)
            {
                CMSLogger.Logger.Debug("Still Checking form the last Timer lapse");
                return;
            }
            try
            {
                checking = true;
                rwLock.AcquireWriterLock(360000);
                CMSLogger.Logger.Debug("FileSystemListener: Checking");
                // The key is reloaded from file on every tick, so a changed setting takes effect
                // without a restart; the data tier is read only when the setting is empty.
                CMSConfigurationSettings.ReloadKeyFromFile("cms.file.listener.directory");
                string listenpath = CMSConfigurationSettings.GetConfigString("cms.file.listener.directory", string.Empty);
                if (String.IsNullOrEmpty(listenpath))
                {
                    IConfigKey ikey = ConfigurationDataTier.Instance.ReadKey("cms.file.listener.directory");
                    if (ikey != null)
                        listenpath = ikey.Value;
                }
                if (String.IsNullOrEmpty(listenpath))
                {
                    CMSLogger.Logger.Debug("Listen Directory is not configured.");
                    return;
                }
                // Several directories may be listed; for example "a;b" yields two directories,
                // scanned in that order.
                directories = new List<string>(listenpath.Split(new char[] { ';' }));
                foreach (string directory in directories)
                {
                    if (!FileSystemLayer.DirectoryExists(directory))
                    {
                        CMSLogger.Logger.DebugFormat("Listen Directory [{0}] does not exist.", directory);
                        continue;
                    }
                    string[] files = Directory.GetFiles(directory);
                    foreach (string file in files)
                    {
                        CMSLogger.Logger.DebugFormat("Detected {0}", file);
                        // A file can disappear between listing and this check, for example when a
                        // running work item deletes it.
                        if (System.IO.File.Exists(file) == false)
                        {
                            CMSLogger.Logger.DebugFormat("{0} no longer exists", file);
                            continue;
                        }
                        RegistrationStatus status = RegistrationStatus.None;
                        // Case-insensitive lookup of the file's current status; a missing entry
                        // leaves None, which is handled like a new file.
                        foreach (string name in registration.Keys)
                        {
                            if (String.Compare(name, file, true) == 0)
                            {
                                status = registration[name];
                                break;
                            }
                        }
                        // We are still busy with the file thats all.
                        if (status == RegistrationStatus.Pending)
                        {
                            CMSLogger.Logger.DebugFormat("Pending: {0}", file);
                            continue;
                        }
                        found++;
                        if (status == RegistrationStatus.Error)
                            CMSLogger.Logger.WarnFormat("Retrying due to Error: {0}", file);
                        
                        // Set to pending
                        status = RegistrationStatus.Pending;
                        // Marking Pending before queuing makes the next tick skip the file even if
                        // the work item has not started yet.
                        registration[file] = status;
                        CMSLogger.Logger.DebugFormat("Queuing: {0}", file);
                        ThreadPool.QueueUserWorkItem(new WaitCallback(this._ProcessingThread), file);
                    }
                }
                CMSLogger.Logger.DebugFormat("FileSystemListener: Finished Checking, {0} files found.", found);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("FileSystemListener: Problem", e);
            }
            finally
            {
                checking = false;
                rwLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread for one file. A missing file loses its registration. An
        /// unreadable file or any failure is marked Error and retried on a later tick. A consumed
        /// file is deleted, along with its temporary copy and its registration.
        /// </summary>
        private void _ProcessingThread(object threadState)
        {
            if (keepAlive == false)
                return;

            string filename = threadState as string;
            if (FileSystemLayer.FileExists(filename) == false)
            {
                RemoveRegistration(filename);
                return;
            }
            CMSLogger.Logger.DebugFormat("Processing: {0}", filename);
            if (FileSystemLayer.CanAccess(filename) == false)
            {
                CMSLogger.Logger.WarnFormat("Cannot Access: {0}", filename);
                SetRegistration(filename, RegistrationStatus.Error);
                return;
            }
            try
            {
                string processfilename, newFileName;
                // When the name had to be shortened, the source file was renamed, so later status
                // updates and the deletion use the new path returned in newFileName.
                processfilename = CreateProcessFile(filename, out newFileName);
                if (newFileName != "")
                    filename = newFileName;
                if (processfilename == null)
                {
                    CMSLogger.Logger.ErrorFormat("Cannot Clone: {0}", filename);
                    SetRegistration(filename, RegistrationStatus.Error);
                    return;
                }
                bool listened = false;
                // Every listener reached gets the copy and the original file's directory. listened
                // stays true once any listener returns true, so the loop ends at the first
                // Exclusive listener reached after that. For example, with order A (non-exclusive,
                // consumes) then B (exclusive), the loop ends after B whatever B returns.
                foreach (IFileSystemListener listener in listeners)
                {
                    bool l = listener.Consume(processfilename, FileSystemLayer.GetFilePath(filename));
                    if (l)
                        listened = true;
                    if (listened && listener.Exclusive)
                    {
                        CMSLogger.Logger.DebugFormat("Exclusively Consumed: {0} by {1}", filename, listener.ToString());
                        break;
                    }
                    if (listened && !listener.Exclusive)
                        CMSLogger.Logger.DebugFormat("Consumed: {0} by {1}", filename, listener.ToString());
                }
                if (listened)
                {
                    try
                    {
                        // Delete out Doc File artifact
                        CMSLogger.Logger.DebugFormat("Purging: {0}", filename);
                        // The source is deleted before its registration is removed, so a later
                        // tick cannot find the file with no entry and queue it again.
                        FileSystemListenerUtil.Delete(filename);
                        // The temp copy is removed here, and also when no listener consumes the
                        // file.
                        DeleteProcessFile(processfilename);
                        RemoveRegistration(filename);
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error(e);
                    }
                }
                else
                {
                    // The file stays in the directory and, marked Error, is queued again on the
                    // next tick.
                    CMSLogger.Logger.DebugFormat("Cannot Consume: {0}", filename);
                    DeleteProcessFile(processfilename);
                    SetRegistration(filename, RegistrationStatus.Error);
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(String.Format("Failed to Consume New file '{0}'", filename), e);
                SetRegistration(filename, RegistrationStatus.Error);
            }
        }

        /// <summary>
        /// Takes the writer lock because the timer callback and the work items share the map; a
        /// failure is only logged.
        /// </summary>
        private void RemoveRegistration(string filename)
        {
            try
            {
                rwLock.AcquireWriterLock(360000);
                registration.Remove(filename);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(String.Format("Cannot Remove: {0}", filename), ex);
            }
            finally
            {
                rwLock.ReleaseWriterLock();
            }
        }
        /// <summary>
        /// Adds or overwrites the status under the writer lock; a failure is only logged.
        /// </summary>
        private void SetRegistration(string filename, RegistrationStatus status)
        {
            try
            {
                rwLock.AcquireWriterLock(360000);
                registration[filename] = status;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(String.Format("Cannot Set Status: {0}", filename), ex);
            }
            finally
            {
                rwLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Moves filename to newNameFullPath. While that path exists, it first appends "(version)"
        /// to the shortened base name, bumping version each time. Example with base "report",
        /// extension ".pdf" and version 1: if "report.pdf" exists it tries "report(1).pdf", then
        /// "report(2).pdf". Returns the new path, or filename when the move failed otherwise.
        /// </summary>
        private string CreateFileIfExists(string newNameFullPath, string sourcedirectory, string file, int newFileLenght, string extension, int version, string filename)
        {
            string tempNewNameFullPath = string.Empty;
            try
            {
                while (System.IO.File.Exists(newNameFullPath))
                {
                    newNameFullPath = Path.Combine(sourcedirectory, file.Substring(0, newFileLenght) + "(" + version.ToString() + ")" + extension);
                    version = version + 1;
                }
                System.IO.File.Move(filename, newNameFullPath);
                tempNewNameFullPath = newNameFullPath;
                CMSLogger.Logger.DebugFormat("Purging: {0}", filename);
                FileSystemListenerUtil.Delete(filename);
                RemoveRegistration(filename);
            }
            catch
            {
                // When the source and target both exist after the failure, it retries recursively
                // with the next version. Otherwise it falls back to the original name, so the
                // caller keeps the unrenamed file.
                if (tempNewNameFullPath == string.Empty && System.IO.File.Exists(filename) && System.IO.File.Exists(newNameFullPath))
                {
                    version = version + 1;
                    tempNewNameFullPath = CreateFileIfExists(newNameFullPath, sourcedirectory, file, newFileLenght, extension, version, filename);
                }
                else if (tempNewNameFullPath == string.Empty)
                    tempNewNameFullPath = filename;
            }
            return tempNewNameFullPath;
        }

        /// <summary>
        /// Copies the file into a new GUID-named temporary folder so listeners work on a copy.
        /// Returns the copy's path, or null when copying fails; newNameFullPath stays empty unless
        /// the source had to be renamed.
        /// </summary>
        private string CreateProcessFile(string filename, out string newNameFullPath)
        {
            string ftempPath = FileSystemLayer.GetTempPath(Guid.NewGuid().ToString());
            string fnewFilename = FileSystemLayer.CombinePaths(ftempPath, FileSystemLayer.GetFileName(filename));
            newNameFullPath = "";
            //if the filepath length is greater than or equal to system path length
            //change the file name length and copy it to temp folder
            if ((fnewFilename.Length) >= maxPathLength)
            {
                int version = 1;
                //get the source directory from filename
                string sourcedirectory = Path.GetDirectoryName(filename);
                //get file name from filename
                string file = Path.GetFileNameWithoutExtension(filename);
                //get the file extension from filename
                string extension = Path.GetExtension(filename);
                //calculate new file name length(i.e substring length) according to system path and temp folder and extension
                int newFileLenght = (maxPathLength - (ftempPath.Length + 2 + extension.Length) - 4);
                // Example: a temp folder path of 100 characters and extension ".docx" give 260 -
                // (100 + 2 + 5) - 4 = 149, so a 200-character base name is cut to its first 149
                // characters. A base name shorter than the limit keeps its full length.
                newFileLenght = ((file.Length) > newFileLenght ? newFileLenght : file.Length);
                newNameFullPath = Path.Combine(sourcedirectory, file.Substring(0, (file.Length) > newFileLenght ? newFileLenght : file.Length) + extension);
                // The renamed path is registered as Pending, so a tick running meanwhile does not
                // queue it as a new file.
                RegistrationStatus status = RegistrationStatus.Pending;
                newNameFullPath = CreateFileIfExists(newNameFullPath, sourcedirectory, file, newFileLenght, extension, version, filename);
                filename = newNameFullPath;
                //Set status as pending(to delete)
                SetRegistration(filename, status);
                fnewFilename = Path.Combine(ftempPath, FileSystemLayer.GetFileName(filename));
            }

            try
            {
                FileSystemLayer.GetOrCreateDirectory(ftempPath);
                FileSystemLayer.FileCopy(filename, fnewFilename);
                CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - " + "Created temp file" + "'" + fnewFilename + "'");
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
            return fnewFilename;
        }
        /// <summary>
        /// Deletes the temporary copy, then its GUID folder once that folder holds no files; errors
        /// are logged, not thrown.
        /// </summary>
        private void DeleteProcessFile(string pfilename)
        {
            try
            {
                FileSystemLayer.DeleteIfExists(pfilename);
                string dir = Path.GetDirectoryName(pfilename);
                if (Directory.GetFiles(dir).Length == 0)
                {
                    FileSystemLayer.DeleteDirectory(dir, false);
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }
    }
}
