/*
 * Serves file uploads and downloads for the document archive. ComponentStartupPhase1 has to run
 * first: it fixes the transfer folder, reads the chunk size and loads the enabled download-action
 * plugins. An upload only builds a FileUpload bound to a generated path and a context. A download
 * opens a read-only FileStream on an archive copy or a given path and hands it to a FileDownload
 * together with the chunk size. One Download overload first runs the named plugin actions against
 * the fetched file. Failures are logged and rethrown as CMSException or FileDownloadException.
 */
using System;
using System.Collections.Generic;
using System.IO;

using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Config;
using CMS.Business.Plugin;
using CMS.Business.Doc.Exceptions;

namespace CMS.Business.Doc.Transfer
{
    /// <summary>
    /// Business tier functionality for up/downloading files to and from the Document Management
    /// </summary>
    public class FileTransferMgmtSession : AMgmtSession, IFileTransferMgmtSession
    {
        /// <summary>
        /// file transfer folder, should be set to the "<ArchiveFolder>/File Transfer" by default
        /// </summary>
        private string _fileTransferFolder;

        /// <summary>
        /// Portion size
        /// </summary>
        private int _filePortionSize = 1024000;

        /// <summary>
        /// Download actions loaded from plugins
        /// </summary>
        private List<IDocumentDownloadAction> _downloadActions = new List<IDocumentDownloadAction>();

        /// <summary>
        /// Default constructor.
        /// </summary>
        public FileTransferMgmtSession()
        {
        }

        /// <summary>
        /// Gets the name of this manager session.
        /// </summary>
        public override string Name
        {
            get { return "FileTransferMgmtSession"; }
        }

        /// <summary>
        /// Initializes this component by creating the file transfer directory is none exists already.
        /// </summary>
        /// <returns>True if the directory gets created.</returns>
        public override bool ComponentStartupPhase1()
        {
            // Upload() appends generated names directly to this folder, so the folder has to be
            // set before any upload.
            SetupFileTransferLocation();
            // Replaces the field's initial 1024000 with the configured value and falls back to the
            // same number when the key is missing.
            _filePortionSize = CMSConfigurationSettings.GetConfigInt("cms.file.transfer.portion", 1024000);
            //Loads and initilizes the document dowwnload actions
            LoadDocumentDownloadActions();
            // Always reports success. Plugin loading catches its own errors, but a failure to
            // create the folder propagates as an exception.
            return true;
        }

        /// <summary>
        /// See interface.
        /// </summary>
        public IFileUpload Upload(int fsid, int infoId)
        {
            string uniqueFileName = string.Empty;
            try
            {
                // The path comes from the helper, which is given the ids and not the transfer
                // folder, so this overload does not use the folder chosen at startup.
                uniqueFileName = ServerDocumentHelper.MakeFileTransferPath(fsid, infoId);

                // The uploader and its context share the same path. The context also carries both
                // ids.
                IFileTransferContext context = new FileTransferContext
                {
                    FsId = fsid,
                    InfoId = infoId,
                    UniqueName = uniqueFileName
                };
                IFileUpload uploader = new FileUpload(uniqueFileName, context);
                return uploader;
            }
            catch(Exception ex)
            {
                // If the helper itself threw, uniqueFileName is still empty and the message shows
                // empty quotes. The inner exception reaches only the log, not the thrown
                // CMSException.
                string message = string.Format("Failed to create push uploader for '{0}'", uniqueFileName);
                CMSLogger.Logger.Error(message, ex);
                throw new CMSException(message);
            }
        }

        /// <summary>
        /// See Interface.
        /// </summary>
        public IFileUpload Upload()
        {
            string uniqueFileName = string.Empty;
            try
            {
                string ftName = ServerDocumentHelper.GenerateFtName();
                // A plain concatenation is enough because SetupFileTransferLocation guarantees a
                // trailing separator, so the generated name always lands inside the folder.
                uniqueFileName = _fileTransferFolder + ftName;

                // Only the path is set, and FsId and InfoId are left unset because this overload
                // has no target record.
                IFileTransferContext context = new FileTransferContext
                {
                    UniqueName = uniqueFileName
                };
                IFileUpload uploader = new FileUpload(uniqueFileName, context);
                return uploader;
            }
            catch (Exception ex)
            {
                string message = string.Format("Failed to create push uploader for '{0}'", uniqueFileName);
                CMSLogger.Logger.Error(message, ex);
                throw new CMSException(message);
            }
        }

        /// <summary>
        /// See interface.
        /// </summary>
        public List<IDocumentDownloadActionDescriptor> GetDocumentDownloadActions()
        {
            List<IDocumentDownloadActionDescriptor> actionDescriptors = new List<IDocumentDownloadActionDescriptor>();

            // Builds one descriptor per loaded action, copying its name, enabled flag and type, so
            // callers get snapshots instead of the action objects.
            foreach (IDocumentDownloadAction da in this._downloadActions)
            {
                actionDescriptors.Add(new DocumentDownloadActionDescriptor(da.Name, da.Enabled, da.ActionType));
            }

            return actionDescriptors;
        }

        /// <summary>
        /// See interface
        /// </summary>
        public IFileDownload Download(int fsId, int infoId, int documentId, int version, List<string> downloadActions)
        {
            FileStream fileStream = null;

            string downloadFileName = null;
            try
            {
                // Asks the archive access manager for a local path to the requested version. The
                // path is kept so the not-found message can name it.
                string archiveLocation = Data.Doc.DocumentArchiveAccessManager.Instance.Fetch(fsId, infoId, documentId, version);
                downloadFileName = archiveLocation;

                // Names that match no loaded action are skipped silently. A name given twice runs
                // its action twice. A null list throws inside the try and surfaces as
                // FileDownloadException.
                List<IDocumentDownloadAction> actions = GetDownloadActions(downloadActions);
                // Actions run in the order of the requested names and before the file is opened,
                // so any change an action makes to that file is included in what gets streamed.
                foreach (IDocumentDownloadAction da in actions)
                {
                    //executes the download action, each different download action will behave in its own way.
                    da.Execute(fsId, infoId, documentId, version, archiveLocation);
                }

                // The stream passes to FileDownload and is not closed here on success, so it stays
                // open for the caller's transfer.
                fileStream = new FileStream(archiveLocation, FileMode.Open, FileAccess.Read);
                IFileDownload downloader = new FileDownload(fileStream, _filePortionSize, -1);
                return downloader;
            }
            catch (FileNotFoundException fnfe) 
            {
                // Covers a missing file from either Fetch or the open. The path in the message is
                // null if Fetch itself threw.
                string message = "Download failed as file does not exist - " + downloadFileName;
                CMSLogger.Logger.Warn(message, fnfe);

                throw new FileDownloadException(message);
            }
            catch (Exception ex)
            {
                string message = string.Format("Failed to download file '{0}/{1}/{2}~{3}'.", fsId, infoId, documentId, version);
                CMSLogger.Logger.Error(message, ex);

                // fileStream is non-null only when the open succeeded and the FileDownload
                // constructor then failed, so the stream is closed before it goes out of reach.
                if (fileStream != null)
                {
                    try { fileStream.Close(); }
                    catch(Exception) { }
                }
                throw new FileDownloadException(message);
            }
            finally
            {
            }        
        }

        /// <summary>
        /// See Interface.
        /// </summary>
        public IFileDownload Download(int fsId, int infoId, int documentId, int version)
        {
            FileStream fileStream = null;

            string downloadFileName = null;
            try
            {
                // Same as the overload above, but no plugin actions run.
                downloadFileName = Data.Doc.DocumentArchiveAccessManager.Instance.Fetch(fsId, infoId, documentId, version);
                fileStream = new FileStream(downloadFileName, FileMode.Open, FileAccess.Read);
                IFileDownload downloader = new FileDownload(fileStream, _filePortionSize, -1);
                return downloader;
            }
            catch (FileNotFoundException fnfe)
            {
                string message = "Download failed as file does not exist - " + downloadFileName;
                CMSLogger.Logger.Warn(message, fnfe);

                throw new FileDownloadException(message);
            }
            catch (RetrieveException re) 
            { 
                // A RetrieveException from the archive manager reaches the caller as itself,
                // unlogged, and is not wrapped in FileDownloadException.
                throw re; 
            }
            catch (Exception ex)
            {
                string message = string.Format("Failed to download file '{0}/{1}/{2}~{3}'.", fsId, infoId, documentId, version);
                CMSLogger.Logger.Error(message, ex);

                if (fileStream != null)
                {
                    try { fileStream.Close(); }
                    catch (Exception) { }
                }
                throw new FileDownloadException(message);
            }
            finally
            {
            }
        }

        /// <summary>
        /// See interface.
        /// </summary>
        public IFileDownload Download(string remoteLocation)
        {
            // Both null and empty raise ArgumentNullException, without a parameter name.
            if (string.IsNullOrEmpty(remoteLocation))
            {
                throw new ArgumentNullException();
            }

            // A missing file raises a logged CMSException that names the path, instead of a
            // FileNotFoundException from the constructor. A file removed between this check and
            // the open still ends in the catch below.
            if (!File.Exists(remoteLocation))
            {
                string text = "Cannot download file as it does not exist on the server - " + remoteLocation;
                CMSLogger.Logger.Error(text);
                throw new CMSException(text);
            }

            FileStream fileStream = null;

            try
            {
                // The given path is opened as it stands, for reading only.
                fileStream = new FileStream(remoteLocation, FileMode.Open, FileAccess.Read);
                IFileDownload downloader = new FileDownload(fileStream, _filePortionSize, -1);
                return downloader;
            }
            catch (Exception ex)
            {
                string text = string.Format("Failed to download file '{0}'.", remoteLocation);
                CMSLogger.Logger.Error(text, ex);

                if (fileStream != null)
                {
                    try { fileStream.Close(); }
                    catch (Exception) { }
                }
                throw new CMSException(text);
            }
            finally
            {
            }
        }

        #region private methods 

        /// <summary>
        /// Loads the download actions from plugins
        /// </summary>
        private void LoadDocumentDownloadActions()
        {
            try
            {
                // The list is replaced before loading, so a repeated startup discards the earlier
                // actions. If loading fails partway, the actions added before the failure remain.
                this._downloadActions = new List<IDocumentDownloadAction>();
                PluginManager pluginLoader = new PluginManager();
                // The plugin manager is set to find implementations of the download-action
                // interface.
                pluginLoader.PluginType = typeof(IDocumentDownloadAction);
                pluginLoader.InterfacePlugin = true;

                var plugins = pluginLoader.GetPlugins();
                foreach (IDocumentDownloadAction doidl in plugins)
                {
                    // Disabled plugins are dropped here, so they are never listed by
                    // GetDocumentDownloadActions and never executed by Download.
                    if (doidl.Enabled == true)
                    {
                        CMSLogger.Logger.Info(string.Format("Loaded IDocumentDownloadAction {0}", doidl.Name));
                        this._downloadActions.Add(doidl);
                    }
                }
            }
            catch(Exception ex) {
                // The error is only logged, so startup goes on with whatever actions have loaded.
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Lookup actions, case insensitive
        /// </summary>
        /// <param name="actionNames"></param>
        /// <returns></returns>
        private List<IDocumentDownloadAction> GetDownloadActions(List<string> actionNames)
        {
            List<IDocumentDownloadAction> actions = new List<IDocumentDownloadAction>();

            // Results follow the order of actionNames, and within one name they follow the load
            // order.
            foreach (string aName in actionNames)
            {
                foreach (IDocumentDownloadAction doida in this._downloadActions)
                {
                    // The comparison ignores case, so a requested "ABC" matches an action named
                    // "abc".
                    if(string.Compare(doida.Name, aName, true) == 0)
                    {
                        actions.Add(doida);
                    }
                }
            }

            return actions;
        }

        /// <summary>
        /// Setups the file transfer location.
        /// </summary>
        private void SetupFileTransferLocation()
        {
            // first check if setting is specified in config file
            _fileTransferFolder = CMSConfigurationSettings.AppSettings["cms.file.transfer.folder"];
            // A missing or empty setting falls back to a "File Transfer" folder under the primary
            // archive.
            if (string.IsNullOrEmpty(_fileTransferFolder))
            {
                // if not, construct default value using default archive folder
                _fileTransferFolder = ServerDocumentHelper.PrimaryArchive // eg, C:/CMS_Doc/Archive/
                                      + Path.DirectorySeparatorChar
                                      + "File Transfer" // now C:/CMS_Doc/Archive/File Transfer/
                                      + Path.DirectorySeparatorChar;
            }
            // This index is safe because the fallback above guarantees a non-empty value. Only a
            // configured value that lacks a trailing separator is changed here, for example
            // C:\x\ft becomes C:\x\ft\.
            if (_fileTransferFolder[_fileTransferFolder.Length - 1] != Path.DirectorySeparatorChar)
            {
                _fileTransferFolder += Path.DirectorySeparatorChar; // now C:/CMS_Doc/Archive/File Transfer/
            }

            // create the directory if it does not exist
            if (!Directory.Exists(_fileTransferFolder))
            {
                // CreateDirectory also creates missing parent folders. If it fails, the exception
                // propagates out of ComponentStartupPhase1.
                Directory.CreateDirectory(_fileTransferFolder);
            }
        }
        #endregion 
    }
}
