/*
 * Supports file system listeners with priority constants and a delete helper. The helper
 * optionally copies a file to a configured backup directory before removing it. Two comparers
 * order listeners and barcode listener consumers by priority, breaking ties on their Exclusive
 * values.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Util;
using CMS.Config;

namespace CMS.Business.Doc.DataManagement
{
    public class FileSystemListenerConstants
    {
        public static readonly String SESSIONNAME = "FileSystemListnerMgmtSession";
        /// <summary>
        /// Priority values rise in steps of ten, with PRIORITY_LOWEST far above them; under the
        /// ascending comparers below, larger values sort later.
        /// </summary>
        public static readonly Int32 PRIORITY_LEVEL1 = 50;
        public static readonly Int32 PRIORITY_LEVEL2 = 60;
        public static readonly Int32 PRIORITY_LEVEL3 = 70;
        public static readonly Int32 PRIORITY_LEVEL4 = 80;
        public static readonly Int32 PRIORITY_LEVEL5 = 90;
        public static readonly Int32 PRIORITY_LOWEST = 1000;
    }

    public class FileSystemListenerUtil
    {
        public static bool Delete(string filename)
        {
            // A missing file counts as already deleted and returns true.
            if (!FileSystemLayer.FileExists(filename))
                return true;

            try
            {
                string backupdirectory = CMSConfigurationSettings.GetConfigString("cms.file.listener.backup.directory", String.Empty);
                if (!String.IsNullOrEmpty(backupdirectory))
                {
                    FileSystemLayer.GetOrCreateDirectory(backupdirectory);
                    // The backup name is the original name plus the current tick count in
                    // parentheses. E.g. scan.tif backed up to D:\bak becomes D:\bak\scan
                    // (<ticks>).tif, so backups of the same name taken at different moments get
                    // different names.
                    string backupfilename = String.Format("{0}\\{1} ({2}){3}", backupdirectory, FileSystemLayer.GetFileNameWithoutExtension(filename), System.DateTime.Now.Ticks, FileSystemLayer.GetExtension(filename));
                    FileSystemLayer.FileCopy(filename, backupfilename);
                }

                // Deletion runs only after the backup copy succeeded; any exception is logged and
                // reported as false, and a failed copy leaves the file in place.
                FileSystemLayer.DeleteIfExists(filename);
                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }
    }

    public class FileSystemListenerComparer : IComparer<IFileSystemListener>
    {
        public int Compare(IFileSystemListener x, IFileSystemListener y)
        {
            // Sorts by Priority ascending; equal priorities fall back to comparing Exclusive.
            if (x.Priority == y.Priority)
                return (x.Exclusive.CompareTo(y.Exclusive));

            return (x.Priority.CompareTo(y.Priority));
        }
    }

    public class FileSystemBarcodeListenerConsumerComparer : IComparer<IFileSystemBarcodeListenerConsumer>
    {
        public int Compare(IFileSystemBarcodeListenerConsumer x, IFileSystemBarcodeListenerConsumer y)
        {
            if (x.Priority == y.Priority)
                return (x.Exclusive.CompareTo(y.Exclusive));

            return (x.Priority.CompareTo(y.Priority));
        }
    }
}
