/*
 * Lets a user split one scanned file into separate documents and then passes each result on. The
 * Continue handler first checks that the scan's local copy exists. It then extracts the pages into
 * a per-scan directory, or reuses an earlier extraction: PDF pages are extracted on a background
 * thread behind a progress window, and TIFF pages directly. Next it groups the pages by the chosen
 * method: white separator pages, barcodes, or a manual or thumbnail dialog. SaveSplitDocuments
 * merges each group into one file in parallel and deletes the page files it used. When a reference
 * pattern is configured, files whose names match a case reference are imported into that case, and
 * the rest are announced as new scan extracts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using CMS.Config;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.PDF;
using CMS.Business.Tiff;
using CMS.Business.Util;
using CMS.Ui.Desktop;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using Aspose.BarCodeRecognition;

namespace CMS.Ui.Scanning.Wizard
{
    //********************************************************************************
    //********************************************************************************
    public class SplitScanForm : Form
    {
        //********************************************************************************
        //********************************************************************************
        public SplitScanForm()
        {
            // Windows Form Designer support
            InitializeComponent();
        }

        //********************************************************************************
        public CMS.Business.Scanning.ScanInfo Scan
        {
            get
            {
                return scanInfo;
            }
            set
            {
                // Must be set before Continue is pressed, because the Continue handler and
                // AsyncMergeDocuments build the local file and directory paths from the stored
                // scan. The merge also copies its Created time onto each output file.
                scanInfo = value;
            }
        }

        //********************************************************************************
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Set preferences of radio buttons
            manualDetectButton.LoadPreferences("scan_split_manual");
            // Each radio button restores its last state from its own preference key. Dispose
            // writes back to the same four keys, so renaming a key here means renaming it there
            // too. The designer checks the separator-page option by default.
            separatorDetectButton.LoadPreferences("scan_whitepage_manual");
            thumbnailDetectButton.LoadPreferences("scan_thumbnail_manual");
            barcodeDetectButton.LoadPreferences("scan_barcode_manual");
        }

        //********************************************************************************
        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Also reached through the form's CancelButton, since the Close button is assigned as
            // that button and already carries DialogResult.Cancel.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        //********************************************************************************
        private void acceptButton_Click(object sender, System.EventArgs e)
        {
            // Any exception in this handler is logged and the form stays open in whatever state it
            // reached. The finally block restores the cursor either way.
            try
            {
                // set cursor to wait
                Cursor.Current = Cursors.WaitCursor;

                // check if file has been copied locally
                string filename = ScanUtil.Instance.LocalScanFilename(scanInfo);
                // Splitting works only on the local copy. Without it the dialog closes as
                // cancelled before any extraction directory is created.
                if (!File.Exists(filename))
                {
                    MessageBox.Show(
                        string.Format("The scan documet '{0}' has not been copied locally.", scanInfo.Name), 
                        DomainManager.Instance.Domain, 
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    DialogResult = DialogResult.Cancel;
                    Close();
                    return;
                }

                // try to open file for extraction
                string extractDir = ScanUtil.Instance.LocalScanExtractDirectoryName(scanInfo);
                List<string> extractFilenames = null;
                // An existing extract directory is reused as it stands, so pages deleted by an
                // earlier merge in AsyncMergeDocuments are not offered again. Only a new directory
                // is filled from the scan file.
                if (!Directory.Exists(extractDir))
                {
                    ScanUtil.Instance.MakeLocalScanExtractDirectoryName(scanInfo);

                    // parse the image into its component pages
                    if (string.Compare(Path.GetExtension(filename), ".pdf", true) == 0)
                    {
                        // PDF extraction runs on a thread-pool thread through ExtractThumbnails
                        // while the progress window is shown modally here. This handler waits for
                        // that dialog to close before listing the directory.
                        ProgressWindow progress = new ProgressWindow();
                        progress.Text = "Extracting Thumbnails";
                        Object[] data = new Object[] { progress, filename, extractDir };
                        ThreadPool.QueueUserWorkItem(
                            new WaitCallback(ExtractThumbnails), data);
                        progress.ShowDialog();

                        // The page list is whatever files ended up in the directory. A user cancel
                        // or an empty directory ends the dialog as cancelled.
                        extractFilenames = new List<string>(Directory.GetFiles(extractDir));
                        if (progress.UserCanceled || extractFilenames.Count == 0)
                        {
                            DialogResult = DialogResult.Cancel;
                            Close();
                            return;
                        }
                    }
                    else
                    {
                        // Non-PDF scans are parsed synchronously, and the parser's returned list
                        // is used rather than a directory listing.
                        extractFilenames = TiffImageParser.Instance.Parse(filename,
                            extractDir);
                    }
                }
                else
                {
                    // check the parsed tiff images still exist.
                    extractFilenames = new List<string>(Directory.GetFiles(extractDir));
                }

                // Every splitter treats list position as page order and groups neighbouring
                // entries, so the list is sorted with ImageExtractFileComparer first.
                extractFilenames.Sort(new ImageExtractFileComparer());
                List<string> mergeFilenames = new List<string>();

                // split the scan according to the detection type
                if (separatorDetectButton.Checked)
                {
                    mergeFilenames = DoAutoWPDSplitting(extractFilenames);
                }
                else if (manualDetectButton.Checked)
                {
                    mergeFilenames = DoManualWPDSplitting(extractFilenames);
                }
                else if (thumbnailDetectButton.Checked)
                {
                    mergeFilenames = DoTumbnailDetectSplitting(extractFilenames);
                }
                else if (barcodeDetectButton.Checked)
                {
                    mergeFilenames = DoBarcodeDetectSplitting(extractFilenames);
                }
                else
                {
                    // With no detection option checked, the handler returns without closing,
                    // leaving the dialog open.
                    return;
                }
                // An empty result covers both a user cancel inside a splitter and a merge that
                // produced no files. Either one closes the dialog as cancelled.
                if (mergeFilenames == null || mergeFilenames.Count == 0)
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                    return;
                }

                List<string> otherFilenames = new List<string>();

                // When this pattern is empty, every merged file goes straight to the notification
                // loop. Otherwise each file name is tested for a case reference.
                string reference = CMSConfigurationSettings.GetConfigString(
                    "cms.scan.split.auto.ref.regex", string.Empty);
                if (string.IsNullOrEmpty(reference))
                {
                    otherFilenames = mergeFilenames;
                }
                else
                {
                    // if there is a reference configured, then we need to go through 
                    // each of the newly created docoments and scan the pdf for the
                    // reference. If a reference is found, then the pdf will be filed
                    // automatically, otherwise it is added to the results and dealt
                    // with manually as usual.
                    string folder = CMSConfigurationSettings.GetConfigString(
                        "cms.scan.split.auto.ref.folder", "Correspondence");
                    foreach (string mergeFilename in mergeFilenames)
                    {
                        // Only the file name without its extension is matched, so the reference
                        // has to appear in the document name chosen while splitting.
                        string referenceFilename =
                            FileSystemLayer.GetFileNameWithoutExtension(mergeFilename);
                        // The configured timeout limits each match. An invalid pattern or a match
                        // that runs past the timeout throws. The outer catch then logs it, the
                        // dialog stays open, and no file is announced.
                        Regex autoFilingRegex =
                            new Regex(reference, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
                        Match match = autoFilingRegex.Match(referenceFilename);
                        if (match != null && match.Success)
                        {
                            // The first character of the match is replaced by V and the rest is
                            // left-padded with zeros to eleven characters. Example: a match of
                            // A1234 gives len 4, so seven zeros are added, producing V00000001234.
                            // A match of twelve or more characters gets no zeros. An empty
                            // successful match makes Substring(1) throw, which ends the handler
                            // through its catch.
                            StringBuilder newReference = new StringBuilder("V");
                            string reg = match.Value;
                            int len = reg.Length - 1;
                            for (int i = 0; i < (11 - len); i++)
                            {
                                newReference.Append("0");
                            }
                            newReference.Append(reg.Substring(1));

                            // get the case by its reference
                            ICaseInfoDescriptor caseInfo = 
                                DDCaseMgmtSession.Session.GetCaseByReference(
                                    newReference.ToString());
                            // A reference with no matching case leaves the file for manual
                            // handling, the same as a name that does not match.
                            if (caseInfo != null) 
                            {
                                // The configured folder, Correspondence by default, is resolved
                                // under the case, and the merged file is imported into its leaf
                                // folder. Imported files are never added to otherFilenames, so
                                // they raise no notification.
                                IFolderPath folderPath = DocumentFolderMgmtSessionSingleton.Instance
                                    .GetFolderPath(caseInfo.ID, -1, folder, true);
                                IDocumentInfo docInfo = Doc.Controller.DocumentController.Import(
                                    caseInfo.ClientId, caseInfo.ID, folderPath.LeafFolder.ID,
                                    FileSystemLayer.GetFileName(mergeFilename),
                                    mergeFilename,
                                    "Automatically filed by reference in split Scan name",
                                    null);
                            }
                            else
                            {
                                otherFilenames.Add(mergeFilename);
                            }
                        }
                        else
                        {
                            otherFilenames.Add(mergeFilename);
                        }
                    }
                }

                // Each remaining file is published through EventSinkResponse as a SCAN CREATE
                // notification wrapping a ScanExtract of this scan.
                foreach (string otherFilename in otherFilenames)
                {
                    EventSinkResponse.Instance.Respond(
                        new LocalObjectEventArgs(
                            NotificationClass.SCAN, NotificationType.CREATE,
                            new ScanExtract(scanInfo, otherFilename)));
                }

                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                // Logging is the only report here. The dialog is not closed and DialogResult is
                // left unchanged.
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                // reset cursor
                Cursor.Current = Cursors.Default;
            }
        }

        //********************************************************************************
        protected void ExtractThumbnails(Object threadState)
        {
            // set cursor to wait
            Cursor.Current = Cursors.WaitCursor;

            // The state array is built in acceptButton_Click as progress window, scan file path
            // and extract directory, in that order. Any other shape makes the method return
            // without extracting.
            Object[] data = threadState as Object[];
            if (data == null)
            {
                return;
            }

            IProgressCallback progress = data[0] as IProgressCallback;
            string filename = data[1] as string;
            string extractDir = data[2] as string;
            if (progress == null || filename == null || extractDir == null)
            {
                return;
            }

            // split the scan into thumbnails.
            PDFImageParser.Instance.ParseAsPDF(filename, extractDir, progress);
        }

        //********************************************************************************
        private List<string> DoAutoWPDSplitting(List<string> extractFilenames)
        {
            // Exceptions propagate to acceptButton_Click. The finally block only restores the
            // cursor.
            try
            {
                // set cursor to wait
                Cursor.Current = Cursors.WaitCursor;

                AsyncSplitData data = new AsyncSplitData();
                data.progressWnd = new ProgressWindow();
                data.progressWnd.Text = "Splitting";
                data.splitPages = ListToArray(extractFilenames);

                Thread thread = new Thread(new ParameterizedThreadStart(AsyncDoAutoWPDSplitting));
                // The worker shows name dialogs, and Windows Forms requires dialogs to run on an
                // STA thread. Meanwhile this thread waits inside the progress window's ShowDialog.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start(data);
                data.progressWnd.ShowDialog();

                List<SplitDocumentData> splitDocuments = new List<SplitDocumentData>();
                // splitItems holds only the documents named before the worker stopped. After a
                // cancel part-way through, the groups already named are still merged.
                foreach (SplitDocumentListViewItem item in data.splitItems)
                {
                    splitDocuments.Add(item.SplitDocument);
                }

                return SaveSplitDocuments(splitDocuments);
            }
            finally
            {
                // reset cursor
                Cursor.Current = Cursors.Default;
            }
        }

        //********************************************************************************
        private List<string> DoManualWPDSplitting(List<string> extractFilenames)
        {
            // The manual dialog does the grouping itself and supplies finished SplitDocumentData.
            // Cancelling it yields an empty list, which acceptButton_Click treats as a cancel.
            ManualScanSplitPagePreviewDialog scanDlg =
                new ManualScanSplitPagePreviewDialog();
            scanDlg.SplitPages = ListToArray(extractFilenames);
            scanDlg.StartPosition = FormStartPosition.CenterScreen;
            if (scanDlg.ShowDialog(DesktopMdiParent.Instance.MdiParent) ==
                DialogResult.Cancel)
            {
                return new List<string>();
            }
            
            try
            {
                // set cursor to wait
                Cursor.Current = Cursors.WaitCursor;

                return SaveSplitDocuments(scanDlg.SplitDocumentData);
            }
            finally
            {
                // reset cursor
                Cursor.Current = Cursors.Default;
            }
        }

        //********************************************************************************
        private List<string> DoTumbnailDetectSplitting(List<string> extractFilenames)
        {
            // Works like manual splitting, but the pages are grouped in ScanThumbnailForm instead.
            ScanThumbnailForm scanDlg = new ScanThumbnailForm();
            scanDlg.SplitPages = ListToArray(extractFilenames);
            scanDlg.StartPosition = FormStartPosition.CenterScreen;
            if (scanDlg.ShowDialog(DesktopMdiParent.Instance.MdiParent) ==
                DialogResult.Cancel)
            {
                return new List<string>();
            }

            try
            {
                // set cursor to wait
                Cursor.Current = Cursors.WaitCursor;

                return SaveSplitDocuments(scanDlg.SplitDocumentData);
            }
            finally
            {
                // reset cursor
                Cursor.Current = Cursors.Default;
            }
        }

        //********************************************************************************
        private List<string> DoBarcodeDetectSplitting(List<string> extractFilenames)
        {
            try
            {
                // set cursor to wait
                Cursor.Current = Cursors.WaitCursor;

                AsyncSplitData data = new AsyncSplitData();
                data.progressWnd = new ProgressWindow();
                data.progressWnd.Text = "Splitting";
                data.splitPages = ListToArray(extractFilenames);

                // Uses the same threading pattern as DoAutoWPDSplitting, with
                // AsyncDoBarcodeSplitting as the worker.
                Thread thread = new Thread(new ParameterizedThreadStart(AsyncDoBarcodeSplitting));
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start(data);
                data.progressWnd.ShowDialog();

                List<SplitDocumentData> splitDocuments = new List<SplitDocumentData>();
                foreach (SplitDocumentListViewItem item in data.splitItems)
                {
                    splitDocuments.Add(item.SplitDocument);
                }

                return SaveSplitDocuments(splitDocuments);
            }
            finally
            {
                // reset cursor
                Cursor.Current = Cursors.Default;
            }
        }

        //********************************************************************************
        [STAThread]
        private void AsyncDoAutoWPDSplitting(object state)
        {
            // Runs on the thread started by DoAutoWPDSplitting. splitItems is assigned here, and
            // the caller reads it only after ShowDialog returns.
            Cursor.Current = Cursors.WaitCursor;
            AsyncSplitData data = state as AsyncSplitData;

            data.progressWnd.Begin(0, data.splitPages.Count);
            data.splitItems = new ArrayList();

            ArrayList pagePreview = new ArrayList();
            ArrayList currentDocs = new ArrayList();
            // Only entries at even positions are examined. With six entries, indices 0, 2 and 4
            // are checked, and the progress bar steps to those indices.
            for (int i = 0; i < data.splitPages.Count; i += 2)
            {
                data.progressWnd.StepTo(i);
                data.progressWnd.SetText("Analysing Page " + (i + 1).ToString() + " for White Page.");

                string filename = (string)data.splitPages[i];
                string ext = FileSystemLayer.GetExtension((string)data.splitPages[i]);
                // For a PDF entry, the JPEG file with the same name in the same directory is
                // tested instead. That JPEG path is what gets recorded as a page or as the white
                // page.
                if (String.Compare(ext, ".pdf", true) == 0)
                {
                    filename = FileSystemLayer.CombinePaths(FileSystemLayer.GetFilePath(filename), 
                        FileSystemLayer.GetFileNameWithoutExtension(filename) + ".jpeg");
                }

                // A white page closes the current group and is not one of its pages. It is kept as
                // whitePage so the merge can delete it.
                if (PDFSplitter.Instance.IsWhite(filename))
                {
                    // if the page preview is empty then that probably means 
                    // that two wpds are next to each other, so we don't need to
                    // do anything.
                    if (pagePreview.Count == 0)
                        continue;
                    
                    try
                    {
                        SplitDocumentNameSelectorDialog inputDlg =
                            new SplitDocumentNameSelectorDialog();
                        inputDlg.PagePreview = pagePreview;
                        inputDlg.CurrentDocs = currentDocs;
                        // Cancelling the name dialog stops the whole run here. Groups already
                        // added stay in splitItems and are still merged by the caller.
                        if (inputDlg.ShowDialog() == DialogResult.Cancel)
                        {
                            data.progressWnd.End();
                            return;
                        }
                        SplitDocumentData splitDocumentData = new SplitDocumentData();
                        splitDocumentData.documentName = inputDlg.DocumentName;
                        inputDlg.Dispose();
                        // This ArrayList itself becomes the document's page list, so a new list is
                        // started for the next group instead of clearing this one.
                        splitDocumentData.pages = pagePreview;
                        splitDocumentData.whitePage = filename;
                        data.splitItems.Add(new SplitDocumentListViewItem(splitDocumentData));
                        
                        pagePreview = new ArrayList();
                    }
                    catch (Exception ex)
                    {
                        // A failure while naming one group is shown and the loop continues.
                        // pagePreview is not replaced in that case, so those pages carry over into
                        // the next group.
                        MessageBox.Show(ex.Message.ToString());
                    }
                }
                else
                {
                    pagePreview.Add(filename);
                }
            }

            // Do remained files
            if (pagePreview.Count != 0)
            {
                // Pages after the last white page form a final group with no whitePage. Cancelling
                // this dialog drops only that group.
                SplitDocumentNameSelectorDialog inputDlg =
                    new SplitDocumentNameSelectorDialog();
                inputDlg.PagePreview = pagePreview;
                inputDlg.CurrentDocs = currentDocs;
                if (inputDlg.ShowDialog() == DialogResult.OK)
                {
                    SplitDocumentData splitDocumentData = new SplitDocumentData();
                    splitDocumentData.documentName = inputDlg.DocumentName;
                    inputDlg.Dispose();
                    splitDocumentData.pages = pagePreview;
                    data.splitItems.Add(new SplitDocumentListViewItem(splitDocumentData));
                }
            }

            data.progressWnd.End();
            Cursor.Current = Cursors.Default;
        }

        //********************************************************************************
        [STAThread]
        private void AsyncDoBarcodeSplitting(object state)
        {
            // The configured list is split on semicolons, and each name is parsed and ORed onto
            // Code128, so Code128 is always included and the default gives Code128 alone. A name
            // that is not a BarCodeReadType member, including an empty entry from a trailing
            // semicolon, makes Enum.Parse throw before any page is read.
            string[] barCodeTypes = CMSConfigurationSettings.GetConfigString("cms.barcode.types", 
                BarCodeReadType.Code128.ToString()).Split(';');
            BarCodeReadType readType = BarCodeReadType.Code128;
            foreach (string readBarCodeType in barCodeTypes)
            {
                readType |= (BarCodeReadType)Enum.Parse(typeof(BarCodeReadType), readBarCodeType.Trim());
            }

            Cursor.Current = Cursors.WaitCursor;
            AsyncSplitData data = state as AsyncSplitData;

            data.progressWnd.Begin(0, data.splitPages.Count);
            data.splitItems = new ArrayList();

            ArrayList pagePreview = new ArrayList();
            ArrayList currentDocs = new ArrayList();
            // Holds the text of the latest barcode, which becomes the suggested name for the group
            // that barcode page opened. Pages before the first barcode are offered with an empty
            // name.
            string barcode = string.Empty;
            for (int i = 0; i < data.splitPages.Count; i++)
            {
                data.progressWnd.StepTo(i);
                data.progressWnd.SetText("Analysing Page " + (i + 1).ToString() + " for Barcode.");

                string filename = (string)data.splitPages[i];

                try
                {
                    BarCodeReader reader =
                        new BarCodeReader(filename, readType);
                    // A barcode page starts a new group: the pages gathered so far are named and
                    // stored, then the barcode page becomes the first page of the next group.
                    // Example: with five pages and barcodes on pages 1 and 4, pages 1-3 are named
                    // after page 1's code and pages 4-5 after page 4's code.
                    if (reader.Read())
                    {
                        // if the page preview is empty then that probably means 
                        // that two barcodes are next to each other, so we don't need to
                        // do anything.
                        if (pagePreview.Count != 0)
                        {
                            SplitDocumentNameSelectorDialog inputDlg =
                                new SplitDocumentNameSelectorDialog();
                            inputDlg.DocumentName = barcode;
                            inputDlg.PagePreview = pagePreview;
                            inputDlg.CurrentDocs = currentDocs;
                            inputDlg.BarcodeOptions = true;
                            if (inputDlg.ShowDialog() == DialogResult.Cancel)
                            {
                                data.progressWnd.End();
                                return;
                            }
                            SplitDocumentData splitDocumentData = new SplitDocumentData();
                            splitDocumentData.documentName = inputDlg.DocumentName;
                            inputDlg.Dispose();
                            // Unlike the white-page splitter, the page list is taken from the
                            // dialog's PagePreview rather than from the local list.
                            splitDocumentData.pages = inputDlg.PagePreview;
                            data.splitItems.Add(new SplitDocumentListViewItem(splitDocumentData));

                            pagePreview = new ArrayList();
                        }

                        barcode = reader.GetCodeText();
                        pagePreview.Add(filename);
                    }
                    else
                    {
                        pagePreview.Add(filename);
                    }
                }
                catch (Exception ex)
                {
                    // The page being read when the failure occurred is reported and added to no
                    // group. The loop then continues with the next page.
                    MessageBox.Show(ex.Message.ToString());
                }
            }

            // Do remained files
            if (pagePreview.Count != 0)
            {
                // Pages from the last barcode onward form the final group. Cancelling this dialog
                // drops only that group.
                SplitDocumentNameSelectorDialog inputDlg =
                    new SplitDocumentNameSelectorDialog();
                inputDlg.PagePreview = pagePreview;
                inputDlg.CurrentDocs = currentDocs;
                inputDlg.DocumentName = barcode;
                inputDlg.BarcodeOptions = true;
                if (inputDlg.ShowDialog() == DialogResult.OK)
                {
                    SplitDocumentData splitDocumentData = new SplitDocumentData();
                    splitDocumentData.documentName = inputDlg.DocumentName;
                    inputDlg.Dispose();
                    splitDocumentData.pages = inputDlg.PagePreview;
                    data.splitItems.Add(new SplitDocumentListViewItem(splitDocumentData));
                }
            }

            data.progressWnd.End();
            Cursor.Current = Cursors.Default;
        }
        
        /// <summary>
        /// Merging runs on a thread-pool thread through AsyncMergeDocuments while the progress
        /// window is modal here. The worker fills mergeFilenames, which is returned once the window
        /// closes.
        /// </summary>
        private List<string> SaveSplitDocuments(List<SplitDocumentData> splitDocuments)
        {
            try
            {
                // set cursor to wait
                Cursor.Current = Cursors.WaitCursor;

                List<string> mergeFilenames = new List<string>();
                ProgressWindow progress = new ProgressWindow();
                progress.Text = "Merging";
                Object[] data = new Object[] { splitDocuments, progress, mergeFilenames };
                ThreadPool.QueueUserWorkItem(
                    new WaitCallback(AsyncMergeDocuments), data);
                progress.ShowDialog();

                // Because the worker merges in parallel, the returned paths follow the order in
                // which merges finished, not the order of splitDocuments.
                return mergeFilenames;
            }
            catch (Exception ex)
            {
                // Only exceptions raised on this thread arrive here. The worker catches and logs
                // its own.
                CMSLogger.Logger.Error(ex);
                MessageBox.Show(
                    "An unexpected error occurred while splitting the scan",
                    DomainManager.Instance.Domain,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return new List<string>(0);
            }
            finally
            {
                // reset cursor
                Cursor.Current = Cursors.Default;
            }
        }
        
        //********************************************************************************
        private void AsyncMergeDocuments(Object data)
        {
            // Expects the three-element array built by SaveSplitDocuments: document list, progress
            // callback and result list. Any other shape returns at once without calling End.
            Object[] parms = data as object[];
            if (parms == null || parms.Length != 3)
            {
                return;
            }

            List<SplitDocumentData> splitDocuments =
                parms[0] as List<SplitDocumentData>;
            IProgressCallback progress = parms[1] as IProgressCallback;
            List<string> mergeFilenames = parms[2] as List<string>;
            try
            {
                // set cursor to wait
                Cursor.Current = Cursors.WaitCursor;

                // merge the pages into separate pdfs
                string scanFilename = ScanUtil.Instance.LocalScanFilename(scanInfo);

                progress.Begin(0, splitDocuments.Count);
                // Up to cms.merge.pdf.thread.count documents merge at the same time, four by
                // default. As a result, StepTo can be called with indices out of order.
                Parallel.For(0, splitDocuments.Count, 
                    new ParallelOptions { MaxDegreeOfParallelism = CMSConfigurationSettings.GetConfigInt("cms.merge.pdf.thread.count", 4) }, (i, loopState) =>
                {
                    SplitDocumentData splitDocument = splitDocuments[i];
                    progress.StepTo(i);
                    progress.SetText(string.Format("Merging '{0}'", splitDocument.documentName));
                    // If the merge leaves no file at the returned path, the document is skipped
                    // silently and its page files are kept.
                    string filename = PDFSplitter.Instance.Merge(scanFilename, splitDocument);
                    if (File.Exists(filename))
                    {
                        // The output is renamed to the document name plus the merged file's
                        // extension. Any existing file with that name is deleted first because
                        // File.Move does not overwrite. Two documents with the same name therefore
                        // end up as one file.
                        string newFilename = ScanUtil.Instance.LocalScanMergeFilename(scanInfo,
                            string.Format("{0}{1}", splitDocument.documentName, Path.GetExtension(filename)));
                        if (File.Exists(newFilename))
                        {
                            File.Delete(newFilename);
                        }
                        File.Move(filename, newFilename);
                        // The result is given the scan's creation time and the current time as its
                        // last write time.
                        File.SetCreationTime(newFilename, Scan.Created);
                        File.SetLastWriteTime(newFilename, DateTime.Now);
                        // Iterations run concurrently and List<T> is not thread-safe, so each
                        // addition to the shared result list takes a lock.
                        lock (mergeFilenames)
                        {
                            mergeFilenames.Add(newFilename);
                        }

                        // delete each page so that it won't be imported again when saving split document
                        foreach (string splitPaper in splitDocument.pages)
                        {
                            try
                            {
                                // Each page's same-named .pdf sibling is deleted along with the
                                // page. Deletion failures are ignored so that one locked file does
                                // not stop the merge.
                                string pdf = Path.Combine(Path.GetDirectoryName(splitPaper),
                                    Path.GetFileNameWithoutExtension(splitPaper) + ".pdf");
                                if (File.Exists(pdf))
                                {
                                    File.Delete(pdf);
                                }
                                File.Delete(splitPaper);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // The separator page is deleted only once its group has been merged
                        // successfully. Groups with no whitePage skip this step.
                        if (!string.IsNullOrEmpty(splitDocument.whitePage) &&
                            File.Exists(splitDocument.whitePage))
                        {
                            try
                            {
                                File.Delete(splitDocument.whitePage);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                // A failed iteration comes out of Parallel.For as an AggregateException once the
                // loop stops. Files already moved stay in mergeFilenames.
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                // End is called on every path past the argument checks, including failures.
                progress.End();
                // reset cursor
                Cursor.Current = Cursors.Default;
            }
        }
        
        //********************************************************************************
        private ArrayList ListToArray(List<string> list)
        {
            // Returns a new ArrayList with the same strings in the same order. An empty list gives
            // an empty ArrayList.
            ArrayList result = new ArrayList();
            foreach (string item in list)
            {
                result.Add(item);
            }
            return result;
        }

        //********************************************************************************
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // Save preferences of radio buttons
            manualDetectButton.SavePreferences("scan_split_manual");
            // Preferences are saved whether or not disposing is true, under the same keys that
            // OnLoad reads.
            separatorDetectButton.SavePreferences("scan_whitepage_manual");
            thumbnailDetectButton.SavePreferences("scan_thumbnail_manual");
            barcodeDetectButton.SavePreferences("scan_barcode_manual");

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Stays null until Scan is set.
        /// </summary>
        private CMS.Business.Scanning.ScanInfo scanInfo = null;
        private System.ComponentModel.IContainer components = null;
        
        //********************************************************************************
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplitScanForm));
            this.southPanel = new System.Windows.Forms.Panel();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.centrePanel = new System.Windows.Forms.Panel();
            this.detectionGroup = new System.Windows.Forms.GroupBox();
            this.thumbnailDetectButton = new CMS.Ui.Preference.CMSPreferenceRadioButton();
            this.manualDetectButton = new CMS.Ui.Preference.CMSPreferenceRadioButton();
            this.separatorDetectButton = new CMS.Ui.Preference.CMSPreferenceRadioButton();
            this.barcodeDetectButton = new CMS.Ui.Preference.CMSPreferenceRadioButton();
            this.southPanel.SuspendLayout();
            this.centrePanel.SuspendLayout();
            this.detectionGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // southPanel
            // 
            this.southPanel.Controls.Add(this.acceptButton);
            this.southPanel.Controls.Add(this.cancelButton);
            this.southPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.southPanel.Location = new System.Drawing.Point(0, 52);
            this.southPanel.Name = "southPanel";
            this.southPanel.Size = new System.Drawing.Size(374, 39);
            this.southPanel.TabIndex = 0;
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.Location = new System.Drawing.Point(206, 4);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 0;
            this.acceptButton.Text = "Continue";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(287, 4);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Close";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // centrePanel
            // 
            this.centrePanel.Controls.Add(this.detectionGroup);
            this.centrePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.centrePanel.Location = new System.Drawing.Point(0, 0);
            this.centrePanel.Name = "centrePanel";
            this.centrePanel.Size = new System.Drawing.Size(374, 52);
            this.centrePanel.TabIndex = 17;
            // 
            // detectionGroup
            // 
            this.detectionGroup.Controls.Add(this.barcodeDetectButton);
            this.detectionGroup.Controls.Add(this.thumbnailDetectButton);
            this.detectionGroup.Controls.Add(this.manualDetectButton);
            this.detectionGroup.Controls.Add(this.separatorDetectButton);
            this.detectionGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detectionGroup.Location = new System.Drawing.Point(0, 0);
            this.detectionGroup.Name = "detectionGroup";
            this.detectionGroup.Size = new System.Drawing.Size(374, 52);
            this.detectionGroup.TabIndex = 0;
            this.detectionGroup.TabStop = false;
            this.detectionGroup.Text = "Detection Type";
            // 
            // thumbnailDetectButton
            // 
            this.thumbnailDetectButton.AutoSize = true;
            this.thumbnailDetectButton.Location = new System.Drawing.Point(212, 19);
            this.thumbnailDetectButton.Name = "thumbnailDetectButton";
            this.thumbnailDetectButton.Preferences = null;
            this.thumbnailDetectButton.Size = new System.Drawing.Size(79, 17);
            this.thumbnailDetectButton.TabIndex = 2;
            this.thumbnailDetectButton.Text = "Thumbnails";
            this.thumbnailDetectButton.UseVisualStyleBackColor = true;
            // 
            // manualDetectButton
            // 
            this.manualDetectButton.AutoSize = true;
            this.manualDetectButton.Location = new System.Drawing.Point(146, 19);
            this.manualDetectButton.Name = "manualDetectButton";
            this.manualDetectButton.Preferences = null;
            this.manualDetectButton.Size = new System.Drawing.Size(60, 17);
            this.manualDetectButton.TabIndex = 1;
            this.manualDetectButton.Text = "Manual";
            this.manualDetectButton.UseVisualStyleBackColor = true;
            // 
            // separatorDetectButton
            // 
            this.separatorDetectButton.AutoSize = true;
            this.separatorDetectButton.Checked = true;
            this.separatorDetectButton.Location = new System.Drawing.Point(11, 19);
            this.separatorDetectButton.Name = "separatorDetectButton";
            this.separatorDetectButton.Preferences = null;
            this.separatorDetectButton.Size = new System.Drawing.Size(129, 17);
            this.separatorDetectButton.TabIndex = 0;
            this.separatorDetectButton.TabStop = true;
            this.separatorDetectButton.Text = "Auto Separation Page";
            this.separatorDetectButton.UseVisualStyleBackColor = true;
            // 
            // barcodeDetectButton
            // 
            this.barcodeDetectButton.AutoSize = true;
            this.barcodeDetectButton.Location = new System.Drawing.Point(297, 19);
            this.barcodeDetectButton.Name = "barcodeDetectButton";
            this.barcodeDetectButton.Preferences = null;
            this.barcodeDetectButton.Size = new System.Drawing.Size(65, 17);
            this.barcodeDetectButton.TabIndex = 3;
            this.barcodeDetectButton.Text = "Barcode";
            this.barcodeDetectButton.UseVisualStyleBackColor = true;
            // 
            // SplitScanForm
            // 
            this.AcceptButton = this.acceptButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(374, 91);
            this.Controls.Add(this.centrePanel);
            this.Controls.Add(this.southPanel);
            this.Icon = global::CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "SplitScanForm";
            this.Text = "{0} - Split Scan - Method";
            this.southPanel.ResumeLayout(false);
            this.centrePanel.ResumeLayout(false);
            this.detectionGroup.ResumeLayout(false);
            this.detectionGroup.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel southPanel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.Panel centrePanel;
        private System.Windows.Forms.GroupBox detectionGroup;
        /// <summary>
        /// The four radio buttons share detectionGroup, so checking one unchecks the others.
        /// acceptButton_Click tests them in the order separator, manual, thumbnail, barcode.
        /// </summary>
        private CMS.Ui.Preference.CMSPreferenceRadioButton thumbnailDetectButton;
        private CMS.Ui.Preference.CMSPreferenceRadioButton manualDetectButton;
        private CMS.Ui.Preference.CMSPreferenceRadioButton separatorDetectButton;
        private CMS.Ui.Preference.CMSPreferenceRadioButton barcodeDetectButton;
        #endregion
    }
}
