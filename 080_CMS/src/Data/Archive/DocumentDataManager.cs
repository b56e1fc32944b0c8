/*
 * Manages file locations in the document archive: it sizes files, moves archive folders, finds
 * versioned copies of a file and maps a versioned name back to its base name. A versioned copy
 * sits beside its base file, with a tilde and a number before the extension, e.g.
 * C:\docs\report~1.doc for C:\docs\report.doc. RetrieveAllVersions finds those copies by path
 * prefix, and RetrieveVersions turns each number into a DateTime. Only Initialise sets the
 * transfer folder and archive root on the single shared Instance.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Business.Exceptions;

namespace CMS.Data.Archive
{
    public class DocumentDataManager
    {
        public static string OCR_EXTENSION = ".___ocr";
        public static string QUARANTINE = "Quarantine";
        public static int INVALID_FSID = -1;

        public static DocumentDataManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Created when the type is first used; the private constructor keeps this the only
        /// instance.
        /// </summary>
        private static DocumentDataManager instance = new DocumentDataManager();

        private string archiveRoot = string.Empty;

        private string fileTransferFolder = null;

        private DocumentDataManager()
        {
        }

        /// <summary>
        /// Returns the length in bytes, or -1 when the file does not exist or reading it throws;
        /// the error is logged, not rethrown.
        /// </summary>
        public long GetFileSize(string fileLocation)
        {
            try
            {
                if (File.Exists(fileLocation))
                {
                    FileInfo info = new FileInfo(fileLocation);

                    return info.Length;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }

            return -1;
        }

        public void Initialise()
        {
            // Errors are logged and swallowed; if the transfer folder setup throws, archiveRoot is
            // not assigned and stays empty.
            try
            {
                SetupFileTransferLocation();

                archiveRoot = ServerDocumentHelper.PrimaryArchive;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        public void Deinitialise()
        {
        }

        public void Move(string oldPath, string newPath)
        {
            // A missing source folder is only logged at debug level, so moving an archive that was
            // never created does nothing.
            if(!Directory.Exists(oldPath) )
            {
                CMSLogger.Logger.Debug("Archive not yet created for " + oldPath);
            }
            else
                Directory.Move(oldPath, newPath);
        }

        ///// <summary>
        ///// Returns a list of historical dates for this file
        ///// </summary>

        public ArrayList RetrieveVersions(string location)
        {

            // Each version number is read as DateTime ticks: for C:\docs\report.doc the prefix is
            // C:\docs\report~, so C:\docs\report~1.doc leaves 1.doc, then 1, giving a DateTime of
            // 1 tick.
            ArrayList vers = RetrieveAllVersions(location);
            ArrayList list = new ArrayList(vers.Count);

            string filename;
            string extension;

            SplitFilenameAndExtension(location, out filename, out extension);
            string fnePart = filename + "~";

            fnePart.Replace(@"\\", @"\");

            foreach (string s in vers)
            {
                list.Add(new System.DateTime(long.Parse(Path.GetFileNameWithoutExtension(s.Replace(fnePart, string.Empty)))));
            }

            return list;
            
        }

        ///// <summary>
        ///// Returns a list of all historical dates for this file
        ///// </summary>

        public ArrayList RetrieveAllVersions(string location)
        {
            // build base file name
            StringBuilder builder = new StringBuilder();

            builder.Append(Path.GetDirectoryName(location));
            builder.Append(@"\");
            builder.Append(Path.GetFileNameWithoutExtension(location));
            builder.Append("~");

            string built = builder.ToString();
            // Doubled backslashes are collapsed so the prefix matches paths from
            // Directory.GetFiles, e.g. a root folder gives C:\\a~, which becomes C:\a~; a leading
            // UNC \\ is kept because collapsing starts after its first character.
            string baseFile = built.StartsWith(@"\\") ? @"\" + built.Substring(1).Replace(@"\\", @"\") : built.Replace(@"\\", @"\");

            ArrayList versions = new ArrayList();

            // The extension is not compared, so report~2.txt also counts as a version of
            // report.doc.
            foreach (string currFile in Directory.GetFiles(Path.GetDirectoryName(location)))
            {
                currFile.Replace(@"\\", @"\");
                if (currFile.StartsWith(baseFile))
                {
                    
                        // A file that shares the prefix but whose remainder is not a whole number,
                        // such as report~draft.doc, fails the parse and is skipped.
                        try
                        {
                            // file name must be of valid version format e.g. C:\file~1.doc
                            // the secondpart/number before .doc should be a valid long
                            // otherwise its not a versioned file
                            long.Parse(Path.GetFileNameWithoutExtension(currFile.Replace(baseFile, string.Empty)));
                        }
                        catch(Exception)
                        {
                            continue;
                            
                        }

                        versions.Add(currFile);
                    }
                }

            return versions;
        }

        /// <summary>
        /// Splits C:\docs\report.doc into C:\docs\report and .doc; the EndsWith check stops a root
        /// folder such as C:\ from getting a second backslash.
        /// </summary>
        private void SplitFilenameAndExtension(string location, out string filename, out string extension)
        {
            extension = Path.GetExtension(location);

            filename = Path.GetDirectoryName(location);
            if (!filename.EndsWith(@"\")) {filename = filename + @"\";}

            filename = filename + Path.GetFileNameWithoutExtension(location);

        }

        /// <summary>
        /// Maps C:\docs\report~1.doc to C:\docs\report.doc. Without a tilde, or when the catch is
        /// taken, it returns only the bare name, e.g. report, with no directory or extension.
        /// </summary>
        public string GetLatestVersionFilename(string versionPath)
        {
            string filename = Path.GetFileNameWithoutExtension(versionPath);

            //check if file is in version format 
            
            int indexOfVerNo = filename.IndexOf("~");
            
            if (indexOfVerNo == -1)
            {
                //file not in version format so just return the filename
                return (filename);
            }

            try
            {
                //derive the non-versioned file name from the versionedfile format name
                //remove the versioned path
                
                string matchFileName = filename.Substring(0, indexOfVerNo);
                // The conversion throws for an empty or non-numeric suffix, as in report~.doc or
                // report~a.doc, which leads to the catch.
                long matchVersionNo = System.Convert.ToInt64(filename.Substring(indexOfVerNo + 1, filename.Length -(indexOfVerNo+1) ));

                StringBuilder builder1 = new StringBuilder();

                string directoryPath = Path.GetDirectoryName(versionPath);

                if (!string.IsNullOrEmpty(directoryPath))
                {
                    builder1.Append(directoryPath);
                    builder1.Append(@"\");
                }

                builder1.Append(matchFileName);
                builder1.Append(Path.GetExtension(versionPath));

                return builder1.ToString();
            }
            catch (Exception)
            {
                return (filename);
            }
        }

        /// <summary>
        /// Falls back to File Transfer under the primary archive when the setting is missing or
        /// empty, then ensures a trailing separator and creates the folder if absent.
        /// </summary>
        private void SetupFileTransferLocation()
        {
            fileTransferFolder = Config.CMSConfigurationSettings.AppSettings["cms.file.transer.folder"];

            if (String.IsNullOrEmpty(fileTransferFolder))
            {
                fileTransferFolder = CMS.Business.Doc.ServerDocumentHelper.PrimaryArchive + Path.DirectorySeparatorChar + "File Transfer" + Path.DirectorySeparatorChar;
            }

            // Indexing the last character relies on the empty check above having replaced an empty
            // value.
            if(fileTransferFolder[fileTransferFolder.Length - 1] != Path.DirectorySeparatorChar)
                fileTransferFolder = fileTransferFolder + Path.DirectorySeparatorChar;

            if(!Directory.Exists(fileTransferFolder))
            {
                Directory.CreateDirectory(fileTransferFolder);
            }
        }
    }
}
