using System;
using System.Reflection;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Exceptions;
using CMS.Business.Util;

namespace CMS.Data.Doc
{
    /// <summary>
    /// Manages the record level access to the Archive
    /// Synchronous operations between DataTier/Archive
    /// </summary>
    public class DocumentArchiveTier : IDocumentArchiveTier
    {
        /// <summary>
        /// The Source of the Custom Storage
        /// Needs to match up with what is specified in the config
        /// </summary>
        public string SourceName
        {
            // Matched case-insensitively against the cms.archive.custom.integrationsource setting
            // by both access managers, which skip the built-in tiers before comparing, so this
            // name never selects them.
            get { return "IxmeVex Internal"; }
        }

        /// <summary>
        /// Upload - Saves the File to the locally mapped Archive.
        /// Synchronous operation with the DataTier
        /// </summary>
        /// <param name="docInfo"></param>
        /// <param name="siteId"></param>
        /// <param name="fileName"></param>
        /// <param name="overwrite"></param>
        /// <returns></returns>
        public string Upload(IDocumentInfo docInfo, int siteId, string fileName, bool overwrite = false)
        {
            try
            {
                // The location is built from share, info, document and version, so each version of
                // a document has its own file.
                string archiveLoc = ServerDocumentHelper.MakeArchiveLocation(docInfo.FSID, docInfo.InfoID, docInfo.ID, docInfo.Version);

                if (FileSystemLayer.FileExists(archiveLoc))
                {
                    // Without overwrite an existing version is an error; with it the master site
                    // deletes the old file first so the move has a free target.
                    if (!overwrite)
                    {
                        string msg = "Cannot import a document as this document version is already present";
                        CMSLogger.Logger.Error(msg + " - " + archiveLoc);
                        throw new CMSException(msg);
                    }

                    ///Delete to move the file over if it already exists
                    if (docInfo.MasterSite == siteId)
                        FileSystemLayer.DeleteIfExists(archiveLoc);
                }
                
                ///Only do a move if we are the master site.
                if (docInfo.MasterSite == siteId)
                {
                    // On any other site nothing is moved, yet the archive location is still
                    // returned, so callers must not assume the file is there.
                    FileSystemLayer.MoveFile(fileName, archiveLoc);   
                }
                
                return archiveLoc;
            }
            catch (RetrieveException re)
            {
                ///We only need to Throw Retrieve Exceptions 
                ///The caller is going to fail on this exception anyway.
                throw re;
            }
            catch (Exception ex)
            {
                // Every failure other than RetrieveException is logged and turned into an empty
                // string, so callers have to check for it.
                CMSLogger.Logger.Error(string.Format("{0}", ex));
                return string.Empty;
            }
        }

        /// <summary>
        /// Fetch - Retrieves the data into a temporary file
        /// Synchronous operation with the Data Tier
        /// </summary>
        /// <param name="docId"></param>
        /// <returns></returns>
        public string Fetch(int docId)
        {
            // Resolves the document through the master session and fetches the version it reports.
            return Fetch(DocumentMgmtSessionSingleton.MasterSession.GetDocument(docId, null));
        }

        /// <summary>
        /// Fetch - Retrieves the data into a temporary file
        /// </summary>
        /// <param name="documentInfo"></param>
        /// <returns></returns>
        public string Fetch(IDocumentInfo documentInfo)
        {
            // Keeps the document's own extension on the temporary copy.
            return Fetch(documentInfo, FileSystemLayer.GetExtension(documentInfo.Name));
        }

        /// <summary>
        /// Fetch - Retrieves the data into a temporary file
        /// </summary>
        /// <param name="documentInfo"></param>
        /// <param name="extension"></param>
        /// <returns></returns>
        public string Fetch(IDocumentInfo documentInfo, string extension)
        {
            // Reads from GetArchiveLocation, while Upload writes to MakeArchiveLocation.
            return ArchiveFetchCopy(ServerDocumentHelper.GetArchiveLocation(documentInfo.FSID, documentInfo.InfoID,
                                                                            documentInfo.ID, documentInfo.Version), extension);
        }

        /// <summary>
        /// Fetch - Retrieves the data into a temporary file
        /// The specified documentVersion must match an existing ID.
        /// </summary>
        /// <param name="fsId"></param>
        /// <param name="infoId"></param>
        /// <param name="documentId"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public string Fetch(int fsId, int infoId, int documentId, int version)
        {
            // The temporary copy gets no extension here.
            return ArchiveFetchCopy(ServerDocumentHelper.GetArchiveLocation(fsId, infoId, documentId, version), "");
        }

        /// <summary>
        /// ArchiveFetchCopy - Implements a standardizing Copy operation for Archives that fetch to Temp Dir.
        /// </summary>
        /// <param name="filename">The filename to copy from.</param>
        /// <returns>the temporary path of the file in the temporary directory</returns>
        public string ArchiveFetchCopy(string filename, string extension)
        {
            // A fresh temporary name is taken and any file left under it is removed, so the copy
            // lands on an empty path.
            string tempFilename = FileSystemLayer.GetTempFileName(extension);
            FileSystemLayer.DeleteIfExists(tempFilename);

            // Interning gives one lock object per path string, so concurrent fetches of the same
            // archive file in this process copy one at a time.
            lock (string.Intern(filename))
            {
                // Copies rather than moves, so the archive keeps its file and the caller owns the
                // temporary copy.
                FileSystemLayer.FileCopy(filename, tempFilename);

                CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFilename + "'");
            }
            // Any exception from the copy reaches the caller; this method does not catch it.
            return tempFilename;
        }

        /// <summary>
        /// MoveToSecondary - Moves the Archived File into the Secondary tier.
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public bool MoveToSecondary(IDocumentInfo doc)
        {
            try
            {
                // Walks from the current version down to 1, so a document at version 3 moves
                // versions 3, 2 and 1.
                int currentVersion = doc.Version;
                while (currentVersion >= 1)
                {
                    string fileLoc = ServerDocumentHelper.GetArchiveLocation(doc.FSID, doc.InfoID, doc.ID, currentVersion);

                    // An empty location means this version has no file on this server, so it is
                    // skipped.
                    if (string.IsNullOrEmpty(fileLoc))
                    {
                        currentVersion--;

                        //this indicates the document is not here at all.  i.e. a master storage with a non-cacheable doc which came over
                        //a link replication.
                        continue;
                    }

                    string secondaryFileLoc = ServerDocumentHelper.MakeSecondaryArchiveLocation(doc.FSID, doc.InfoID, doc.ID, currentVersion);

                    // When a file already sits at its secondary location it is left alone.
                    if (fileLoc != secondaryFileLoc)
                        FileSystemLayer.FileMove(fileLoc, secondaryFileLoc);

                    currentVersion--;
                }


                // A failure part way stops the walk and returns false, leaving the versions
                // already moved in secondary storage.
                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(string.Format("{0}", ex));
                return false;
            }
        }

        /// <summary>
        /// MoveAll
        /// </summary>
        /// <param name="existingFsId"></param>
        /// <param name="existingInfoId"></param>
        /// <param name="newFsId"></param>
        /// <param name="newInfoId"></param>
        public void MoveAll(int existingFsId, int existingInfoId, int newFsId, int newInfoId)
        {
            try
            {
                // Every archive path of the old share and info id is copied before any is deleted,
                // so a failed copy never removes the source.
                var existingArchivePaths = ServerDocumentHelper.MakeArchivePaths(existingFsId, existingInfoId);

                foreach (string existingArchivePath in existingArchivePaths)
                {
                    // Each source path asks for an available target path of its own.
                    string newArchivePath = ServerDocumentHelper.GetAvailableArchivePath(newFsId, newInfoId);

                    if (!FileSystemLayer.DirectoryExists(existingArchivePath))
                    {
                        FileSystemLayer.CreateDirectory(existingArchivePath);
                    }
                    if (!FileSystemLayer.DirectoryExists(newArchivePath))
                    {
                        FileSystemLayer.CreateDirectory(newArchivePath);
                    }


                    // Copies every file and overwrites existing ones in the target.
                    FileSystemLayer.FileCopy(existingArchivePath, newArchivePath, "*.*", true);
                }

                //Once we know we've uploaded them all, then delete the existing ones
                foreach (string existingArchivePath in existingArchivePaths)
                {
                    // Deletes the source directories with their contents; any error is swallowed,
                    // so a partial move is never reported.
                    FileSystemLayer.DeleteDirectory(existingArchivePath, true);
                }
            }
            catch
            {
                //Don't bubble up exception.... this is only a "cleanup" operation that should occur silently.
            }

        }

        /// <summary>
        /// Move a doc and all its children
        /// </summary>
        /// <param name="docInfo">The parent document to move</param>
        /// <param name="childDocInfoList">A list of the children of the parent doc</param>
        /// <param name="newFsId">The id of the share to move the doc to</param>
        /// <param name="newInfoId">The infoId of the doc to move</param>
        /// <returns>A list of list where the outer list contains lists of strings for each archive path under which a doc or doc child was moved.  
        /// Each inner list contains first the source file path then the target file path</returns>
        public System.Collections.Generic.List<string[]> MoveDocAndChildren(IDocumentInfo docInfo, System.Collections.Generic.List<IDocumentInfo> childDocInfoList, int newFsId, int newInfoId)
        {
            // Receives one entry per archive path and document, parent first, then each child.
            System.Collections.Generic.List<string[]> archivePathList = new System.Collections.Generic.List<string[]>();

            var existingArchivePaths = ServerDocumentHelper.MakeArchivePaths(docInfo.FSID, docInfo.InfoID);

            foreach (string existingArchivePath in existingArchivePaths)
            {
                // Nothing here deletes the sources; the returned pairs are left for the caller.
                string newArchivePath = ServerDocumentHelper.GetAvailableArchivePath(newFsId, newInfoId);


                //Move the parent doc.  parent has its name terminated by the '#' sign albeit the child#L2 style
                string targetFilename = string.Format("{0}{1}*", docInfo.ID, "#");

                // The pattern "{id}#*" matches only files of that document id, so a parent with id
                // 12 does not pick up the files of a document with id 120.
                archivePathList.Add(FileSystemLayer.FileCopy(existingArchivePath, newArchivePath, targetFilename, false));

                //Do the same for children
                foreach (var childDocInfo in childDocInfoList)
                {
                    targetFilename = string.Format("{0}{1}*", childDocInfo.ID, "#");

                    archivePathList.Add(FileSystemLayer.FileCopy(existingArchivePath, newArchivePath, targetFilename, false));
                }
            }

            return archivePathList;
        }

        /// <summary>
        /// Purges an entire Document and all of its versions
        /// </summary>
        /// <param name="docInfo"></param>
        /// <returns></returns>
        public bool Purge(IDocumentInfo docInfo)
        {
            // Only the current version is checked, and only shortcuts must have it on disk before
            // anything is deleted.
            string fileName = ServerDocumentHelper.GetArchiveLocation(docInfo.FSID, docInfo.InfoID, docInfo.ID, docInfo.Version);

            if (docInfo is DocumentShortcutInfo && !FileSystemLayer.FileExists(fileName))
            {
                throw new Exception(string.Format("Cannot permanently delete document {0} as file location {1} does not exist",
                    docInfo.ID, fileName));
            }

            ///First - Delete out of DataTier
            try
            {
                // The data tier record goes first; if that throws, no file is touched and false is
                // returned.
                DocumentDataTierManager.Instance.PermanentlyDelete(docInfo.ID, docInfo is DocumentShortcutInfo);

                //document shortcuts are files that lie on the path of other files
                //an underscore is placed before the extension, which mucks up things
                if (!(docInfo is DocumentShortcutInfo))
                {
                    // Shortcut files share the path of other files, so only ordinary documents
                    // have versions 1 through the current one deleted.
                    for (int i = 1; i <= docInfo.Version; i++ )
                    {
                        fileName = ServerDocumentHelper.MakeArchiveLocation(docInfo.FSID, docInfo.InfoID, docInfo.ID, i);
                        FileSystemLayer.DeleteIfExists(fileName);
                    }
                }

                return true;
            }
            catch
            {
                // Any failure, including one after the record is gone, returns false.
                return false;
            }
        }

        /// <summary>
        /// PurgeVersion
        /// </summary>
        /// <param name="documentVersion"></param>
        /// <returns></returns>
        public bool PurgeVersion(IDocumentVersionInfo documentVersion)
        {
            // Returns false both when the version file is missing and when the delete fails.
            try
            {
                string location = ServerDocumentHelper.MakeArchiveLocation(documentVersion.FSID, documentVersion.InfoID, documentVersion.ID, documentVersion.Version);

                if (!FileSystemLayer.FileExists(location))
                {
                    return false;
                }

                FileSystemLayer.DeleteIfExists(location);

                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Checks to see whether a file exists.
        /// </summary>
        /// <param name="docInfo"></param>
        /// <returns></returns>
        public bool Exists(IDocumentInfo docInfo)
        {
            // Checks the archive location that Fetch reads from, without making a copy.
            return FileSystemLayer.FileExists(ServerDocumentHelper.GetArchiveLocation(docInfo.FSID, docInfo.InfoID,
                                                                                      docInfo.ID, docInfo.Version));
        }

        /// <summary>
        /// Hands out a temporary file name with no extension and no archive data.
        /// </summary>
        public string GenerateTempPath()
        {
            return FileSystemLayer.GetTempFileName();
        }


    }
}
