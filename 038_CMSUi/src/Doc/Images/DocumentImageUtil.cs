/*
 * Maps documents, descriptors and file names to image indices in the shared CMSImageList. A null
 * argument gives the unknown-document icon, and shortcut documents take the shortcut path. The
 * config switch cms.filesystem.icons, true by default, chooses between two sources. One is icons
 * extracted from the file system and cached per extension. The other is a fixed table of
 * extensions. An exception in either path is logged and also yields the unknown icon.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;

using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Ui.Images;

namespace CMS.Ui.Doc.Images
{
    public static class DocumentImageUtil
    {
        public static int GetImageIndex(IDocumentInfoDescriptor documentInfoDes)
        {
            if (documentInfoDes == null)
            {
                return CMSImageList.Instance.UNKNOWNDocument;
            }

            return GetImageIndex(documentInfoDes.Name);
        }

        public static int GetImageIndex(IDocumentInfo documentInfo)
        {
            if (documentInfo == null)
            {
                return CMSImageList.Instance.UNKNOWNDocument;
            }

            // Shortcut infos are detected by runtime type and get the shortcut-specific icon for
            // the same name.
            return (documentInfo is IDocumentShortcutInfo) ? GetShortcutImageIndex(documentInfo.Name) : GetImageIndex(documentInfo.Name);
        }

        public static int GetShortcutImageIndex(string filename)
        {

            try
            {
                return InternalGetImageIndex(filename, true);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to get shortcut image index for file " + filename, e);
                return CMSImageList.Instance.UNKNOWNDocument;
            }
        }

        public static int GetImageIndex(string filename)
        {

            try
            {
                return InternalGetImageIndex(filename, false);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to get image index for file " + filename, e);
                return CMSImageList.Instance.UNKNOWNDocument;
            }
        }

        private static int InternalGetImageIndex(string filename, bool isShortcut)
        {
            if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.filesystem.icons", true))
            {
                return GetFileSystemImageIndex(filename, isShortcut);
            }
            else
            {
                string ext = Path.GetExtension(filename).ToLower();
                // Any name containing .msg anywhere, such as report.msg.txt, gets the MSG icon
                // before the extension is examined; a name with no extension gets the unknown
                // icon.
                if (filename.ToLower().Contains(".msg"))
                {
                    return CMSImageList.Instance.MSGDocument;
                }
                if (ext == null || ext.Length == 0)
                {
                    return CMSImageList.Instance.UNKNOWNDocument;
                }

                int retVal = CMSImageList.Instance.UNKNOWNDocument;
                // Extensions outside the listed cases get the generic OTHER icon, unlike names
                // with no extension at all.
                switch (ext)
                {
                    case ".doc":
                    case ".rtf":
                    case ".txt":
                    case ".dot":
                    case ".html":
                    case ".docx":
                    case ".dotx":
                        retVal = CMSImageList.Instance.DOCDocument;
                        break;
                    case ".msg":
                        retVal = CMSImageList.Instance.MSGDocument;
                        break;
                    case ".pdf":
                    case ".tif":
                    case ".tiff":
                        retVal = CMSImageList.Instance.PDFDocument;
                        break;
                    case ".xls":
                    case ".xlsx":
                    case ".xlt":
                    case ".xltx":
                        retVal = CMSImageList.Instance.EXCELDocument;
                        break;
                    case ".dwg":
                    case ".dxf":
                        retVal = CMSImageList.Instance.DWGDocument;
                        break;
                    default:
                        retVal = CMSImageList.Instance.OTHERDocument;
                        break;
                }
                return retVal;
            }
        }

        /// <summary>
        /// Maps an extension key to its image-list index. It is static and grows by one entry per
        /// new key, and nothing here clears it.
        /// </summary>
        static Dictionary<string, int> fsImages = new Dictionary<string, int>();
        

        public static int GetFileSystemImageIndex(string filename, bool isShortcut)
        {
            // Existing directories and the literal name folder, in any case, use the key folder;
            // other names use their lowercased extension. Shortcuts get an s_ prefix and a missing
            // extension becomes .unknown, so a shortcut to C:\a\b.PDF uses s_.pdf.
            string ext = (string.Compare(filename, "folder", true) != 0 && (FileSystemLayer.FileExists(filename) || !FileSystemLayer.DirectoryExists(filename))) ? FileSystemLayer.GetExtension(filename).ToLower() : "folder";
            string key = string.Empty;
            if (string.IsNullOrEmpty(ext))
            {
                key = isShortcut ? "s_.unknown" : ".unknown";
            }
            else
            {
                key = isShortcut ? "s_" + ext : ext;
            }
            if (fsImages.ContainsKey(key))
            {
                return fsImages[key];
            }
            // On a cache miss the icon of this particular file is extracted and added with white
            // as the transparent color. Later files with the same key reuse that index, so one
            // file's icon stands for its whole extension.
            IconExtractor e = new IconExtractor();
            Icon k = e.Extract(filename, isShortcut);

            int index = CMSImageList.Instance.Icons.Images.Add(k.ToBitmap(), Color.White);
            fsImages[key] = index;
            return index;
        }
    }
}
