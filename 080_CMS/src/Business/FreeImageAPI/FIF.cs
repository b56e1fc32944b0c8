namespace CMS.Business.FreeImageAPI
{
    /// <summary>
    /// Lists all supported formats
    /// </summary>
    public enum FIF : int
    {
        /// <summary>
        /// Unknown format
        /// </summary>
        FIF_UNKNOWN = -1,

        /// <summary>
        /// Windows Bitmap format
        /// </summary>
        FIF_BMP,

        /// <summary>
        /// Windows Icon format
        /// </summary>
        FIF_ICO,

        /// <summary>
        /// JPG format
        /// </summary>
        FIF_JPEG,

        /// <summary>
        /// JPEG Network Graphics
        /// </summary>
        FIF_JNG,

        /// <summary>
        /// Koala formats (C64)
        /// </summary>
        FIF_KOALA,

        /// <summary>
        /// Amiga Interleaved BitMap
        /// </summary>
        FIF_LBM,

        /// <summary>
        /// Same as FIF_LBM
        /// </summary>
        FIF_IFF = FIF_LBM,

        /// <summary>
        /// Multiple Network Graphics
        /// </summary>
        FIF_MNG,

        /// <summary>
        /// Portable Bitmap (ASCII)
        /// </summary>
        FIF_PBM,
        
        /// <summary>
        /// Portable Bitmap (RAW)
        /// </summary>
        FIF_PBMRAW,
        
        /// <summary>
        /// Kodak PhotoCD
        /// </summary>
        FIF_PCD,
        
        /// <summary>
        /// PiCture EXchange
        /// </summary>
        FIF_PCX,

        /// <summary>
        /// Portable Graymap (ASCII)
        /// </summary>
        FIF_PGM,
        
        /// <summary>
        /// Portable Graymap (RAW)
        /// </summary>
        FIF_PGMRAW,
        
        /// <summary>
        /// Portable Network Graphics
        /// </summary>
        FIF_PNG,

        /// <summary>
        /// Portable Pixelmap (ASCII)
        /// </summary>
        FIF_PPM,

        /// <summary>
        /// Portable Pixelmap (RAW)
        /// </summary>
        FIF_PPMRAW,

        /// <summary>
        /// Sun Raster Image
        /// </summary>
        FIF_RAS,

        /// <summary>
        /// truevision Targa files
        /// </summary>
        FIF_TARGA,

        /// <summary>
        /// Tagged Image File Format
        /// </summary>
        FIF_TIFF,

        /// <summary>
        /// Wireless Bitmap
        /// </summary>
        FIF_WBMP,

        /// <summary>
        /// Adobe Photoshop
        /// </summary>
        FIF_PSD,

        /// <summary>
        /// Dr. Halo
        /// </summary>
        FIF_CUT,

        /// <summary>
        /// X11 Bitmap Format
        /// </summary>
        FIF_XBM,

        /// <summary>
        /// X11 Pixmap Format
        /// </summary>
        FIF_XPM,

        /// <summary>
        /// DirectX Surface
        /// </summary>
        FIF_DDS,

        /// <summary>
        /// Graphics Interchange Format
        /// </summary>
        FIF_GIF
    }
}
