/*
 * Static helpers for scanned images. GetPixelInfo finds where pixel data starts in a block that
 * begins with a bitmap header, by skipping the header and its colour table. CreateMultiPageTiff
 * joins single-page image files into one multi-page TIFF through GDI+. When configuration asks for
 * it, it then inverts the result with FreeImage. The two methods share no state, and the nested
 * header class is the layout GetPixelInfo reads.
 */
#region Using
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing;
using CMS.Business.Util;
using System.Drawing.Imaging;
using CMS.Ui.Forms;
using System.Windows.Forms;
using CMS.Business.FreeImageAPI;
using System.IO;
#endregion

namespace CMS.Ui.Scanning.Util
{
    public class ImageUtility
    {

        #region Win32 wrapper
        /// <summary>
        /// Managed copy of the Win32 BITMAPINFOHEADER, filled from the start of the block. Fields
        /// are declared in the native order so sequential layout maps them one to one. The MinValue
        /// defaults are overwritten when the structure is filled from memory.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 2)]
        internal class BITMAPINFOHEADER
        {
            public Int32 biSize = Int32.MinValue;
            public Int32 biWidth = Int32.MinValue;
            public Int32 biHeight = Int32.MinValue;
            public Int16 biPlanes = Int16.MinValue;
            public Int16 biBitCount = Int16.MinValue;
            public Int32 biCompression = Int32.MinValue;
            public Int32 biSizeImage = Int32.MinValue;
            public Int32 biXPelsPerMeter = Int32.MinValue;
            public Int32 biYPelsPerMeter = Int32.MinValue;
            public Int32 biClrUsed = Int32.MinValue;
            public Int32 biClrImportant = Int32.MinValue;
        }

        /// <summary>
        /// kernel32 imports for locking and freeing a global memory handle.
        /// </summary>
        [DllImport("kernel32.dll", ExactSpelling = true)]
        public static extern IntPtr GlobalLock(IntPtr handle);

        [DllImport("kernel32.dll", ExactSpelling = true)]
        public static extern IntPtr GlobalFree(IntPtr handle);
        #endregion

        /// <summary>
        /// Private so the class is used only through its static members.
        /// </summary>
        private ImageUtility()
        {

        }

        #region GetPixelInfo
        /// <summary>
        /// Returns the beginning position of the pixel data in a TWAIN_memory-block
        /// </summary>
        /// <param name="bmpptr">The handle to the bitmap memory  - acquired with Marshal.ReadInt32(ptr) - NOT Marshal.AllocHGlobal()</param>
        /// <returns>pixelInfo</returns>
        public static IntPtr GetPixelInfo(IntPtr bmpptr)
        {
            // Marshal.PtrToStructure copies the header fields from the block into bi, so the
            // pointer must address the header itself.
            BITMAPINFOHEADER bi = new BITMAPINFOHEADER();
            Marshal.PtrToStructure(bmpptr, bi);

            Rectangle rect = new Rectangle(0, 0, 0, 0);
            rect.X = rect.Y = 0;
            rect.Width = bi.biWidth;
            rect.Height = bi.biHeight;

            if (bi.biSizeImage == 0)
                // calculate image size
                bi.biSizeImage = (((((bi.biWidth * bi.biBitCount) + 31) & ~31) >> 3) * bi.biHeight);

            // A zero biClrUsed means a full palette for bit depths of 8 or less and no palette
            // above that. Example: 8 bits gives 1 << 8 = 256 entries of 4 bytes each, so with a
            // 40-byte header the pixels start 40 + 1024 = 1064 bytes past bmpptr. A 24-bit image
            // has no palette, so its pixels start at 40.
            int nNumColors = bi.biClrUsed;
            if (nNumColors == 0 && bi.biBitCount <= 8)
                nNumColors = 1 << bi.biBitCount;
            int nOffset = nNumColors * 4 + bi.biSize + (int)bmpptr;

            return new IntPtr(nOffset);

        }
        #endregion

        #region Create Multi-Page Tiff
        /// <summary>
        /// Writes pages[0] as the first frame and each later path as a further frame, in array
        /// order. An empty array returns without creating the file. When cms.scan.invert is true,
        /// the finished file is then inverted in place.
        /// </summary>
        public static void CreateMultiPageTiff(string filename, string[] pages)
        {
            if (pages.Length == 0)
                return;
            // The comparison ignores case, and the write still goes ahead after the warning.
            if (String.Compare(filename, pages[0], true) == 0)
                CMSLogger.Logger.Warn("Source and destination streams are the same. This could cause a GDI exception.");

            Bitmap bmp = Image.FromFile(pages[0]) as Bitmap;

            System.Drawing.Imaging.Encoder enc = System.Drawing.Imaging.Encoder.SaveFlag;
            ImageCodecInfo jpgEncoder = null;
            // Picks the first installed encoder whose MIME type is image/tiff. If there is none,
            // the method returns without writing anything.
            foreach (ImageCodecInfo e in ImageCodecInfo.GetImageEncoders())
            {
                if (e.MimeType == "image/tiff")
                {
                    jpgEncoder = e;
                    break;
                }
            }
            if (jpgEncoder == null)
                return;

            // GDI+ multi-frame saving runs three steps on the same encoder parameter. Save with
            // MultiFrame starts the file, SaveAdd with FrameDimensionPage appends each page, and
            // SaveAdd with Flush finishes it.
            EncoderParameters encParms = new EncoderParameters(1);
            encParms.Param[0] = new EncoderParameter(enc, (long)EncoderValue.MultiFrame);

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.Debug("CreateMultiPageTiff- About to save graphics file to - " + filename);
            }

            bmp.Save(filename, jpgEncoder, encParms);

            encParms.Param[0] = new EncoderParameter(enc, (long)EncoderValue.FrameDimensionPage);

            for (int i = 1; i < pages.Length; i++)
            {
                // Each page is disposed right after it is appended, so its source file is
                // released.
                Image pgImage = Image.FromFile(pages[i]);
                bmp.SaveAdd(pgImage, encParms);
                pgImage.Dispose();
            }

            encParms.Param[0] = new EncoderParameter(enc, (long)EncoderValue.Flush);
            bmp.SaveAdd(encParms);
            bmp.Dispose();

            // A missing or empty setting turns inversion off. A value Convert.ToBoolean cannot
            // parse (anything but true or false, in any case) is logged and also leaves the file
            // uninverted.
            string invert = CMS.Config.CMSConfigurationSettings.AppSettings["cms.scan.invert"];
            if (invert == null || invert == string.Empty)
                return;

            bool doInvert = false;
            try
            {
                doInvert = Convert.ToBoolean(invert);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("The cms.scan.invert config attribute is corrupt.");
                return;
            }

            if (!doInvert) return;

            try
            {
                // The format comes from the file name's extension, so the file is read back in the
                // format its name indicates.
                FIF fif = FreeImage.GetFIFFromFilename(filename);
                uint dib = FreeImage.Load(fif, filename, FREE_IMAGE_LOAD_FLAGS.DEFAULT);
                FreeImage.Invert(dib);
                // The inverted image goes to a side file that then replaces the original. Clearing
                // attributes lets a read-only original be replaced. A failure leaves the
                // uninverted file in place.
                string tmpFile = filename + "tmp";
                FreeImage.Save(fif, dib, tmpFile, 0);
                FreeImage.Unload(dib);

                File.SetAttributes(filename, FileAttributes.Normal);
                // File.Replace swaps the side file into place, and with a null backup name no
                // backup copy is kept.
                File.Replace(tmpFile, filename, null);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex.ToString());
                // Deleting the side file has its own try, so a failed delete is logged without
                // hiding the first error.
                try
                {
                    if (File.Exists(filename + "tmp"))
                        File.Delete(filename + "tmp");
                }
                catch (Exception cleanupEx)
                {
                    CMSLogger.Logger.Error(cleanupEx.ToString());
                }
            }

        }
        #endregion
    }
}
