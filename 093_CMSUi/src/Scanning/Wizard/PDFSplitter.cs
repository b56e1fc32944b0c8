/*
 * Builds one output document from a list of scanned page files, and tests whether a scanned image
 * is blank. The single shared instance reads its blank-page thresholds from configuration once,
 * when it is constructed. Merge uses a configuration flag to choose between PDF and TIFF output.
 * The PDF path joins the per-page PDFs when every page has one beside it, and otherwise draws each
 * page image onto its own A4 page. The TIFF path joins the images into one LZW-compressed TIFF.
 * Both write next to the source file and replace any existing file of the same name.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Aspose.Pdf;
using System.IO;
using System.Drawing.Imaging;
using CMS.Business.Imaging;
using CMS.Config;
using CMS.Business.Tiff;
using CMS.Business.Doc;
using CMS.Ui.Forms.Doc;
using CMS.Business.Localisation;
using CMS.Business.Domain;
using System.Linq;

namespace CMS.Ui.Scanning.Wizard
{
    public class PDFSplitter
    {
        public static PDFSplitter Instance
        {
            get
            {
                return PDFSplitter.instance;
            }
        }

        /// <summary>
        /// Created by the static initialiser; the constructor is private, so callers reach the
        /// object through Instance and configuration is read once.
        /// </summary>
        private static PDFSplitter instance = new PDFSplitter();
        /// <summary>
        /// Minimum value that each of R, G and B must reach for a pixel to count as white. The
        /// constructor overwrites this initial value, and the two below, with configured values.
        /// </summary>
        private int rgbThreshold = 252;
        /// <summary>
        /// Fraction of the width and height trimmed from each edge before sampling.
        /// </summary>
        private double cropFactor = 0.05;
        /// <summary>
        /// Number of non-white samples tolerated; one more marks the image as not white.
        /// </summary>
        private int nonWhitePixelsThreshold = 0;

        private PDFSplitter()
        {
            rgbThreshold = Convert.ToInt32(CMSConfigurationSettings.AppSettings["white.pixel.threshold"]);
            // InvariantCulture makes a value such as "0.05" parse with a dot as the decimal
            // separator whatever the machine's culture.
            cropFactor = Convert.ToDouble(CMSConfigurationSettings.AppSettings["cms.pixel.cropfactor"], System.Globalization.CultureInfo.InvariantCulture);
            nonWhitePixelsThreshold = Convert.ToInt32(CMSConfigurationSettings.AppSettings["white.pixel.tolerance"]);
        }

        /// <summary>
        /// Decides whether an image file is blank. It trims a border of cropFactor from every side
        /// and samples every second pixel in both directions. It returns false as soon as the count
        /// of non-white samples exceeds nonWhitePixelsThreshold.
        /// </summary>
        public bool IsWhite(string filename)
        {   // Valid image only!!
            Bitmap b = new Bitmap(filename);
            
            // Example: for a 1000 x 2000 image with cropFactor 0.05, w is 50 and h is 100, so the
            // crop starts at (50,100) and is 900 x 1800.
            int w = Convert.ToInt32(b.Width * cropFactor);
            int h = Convert.ToInt32(b.Height * cropFactor);

            int cropHeight = b.Height - h * 2;
            int cropWidth = b.Width - w * 2;

            System.Drawing.Rectangle cropArea = new System.Drawing.Rectangle(w, h, cropWidth, cropHeight);
            Bitmap croppedImage = CMS.Business.Imaging.BitmapManipulator.CropBitmap(b, cropArea);
            
            int height = croppedImage.Height;
            int width = croppedImage.Width;
            Hashtable colors = new Hashtable();

            int nonWhitePixelCount = 0;
            
            // Stepping by 2 in each direction reads about a quarter of the pixels; for the 900 x
            // 1800 crop that is 450 x 900 = 405,000 samples.
            try
            {
                // rather than checking all pixels - check every 2nd pixel
                for (int x = 0; x < width; x = x + 2)
                {
                    for (int y = 0; y < height; y = y + 2)
                    {
                        System.Drawing.Color pixelColor = croppedImage.GetPixel(x, y);

                        if (!IsWhite(pixelColor))
                        {
                            nonWhitePixelCount++;
                            
                            // With a tolerance of 0, the first non-white sample decides the
                            // result.
                            if (nonWhitePixelCount > nonWhitePixelsThreshold)
                            {
                                return false;
                            }
                        }
                    }
                }
                
                return true;
            }
            finally
            {
                // Both bitmaps are disposed on every exit from the loop, including the early
                // return and any exception from GetPixel.
                b.Dispose();
                croppedImage.Dispose();
            }
        }

        /// <summary>
        /// A pixel is white only when all three channels reach the threshold, and alpha is ignored.
        /// With a threshold of 252, (252,255,253) is white but (251,255,255) is not.
        /// </summary>
        private bool IsWhite(System.Drawing.Color pixelColor)
        {
            return (pixelColor.R >= rgbThreshold && pixelColor.G >= rgbThreshold && pixelColor.B >= rgbThreshold);
        }

        /// <summary>
        /// Returns null when there are no pages, string.Empty when an existing PDF could not be
        /// deleted, and otherwise the path of the written file. The flag defaults to true, so PDF
        /// output is used unless configuration turns it off.
        /// </summary>
        public string Merge(string filename, SplitDocumentData splitDocument)
        {
            if (splitDocument.pages.Count == 0)
            {
                return null;
            }
            else if (CMSConfigurationSettings.GetConfigBoolean("cms.tiff2pdf.filename", true))
            {
                return this.MergeAsPdf(filename, splitDocument);
            }
            else
            {
                return this.MergeAsTiff(filename, splitDocument);
            }
        }

        private string MergeAsPdf(string pdfFilename, SplitDocumentData splitDocument)
        {
            // The output goes beside the source document, named after splitDocument.documentName
            // with a .pdf extension.
            string splitFilename = this.MakeSplitDocumentLocation(pdfFilename, splitDocument.documentName, true);

            // The attributes are reset first so that a read-only file can be deleted. If deletion
            // fails, the user is told and nothing is written.
            if (File.Exists(splitFilename))
            {
                try
                {
                    File.SetAttributes(splitFilename, FileAttributes.Normal);
                    File.Delete(splitFilename);
                }
                catch (Exception)
                {
                    MessageBox.Show("Failed to save the Scan as [" + Path.GetFileName(splitFilename) + "]. Make sure that it is not already opened by another application or within the Preview pane.", DomainManager.Instance.Domain + " - Import Scan", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return string.Empty;
                }
            }
            
            //
            // Step 1: Collect all the pages that should exist
            //

            var pages = (string[])splitDocument.pages.ToArray(typeof(String));
            bool FilesExist = true;
            // A page has a companion when a .pdf file with the same directory and base name
            // exists, e.g. p1.tif needs p1.pdf. One missing companion sends every page down the
            // image branch.
            foreach (var page in pages)
            {
                var possiblePDF = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(page), System.IO.Path.GetFileNameWithoutExtension(page) + ".pdf");

                if (!FileSystemLayer.FileExists(possiblePDF))
                {
                    FilesExist = false;
                    break;
                }
            }

            //
            // Step 2: Create a blank Pdf
            //
            Aspose.Pdf.Document Result = new Aspose.Pdf.Document();
            // A4 size with zero margins. The image branch sets each image to these same dimensions
            // so that it covers the whole page.
            Result.PageInfo.Height = PageSize.A4.Height;
            Result.PageInfo.Width = PageSize.A4.Width;
            Result.PageInfo.Margin.Left = 0;
            Result.PageInfo.Margin.Right = 0;
            Result.PageInfo.Margin.Top = 0;
            Result.PageInfo.Margin.Bottom = 0;

            // The blank document is saved to the target path and reopened. Its pages are then
            // deleted, so the output holds only the appended companion pages, in the order of
            // splitDocument.pages.
            if (FilesExist)
            {
                //Save out the 'blank' pdf
                Result.Save(splitFilename);

                Aspose.Pdf.Document nDownloadDocument = new Aspose.Pdf.Document(splitFilename);
                nDownloadDocument.Pages.Delete(); // remove all the pages as they will be added back specifically

                foreach (var page in pages)
                {
                    var possiblePDF = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(page), System.IO.Path.GetFileNameWithoutExtension(page) + ".pdf");

                    Aspose.Pdf.Document page2Add = new Aspose.Pdf.Document(possiblePDF);
                    // Appends every page of each companion, so a multi-page companion PDF
                    // contributes all of its pages.
                    nDownloadDocument.Pages.Add(page2Add.Pages); //Add the page!
                }

                // Overwrites the blank file saved above with the merged result.
                nDownloadDocument.Save(splitFilename);
                nDownloadDocument.Dispose();
            }
            else
            {
                // Adds one zero-margin A4 page per image file. FixWidth and FixHeight give each
                // image the full page size whatever its own proportions.
                foreach (var item in pages)
                {
                    var nPage = Result.Pages.Add();
                    nPage.PageInfo.Margin.Left = 0;
                    nPage.PageInfo.Margin.Right = 0;
                    nPage.PageInfo.Margin.Top = 0;
                    nPage.PageInfo.Margin.Bottom = 0;

                    Aspose.Pdf.Image Img = new Aspose.Pdf.Image();
                    nPage.Paragraphs.Add(Img);
                    Img.File = item;

                    Img.Margin.Bottom = 0;
                    Img.Margin.Left = 0;
                    Img.Margin.Right = 0;
                    Img.Margin.Top = 0;
                    Img.IsBlackWhite = false;
                    Img.FixWidth = Aspose.Pdf.PageSize.A4.Width;
                    Img.FixHeight = Aspose.Pdf.PageSize.A4.Height;
                }

                Result.Save(splitFilename);
            }
            return splitFilename;
        }

        /// <summary>
        /// Tells the user before replacing an existing TIFF. An IOException during deletion is only
        /// logged, and the join then still writes to the same path.
        /// </summary>
        private string MergeAsTiff(string pdfFilename, SplitDocumentData splitDocument)
        {
            string splitFilename = this.MakeSplitDocumentLocation(pdfFilename, splitDocument.documentName);
            if (File.Exists(splitFilename))
            {
                MessageBox.Show(Local.Instance.GetText(300023, splitFilename.ToString()), Local.Instance.GetText(300020, DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Information);

                try
                {
                    File.SetAttributes(splitFilename, FileAttributes.Normal);
                    File.Delete(splitFilename);
                }
                catch (IOException e)
                {
                    CMS.Business.Util.CMSLogger.Logger.Warn(e);
                }
            }
            // Copies the page paths into a new list, casting each one to string, for TiffManager.
            ArrayList pages = new ArrayList();
            for (int i = 0; i < splitDocument.pages.Count; i++)
                pages.Add((string)splitDocument.pages[i]);
            TiffManager tiffManager = new TiffManager();
            // Joins the pages into a single multi-page TIFF using LZW compression.
            tiffManager.JoinTiffImages(pages, splitFilename, EncoderValue.CompressionLZW);
            return splitFilename;
        }

        private string MakeSplitDocumentLocation(string sourceDocument, string splitDocumentName)
        {
            return this.MakeSplitDocumentLocation(sourceDocument, splitDocumentName, false);
        }

        /// <summary>
        /// Joins the source's directory, a backslash, the split name and an extension. Example:
        /// source D:\in\a.tif with name Invoice and pdf true gives D:\in\Invoice.pdf; with pdf
        /// false it gives D:\in\Invoice.tif.
        /// </summary>
        private string MakeSplitDocumentLocation(string sourceDocument, string splitDocumentName, bool pdf)
        {
            StringBuilder filename = new StringBuilder();
            filename.Append(Path.GetDirectoryName(sourceDocument));
            filename.Append("\\");
            filename.Append(splitDocumentName);
            if (pdf)
            {
                filename.Append(".pdf");
            }
            else
            {
                filename.Append(".tif");
            }
            return filename.ToString();
        }
    }
}
