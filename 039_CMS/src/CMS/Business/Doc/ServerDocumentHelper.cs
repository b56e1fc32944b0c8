/*
 * Works out where archived documents, previews and file-transfer files go on disk, spread over
 * configured primary and secondary archive roots. The static constructor reads the roots and the
 * limit once, creates any missing root directories and makes each root end in a directory
 * separator; every other member relies on that state. Archive files follow the layout root,
 * fsId\infoId\, then documentId#version. New files go to the first root whose disk usage is not
 * above the threshold. Path helpers create the fsId\infoId directory as a side effect, even when
 * they only look a file up.
 */
namespace CMS.Business.Doc
{
    using CMS.Business.Util;
    using CMS.Config;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public static class ServerDocumentHelper
    {
        /// <summary>
        /// Set in the static constructor from configuration (default 95) and clamped to 10–95, so
        /// 99 becomes 95 and 5 becomes 10.
        /// </summary>
        public static readonly int DISK_SPACE_PERCENTAGE_THRESHOLD;
        /// <summary>
        /// Separates document id from version in archive file names, as in 42#2.
        /// </summary>
        public const string FILE_SEPERATOR = "#";
        private static List<string> archiveRoots;
        private static List<string> secondaryArchiveRoots;
        private static string previewRoot;

        static ServerDocumentHelper()
        {
            DISK_SPACE_PERCENTAGE_THRESHOLD = 95;
            archiveRoots = new List<string>();
            secondaryArchiveRoots = new List<string>();
            previewRoot = string.Empty;
            // Semicolons separate roots and empty entries are dropped, so "D:\A;;E:\B;" gives two
            // roots.
            archiveRoots = (from x in CMSConfigurationSettings.GetConfigString("cms.archive.root", string.Empty).Split(new char[] { ';' })
                            where !string.IsNullOrEmpty(x)
                            select x).ToList<string>();
            secondaryArchiveRoots = (from x in CMSConfigurationSettings.GetConfigString("cms.archive.root.secondary", string.Empty).Split(new char[] { ';' })
                                     where !string.IsNullOrEmpty(x)
                                     select x).ToList<string>();
            DISK_SPACE_PERCENTAGE_THRESHOLD = CMSConfigurationSettings.GetConfigInt("cms.archive.size.threshold", 0x5f);
            if (DISK_SPACE_PERCENTAGE_THRESHOLD > 0x5f)
            {
                DISK_SPACE_PERCENTAGE_THRESHOLD = 0x5f;
            }
            else if (DISK_SPACE_PERCENTAGE_THRESHOLD < 10)
            {
                DISK_SPACE_PERCENTAGE_THRESHOLD = 10;
            }
            // The normalised root is written back so that later plain concatenation forms valid
            // paths.
            for (int i = 0; i < archiveRoots.Count; i++)
            {
                string archiveRoot = archiveRoots[i];
                if (!FileSystemLayer.DirectoryExists(archiveRoot))
                {
                    FileSystemLayer.CreateDirectory(archiveRoot);
                }
                if (!archiveRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    archiveRoot = archiveRoot + Path.DirectorySeparatorChar.ToString();
                    archiveRoots[i] = archiveRoot;
                }
            }
            for (int j = 0; j < secondaryArchiveRoots.Count; j++)
            {
                string secondaryArchiveRoot = secondaryArchiveRoots[j];
                if (!FileSystemLayer.DirectoryExists(secondaryArchiveRoot))
                {
                    FileSystemLayer.CreateDirectory(secondaryArchiveRoot);
                }
                if (!secondaryArchiveRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    secondaryArchiveRoot = secondaryArchiveRoot + Path.DirectorySeparatorChar.ToString();
                    secondaryArchiveRoots[j] = secondaryArchiveRoot;
                }
            }
            // At least one primary root must be configured; with none, this indexing throws and
            // the type initializer fails. SecondaryArchive stays null when no secondary roots
            // exist.
            PrimaryArchive = archiveRoots[0];
            SecondaryArchive = (secondaryArchiveRoots.Count == 0) ? null : secondaryArchiveRoots[0];
            // With no configured preview root, previews go to a Preview folder in the first
            // primary root, e.g. D:\Archive\Preview\.
            previewRoot = CMSConfigurationSettings.GetConfigString("cms.preview.root", string.Format("{0}Preview", PrimaryArchive));
            if (!previewRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                previewRoot = previewRoot + Path.DirectorySeparatorChar.ToString();
            }
            // A failed create is only logged, so the class still initialises.
            try
            {
                FileSystemLayer.CreateDirectory(previewRoot);
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
            }
        }

        public static string GenerateFtName()
        {
            // Produces FT- followed by a new GUID as 32 hex digits without hyphens.
            return string.Format("FT-{0}", Guid.NewGuid().ToString("N"));
        }

        public static string GetArchiveLocation(int fsId, int infoId, int documentId, int version)
        {
            // Primary roots are searched before secondary ones, each in configured order; the
            // first existing file wins, and an empty string means no root holds it.
            foreach (string archiveRoot in archiveRoots)
            {
                // Root D:\Archive\, fsId 3, infoId 7, document 42 and version 2 give
                // D:\Archive\3\7\42#2.
                string path = string.Format("{0}{1}{2}{3}", new object[] { MakeArchivePath(archiveRoot, fsId, infoId), documentId, "#", version });
                if (FileSystemLayer.FileExists(path))
                {
                    return path;
                }
            }
            foreach (string secondaryArchiveRoot in secondaryArchiveRoots)
            {
                string path = string.Format("{0}{1}{2}{3}", new object[] { MakeArchivePath(secondaryArchiveRoot, fsId, infoId), documentId, "#", version });
                if (FileSystemLayer.FileExists(path))
                {
                    return path;
                }
            }
            return string.Empty;
        }

        public static int GetDocumentId(string documentName)
        {
            try
            {
                // Only text before the first # is parsed, so 42#2 gives 42. A name without # makes
                // Substring throw, and that or a non-numeric id returns -1.
                string fileName = FileSystemLayer.GetFileName(documentName);
                int index = fileName.IndexOf("#");
                return int.Parse(fileName.Substring(0, index));
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public static int GetDocumentVersion(string documentName)
        {
            try
            {
                // 42#2.pdf loses its extension, then the part from the first # on, #2, has #
                // removed to give 2. No # or a non-numeric version returns -1.
                string fileNameWithoutExtension = FileSystemLayer.GetFileNameWithoutExtension(documentName);
                int index = fileNameWithoutExtension.IndexOf("#");
                return int.Parse(fileNameWithoutExtension.Substring(index, fileNameWithoutExtension.Length - index).Replace("#", string.Empty));
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public static string MakeArchiveLocation(int fsId, int infoId, int documentId, int version)
        {
            // A root is skipped only when usage is strictly above the threshold, so a root at
            // exactly 95% is still used by default.
            foreach (string archiveRoot in archiveRoots)
            {
                if (FileSystemLayer.GetPercentageDiskSpaceUsed(archiveRoot) > DISK_SPACE_PERCENTAGE_THRESHOLD)
                {
                    continue;
                }
                return string.Format("{0}{1}{2}{3}", new object[] { MakeArchivePath(archiveRoot, fsId, infoId), documentId, "#", version });
            }
            // When every primary root is over the threshold, the first one is used anyway, so a
            // path is still returned.
            CMSLogger.Logger.Warn("All archive locations are above disk space threshold, reverting to primary archive");
            return string.Format("{0}{1}{2}{3}", new object[] { MakeArchivePath(PrimaryArchive, fsId, infoId), documentId, "#", version });
        }

        public static string MakeArchivePath(int fsId, int infoId)
        {
            // Always under the first primary root; the separators after fsId and infoId are
            // hard-coded backslashes.
            string path = string.Format(@"{0}{1}\{2}\", PrimaryArchive, fsId, infoId);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        private static string MakeArchivePath(string archiveRoot, int fsId, int infoId)
        {
            string path = string.Format(@"{0}{1}\{2}\", archiveRoot, fsId, infoId);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        public static string MakeArchivePreviewLocation(int fsId, int infoId, int documentId, int page, bool oldFormat = false)
        {
            // Old-format previews are one documentId.preview file in the archive directory.
            // New-format previews are one file per page in the flat preview root: document 42,
            // page 3 gives the preview root plus 42-3. The whole path, root included, is
            // lower-cased.
            if (oldFormat)
            {
                return string.Format("{0}{1}.preview", MakeArchivePath(fsId, infoId), documentId).ToLower();
            }
            return string.Format("{0}{1}-{2}", previewRoot, documentId, page).ToLower();
        }

        public static string MakeFileTransferPath(int fsId, int infoId)
        {
            return (MakeArchivePath(fsId, infoId) + GenerateFtName());
        }

        public static string MakeSecondaryArchiveLocation(int fsId, int infoId, int documentId, int version)
        {
            // Same choice as MakeArchiveLocation over secondary roots, falling back to
            // SecondaryArchive when all are over the threshold.
            foreach (string secondaryArchiveRoot in secondaryArchiveRoots)
            {
                if (FileSystemLayer.GetPercentageDiskSpaceUsed(secondaryArchiveRoot) > DISK_SPACE_PERCENTAGE_THRESHOLD)
                {
                    continue;
                }
                return string.Format("{0}{1}{2}{3}", new object[] { MakeArchivePath(secondaryArchiveRoot, fsId, infoId), documentId, "#", version });
            }
            CMSLogger.Logger.Warn("All secondary archive locations are above disk space threshold, reverting to first listed secondary archive");
            return string.Format("{0}{1}{2}{3}", new object[] { MakeArchivePath(SecondaryArchive, fsId, infoId), documentId, "#", version });
        }

        public static string GetAvailableArchivePath(int fsId, int infoId)
        {
            // Defaults to the first primary root, replaced by the first root not above the
            // threshold. Only the directory is returned, not a file path.
            string availableRoot = archiveRoots[0];
            foreach (string archiveRoot in archiveRoots)
            {
                if (FileSystemLayer.GetPercentageDiskSpaceUsed(archiveRoot) > DISK_SPACE_PERCENTAGE_THRESHOLD)
                {
                    continue;
                }
                availableRoot = archiveRoot;
                break;
            }
            var path = string.Format(@"{0}{1}\{2}\", availableRoot, fsId, infoId);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        public static List<string> MakeArchivePaths(int fsId, int infoId)
        {
            List<string> list = new List<string>();
            // One directory per primary root, each created if missing; secondary roots are left
            // out.
            foreach (string archiveRoot in archiveRoots)
            {
                string path = string.Format(@"{0}{1}\{2}\", archiveRoot, fsId, infoId);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                list.Add(path);
            }
            return list;
        }

        public static List<string> GetPreviewLocations(int fsId, int infoId, int documentId)
        {
            List<string> collection = new List<string>();
            // The old-format file comes first if it exists; this check also creates its archive
            // directory.
            string item = MakeArchivePreviewLocation(fsId, infoId, documentId, 0, true);
            if (FileSystemLayer.FileExists(item))
            {
                collection.Add(item);
            }
            // Matches page files such as 42-0 and 42-1 but not 420-0. Directory.GetFiles throws if
            // the preview root is missing.
            collection.AddRange(Directory.GetFiles(previewRoot, string.Format("{0}-*", documentId)));
            return collection;
        }

        public static string PreviewLocation
        {
            get
            {
                return previewRoot;
            }
        }

        public static string PrimaryArchive { get; private set; }

        public static string SecondaryArchive { get; private set; }
    }
}
