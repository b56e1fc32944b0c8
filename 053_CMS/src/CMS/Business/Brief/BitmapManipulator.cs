using System.Drawing;

namespace CMS.Business.Imaging
{
    /// <summary>
    /// Image operations of the bundle builders and the scan splitter.
    /// </summary>
    public static class BitmapManipulator
    {
        /// <summary>
        /// A new bitmap of the part of the image inside the section, in the image's pixel format.
        /// </summary>
        public static Bitmap CropBitmap(Bitmap bitmap, Rectangle section)
        {
            return bitmap.Clone(section, bitmap.PixelFormat);
        }
    }
}
