using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;

using CMS.Business.Util;
using CMS.Business.Doc;
using System.Reflection;
using CMS.Business.Exceptions;

namespace CMS.Ui.Images
{
	/// <summary>
	/// Resolves a small shell icon for a file name, folder name or directory path through
	/// SHGetFileInfo.
	/// </summary>
	public class IconExtractor
	{
		private const uint SHGFI_ICON = 0x000000100;     // get icon
		private const uint SHGFI_LARGEICON = 0x000000000;     // get large icon
		private const uint SHGFI_SMALLICON = 0x000000001;     // get small icon
        private const uint SHGFI_LINKOVERLAY = 0x000008000;		// get the link overlay for a shortcut
        private const uint FILE_ATTRIBUTE_DIRECTORY = 0x00000010;
        private const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;	// Applies to files not on the disk
        private const uint SHGFI_OPENICON = 0x000000002;		// get open icon
        static readonly private String UNKNOWN = ".unknown";

        [StructLayout(LayoutKind.Sequential)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public IntPtr iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        };

		[DllImport("shell32.dll")]
		private static extern IntPtr SHGetFileInfo (
			string pszPath,
			uint dwFileAttributes, 
			ref SHFILEINFO psfi, 
			uint cbSizeFileInfo, 
			uint uFlags);

		[DllImport("user32.dll", SetLastError = true)]
		private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>Icon from file name</summary>
		/// <param name="filename">FileName</param>
		/// <param name="isShortcut">Is the file a shortcut</param>
		public Icon Extract (string filename, bool isShortcut)
		{ 
			// Where there is no Windows shell (Mono on other systems) every file and folder gets the
			// generic application icon.
			if (Environment.OSVersion.Platform != PlatformID.Win32NT) return SystemIcons.Application;

			SHFILEINFO shinfo = new SHFILEINFO ();

			// Small icon by default; the folder branch below replaces these flags entirely, so the
			// link overlay never applies to folders.
			uint flags = SHGFI_ICON | SHGFI_SMALLICON;

			if (isShortcut)
			{
				flags |= SHGFI_LINKOVERLAY; 
			}

			// The literal "folder" (any case) or a path that exists only as a directory both take
			// the folder branch.
			if (String.Compare(filename, "folder", true) == 0 ||
                            (!FileSystemLayer.FileExists(filename) && FileSystemLayer.DirectoryExists(filename)))
			{
                flags = SHGFI_ICON | SHGFI_USEFILEATTRIBUTES | SHGFI_OPENICON | SHGFI_SMALLICON;
                // SHGFI_USEFILEATTRIBUTES lets the shell answer from the directory attribute
                // alone, so the "Folder" path need not exist on disk.
                IntPtr hImgSmall = SHGetFileInfo("Folder", FILE_ATTRIBUTE_DIRECTORY, ref shinfo, (uint)Marshal.SizeOf(shinfo), flags);
			}
			else
			{
                // Files without an extension get a ".unknown" extension substituted.
                string ext = FileSystemLayer.GetExtension(filename);
                // An empty extension gets a placeholder extension so a temp file name can still be
                // built.
                if (String.IsNullOrEmpty(ext)) ext = UNKNOWN;

                // Create an empty temp file with the same extension - removed again when done.
                string fn = FileSystemLayer.GetTempFileName(ext);

                // Ensure the file exists... 
                File.Create(fn).Close();
                CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + fn + "'");

                // The shell is asked about a real temp file with the same extension, so the icon
                // reflects the registered type for that extension.
                IntPtr hImgSmall = SHGetFileInfo(fn, 0, ref shinfo, (uint)Marshal.SizeOf(shinfo), flags);

                // The temp file is removed straight after the call; the icon handle in shinfo
                // stays valid after the file is gone.
                FileSystemLayer.DeleteIfExists(fn);
			}
		    // Icon.FromHandle does not take ownership of the handle, so disposing the Icon does
		    // not release it.
		    // The returned Icon is an owned copy, so the shell handle is destroyed here.
		    Icon icon = (Icon)Icon.FromHandle(shinfo.hIcon).Clone();
		    DestroyIcon(shinfo.hIcon);
		    return icon;
		}
	}
}
