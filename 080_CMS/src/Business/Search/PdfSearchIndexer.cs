/*
 * Extracts searchable text from PDF files. GetContent first pulls the text layer with Aspose's
 * PdfExtractor, then adds OCR text either from GDPictureOCR or, when cms.ocr.gdpicture is off,
 * from OCR of each embedded image through OCRComponent. GDPictureOCR works on a temp copy, OCRs
 * pages lacking text, flags the caller's altered value when that yields text, and can then write
 * the OCR'd PDF back over the source file. GetPageCount reads the page count with Aspose on a
 * background task bounded by a configured timeout. Temp files are removed in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Drawing.Imaging;
using Aspose.Pdf;
using Aspose.Pdf.Facades;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Config;
using GdPicture12;
using System.Threading;
using System.Threading.Tasks;

namespace CMS.Business.Search
{
    [Serializable]
    public class PdfSearchIndexer : IFileIndexer
    {
        private const string EXTENSION = ".pdf";
      
        private string ocrFilesPath = string.Empty;
        private List<string> extensions = new List<string>();
        
        /// <summary>
        /// Registers the GdPicture keys on every construction and derives ocrFilesPath, later
        /// passed to OcrPage, from the executing assembly's location.
        /// </summary>
        public PdfSearchIndexer()
        {
            extensions = new List<string>();
            extensions.Add(EXTENSION);

            GdPicture12.LicenseManager licenseManager = new GdPicture12.LicenseManager();
            SetLicenseKeys(licenseManager);
            ocrFilesPath = FileSystemLayer.GetFilePath(Assembly.GetExecutingAssembly().Location); 
        }

        /// <summary>
        /// Registers three keys on the given manager.
        /// </summary>
        public static void SetLicenseKeys(GdPicture12.LicenseManager licenceManager)
        {
            licenceManager.RegisterKEY("GDPICTURE_CORE_IMAGING_LICENSE_KEY");//- 8 - core imaging
            licenceManager.RegisterKEY("GDPICTURE_PREMIUM_PDF_LICENSE_KEY");//- 7 - premium PDF
            licenceManager.RegisterKEY("GDPICTURE_PREMIUM_OCR_LICENSE_KEY");//- 6 - premium OCR full (web)
        }
        #region ISearchIndexer Members

        public List<string> SupportedExtensions
        {
            get { return extensions; }
        }

        #endregion


        /// <summary>
        /// Returns the text of every page GdPicture can select, OCRing only pages without a text
        /// layer. It loads a temp copy, leaving the source free to be deleted and replaced later.
        /// Errors are logged, not thrown, and text gathered before an error is still returned.
        /// </summary>
        private string GDPictureOCR(string filename, ref bool altered)
        {
            List<string> tempFilenames = new List<string>();
            StringBuilder sb = new StringBuilder();
            try
            {
                try
                {
                    GdPicturePDF myGdPicturePDF = new GdPicturePDF();
                    string tempFilename = FileSystemLayer.GetTempFileName(EXTENSION);
                    tempFilenames.Add(tempFilename);
                    // Locking the interned path serialises copies of the same path within this
                    // process; only the copy itself is inside the lock.
                    lock (string.Intern(filename))
                    {
                        FileSystemLayer.FileCopy(filename, tempFilename);
                        CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFilename + "'");
                    }
                    // If the copy cannot be loaded, an empty string is returned and the finally
                    // block still deletes the copy.
                    GdPictureStatus status = myGdPicturePDF.LoadFromFile(tempFilename, false);
                    if (status != GdPictureStatus.OK)
                    {
                        myGdPicturePDF.CloseDocument();
                        return string.Empty;
                    }
                    int pageCount = myGdPicturePDF.GetPageCount();
                    // GdPicture pages are numbered from 1 to pageCount.
                    int i = 1;
                    try
                    {
                        while (i <= pageCount)
                        {
                            status = myGdPicturePDF.SelectPage(i);
                            // A page that cannot be selected is skipped without logging and adds
                            // no text.
                            if (status != GdPictureStatus.OK)
                            {

                            }
                            else
                            {
                                if (!myGdPicturePDF.PageHasText())
                                {
                                    status = myGdPicturePDF.OcrPage("eng", ocrFilesPath, "", 200);
                                    if (status != GdPictureStatus.OK)
                                    {
                                        CMSLogger.Logger.Error(string.Format("Error processing page {0} of document '{1}'", i, filename));
                                    }
                                    else
                                    {
                                        altered = altered || !string.IsNullOrWhiteSpace(myGdPicturePDF.GetPageText());
                                    }
                                }
                                // Text is appended for every selected page, so pages that already
                                // had a text layer contribute here as well as through PdfExtractor
                                // in GetContent.
                                sb.Append(myGdPicturePDF.GetPageText());
                            }
                            i++;
                        }
                    }
                    catch(Exception ex)
                    {
                        // An exception ends the page loop; text from earlier pages is kept and the
                        // save step below still runs.
                        CMSLogger.Logger.Error(string.Format("Problem with page {0} of '{1}'", i-1, filename), ex);
                    }

                    // altered may already be true on entry, in which case the save runs even if no
                    // page was OCR'd here; the cms.convert.to.searchable.pdf setting, default
                    // true, can turn the write-back off.
                    if (altered && CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.convert.to.searchable.pdf", true))
                    {
                        string searchableTempFilename = FileSystemLayer.GetTempFileName(EXTENSION);
                        tempFilenames.Add(searchableTempFilename);
                        myGdPicturePDF.SaveToFile(searchableTempFilename, true);
                        CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + searchableTempFilename + "'");
                        // Reloads the saved file in a separate instance; the source is replaced
                        // only when the page counts match, so a save with a different page count
                        // leaves it untouched.
                        GdPicturePDF testGdPicturePDF = new GdPicturePDF();
                        status = testGdPicturePDF.LoadFromFile(searchableTempFilename, false);
                        int testPageCount = testGdPicturePDF.GetPageCount();
                        testGdPicturePDF.CloseDocument();
                        if (testPageCount == pageCount)
                        {
                            // Backs up the source before deleting it; if the delete or move throws
                            // and the source is gone, the backup is copied back.
                            string backupTempFilename = FileSystemLayer.GetTempFileName(EXTENSION);
                            tempFilenames.Add(backupTempFilename);
                            try
                            {
                                FileSystemLayer.FileCopy(filename, backupTempFilename);
                                CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + backupTempFilename + "'");
                                FileSystemLayer.DeleteIfExists(filename);
                                FileSystemLayer.MoveFile(searchableTempFilename, filename);
                            }
                            catch (Exception ex)
                            {
                                CMSLogger.Logger.Error(ex);
                                if (!FileSystemLayer.FileExists(filename) && FileSystemLayer.FileExists(backupTempFilename))
                                {
                                    FileSystemLayer.FileCopy(backupTempFilename, filename);
                                }
                            }
                        }
                    }

                    myGdPicturePDF.CloseDocument();
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }
            finally
            {
                // Deletes the copy, the saved file (already moved away on success) and the backup,
                // whichever exist.
                foreach (string tempFilename in tempFilenames)
                {
                    FileSystemLayer.TryDeleteIfExists(tempFilename);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns 0 on timeout or error. The wait uses cms.search.content.timeout in milliseconds,
        /// default 600000, which is ten minutes.
        /// </summary>
        public int GetPageCount(string filePath)
        {
            try
            {
                var timeout = CMS.Config.CMSConfigurationSettings.GetConfigInt("cms.search.content.timeout", 600000);

                int pageCount = 0;
                var cts = new CancellationTokenSource();
                var ct = cts.Token;
                var task =
                    System.Threading.Tasks.Task.Factory.StartNew(
                        () => _GetPageCount(filePath, out pageCount),
                        ct);
                // pageCount is written by the task through the captured local and read only after
                // Wait returns true.
                return (task.Wait(timeout, ct)) ? pageCount : 0;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(string.Format("Error getting page count for '{0}'", filePath), ex);
                return 0;
            }
        }

        /// <summary>
        /// Opens the PDF with Aspose and reads Pages.Count; a failure is logged and leaves 0.
        /// </summary>
        private void _GetPageCount(string filePath, out int pageCount)
        {
            pageCount = 0;
            try
            {
                using (Document pdfDocument = new Document(filePath))
                {
                    pageCount = pdfDocument.Pages.Count;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(string.Format("Error getting page count for '{0}'", filePath), e);
            }
        }
        /// <summary>
        /// Only documentName's extension is checked, case-insensitively: "Scan.PDF" passes, while
        /// "scan.docx" returns empty even if filePath holds a PDF.
        /// </summary>
        public string GetContent(string filePath, string documentName, ref bool altered)
        {
            if (String.Compare(Path.GetExtension(documentName), EXTENSION, true) != 0)
            {
                return string.Empty;
            }

            List<string> tempFilenames = new List<string>();
            StringBuilder sb = new StringBuilder();
              
            try
            {
                try
                {
                    using (PdfExtractor pdfExtractor1 = new PdfExtractor())
                    {
                        // Extracted text goes to a temp file that is read back as UTF-16
                        // (Encoding.Unicode) and deleted in the finally right after.
                        pdfExtractor1.BindPdf(filePath);
                        pdfExtractor1.ExtractText();
                        string extractedTempFilename = FileSystemLayer.GetTempFileName();
                        try
                        {
                            pdfExtractor1.GetText(extractedTempFilename);
                            using (StreamReader sr = new StreamReader(extractedTempFilename, Encoding.Unicode))
                            {
                                sb.Append(sr.ReadToEnd());
                                sr.Close();
                            }
                            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + extractedTempFilename + "'");
                        }
                        catch (Exception ex)
                        {
                            CMSLogger.Logger.Error(ex);
                        }
                        finally
                        {
                            FileSystemLayer.TryDeleteIfExists(extractedTempFilename);
                        }
                        // With cms.ocr.gdpicture on (default true), GDPictureOCR runs against
                        // filePath itself and may replace that file with an OCR'd copy.
                        if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.ocr.gdpicture", true))
                        {
                            sb.Append(GDPictureOCR(filePath, ref altered));
                        }
                        else
                        {
                            // Fallback path: requires OCRComponent to be available and
                            // cms.search.ocr.pdfimages (default true), re-binds the file and OCRs
                            // each embedded image saved as TIFF.
                            if (OCRComponent.Instance.IsOCRAvailable() && CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.search.ocr.pdfimages", true))
                            {
                                pdfExtractor1.StartPage = 1;   //	Set page number for extraction (starting from the specified page)
                                pdfExtractor1.BindPdf(filePath);   // bind source PDF file
                                pdfExtractor1.ExtractImage();  // extract Images from the PDF file

                                while (pdfExtractor1.HasNextImage())
                                {
                                    string imageTemp = FileSystemLayer.GetTempFileName(".tiff");
                                    pdfExtractor1.GetNextImage(imageTemp, ImageFormat.Tiff);          // save the extracted Image to the tiff file

                                    CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + imageTemp + "'");

                                    // A space separates each image's text from the text before it.
                                    sb.Append(" ");
                                    string ocrText = OCRComponent.Instance.OCR.ExtractText(imageTemp);

                                    sb.Append(ocrText);

                                    // Image files are deleted only in the outer finally, so every
                                    // extracted TIFF stays on disk until all images are processed.
                                    tempFilenames.Add(imageTemp);
                                }
                            }
                        }
                    }//using
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                }
            }
            finally
            {
                foreach (string tempFilename in tempFilenames)
                {
                    FileSystemLayer.TryDeleteIfExists(tempFilename);
                }
            }
            return sb.ToString();
        }
    }
}
