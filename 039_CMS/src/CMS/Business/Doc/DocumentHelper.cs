#region Using

using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Forms;
using CMS.Config;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Doc.Folder;
using CMS.Business.Plugin;
using CMS.Business.Util;
using System.Text.RegularExpressions;

#endregion

#region CMS.Business.Doc

namespace CMS.Business.Doc
{
    /// <summary>
    /// A helper class for doc handling.
    /// </summary>
    public static class DocumentHelper
    {

        # region ( Static Method Members )
        /// <summary>
        /// Read once by the static constructor from "cms.doc.ellipsis", default true; when set,
        /// names cut to fit the path length end in ".." before the extension.
        /// </summary>
        public static bool _addEllipsisToLargeNames = false;
        public static int MAX_FILE_SYSTEM_LENGTH = 255;
        public static int MAX_NAME_LENGTH = 700;
        public static int MAX_VERSION_TAG_LENGTH = 30;
        public static int INVALID_DOCUMENT_ID = -1;
        public static int OFFLINE_DOCUMENT_ID = -2;
        public static int NO_OWNER_ID = -1;
        public static int NO_LINK_ID = 0;

        /// <summary>
        /// Union of the invalid path and invalid file name characters, each held once; filled only
        /// in the static constructor.
        /// </summary>
        static List<char> _disallow = new List<char>();

        public static string COMMON_ROOT_FOLDER = "Correspondence";

        static DocumentHelper()
        {
            foreach (char c in Path.GetInvalidPathChars())
            {
                if (!_disallow.Contains(c))
                {
                    _disallow.Add(c);
                }
            }
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                if (!_disallow.Contains(c))
                {
                    _disallow.Add(c);
                }
            }

            // A semicolon-separated list of fsids, e.g. "3;7". Entries that fail int.Parse are
            // skipped without notice, so "3;x;7" gives [3, 7]. When the setting is missing or
            // empty the list stays null, which lets the duplicate-name rule apply to every fsid.
            string disallowDupNameFSID = CMSConfigurationSettings.AppSettings["cms.disallow.dup.name.fsid"];
            // if we have values, store them as a list
            if (!string.IsNullOrEmpty(disallowDupNameFSID))
            {
                // create list
                _fsidList = new List<int>();
                // tokenize based on the semicolon - ';'
                string[] splitString = disallowDupNameFSID.Split(';');
                foreach (string str in splitString)
                {
                    try
                    {
                        // parse the string into a number and add it to the list
                        _fsidList.Add(int.Parse(str));
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // Must run in the static constructor so the flag is set before GetValidFileName first
            // reads it.
            _addEllipsisToLargeNames = CMSConfigurationSettings.GetConfigBoolean("cms.doc.ellipsis", true);
        }

        /// <summary>
        /// A read-only view over the live list, so callers can't change which characters are
        /// stripped.
        /// </summary>
        public static ReadOnlyCollection<char> DISSALLOW
        {
            get { return _disallow.AsReadOnly(); }
        }
        #endregion

        # region ( Static Method Members )

        /// <summary>
        /// Returns true if any of the given documents has children. Any failure, including a
        /// session that can't be resolved, is logged and reported as false, so false does not prove
        /// there are no children.
        /// </summary>
        public static bool DocumentsHaveChildren(List<IDocumentInfo> documents)
        {
            try
            {
                // gather the ids of the parent documents
                List<int> parentList = new List<int>();
                foreach (IDocumentInfo doc in documents)
                {
                    parentList.Add(doc.ID);
                }
                // get the documents that have children
                List<int> parentResults = DocumentMgmtSessionSingleton.MasterSession.GetDocumentWithChildren(parentList);
                // return true if any of the parents has children
                return (parentResults.Count > 0);
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                return false;
            }
        }

        /// <summary>
        /// Extract the title from the document name unless it is the filename does not have [title].
        /// </summary>
        public static string DocumentTitleOrName(this IDocumentInfo documentInfo)
        {
            if (documentInfo == null)
            {
                return string.Empty;
            }
            // A null info gives an empty string; otherwise the rule is the same as for the name
            // overload.
            return DocumentTitleOrName(documentInfo.Name);
        }

        /// <summary>
        /// Extract the title from the document name unless it is the filename does not have [title].
        /// </summary>
        public static string DocumentTitleOrName(string documentName)
        {
            if (string.IsNullOrEmpty(documentName))
            {
                return string.Empty;
            }

            // ignores case
            Regex regex = new Regex(string.Format(@" *title *\[([^\]])+\] *"
                , FileSystemLayer.GetExtension(documentName)), RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout)
                ;
            Match match = regex.Match(documentName);

            if (match.Success)
            {
                // Example: "Report title [Q1 Summary].docx" gives "Q1 Summary.docx", with the
                // title trimmed and the extension put back.
                int start = match.Value.IndexOf('[');
                int end = match.Value.IndexOf(']', start);
                documentName = string.Format("{0}{1}", match.Value.Substring(start + 1, end - (start + 1)).Trim(), FileSystemLayer.GetExtension(documentName));
            }
            return documentName;
        }

        /// <summary>
        /// If there is a title [], remove text and return it, if there is no text between the [], return "Document Name" with the file extenstion.
        /// </summary>
        public static string DocumentNameWithoutTitle(IDocumentInfo documentInfo)
        {
            if (documentInfo == null)
            {
                return string.Empty;
            }
            return DocumentNameWithoutTitle(documentInfo.Name);
        }

        /// <summary>
        /// If there is a title [], remove text and return it, if there is no text between the [], return "Document Name" with the file extenstion.
        /// </summary>
        public static string DocumentNameWithoutTitle(string documentName)
        {
            if (string.IsNullOrEmpty(documentName))
            {
                return string.Empty;
            }

            // hold the extension and remove it
            string extension = FileSystemLayer.GetExtension(documentName);
            // The extension is taken off before matching so a title next to the extension can't
            // take it along, and it is added back at the end.
            documentName = FileSystemLayer.GetFileNameWithoutExtension(documentName);

            // ignores case
            Regex regex = new Regex(@" *title *\[([^\]])+\] *"
                , RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
            Match match = regex.Match(documentName);
            // Replace removes every occurrence of the matched text, not only the first one.
            string newDocumentName = (match.Success) ? documentName.Replace(match.Value, string.Empty) : documentName;

            // If the name was nothing but a title, e.g. "title [Memo]", the title itself becomes
            // the name. The name has no extension at this point, so the result is "Memo" plus the
            // saved extension.
            if (match.Success && string.IsNullOrEmpty(newDocumentName.Replace(" ", string.Empty)))
            {
                newDocumentName = DocumentTitleOrName(documentName);
            }

            // A name that is blank or only spaces falls back to "Document Name", so the result is
            // never empty.
            if (string.IsNullOrEmpty(newDocumentName.Replace(" ", string.Empty)))
            {
                newDocumentName = "Document Name";
            }

            return string.Format("{0}{1}", newDocumentName, extension);
        }

        /// <summary>
        /// Method to return a sorted list of parent and child documents
        /// The list is sorted so that parents come before their children
        /// </summary>
        /// <param name="parentDocInfo">The parent info to recurse children</param>
        /// <param name="sorted">List of IDocumentInfo containing all the parents and children
        /// this list is sorted so that parents come before their children</param>
        /// <returns></returns>
        public static List<IDocumentInfo> GetSortedParentChildDocuments(IDocumentInfo parentDocInfo, List<IDocumentInfo> sorted)
        {
            // Post-order traversal: children are added before their parent, so in the returned
            // list each parent comes after all its descendants, despite the summary. Each child
            // needs its own session call. The same list is filled and returned.
            List<IDocumentInfo> children = DocumentMgmtSessionSingleton.MasterSession.GetChildDocuments(parentDocInfo.ID, false);

            foreach (IDocumentInfo document in children)
            {
                GetSortedParentChildDocuments(document, sorted);
            }
            sorted.Add(parentDocInfo);
            return sorted;
        }


        /// <summary>
        /// Get the DocumentType for the document
        /// </summary>
        /// <param name="documentName">Full name of the doc or just extension</param>
        /// <returns>A DocumentType enumeration describing the document type</returns>
        public static DocumentType GetDocumentType(string documentName)
        {
            // Path.GetExtension keeps the dot, so the cases below compare values such as ".docx"
            // in lower case. A bare extension works only when it is given with its dot.
            string extension = Path.GetExtension(documentName);
            if ((extension == null) || (extension == string.Empty))
            {
                return DocumentType.UNKNOWN;
            }
            else
            {   // handle the documents
                switch (extension.ToLower())
                {
                    // Word
                    case ".docx":
                    case ".doc":
                    case ".rtf":
                    case ".html":
                    case ".htm":
                    case ".dot":
                    case ".dotx":
                        return DocumentType.WORD;
                    // Image
                    case ".jpg":
                    case ".jpeg":
                    case ".bmp":
                    case ".emf":
                    case ".wmf":
                    case ".png":
                        return DocumentType.IMAGE;
                    // Email         
                    case ".mht":
                    case ".msg":
                    case ".eml":
                        return DocumentType.EMAIL;
                    // Tiff
                    case ".tif":
                    case ".tiff":
                        return DocumentType.TIFF;
                    // PDF
                    case ".pdf":
                        return DocumentType.PDF;
                    // Text    
                    case ".txt":
                        return DocumentType.TXT;
                    // Excel
                    case ".xls":
                    case ".xlt":
                    case ".xlsx":
                    case ".xltx":
                        return DocumentType.EXCEL;
                    // URL link
                    case ".url":
                        return DocumentType.URL;
                    // WordPerfect
                    case ".wpd":
                        return DocumentType.WPD;
                    default:
                        return DocumentType.UNKNOWN;
                }
            }
        }

        /// <summary>
        /// Make sure the document name can be valid by the file system, cutting off extra chars if possible.
        /// </summary>
        /// <param name="documentName">Just the document name.</param>
        /// <returns></returns>
        public static string GetValidDocumentName(string documentName)
        {
            // Invalid characters are removed before measuring, so the length check sees the final
            // text.
            documentName = RemoveInvalidCharacters(documentName);

            // Split the filename and the extension
            string[] split = new string[] { Path.GetFileNameWithoutExtension(documentName).Trim(), Path.GetExtension(documentName) };

            // Only the base name is cut, so the extension is kept. Example: with a 5-char
            // extension and MAX_NAME_LENGTH 700, the base name is cut to 695.
            if (split[0].Length + split[1].Length > MAX_NAME_LENGTH)
            {
                split[0] = split[0].Substring(0, MAX_NAME_LENGTH - split[1].Length);
            }
            return string.Format("{0}{1}", split[0], split[1]);
        }

        public static string GetValidPath(string path)
        {
            List<char> badChars = new List<char>(Path.GetInvalidPathChars());
            // These characters are also removed on top of the framework's invalid path characters.
            // Removing ':' also strips a drive-letter colon.
            badChars.AddRange(new List<char> { '!', '*', '?', '/', ':' }); //  vaild to completly windows but don't belong

            string newPath = path;
            for (int i = 0; i < badChars.Count; i++)
            {
                newPath = newPath.Replace(badChars[i].ToString(), string.Empty);
            }
            // Paths are cut to at most 248 characters.
            return ((newPath.Length > 248) ? newPath.Substring(0, 248) : newPath);
        }


        public static string GetValidFileName(string path, string documentName)
        {
            return GetValidFileName(path.Length, documentName);
        }
        /// <summary>
        /// Fits pathLength plus the name into MAX_FILE_SYSTEM_LENGTH (255) by cutting the base name
        /// and keeping the extension.
        /// </summary>
        public static string GetValidFileName(int pathLength, string documentName)
        {
            string validName = GetValidDocumentName(documentName);
            int totalLength = pathLength + validName.Length;
            if (totalLength > MAX_FILE_SYSTEM_LENGTH)
            {
                int overage = totalLength - MAX_FILE_SYSTEM_LENGTH;
                // leave room for the ellipsis
                int buffer = 0;
                if (_addEllipsisToLargeNames)
                {
                    buffer = 2;
                }
                System.Text.StringBuilder newDocName = new System.Text.StringBuilder();
                // Example: path 200 and name 70 gives an overage of 15. A 66-char base name
                // becomes 66-15-2 = 49 characters, plus "..", plus ".docx", which makes 56, and
                // 200+56 = 256, one over the limit. If the overage is bigger than the base name,
                // the base name is dropped entirely.
                newDocName.Append(FileSystemLayer.GetFileName(validName).Substring(0, Math.Max(0, FileSystemLayer.GetFileNameWithoutExtension(FileSystemLayer.GetFileName(validName)).Length - overage - buffer)));
                if (_addEllipsisToLargeNames)
                {
                    newDocName.Append("..");
                }
                newDocName.Append(FileSystemLayer.GetExtension(validName));
                return newDocName.ToString();
            }
            return validName;
        }

        /// <summary>
        /// Remove characters that cannot be in the file system.
        /// </summary>
        /// <param name="documentName">A document name.</param>
        /// <returns>The document name with valid characters.</returns>
        public static string RemoveInvalidCharacters(string documentName)
        {
            string newDocName = documentName;
            // The outer loop repeats the full removal once per character, so the work is
            // quadratic. One pass already removes every disallowed character.
            for (int c = 0; c < newDocName.Length; c++)
            {
                foreach (char d in DISSALLOW)
                {
                    newDocName = newDocName.Replace(d.ToString(), string.Empty);
                }
            }
            return newDocName;
        }

        /// <summary>
        /// Determine whether the document name is valid.
        /// </summary>
        /// <param name="docInfo"></param>
        /// <param name="documentName">Name of the document to check for validity</param>
        /// <param name="folderId">Identifier of the folder in which to check for the validity of the docuemnt name</param>
        /// <param name="errorMessage">An error message if the document name is invalid</param>
        /// <returns></returns>
        public static bool IsValidDocumentName(IDocumentInfo docInfo, string documentName, int folderId, out string errorMessage)
        {
            if (string.IsNullOrEmpty(documentName))
            {
                errorMessage = "The document name cannot be blank";
                return false;
            }

            if (documentName.Length > MAX_NAME_LENGTH)
            {
                errorMessage = "The document name is too long";
                return false;
            }

            // Check if document name contains invalid characters
            string[] split = documentName.Split(_disallow.ToArray());
            if (split.Length > 1)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("Document name cannot contain the follwing characters: ");
                foreach (char c in DISSALLOW)
                {
                    sb.Append(c);
                    sb.Append(" ");
                }

                errorMessage = sb.ToString();
                return false;
            }

            // if duplicate document names are not allowed - check for duplicates
            bool duplicatesNotAllowed = false;
            // Duplicates are checked only when "cms.doc.duplicates" is false. If an fsid list is
            // configured, the check is also limited to documents whose FSID is in that list.
            // docInfo is read only in that case.
            if (!CMSConfigurationSettings.GetConfigBoolean("cms.doc.duplicates", true))
            {
                duplicatesNotAllowed = true;
                // if list is not null, restrict to valid fsids only
                if ( ( _fsidList != null) && !_fsidList.Contains(docInfo.FSID))
                {
                    duplicatesNotAllowed = false;
                }
            }
            // if document already exists in folder, throw error
            if (duplicatesNotAllowed && DocumentMgmtSessionSingleton.MasterSession.ContainsDocument(folderId, documentName))
            {
                errorMessage = string.Format("A document with the name {0} already exists in this folder", documentName);
                return false;
            }

            // Everything seems fine
            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Document Handling Code configuration setting for folder id specific disallow duplicates
        /// </summary>
        public static List<int> _fsidList = null;

        public static string GetFormattedFileSize(long bytes)
        {
            // These are binary units. Example: 1,572,864 bytes is 1.5 MB but shows as "2 MB",
            // because "##" rounds to whole numbers. GB keeps two decimals.
            if (bytes >= 0x40000000)
            {
                decimal bytesDec = decimal.Divide(bytes, 0x40000000);
                return string.Format("{0:##.##} GB", bytesDec);
            }
            else if (bytes >= 0x100000)
            {
                decimal bytesDec = decimal.Divide(bytes, 0x100000);
                return string.Format("{0:##} MB", bytesDec);
            }
            else if (bytes >= 0x400)
            {
                decimal bytesDec = decimal.Divide(bytes, 0x400);
                return string.Format("{0:##} KB", bytesDec);
            }
            else if ((bytes < 0x400) && (bytes >= 1))
            {
                decimal bytesDec = bytes;
                return string.Format("{0:##}  B", bytesDec);
            }
            else if (bytes == 0)
            {
                return "0  B";
            }
            // Negative sizes give an empty string.
            return string.Empty;
        }

        public static string GetOwnerUri(IDocumentInfo documentInfo, IUserInfo userInfo)
        {
            // A user ID of -1 means no user, so nothing is shown.
            if (userInfo == null || userInfo.ID == -1)
            {
                return string.Empty;
            }
            // An owner of -1 (no owner) or the user themselves shows the plain name. Any other
            // owner adds the owning machine in brackets.
            if ((documentInfo.Owner == -1) || (documentInfo.Owner == userInfo.ID))
            {
                return userInfo.FriendlyName;
            }
            else
            {
                return string.Format("{0} [{1}]", userInfo.FriendlyName, documentInfo.OwnerMachine);
            }
        }


        #region Root Folder Code
        /// <summary>
        /// Returns the top level document folder.  If a common folder exists this will be returned otherwise the
        /// first folder in the collection will be returned.
        /// </summary>
        /// <param name="documentInfoId"></param>
        /// <returns></returns>
        public static IFolderInfo GetCommonFolder(int documentInfoId)
        {
            IDocumentFolderMgmtSession session = SessionResolver.Resolve(typeof(IDocumentFolderMgmtSession), DocumentFolderMgmtSessionName.NAME) as IDocumentFolderMgmtSession;
            List<IFolderInfo> rootFolders = session.GetRootFolders(documentInfoId);
            foreach (IFolderInfo info in rootFolders)
            {
                // The case-insensitive "Correspondence" folder is preferred. Otherwise the first
                // root folder is used, or null when there are none.
                if (string.Compare(info.Name, COMMON_ROOT_FOLDER, true) == 0)
                {
                    return info;
                }
            }

            if (rootFolders.Count != 0)
            {
                return rootFolders[0];
            }
            return null;
        }

        /// <summary>
        /// Finds the path of a specified folder
        /// </summary>
        /// <param name="infoId">The fsid to search.</param>
        /// <param name="path">THe path of the folder.</param>
        /// <returns></returns>
        public static IFolderInfo GetFolder(int infoId, string path)
        {
            IFolderInfo prevInfo = null;
            IFolderInfo info = null;
            // Segments are split on backslashes. Empty segments from leading, trailing or doubled
            // slashes are skipped, and a parentId of -1 means the search starts at the root
            // folders.
            string[] paths = path.Split(new char[] { '\\' });

            int parentId = -1;
            for (int i = 0; i < paths.Length; i++)
            {
                if (string.IsNullOrEmpty(paths[i]))
                {
                    continue;
                }
                else
                {
                    prevInfo = info;
                    info = GetFolder(infoId, parentId, paths[i].Trim());
                    if (info == null)
                    {
                        // Returns the deepest folder found so far, so a partly matching path gives
                        // an ancestor folder instead of null. Null only when the first segment
                        // doesn't match.
                        return (prevInfo != null) ? prevInfo : null;
                    }
                    else
                    {
                        parentId = info.ID;
                    }
                }
            }
            return info;
        }

        public static IFolderInfo GetFolder(int infoId, int parentId, string name)
        {
            List<IFolderInfo> infoList = parentId == -1
                                             ? DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(infoId)
                                             : DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(parentId);

            if (infoList == null || infoList.Count == 0)
            {
                return null;
            }

            foreach (IFolderInfo info in infoList)
            {
                if (string.Compare(info.Name, name, true) == 0)
                {
                    return info;
                }
            }
            return null;
        }


        #endregion

        /// <summary>
        /// Returns an fsid from an info
        /// descriptor.
        /// </summary>
        /// <param name="infoDes"></param>
        /// <returns></returns>
        public static int GetFsid(IDDInfoDescriptor infoDes)
        {
            if (infoDes == null)
            {
                throw new ArgumentNullException();
            }

            // Case descriptors use their ClientId as the fsid. All other descriptors use their ID.
            if (infoDes is ICaseInfoDescriptor)
            {
                return (infoDes as ICaseInfoDescriptor).ClientId;
            }
            return infoDes.ID;
        }


        #endregion

        #region dates

        /// <summary>
        /// Verifies the date is within a valid range.  Range is specified in the DateTimeUtil class.  If the
        /// date parameter is < CMS.Business.Util.DateTimeUtil.MIN_VALUE  or > CMS.Business.Util.DateTimeUtil.MAX_VALUE
        /// then the respective max or min date are returned.  Otherwise the date specified in the date parameter is returned.
        /// </summary>
        /// <param name="date">date to check range validity for</param>
        /// <returns></returns>
        public static DateTime VerifyDateIsInRange(DateTime date)
        {
            // Values are clamped to the DateTimeUtil range, not rejected.
            if (date.Ticks < DateTimeUtil.MIN_VALUE.Ticks)
            {
                return DateTimeUtil.MIN_VALUE;
            }
            else if (date.Ticks > DateTimeUtil.MAX_VALUE.Ticks)
            {
                return DateTimeUtil.MAX_VALUE;
            }
            else
            {
                return date;
            }
        }

        /// <summary>
        /// Takes a document info as a parameter and checks all its dd attribute values to make sure they are within a valid range.
        /// </summary>
        /// <param name="doc"></param>
        public static void EnsureDocumentDatesInRange(ref IDocumentInfo doc)
        {
            foreach (IDataDrivenAttribute at in doc.Attributes)
            {
                if ((at.Model == null) || (at.Model.SqlClass == null)) { continue; }

                // Only attributes whose SQL class name contains DATETIMESQLTYPEFACTORY, in any
                // case, and whose value is a DateTime are clamped. Other values are left
                // unchanged.
                if (at.Model.SqlClass.ClassName.ToUpper().Contains("DATETIMESQLTYPEFACTORY"))
                {
                    //object,datetime
                    if (at.Value is DateTime)
                    {
                        at.Value = VerifyDateIsInRange((DateTime) at.Value);
                    }
                }
            }
        }

        #endregion
    }
}
#endregion
