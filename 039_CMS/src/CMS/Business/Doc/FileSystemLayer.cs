using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

using CMS.Business.Util;
using CMS.Config;

namespace CMS.Business.Doc
{
    /// <summary>
    /// The program's layer over the file system: path and name helpers, files and directories,
    /// their times and attributes, and the temporary area. Temporary files go under the folder
    /// named by cms.tempdir (a custom temp directory) or else under the system temp folder's
    /// IxmeVex folder, the same default the server hands on to the content-indexing process.
    /// </summary>
    public static class FileSystemLayer
    {
        public const string TEMP_DIR_KEY = "cms.tempdir";

        /// <summary>
        /// True when cms.tempdir names the temporary folder.
        /// </summary>
        public static bool CustomTempDirectory
        {
            get { return !string.IsNullOrEmpty(CMSConfigurationSettings.GetConfigString(TEMP_DIR_KEY)); }
        }

        #region Paths and names

        public static string CombinePaths(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        /// <summary>
        /// The folder that holds the file.
        /// </summary>
        public static string GetFilePath(string filename)
        {
            return Path.GetDirectoryName(filename);
        }

        public static string GetFileName(string filename)
        {
            return Path.GetFileName(filename);
        }

        public static string GetFileNameWithoutExtension(string filename)
        {
            return Path.GetFileNameWithoutExtension(filename);
        }

        public static string GetExtension(string filename)
        {
            return Path.GetExtension(filename);
        }

        public static string SetExtension(string filename, string extension)
        {
            return Path.ChangeExtension(filename, extension);
        }

        /// <summary>
        /// An empty or missing path gives an empty string.
        /// </summary>
        public static string GetFullPath(string path)
        {
            return string.IsNullOrEmpty(path) ? string.Empty : Path.GetFullPath(path);
        }

        public static bool IsValidFileName(string filename)
        {
            return !string.IsNullOrWhiteSpace(filename) && filename.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetShortPathName(string longPath, StringBuilder shortPath, int bufferLength);

        /// <summary>
        /// The 8.3 form of an existing path on Windows; elsewhere, or when there is none, the path
        /// itself.
        /// </summary>
        public static string GetShortPath(string path)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return path;
            StringBuilder shortPath = new StringBuilder(1024);
            return GetShortPathName(path, shortPath, shortPath.Capacity) > 0 ? shortPath.ToString() : path;
        }

        #endregion

        #region Temporary area

        /// <summary>
        /// The temporary folder, created when missing, ending in a separator.
        /// </summary>
        public static string GetTempPath()
        {
            string root = CMSConfigurationSettings.GetConfigString(TEMP_DIR_KEY, Path.Combine(Path.GetTempPath(), "IxmeVex"));
            return WithSeparator(GetOrCreateDirectory(root).FullName);
        }

        /// <summary>
        /// A folder of that name in the temporary folder, created when missing.
        /// </summary>
        public static string GetTempPath(string folderName)
        {
            return WithSeparator(GetOrCreateDirectory(CombinePaths(GetTempPath(), folderName)).FullName);
        }

        /// <summary>
        /// A new unique name in the temporary folder, with no extension; no file is created.
        /// </summary>
        public static string GetTempFileName()
        {
            return CombinePaths(GetTempPath(), Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// A new unique name in the temporary folder with the given extension (".pdf", or "pdf").
        /// </summary>
        public static string GetTempFileName(string extension)
        {
            return GetTempFileName() + DottedExtension(extension);
        }

        /// <summary>
        /// The given name and extension in the temporary folder.
        /// </summary>
        public static string GetTempFileName(string name, string extension)
        {
            return CombinePaths(GetTempPath(), name + DottedExtension(extension));
        }

        public static string GetTempDocumentName(string extension)
        {
            return GetTempFileName(extension);
        }

        /// <summary>
        /// A readable name for a document to be shown to the user: the name without the
        /// characters a file name can't hold, numbered " (2)", " (3)" ... when the name is taken.
        /// </summary>
        public static string GetTempDocumentName(string name, string extension)
        {
            string baseName = CombinePaths(GetTempPath(), DocumentHelper.RemoveInvalidCharacters(name));
            extension = DottedExtension(extension);
            string filename = baseName + extension;
            for (int i = 2; FileExists(filename) || DirectoryExists(filename); i++)
            {
                filename = string.Format("{0} ({1}){2}", baseName, i, extension);
            }
            return filename;
        }

        public static string GetRandomFileName()
        {
            return Path.GetRandomFileName();
        }

        /// <summary>
        /// The name followed by a random part, with no extension.
        /// </summary>
        public static string GetRandomFileName(string name)
        {
            return string.Format("{0}_{1}", name, Path.GetFileNameWithoutExtension(Path.GetRandomFileName()));
        }

        private static string DottedExtension(string extension)
        {
            if (string.IsNullOrEmpty(extension) || extension.StartsWith("."))
                return extension ?? string.Empty;
            return "." + extension;
        }

        private static string WithSeparator(string path)
        {
            return path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? path : path + Path.DirectorySeparatorChar;
        }

        #endregion

        #region Directories

        public static bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        public static DirectoryInfo CreateDirectory(string path)
        {
            return Directory.CreateDirectory(path);
        }

        public static DirectoryInfo GetOrCreateDirectory(string path)
        {
            return Directory.Exists(path) ? new DirectoryInfo(path) : Directory.CreateDirectory(path);
        }

        public static void DeleteDirectory(string path, bool recursive)
        {
            if (Directory.Exists(path))
                Directory.Delete(path, recursive);
        }

        /// <summary>
        /// The share of the disk that holds the path which is in use, in percent.
        /// </summary>
        public static int GetPercentageDiskSpaceUsed(string path)
        {
            long free, total;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                long callerFree;
                if (!GetDiskFreeSpaceEx(path, out callerFree, out total, out free))
                    throw new IOException("The disk space of '" + path + "' cannot be read.", Marshal.GetHRForLastWin32Error());
            }
            else
            {
                string fullPath = GetFullPath(path);
                DriveInfo drive = DriveInfo.GetDrives()
                    .Where(d => fullPath.StartsWith(d.RootDirectory.FullName))
                    .OrderByDescending(d => d.RootDirectory.FullName.Length)
                    .First();
                free = drive.TotalFreeSpace;
                total = drive.TotalSize;
            }
            return total <= 0 ? 0 : (int)((total - free) * 100 / total);
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool GetDiskFreeSpaceEx(string directoryName, out long freeBytesAvailable, out long totalBytes, out long totalFreeBytes);

        #endregion

        #region Files

        public static bool FileExists(string filename)
        {
            return File.Exists(filename);
        }

        public static long GetFileSize(string filename)
        {
            return new FileInfo(filename).Length;
        }

        public static FileStream CreateFile(string filename)
        {
            return File.Create(filename);
        }

        public static FileStream OpenForRead(string filename)
        {
            return new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        public static FileStream OpenForReadWrite(string filename)
        {
            return new FileStream(filename, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
        }

        /// <summary>
        /// Copies the file, replacing any file at the destination.
        /// </summary>
        public static void FileCopy(string source, string destination)
        {
            File.Copy(source, destination, true);
        }

        /// <summary>
        /// Copies the files of one folder that match the pattern into another and returns the
        /// paths of the copied source files.
        /// </summary>
        public static string[] FileCopy(string sourceDirectory, string destinationDirectory, string searchPattern, bool overwrite)
        {
            string[] files = Directory.GetFiles(sourceDirectory, searchPattern);
            foreach (string file in files)
            {
                File.Copy(file, CombinePaths(destinationDirectory, Path.GetFileName(file)), overwrite);
            }
            return files;
        }

        /// <summary>
        /// A plain copy of an archive file: decrypted when documents are encrypted at rest.
        /// </summary>
        public static void FileCopyOrDecrypt(string source, string destination)
        {
            if (CryptoLayer.EncryptionEnabled)
                CryptoLayer.DecryptFile(source, destination);
            else
                FileCopy(source, destination);
        }

        public static void MoveFile(string source, string destination)
        {
            File.Move(source, destination);
        }

        public static void FileMove(string source, string destination)
        {
            MoveFile(source, destination);
        }

        public static void DeleteIfExists(string filename)
        {
            if (File.Exists(filename))
                File.Delete(filename);
        }

        /// <summary>
        /// True when no file is left at that path.
        /// </summary>
        public static bool TryDeleteIfExists(string filename)
        {
            try
            {
                DeleteIfExists(filename);
                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Warn("Cannot delete '" + filename + "'", ex);
                return false;
            }
        }

        /// <summary>
        /// True when the file is held open by another handle.
        /// </summary>
        public static bool IsFileOpen(string filename)
        {
            if (!File.Exists(filename))
                return false;
            try
            {
                using (new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.None)) { }
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }

        /// <summary>
        /// True when the file exists and can be opened with nobody else holding it.
        /// </summary>
        public static bool CanAccess(string filename)
        {
            try
            {
                using (new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.None)) { }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool IsReadOnly(string filename)
        {
            return (File.GetAttributes(filename) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
        }

        public static void SetFileToReadOnly(string filename)
        {
            File.SetAttributes(filename, File.GetAttributes(filename) | FileAttributes.ReadOnly);
        }

        public static void SetFileToNormalAttribute(string filename)
        {
            File.SetAttributes(filename, FileAttributes.Normal);
        }

        public static DateTime GetFileCreationTime(string filename)
        {
            return File.GetCreationTime(filename);
        }

        public static void SetFileCreationTime(string filename, DateTime time)
        {
            File.SetCreationTime(filename, time);
        }

        public static DateTime GetFileLastWriteTime(string filename)
        {
            return File.GetLastWriteTime(filename);
        }

        public static void SetFileLastWriteTime(string filename, DateTime time)
        {
            File.SetLastWriteTime(filename, time);
        }

        #endregion
    }
}
