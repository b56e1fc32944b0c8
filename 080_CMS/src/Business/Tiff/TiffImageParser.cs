using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace CMS.Business.Tiff
{
    /// <summary>
    /// Splits a (multi-page) TIFF into one image file a page, as PDFImageParser does for PDFs: the
    /// pages are written to the output directory as 0.png, 1.png ... in page order.
    /// </summary>
    public class TiffImageParser
    {
        private static TiffImageParser instance = new TiffImageParser();

        public static TiffImageParser Instance
        {
            get { return instance; }
        }

        private TiffImageParser()
        {
        }

        /// <summary>
        /// The file names of the pages, one for each page of the TIFF, in page order.
        /// </summary>
        public List<string> Parse(string filename, string outputDir)
        {
            Directory.CreateDirectory(outputDir);
            List<string> pages = new List<string>();
            using (Image image = Image.FromFile(filename))
            {
                int count = image.GetFrameCount(FrameDimension.Page);
                for (int page = 0; page < count; page++)
                {
                    image.SelectActiveFrame(FrameDimension.Page, page);
                    string pageFile = Path.Combine(outputDir, page + ".png");
                    image.Save(pageFile, ImageFormat.Png);
                    pages.Add(pageFile);
                }
            }
            return pages;
        }

        /// <summary>
        /// The pages as Parse(filename, outputDir) gives them, written to a directory of their own; the
        /// cookie names it for Clean.
        /// </summary>
        public ArrayList Parse(string filename, ref int cookie, string documentName)
        {
            cookie = Guid.NewGuid().GetHashCode() & int.MaxValue;
            return new ArrayList(Parse(filename, PageDirectory(cookie)));
        }

        /// <summary>
        /// Deletes the pages of the Parse that gave the cookie.
        /// </summary>
        public void Clean(int cookie)
        {
            if (Directory.Exists(PageDirectory(cookie)))
            {
                Directory.Delete(PageDirectory(cookie), true);
            }
        }

        private static string PageDirectory(int cookie)
        {
            return Path.Combine(Path.GetTempPath(), "tiffpages" + cookie);
        }
    }
}
