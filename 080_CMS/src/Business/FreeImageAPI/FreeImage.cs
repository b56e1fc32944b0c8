using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CMS.Business.FreeImageAPI
{
    /// <summary>
    /// Flags for FreeImage.Load.
    /// </summary>
    public enum FREE_IMAGE_LOAD_FLAGS : int
    {
        DEFAULT = 0
    }

    /// <summary>
    /// The calls into the FreeImage library (FreeImage.dll, libfreeimage on Linux) that the scan
    /// import uses. A loaded bitmap is known to the callers by a number, which this class maps to
    /// the library's pointer.
    /// </summary>
    public static class FreeImage
    {
        private const string Library = "FreeImage";
        private static readonly Dictionary<uint, IntPtr> bitmaps = new Dictionary<uint, IntPtr>();
        private static uint lastHandle;

        [DllImport(Library, EntryPoint = "FreeImage_GetFIFFromFilename")]
        private static extern FIF NativeGetFIFFromFilename(string filename);

        [DllImport(Library, EntryPoint = "FreeImage_Load")]
        private static extern IntPtr NativeLoad(FIF format, string filename, int flags);

        [DllImport(Library, EntryPoint = "FreeImage_Save")]
        private static extern bool NativeSave(FIF format, IntPtr dib, string filename, int flags);

        [DllImport(Library, EntryPoint = "FreeImage_Invert")]
        private static extern bool NativeInvert(IntPtr dib);

        [DllImport(Library, EntryPoint = "FreeImage_Unload")]
        private static extern void NativeUnload(IntPtr dib);

        public static FIF GetFIFFromFilename(string filename)
        {
            return NativeGetFIFFromFilename(filename);
        }

        /// <summary>The loaded bitmap's number, 0 when the file could not be loaded.</summary>
        public static uint Load(FIF format, string filename, FREE_IMAGE_LOAD_FLAGS flags)
        {
            IntPtr dib = NativeLoad(format, filename, (int)flags);
            if (dib == IntPtr.Zero)
            {
                return 0;
            }
            lock (bitmaps)
            {
                bitmaps[++lastHandle] = dib;
                return lastHandle;
            }
        }

        public static bool Invert(uint dib)
        {
            return NativeInvert(Bitmap(dib));
        }

        public static bool Save(FIF format, uint dib, string filename, int flags)
        {
            return NativeSave(format, Bitmap(dib), filename, flags);
        }

        public static void Unload(uint dib)
        {
            NativeUnload(Bitmap(dib));
            lock (bitmaps)
            {
                bitmaps.Remove(dib);
            }
        }

        private static IntPtr Bitmap(uint dib)
        {
            lock (bitmaps)
            {
                IntPtr ptr;
                if (!bitmaps.TryGetValue(dib, out ptr))
                {
                    throw new ArgumentException("No bitmap is loaded as " + dib, "dib");
                }
                return ptr;
            }
        }
    }
}
