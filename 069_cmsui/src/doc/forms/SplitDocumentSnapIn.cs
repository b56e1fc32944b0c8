/*
 * Splits the first selected PDF into several new archive documents. DoSplit copies the downloaded
 * PDF to a temporary file, renders page images into a temporary folder on a thread-pool thread
 * while a progress window is shown, and lets the user group the pages in ScanThumbnailForm. Each
 * group is then merged on worker threads into a Merges subfolder under a name picked by
 * LocalScanMergeFilename, and each merged file is imported next to the original and announced with
 * a create notification. SetDocuments must supply the selection before the menu click or Invoke,
 * and temporary files are deleted whether the split succeeds, is cancelled or fails.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using CMS.Business.Doc;
using CMS.Archive;
using CMS.Business.PDF;
using CMS.Config;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Controls;

using System.Threading;
using System.Threading.Tasks;
using Aspose.Pdf;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Notification;
using CMS.Ui.Desktop;
using CMS.Ui.Scanning.Wizard;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using File = System.IO.File;
using Directory = System.IO.Directory;
using Path = System.IO.Path;
using CMS.Ui.Doc.Controller;
using SearchOption = System.IO.SearchOption;
using CMS.Ui.SnapIn;

namespace CMS.Ui.Doc.Forms
{
   public class SplitDocumentSnapIn
      : ExplorerDocumentMenuCommand
      , IEditDocumentSnapIn
   {
      /// <summary>
      /// Set by SetDocuments; only the first entry is split, and with null or empty input DoSplit
      /// does nothing.
      /// </summary>
      private List<IDocumentInfo> documentInfos = null;

      /// <summary>
      /// Holds every merge file name handed out by LocalScanMergeFilename, compared without case;
      /// it is an instance field not cleared in this class, so names from earlier splits on the
      /// same instance stay reserved.
      /// </summary>
      private readonly HashSet<string> claimedMergeFilenames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

      /// <summary>
      /// Initializes a new instance of the SplitDocumentSnapIn class.
      /// </summary>
      public SplitDocumentSnapIn()
      {
         this.Text = "Split...";
      }

      public int Group
      {
         get { return 1; }
      }

      public string IconName
      {
         get { return String.Empty; }
      }

      public int Importance
      {
         get { return 2; }
      }

      public string Product
      {
         get { return "Edit"; }
      }

      public string Title
      {
         get { return "Split"; }
      }

      /// <param name="documents">Documents collection.</param>
      public void SetDocuments(List<IDocumentInfo> documents)
      {
         documentInfos = documents;
      }

      /// <param name="e">Event data.</param>
      protected override void OnClick(EventArgs e)
      {
         base.OnClick(e);

         DoSplit();
      }

      /// <param name="userInfo">User information.</param>
      /// <param name="mdiParent">Parent form.</param>
      /// <returns>Success of operation.</returns>
      public bool Invoke(IUserInfo userInfo, Form mdiParent)
      {
         DoSplit();
         // Always reports success; failures inside DoSplit are only logged.
         return true;
      }

      /// <summary>
      /// Split document.
      /// </summary>
      protected void DoSplit()
      {
         if (documentInfos == null || documentInfos.Count == 0)
         {
            return;
         }

         IDocumentInfo docInfo = documentInfos[0];

         // Threshold in bytes, default 10,000,000; values below 100,000 are replaced by 1,000,000.
         // The message shows whole megabytes by integer division, so 10,000,000 shows 10 and
         // 1,500,000 shows 1.
         int warningSize = CMSConfigurationSettings.GetConfigInt("cms.pdf.split.warning.size", 10000000);
         if(warningSize < 100000)
         {
            warningSize = 1000000;
         }
         
         // Only the size recorded in the archive is compared, and Cancel stops before any
         // download.
         if (docInfo.Size > warningSize)
         {
            DialogResult continueDialog =
            MessageBox.Show(
               string.Format("Splitting documents greater than {0}Mb may have performance issues.\r\nPlease click Ok if you wish to continue with splitting file.", 
                            warningSize / 1000000), "Split PDF", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

            if (continueDialog == DialogResult.Cancel)
            {
               return;
            }
         }
         

         string sourcePath = DocumentController.DownloadDocument(docInfo, null);
         
         // The PDF is worked on through a temporary copy, and tempDir is a randomly named folder
         // path for the page images and the merges.
         string scanFilename = FileSystemLayer.GetTempFileName(".pdf");
         string tempDir = FileSystemLayer.GetTempPath(FileSystemLayer.GetRandomFileName());

         try
         {
            FileSystemLayer.FileCopy(sourcePath, scanFilename);
            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + scanFilename + "'");

            Aspose.Pdf.Document doc = new Aspose.Pdf.Document(scanFilename);

            string extension = FileSystemLayer.GetExtension(docInfo.Name);

            AsposeLicenceHelper.SetLicences();

            // generate thumbnails
            ProgressWindow pw = new ProgressWindow();
            pw.Text = "Extracting Thumbnails";

            // The order progress window, source file, target folder must match the unpacking in
            // ExtractThumbnails.
            object[] param = new object[] { pw, scanFilename, tempDir };

            ThreadPool.QueueUserWorkItem(ExtractThumbnails, param);

            // ShowDialog holds the UI thread here while the queued work reports its progress
            // through the same window; the page files are read only after it returns.
            pw.ShowDialog();

            // Only top-level files of tempDir are taken as pages; the Merges subfolder is created
            // later.
            List<string> scanPages = new List<string>(System.IO.Directory.GetFiles(tempDir));

            ScanThumbnailForm scanForm = new ScanThumbnailForm();
            
            scanForm.SplitPages = new System.Collections.ArrayList(scanPages);
            scanForm.StartPosition = FormStartPosition.CenterScreen;
            DialogResult result = scanForm.ShowDialog(DesktopMdiParent.Instance.MdiParent);
            // Cancel returns inside the try, so the finally block still removes the temporary copy
            // and the page images.
            if (result == DialogResult.Cancel)
            {
               return;
            }

            List<SplitDocumentData> splitDocuments = scanForm.SplitDocumentData;

            List <String> mergeFilenames = new List<string>();

            pw = new ProgressWindow();
            pw.Text = "Merging";
            // Five items in this exact order; AsyncMergeDocuments returns without merging if the
            // array has any other length.
            object[] mergeParams = new object[] { splitDocuments, pw, mergeFilenames, scanFilename, tempDir };

            ThreadPool.QueueUserWorkItem(AsyncMergeDocuments, mergeParams);

            pw.ShowDialog();
            // mergeFilenames is filled in the order merges finish, so new documents are imported
            // in completion order rather than in group order.
            foreach(string mergeFile in mergeFilenames)
            {
               // Each merged file is imported with the original's file system, info and folder
               // ids, named after the merge file, and the create notification lets open views show
               // it.
               IDocumentInfo newDocInfo = DocumentController.Import(docInfo.FSID, docInfo.InfoID, docInfo.FolderID, System.IO.Path.GetFileName(mergeFile), mergeFile, null);

               EventSinkResponse.Instance.Respond(
                              new LocalObjectEventArgs(
                                 NotificationClass.DOCUMENT,
                                 NotificationType.CREATE,
                                 newDocInfo));

            }

         }
         catch (Exception e)
         {
            // Errors are logged only; the user gets no message here.
            CMSLogger.Logger.Error(e);
         }
         finally
         {
            // delete scan file
            FileSystemLayer.TryDeleteIfExists(scanFilename);

            // delete temp files
            string[] allfiles = Directory.GetFiles(tempDir, "*.*", SearchOption.AllDirectories);
            // Files are removed from tempDir and all its subfolders, including merged files
            // already imported; the folders themselves stay.
            foreach (string file in allfiles)
            {
               FileSystemLayer.TryDeleteIfExists(file);
            }
         }
      }

      private void AsyncMergeDocuments(object data)
      {
         object[] param = data as object[];
         // Only the count is checked; the casts below yield null for items of the wrong type.
         if(param == null || param.Length != 5)
         {
            return;
         }

         List<SplitDocumentData> splitDocuments = param[0] as List<SplitDocumentData>;
         IProgressCallback progress = param[1] as IProgressCallback;
         List<string> mergeFilenames = param[2] as List<string>;
         string scanFilename = param[3] as string;
         string tempDir = param[4] as string;

         try
         {
            Cursor.Current = Cursors.WaitCursor;
            progress.Begin(0, splitDocuments.Count);


            // At most cms.merge.pdf.thread.count groups (default 4) are merged at a time; StepTo
            // is called from several threads, so progress may move out of order.
            Parallel.For(0, splitDocuments.Count,
               new ParallelOptions
               {
                  MaxDegreeOfParallelism = CMSConfigurationSettings.GetConfigInt("cms.merge.pdf.thread.count", 4)
               },
              (i, loopState) =>
               {
                  SplitDocumentData splitData = splitDocuments[i];
                  progress.StepTo(i);
                  progress.SetText(string.Format("Merging '{0}'", splitData.documentName));
                  // Merge builds the group from the scan copy and returns a temporary path; when
                  // no file exists there, the group is skipped and nothing is imported for it.
                  string tmp = Scanning.Wizard.PDFSplitter.Instance.Merge(scanFilename, splitData);
                  if (File.Exists(tmp))
                  {

                     // The result is named after the group's document name plus the extension of
                     // the merge output, and LocalScanMergeFilename makes that name unique within
                     // Merges.
                     string file = LocalScanMergeFilename(tempDir, string.Format("{0}{1}", splitData.documentName, System.IO.Path.GetExtension(tmp)));
                     if (File.Exists(file))
                     {
                        File.Delete(file);
                     }

                     File.Move(tmp, file);
                     File.SetCreationTime(file, DateTime.Now);
                     File.SetLastWriteTime(file, DateTime.Now);

                     // The lock is needed because List<string> does not support concurrent Add
                     // from the parallel workers.
                     lock (mergeFilenames)
                     {
                        mergeFilenames.Add(file);
                     }

                     // Each page file of the group is deleted along with a .pdf of the same base
                     // name beside it; failures are ignored so one locked file does not stop the
                     // loop.
                     foreach (string oldFile in splitData.pages)
                     {
                        try
                        {
                           string oldTemp = Path.Combine(Path.GetDirectoryName(oldFile),
                                                           Path.GetFileNameWithoutExtension(oldFile) + ".pdf");
                           if (File.Exists(oldTemp))
                           {

                              File.Delete(oldTemp);
                           }

                           File.Delete(oldFile);
                        }
                        catch (Exception)
                        {

                        }

                     }

                     // The group's white page file, if any, is deleted the same way.
                     if (!string.IsNullOrEmpty(splitData.whitePage) && File.Exists(splitData.whitePage))
                     {
                        try
                        {
                           File.Delete(splitData.whitePage);

                        }
                        catch (Exception)
                        {

                        }

                     }
                  }
               }
               );
         }
         catch (Exception exc)
         {
            // An exception from any worker is logged here as one error, and groups merged before
            // it stay in mergeFilenames.
            CMSLogger.Logger.Error(exc);
         }
         finally
         {
            progress.End();
            Cursor.Current = Cursors.Default;
         }
      }
      /// <summary>
      /// For name "Invoice.pdf" with Merges\Invoice.pdf already taken, the loop tries "Invoice Copy
      /// 1.pdf", then "Invoice Copy 2.pdf", and so on; a name counts as taken if it exists on disk
      /// or was claimed before.
      /// </summary>
      private string LocalScanMergeFilename(string tempDir, string name)
      {
         string file;
         string prefix;
         string ext;
         int offset = 1;
         string newDir = LocalScanMergeDirectoryName(tempDir);

         file = string.Format(@"{0}\{1}", newDir, name);
         ext = System.IO.Path.GetExtension(name);
         prefix = System.IO.Path.GetFileNameWithoutExtension(name);

         // The lock serialises name picking across parallel merges, and each picked name is
         // recorded so no two threads can pick the same name.
         lock (this)
         {
            while (File.Exists(file) || claimedMergeFilenames.Contains(file))
            {
               file = string.Format(@"{0}\{1} Copy {2}{3}", newDir, prefix, offset++, ext);
            }

            claimedMergeFilenames.Add(file);
         }

         return file;
      }

      private string LocalScanMergeDirectoryName(string tempDir)
      {
         string newDir = string.Format(@"{0}\Merges", tempDir);
         // Called from parallel workers; Directory.CreateDirectory does nothing when the folder
         // already exists, so a folder created by another worker in between raises no error.
         if (!Directory.Exists(newDir))
         {
            Directory.CreateDirectory(newDir);
         }

         return newDir;
      }

      private void ExtractThumbnails(object threadState)
      {
         Cursor.Current = Cursors.WaitCursor;

         object[] parms = threadState as object[];

         if(parms == null)
         {
            return;
         }

         IProgressCallback progress = parms[0] as IProgressCallback;
         string sourcePath = parms[1] as string;
         string targetDirectory = parms[2] as string;

         // Missing or wrongly typed parameters return without rendering any page, leaving tempDir
         // with no pages for the form.
         if (progress == null || sourcePath == null || targetDirectory == null)
         {
            return;
         }

         // Writes the page images into targetDirectory and reports through progress.
         PDFImageParser.Instance.ParseAsPDF(sourcePath, targetDirectory, progress);
      }
      #region IDocumentSnapIn Members

      /// <param name="documents">List of documents.</param>
      /// <param name="userInfo">User information.</param>
      /// <returns>Result.</returns>
      public bool IsSupported(List<CMS.Business.Doc.IDocumentInfo> documents, IUserInfo userInfo)
      {
         // Every selected document must be a PDF; an empty list passes.
         foreach (var item in documents)
         {
            if (!DocumentTypeManager.Instance.IsDocumentType(item.Name, DocumentExtension.PDF))
               return false;
         }

         return true;
      }

      #endregion
   }
}
