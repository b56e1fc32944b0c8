using System.Drawing;
using System.Drawing.Drawing2D;

namespace LANBEREX.SmartClient.Infrastructure.Library.Utils
{
    /// <summary>Icon images at the size a window or a button shows them.</summary>
    public static class IconUtils
    {
        public static Bitmap ResizeBitmap(this Image image, int width, int height)
        {
            Bitmap result = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(result))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, 0, 0, width, height);
            }
            return result;
        }
    }
}
