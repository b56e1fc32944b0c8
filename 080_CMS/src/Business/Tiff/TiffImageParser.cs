using System;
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
    }
}
