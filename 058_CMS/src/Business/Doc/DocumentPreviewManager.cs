/*
 * Keeps one cached preview image per document page in the preview folder. Get returns that image's
 * path and builds it through GeneratePreview when it is missing, and Delete removes every preview
 * of a document. GeneratePreview maps the file's extension onto a family and copies the fetched
 * archive file into a temporary folder. Mail becomes a Word file, and Word-like files and
 * spreadsheets become a one-page PDF; the chosen page is then written as a TIFF or copied as an
 * image. A daily purge deletes previews whose last write time is older than the configured number
 * of days. Work on one path is serialized within the process by locking the interned path string.
 */
using System;
using System.IO;
using System.Collections.Generic;

using CMS.Business.Tiff;
using CMS.Business.Util;
using CMS.Business.Tag;
using CMS.Business.Tag.Language;
using CMS.Business.User;
using CMS.Config;
using CMS.Data.Doc;
using Schedule;

namespace CMS.Business.Doc
{
    /// <summary>
    /// A CMS Preview manager singleton
    /// </summary>
    public class DocumentPreviewManager
    {
        /// <summary>
        /// Fires OnPreviewPurge once a day; it is created and started in the constructor and kept
        /// for the life of the single instance.
        /// </summary>
        private ScheduleTimer timer = null;

        /// <summary>
        /// Age in days beyond which the purge deletes a preview, read from configuration with a
        /// default of 30.
        /// </summary>
        private long expire = 0;

        /// <summary>
        /// Private so that the static instance is the only one; building it reads the expiry and
        /// starts the daily purge timer.
        /// </summary>
        private DocumentPreviewManager()
        {
            expire = CMSConfigurationSettings.GetConfigLong("cms.preview.expire.days", 30);
            timer = new ScheduleTimer();
            timer.Elapsed += new ScheduledEventHandler(OnPreviewPurge);
            // The purge time of day comes from configuration as a time string, with a fixed
            // default when the setting is absent.
            timer.AddEvent(new ScheduledTime("Daily", CMSConfigurationSettings.GetConfigString("cms.preview.purge.time", "11:51:00 AM")));
            timer.Start();
        }

        /// <summary>
        /// Deletes all previews for an archive file.
        /// </summary>
        /// <param name="documentInfo">The document whose previews are deleted.</param> 
        public void Delete(IDocumentInfo documentInfo)
        {
            try
            {
                // Locations are built from the document's FSID, InfoID and ID, the same three
                // values Get uses to build each page's preview path.
                List<string> previewLocations = ServerDocumentHelper.GetPreviewLocations(documentInfo.FSID, documentInfo.InfoID, documentInfo.ID);
                foreach (string previewLocation in previewLocations)
                {
                    // Takes the same interned-path lock as Get, so a preview is not deleted while
                    // another thread in this process is generating or touching it.
                    lock (string.Intern(previewLocation))
                    {
                        FileSystemLayer.TryDeleteIfExists(previewLocation);
                    }
                }
            }
            catch (Exception error)
            {
                // Failures are logged, not rethrown; previews handled before the failure stay
                // deleted and the remaining ones are left in place.
                CMSLogger.Logger.Error(error);
            }
        }

        /// <summary>
        /// Built when the type is initialized, which runs the constructor and so starts the purge
        /// timer.
        /// </summary>
        private static DocumentPreviewManager instance = new DocumentPreviewManager();
        /// <summary>
        /// Retrieves an instance for the singleton
        /// </summary>
        public static DocumentPreviewManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Gets the location of the preview for a page of a document, generating the preview if needed
        /// </summary>
        public bool Get(IDocumentInfo documentInfo, int page, out string previewServerLocation)
        {
            // Cleared first so that every failure path returns false with a null location.
            previewServerLocation = null;
            try
            {
                // The move only handles the page 0 preview, so it runs only for page 0 requests.
                // It runs before the existence check so that a moved file is reused instead of
                // regenerated.
                if (page == 0)
                {
                    TryMoveDepreciatedPreviewLocation(documentInfo);
                }
                // The final argument false selects the current naming; true gives the older
                // location used by TryMoveDepreciatedPreviewLocation.
                previewServerLocation = ServerDocumentHelper.MakeArchivePreviewLocation(documentInfo.FSID, documentInfo.InfoID, documentInfo.ID, page, false);
	            // Try with a lock based on thw "intern" filename (doc used here).  This will ensure only one thread will work on the same file
	            // Otherwise, the purge tool or another session could already be regenerating the prieview.
                lock (string.Intern(previewServerLocation))
                {
                    if (!FileSystemLayer.FileExists(previewServerLocation))
                    {
                        // GeneratePreview writes to this same path while the lock is held, so a
                        // second caller for the same page waits and then finds the finished file.
                        if (!GeneratePreview(documentInfo, page))
                        {
                            previewServerLocation = null;
                            return false;
                        }
                    }

                    // The purge measures age from this timestamp, so refreshing it on every served
                    // preview keeps viewed previews alive. A preview generated months ago but
                    // viewed yesterday is not purged.
                    FileSystemLayer.SetFileLastWriteTime(previewServerLocation, System.DateTime.Now);

                    return true;
                }
            }
            catch (Exception error)
            {
                // Any exception, including one from the timestamp update, is logged as a warning
                // and reported as no preview.
                CMSLogger.Logger.Warn(error);
                previewServerLocation = null;
                return false;
            }
        }

        /// <summary>
        /// Handlers when the timer fires, examines previews to see if older than the configured time 
        /// then deletes them if so
        /// </summary>
        /// <param name="sender">The event source</param>
        /// <param name="args">The event args</param>
        public void OnPreviewPurge(object sender, ScheduledEventArgs args)
        {
            // One reference time for the whole sweep, so every file is aged against the same
            // instant.
            long timeNow = DateTime.Now.Ticks;
            // Only files directly in the preview folder are examined; subfolders are not searched.
            foreach (string preview in Directory.GetFiles(ServerDocumentHelper.PreviewLocation))
            {
                long lastWriteTime = FileSystemLayer.GetFileLastWriteTime(preview).Ticks;

                TimeSpan result = new TimeSpan(timeNow - lastWriteTime);
                // The test is strictly greater: with expire at 30, a file last written 30.5 days
                // ago is deleted and one written exactly 30 days ago is kept.
                if (result.TotalDays > expire)
                {
                    // Purge!
                    CMSLogger.Logger.Debug(string.Format("Purging Preview {0}", preview));
                    FileSystemLayer.TryDeleteIfExists(preview);
                }
            }
        }

        /// <summary>
        /// Generates the preview of a document
        /// </summary>
        /// <param name="documentInfo">The document to generate a preview for</param>
        /// <param name="page">The page of the file to generate (default 0)</param>
        /// <returns>True if the preview was generated</returns>
        private bool GeneratePreview(IDocumentInfo documentInfo, int page)
        {
	        // Stays false unless a branch below writes the output; the finally block deletes the
	        // output whenever it is false.
	        bool success = false;
            string outputFilename = string.Empty;
            // Temporary paths are recorded as soon as they exist, so the finally block can delete
            // each one whichever step fails.
            string localFilenameCopy = null;

            string tempDir = null;
            string tempFileName = null;
            string tempFileName2 = null;

            try
            {
                string extension = FileSystemLayer.GetExtension(documentInfo.Name);

                // Check if ignore generate archive preview, if so exit early
                string ignoreTypes = CMSConfigurationSettings.GetConfigString("cms.document.generate.preview.ignore.file.extensions", string.Empty);
                // The ignore setting is a semicolon-separated list. Entries are upper-cased and
                // compared with the upper-cased extension, so they need the same dotted form:
                // ".zip;.exe" matches a name ending in .ZIP or .zip.
                List<string> ignoreExtensions = new List<string>();
                if (!string.IsNullOrEmpty(ignoreTypes))
                {
                    foreach (string ext in ignoreTypes.Split(new char[] { ';' }))
                    {
                        ignoreExtensions.Add(ext.ToUpper());
                    }
                }

                // Checked on the raw extension before the family mapping below, so listing .docx
                // skips .docx files while .doc files still get previews.
                if (ignoreExtensions.Contains(extension.ToUpper()))
                {
                    // exit with no preview image, allow document to be downloaded
                    return false;
                }

                // Handle Special Cases
                if (string.Compare(extension, ".tiff", true) == 0)
                {
                    // Maps each extension onto one family that picks the conversion path: .tif,
                    // .xls for spreadsheets, .docx for word-processing, web, text and presentation
                    // files, and .msg for mail. Any other extension keeps its own value.
                    extension = ".tif";
                }
                else if (string.Compare(extension, ".xls", true) == 0 ||
                        string.Compare(extension, ".xlsm", true) == 0 ||
                        string.Compare(extension, ".xlsx", true) == 0 ||
                        string.Compare(extension, ".xlt", true) == 0 ||
                        string.Compare(extension, ".xltx", true) == 0)
                {
                    extension = ".xls";
                }
                else if (string.Compare(extension, ".doc", true) == 0 ||
                        string.Compare(extension, ".docx", true) == 0 ||
                        string.Compare(extension, ".dot", true) == 0 ||
                        string.Compare(extension, ".dotx", true) == 0 ||
                        string.Compare(extension, ".dotm", true) == 0 ||
                        string.Compare(extension, ".docm", true) == 0 ||
                        string.Compare(extension, ".htm", true) == 0 ||
                        string.Compare(extension, ".rtf", true) == 0 ||
                        string.Compare(extension, ".txt", true) == 0 ||
                        string.Compare(extension, ".ppt", true) == 0 ||
                        string.Compare(extension, ".pptx", true) == 0)
                {
                    extension = ".docx";
                }
                else if (string.Compare(extension, ".msg", true) == 0 ||
                        string.Compare(extension, ".mht", true) == 0 ||
                        string.Compare(extension, ".eml", true) == 0)
                {
                    extension = ".msg";
                }

                // Same path that Get checks and locks, so the result lands exactly where Get
                // returns it.
                outputFilename = ServerDocumentHelper.MakeArchivePreviewLocation(documentInfo.FSID, documentInfo.InfoID, documentInfo.ID, page, false);
                if (!FileSystemLayer.FileExists(outputFilename))
                {
                    // Fetch returns a local path for the archived file; the finally block deletes
                    // that path as well.
                    string localFilename = DocumentArchiveAccessManager.Instance.Fetch(documentInfo);
                    localFilenameCopy = string.Copy(localFilename);
                    if (!FileSystemLayer.FileExists(localFilename))
                    {
                        return false;
                    }

                    // A fresh GUID-named folder under the primary archive holds the intermediate
                    // PDF and TIFF page files. Concurrent generations therefore do not share
                    // files, and the whole folder can be removed at the end.
                    tempDir = string.Format("{0}\\{1}", ServerDocumentHelper.PrimaryArchive, Guid.NewGuid());
                    FileSystemLayer.GetOrCreateDirectory(tempDir);

                    // Created with the family extension chosen above rather than the document's
                    // own.
                    tempFileName = FileSystemLayer.GetTempFileName(extension);
                    // Keeps the path of the original temp copy, because tempFileName may be
                    // reassigned below to a conversion result and both files need deleting.
                    tempFileName2 = string.Copy(tempFileName);
                    FileSystemLayer.FileCopy(localFilename, tempFileName);
                    CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFileName + "'");

                    //Handle Special case for email, convert to word
                    if (string.Compare(extension, ".msg", true) == 0)
                    {
                        // Mail is converted to a Word file and then takes the .docx path; the
                        // returned path replaces tempFileName.
                        tempFileName = DocumentConvert.EmailToWord(tempFileName);
                        extension = ".docx";
                    }

                    //Handle Special Cases
                    if (string.Compare(extension, ".xls", true) == 0 ||
                       string.Compare(extension, ".docx", true) == 0)
                    {
                        // The one-page PDF is written into the temporary folder under the temp
                        // file's base name.
                        string PdfPath = string.Format("{0}\\{1}.pdf", tempDir, FileSystemLayer.GetFileNameWithoutExtension(tempFileName));

                        if (string.Compare(extension, ".docx", true) == 0)
                        {
                            // https://docs.aspose.com/display/wordsjava/Converting+Document+to+PDF+with+Additional+Options
                            // https://docs.aspose.com/display/wordsjava/Saving+as+PDF
                            Aspose.Words.Document wordsDoc = new Aspose.Words.Document(tempFileName);
                            // Only an existing page is exported, with page used as a zero-based
                            // index: with 3 pages, page 2 is saved and page 3 is not.
                            if (wordsDoc.PageCount != 0 && wordsDoc.PageCount > page)
                            {
                                Aspose.Words.Saving.PdfSaveOptions options = new Aspose.Words.Saving.PdfSaveOptions();
                                options.SaveFormat = Aspose.Words.SaveFormat.Pdf;
                                options.PageIndex = page;
                                options.PageCount = 1;
                                wordsDoc.Save(PdfPath, options);

                                // Set page to zero since we are doing one page by saving as individual PDF
                                page = 0;
                            }
                        }
                        else
                        {
                            // https://docs.aspose.com/display/cellsjava/Specifying+Conversion+Page+Range+while+Converting+Workbook+to+PDF
                            // https://docs.aspose.com/display/cellsjava/Converting+a+workbook+to+PDF
                            Aspose.Cells.Workbook xlsDoc = new Aspose.Cells.Workbook(tempFileName);
                            // The requested spreadsheet page is exported as a one-page PDF, so for
                            // the PDF step the wanted page becomes 0.
                            Aspose.Cells.PdfSaveOptions options = new Aspose.Cells.PdfSaveOptions(Aspose.Cells.SaveFormat.Pdf);
                            options.PageIndex = page;
                            options.PageCount = 1;
                            xlsDoc.Save(PdfPath, options);
                            
                            // Set page to zero since we are doing one page by saving as individual PDF
                            page = 0;
                        }

                        // From here on the single-page PDF is the input, and the PDF branch below
                        // renders it.
                        tempFileName = PdfPath;
                        extension = ".pdf";
                    }

                    //Handle Special Case for multipage image
                    if (string.Compare(extension, ".tif", true) == 0)
                    {
                        // The parser returns a list of page files written into tempDir, and the
                        // entry at index page is copied: page 1 of a three-page TIFF copies
                        // list[1].
                        List<string> list = TiffImageParser.Instance.Parse(tempFileName, tempDir);
                        if (list.Count != 0 && list.Count > page)
                        {
                            FileSystemLayer.FileCopy(list[page], outputFilename);
                            success = true;
                        }
                    }
                    else if ((string.Compare(extension, ".png", true) == 0 ||
                        string.Compare(extension, ".jpeg", true) == 0 ||
                        string.Compare(extension, ".jpg", true) == 0 ||
                        string.Compare(extension, ".bmp", true) == 0 ||
                        string.Compare(extension, ".wmf", true) == 0 ||
                        string.Compare(extension, ".gif", true) == 0))
                    {
                        //Handle single page image
                        FileSystemLayer.FileCopy(tempFileName, outputFilename);
                        // Single images are copied unchanged and the page number is ignored.
                        success = true;
                    }
                    else if (string.Compare(extension, ".pdf", true) == 0)
                    {
                        Aspose.Pdf.Facades.PdfConverter converter = new Aspose.Pdf.Facades.PdfConverter();
                        converter.BindPdf(tempFileName);

                        // A page past the end leaves success false, so no preview is kept.
                        if (converter.PageCount > page)
                        {
                            // Converter pages are one-based, hence page + 1. A converted Word or
                            // spreadsheet page, now page 0, renders PDF page 1; a native PDF asked
                            // for page 2 renders its third page.
                            converter.StartPage = page + 1;
                            converter.EndPage = page + 1;
                            // Previews of documents that go through a PDF are stored as TIFF at
                            // the output path.
                            converter.SaveAsTIFF(outputFilename);
                            success = true;
                        }

                        converter.Close();
                    }
                }
            }
            catch (Exception error)
            {
                // Errors are logged with the document ID and become false; the finally block still
                // cleans up.
                CMSLogger.Logger.Error("Failed to generate preview for ID:" + documentInfo.ID.ToString(), error);
                success = false;
            }
            finally
            {
                // A failure to delete the temporary folder is ignored so that cleanup of the other
                // files still runs.
                if (tempDir != null && FileSystemLayer.DirectoryExists(tempDir))
		        {
                    try
			        {
                        FileSystemLayer.DeleteDirectory(tempDir, true);
			        }
			        catch (Exception)
			        {
			        }
                }
                // At this point tempFileName may be the Word or PDF conversion result rather than
                // the original copy; tempFileName2 covers that original.
                if (tempFileName != null)
                {
                    FileSystemLayer.TryDeleteIfExists(tempFileName);
                }
                if (tempFileName2 != null)
                {
                    FileSystemLayer.TryDeleteIfExists(tempFileName2);
                }
                if (localFilenameCopy != null)
                {
                    FileSystemLayer.TryDeleteIfExists(localFilenameCopy);
                }
		
		        // Removes any output left behind so that a later Get regenerates the preview. This
		        // also covers ignored or unhandled extensions, which reach here with success
		        // false.
		        if (!success)
		        {
		            // Delete the preview image and exit with no image if the generate failed or was skipped
			        FileSystemLayer.DeleteIfExists(outputFilename);
                }
            }

            return success;
        }

        /// <summary>
        /// Check to see if depreciated location of preview exists, if so move it to new location and delete depreciated location
        /// This exists as a helper for the transition from old to new preview naming.
        /// </summary>
        /// <param name="documentInfo"></param>
        private void TryMoveDepreciatedPreviewLocation(IDocumentInfo documentInfo)
        {
            // An empty or blank result means there is no older location, and nothing is done.
            string depreciatedLocation = ServerDocumentHelper.MakeArchivePreviewLocation(documentInfo.FSID, documentInfo.InfoID, documentInfo.ID, 0, true);
            if (!string.IsNullOrWhiteSpace(depreciatedLocation))
            {
                // Locks are taken older path first, then current path, and the second is taken
                // only when the two paths differ.
                lock (string.Intern(depreciatedLocation))
                {
                    try
                    {
                        if (FileSystemLayer.FileExists(depreciatedLocation))
                        {
                            string previewLocation = ServerDocumentHelper.MakeArchivePreviewLocation(documentInfo.FSID, documentInfo.InfoID, documentInfo.ID, 0, false);
                            // Skipped when both paths name the same file ignoring case.
                            if (!string.IsNullOrWhiteSpace(previewLocation) && string.Compare(previewLocation, depreciatedLocation, true) != 0)
                            {
                                lock (string.Intern(previewLocation))
                                {
                                    // An existing current preview is left as it is, and the older
                                    // file is not moved.
                                    if (!FileSystemLayer.FileExists(previewLocation))
                                    {
                                        CMSLogger.Logger.Debug(string.Format("Moving depreciated preview for {0}", documentInfo.ID));
                                        FileSystemLayer.MoveFile(depreciatedLocation, previewLocation);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception error)
                    {
                        // Move errors are logged and not rethrown; Get then continues and
                        // regenerates the preview if it is still missing.
                        CMSLogger.Logger.Error(error);
                    }
                }
            }
        }
    }
}
