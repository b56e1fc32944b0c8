/*
 * Menu commands for a scan tree view: creating scans from the scanner or from existing files,
 * splitting and re-splitting a scan, reassigning, renaming and deleting scans. Each command reads
 * the current selection of the shared innerTreeView, and the node Tag decides what it acts on: a
 * user for create and import, a ScanInfo for most other commands, a ScanExtract for renaming a
 * split piece. Create and import fill a ScanState and queue ImportScans on the thread pool, then
 * show a modal ProgressWindow that the worker drives. Split does the same with DownloadScan when
 * the scan has no local copy. Commands that change server records raise local CREATE, UPDATE or
 * DELETE notifications through EventSinkResponse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Scanning;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Archive.Util;
using CMS.Ui.Desktop;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using DevExpress.XtraTreeList.Nodes;

namespace CMS.Ui.Scanning.MenuCommands
{
    /// <summary>
    /// Base class for all Menu Commands
    /// </summary>
    public abstract class BaseMenuCommandEx: CMSMenuCommand
    {
        /// <summary>
        /// The tree view whose current selection every command reads; commands act on the Tag of
        /// the selected nodes.
        /// </summary>
        protected Scanning.TreeListView.ScanTreeListView innerTreeView = null;
        /// <summary>
        /// Constructor
        /// </summary>
        public BaseMenuCommandEx(Scanning.TreeListView.ScanTreeListView innerTreeView)
        {
            this.innerTreeView = innerTreeView;
        }

        /// <summary>
        /// Worker body for create and import. For each path it builds a ScanInfo, uploads the file,
        /// creates the scan record and, if requested, deletes the source file. A failure on one
        /// file is reported and logged, and the loop moves on to the next file. For example, with
        /// three files where the second cannot be read, the user sees one error, the first and
        /// third are created, and two CREATE notifications are sent.
        /// </summary>
        protected void ImportScans(object threadState)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Both callers in this file pass a ScanState as the thread-pool state object.
            ScanState state = threadState as ScanState;

            // The range is 0 to Count, and StepTo(i) is called before item i is processed. For
            // three files the bar therefore moves through 0, 1 and 2.
            state.progress.Begin(0, state.scans.Count);
            // Holds only the scans whose records were created. It is read in the finally block, so
            // notifications still go out after an abort or an error.
            List<ScanInfo> scansUploaded = new List<ScanInfo>(state.scans.Count);
            try
            {
                for (int i = 0; i < state.scans.Count; i++)
                {
                    // The ArrayList holds objects; every entry placed in it by the callers is a
                    // file path string.
                    string scan = state.scans[i] as string;

                    state.progress.SetText(string.Format("Importing {0}", FileSystemLayer.GetFileName(scan)));
                    state.progress.StepTo(i);

                    // Abort is checked once per file, before its upload starts, so a file already
                    // uploading is finished first. The return still passes through finally, so
                    // scans created so far get their notifications.
                    if (state.progress.IsAborting)
                    {
                        state.progress.End();
                        return;
                    }
                    try
                    {
                        // The record starts with the invalid-id placeholder and the bare file
                        // name. CreateScan takes it by ref, so the server's version of the record
                        // replaces it.
                        ScanInfo scanInfo = new ScanInfo(ScanInfo.INVALID_SCAN_ID,
                                   FileSystemLayer.GetFileName(scan));
                        scanInfo.Creator = Authentication.Instance.LoggedOnUser;
                        scanInfo.User = state.userInfo;
                        // Creation time and size are read from the local file before it is
                        // uploaded or deleted.
                        scanInfo.Created = File.GetCreationTimeUtc(scan);
                        scanInfo.Size = new FileInfo(scan).Length;

                        // A new transfer client is made for each file. The context returned by
                        // Upload is handed to CreateScan, which ties the uploaded content to the
                        // new record.
                        Business.Doc.Transfer.FileTransferClient ftc = new Business.Doc.Transfer.FileTransferClient(false);

                        Business.Doc.Transfer.IFileTransferContext context =
                            ftc.Upload(scan, null);
                        BusinessAdapter.Instance.Scan.CreateScan(ref scanInfo,
                            context, Authentication.Instance.LoggedOnUser);
                        // A scan is added only after CreateScan returns without an exception, so
                        // failed files produce no notification.
                        scansUploaded.Add(scanInfo);


                        // The source is removed only after its record exists. Attributes are reset
                        // to Normal first so that a read-only file can still be deleted.
                        if (state.cleanOnUpload)
                        {
                            File.SetAttributes(scan, FileAttributes.Normal);
                            FileSystemLayer.DeleteIfExists(scan);
                        }
                    }
                    catch (Business.Doc.Exceptions.DocumentReadException docEx)
                    {
                        // A document read failure is shown and logged, and the import continues
                        // with the next file.
                        MessageBox.Show(string.Format("Failed to read file '{0}'. Please make sure you have adequate read permissions on the document.",
                                Path.GetFileName(scan)),
                                 string.Format("{0} - Upload Scan", DomainManager.Instance.Domain),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);

                        CMSLogger.Logger.Error(docEx);
                    }
                    catch (UnauthorizedAccessException authEx)
                    {
                        // Access denied on the source file is reported the same way and does not
                        // stop the batch.
                        MessageBox.Show(string.Format("Failed to read file '{0}'. You do not have adequate permissions to access this file.",
                                Path.GetFileName(scan)),
                                 string.Format("{0} - Upload Scan", DomainManager.Instance.Domain),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        CMSLogger.Logger.Error(authEx);
                    }
                    catch (Exception ex)
                    {
                        // Any other per-file failure gets a generic message; the remaining files
                        // are still processed.
                        MessageBox.Show("An unexpected problem occurred while attempting to upload the scan",
                                string.Format("{0} - Upload Scan", DomainManager.Instance.Domain),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        CMSLogger.Logger.Error(ex);
                    }
                }

                // Stores the folder of the first path for later imports. This line runs only when
                // the loop finishes, because an abort returns before it.
                ImportExistingLocation.Location = System.IO.Path.GetDirectoryName(state.scans[0] as String);
            }
            catch (Exception e)
            {
                // Catches failures outside the per-file handling, such as the progress calls
                // themselves.
                CMSLogger.Logger.Error(e);
                MessageBox.Show("An unexpected problem occurred while attempting to upload the scan",
                                DomainManager.Instance.Domain,
                               MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Placed in finally so the progress is ended on every path, including abort and
                // errors.
                state.progress.End();

                // Notifications are sent once, in a batch, after the loop rather than as each file
                // completes.
                SendScanCreateNotifications(scansUploaded);

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Raises one SCAN CREATE event for each scan, in list order; an empty list sends nothing.
        /// An exception stops the remaining events but is only logged, so the caller's finally
        /// block completes.
        /// </summary>
        protected void SendScanCreateNotifications(List<ScanInfo> scans)
        {
            try
            {
                foreach (ScanInfo scanInfo in scans)
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.SCAN, NotificationType.CREATE, scanInfo));
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }
    }


    /// <summary>
    /// Carries the data for one import from the click handler to ImportScans through the
    /// thread-pool state object: the owning user, the file paths, the progress sink and the
    /// delete-after-upload choice.
    /// </summary>
    public class
        ScanState
    {
        public Business.User.IUserInfo userInfo = null;
        public ArrayList scans = null;
        public IProgressCallback progress = null;
        /// <summary>
        /// When true, each source file is deleted right after its scan record is created.
        /// </summary>
        public bool cleanOnUpload = false;
    }

    /// <summary>
    /// Creates a new scan menu command
    /// </summary>
    public class CreateScanMenuCommandEx: BaseMenuCommandEx
    {
        /// <summary>
        /// Command for acquiring a new document from the scanner and uploading it as a scan for the
        /// selected user.
        /// </summary>
        public CreateScanMenuCommandEx(Scanning.TreeListView.ScanTreeListView innerTreeView): base(innerTreeView)
        {
            this.Text = "New Scan...";
            this.ImageIndex = CMSImageList.Instance.ImportScan;
        }

        /// <summary>
        /// Occurs when the menu command has been clicked
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick (e);

            // The command needs a selection whose first node carries a user; any other selection
            // does nothing.
            if (innerTreeView.Selection.Count == 0)
                return;

            // Get the user
            TreeListNode selectedNode = innerTreeView.Selection[0];

            if (selectedNode == null || !(selectedNode.Tag is Business.User.IUserInfo) )
                return;

            Business.User.IUserInfo userInfo = selectedNode.Tag as Business.User.IUserInfo;

            // Only a setting that converts to true lets the command go on; a missing or empty
            // value counts as off.
            string useScanner = Config.CMSConfigurationSettings.AppSettings["cms.use.scanner"];
            if (useScanner == null  || useScanner.Length == 0 || Convert.ToBoolean(useScanner) == false)
            {
                MessageBox.Show("The scanner facility has not been installed. If a scanner is available to this computer contact Technical Support for this feature to be enabled.",
                                DomainManager.Instance.Domain + " - Create New Scan",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The dialog produces the path of the scanned document through ScannedDocument;
            // cancelling it ends the command.
            Controls.Archive.Util.ScanDocumentImportDialog import = new Controls.Archive.Util.ScanDocumentImportDialog();
            if (import.ShowDialog(DesktopMdiParent.Instance.MdiParent) == DialogResult.Cancel)
                return;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                ProgressWindow form = new ProgressWindow();
                form.Text = DomainManager.Instance.Domain + " - Importing";

                // A single-file batch. cleanOnUpload is set to true, so the scanned file is
                // removed once it has been uploaded.
                ScanState state = new ScanState();
                state.userInfo = userInfo;
                state.scans = new ArrayList(1);
                state.scans.Add(import.ScannedDocument);
                state.progress = form;
                state.cleanOnUpload = true;

                // The work is queued before ShowDialog, because ShowDialog blocks this thread
                // until the window closes. The worker reports to the same form through
                // state.progress.
                ThreadPool.QueueUserWorkItem(new WaitCallback(
                    this.ImportScans), state);

                form.ShowDialog();
            }
            catch (Exception ex)
            {
                // This handler covers only setup and showing the dialog; errors inside the worker
                // are handled in ImportScans.
                CMSLogger.Logger.Error(ex);

                Cursor.Current = Cursors.Default;

                MessageBox.Show("Failed to Import the scan(s).",
                    DomainManager.Instance.Domain + " - Import Scans",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }

    /// <summary>
    /// Creates a file import menu command
    /// </summary>
    public class ImportScanMenuCommandEx: BaseMenuCommandEx
    {
        /// <summary>
        /// Command for uploading one or more existing scan files from disk for the selected user.
        /// </summary>
        public ImportScanMenuCommandEx(Scanning.TreeListView.ScanTreeListView innerTreeView): base(innerTreeView)
        {
            this.Text = "Existing Scan...";
            this.ImageIndex = CMSImageList.Instance.ImportScan;
        }

        /// <summary>
        /// Occurs when the menu command has been clicked
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick (e);

            if (innerTreeView.Selection.Count == 0)
                return;

            // Get the user
            TreeListNode selectedNode = innerTreeView.Selection[0];

            if (selectedNode == null || !(selectedNode.Tag is Business.User.IUserInfo) )
                return;

            Business.User.IUserInfo userInfo = selectedNode.Tag as Business.User.IUserInfo;

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = DomainManager.Instance.Domain + " - Import Scans";
            dialog.Multiselect = true;

            // Falls back to an empty string. The dialog's initial folder is used only when the
            // configured folder actually exists.
            string directory = CMSConfigurationSettings.GetConfigString("cms.scan.import.location", String.Empty);

            if (!String.IsNullOrEmpty(directory) && Directory.Exists(directory))
            {
                dialog.InitialDirectory = directory;
            }

            dialog.CheckFileExists = true;
            dialog.CheckPathExists = true;

            StringBuilder builder = new StringBuilder();
            // A single filter entry that shows TIFF, PDF and JPEG files together.
            builder.Append("Scan Files(*.tif;*.pdf;*.jpg)|*.tif;*.pdf;*.jpg");

            dialog.Filter = builder.ToString();

            if (dialog.ShowDialog() == DialogResult.Cancel)
                return;

            // Guards against an OK result with no file names, which would leave ImportScans with
            // an empty list.
            if (dialog.FileNames.Length == 0)
                return;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                ProgressWindow form = new ProgressWindow();
                form.Text = DomainManager.Instance.Domain + " - Importing";

                ScanState state = new ScanState();
                state.userInfo = userInfo;
                // All chosen paths are copied in the order the dialog returns them; the folder of
                // the first one is stored after the import.
                state.scans = new ArrayList(dialog.FileNames);
                // The user is asked once for the whole batch, and the answer applies to every
                // file.
                state.cleanOnUpload = MessageBox.Show("Would you like to delete the original scan document?",
                    DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                state.progress = form;

                ThreadPool.QueueUserWorkItem(new WaitCallback(
                    this.ImportScans), state);

                form.ShowDialog();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);

                Cursor.Current = Cursors.Default;

                MessageBox.Show("Failed to Import the scan(s).",
                    DomainManager.Instance.Domain + " - Import Scans",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }

    /// <summary>
    /// Creates a split scan menu command
    /// </summary>
    public class SplitScanMenuCommandEx: BaseMenuCommandEx
    {
        /// <summary>
        /// Visibility is decided once, from the selection count at construction time.
        /// </summary>
        public SplitScanMenuCommandEx(Scanning.TreeListView.ScanTreeListView innerTreeView): base(innerTreeView)
        {
            this.Text = "Split Scan...";
            this.ImageIndex = CMSImageList.Instance.ImportScan;
            this.Visible = innerTreeView.Selection.Count == 1;
        }

        /// <summary>
        /// Occurs when the menu command has been clicked
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick (e);

            // Splitting works on exactly one selected node.
            if (innerTreeView.Selection.Count != 1)
                return;

            // Get the scan
            TreeListNode selectedNode = innerTreeView.Selection[0];

            if (selectedNode == null)
                return;

            // The as-cast yields null when the node holds something other than a ScanInfo.
            ScanInfo scan = selectedNode.Tag as ScanInfo;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // The local copy is used when it exists; a download is started only when it is
                // missing.
                string scanFile = ScanUtil.Instance.LocalScanFilename(scan);
                if (!FileSystemLayer.FileExists(scanFile))
                {
                    // Asks the server for the location of the scan's document, which becomes the
                    // download source.
                    string scanServerFile = BusinessAdapter.Instance.Scan.GetScanDocument(scan);

                    ProgressWindow progressWindow = new ProgressWindow();
                    progressWindow.Style = ProgressBarStyle.Marquee;
                    progressWindow.Text = "Downloading Scan";

                    // The array order must match what DownloadScan reads: index 0 is the progress,
                    // 1 the local path, 2 the remote path.
                    object[] args = new object[] { progressWindow, scanFile, scanServerFile };

                    // The worker downloads while the marquee progress window blocks here modally.
                    ThreadPool.QueueUserWorkItem(
                        new WaitCallback(this.DownloadScan), args);

                    progressWindow.ShowDialog();
                }
                // Checked again because DownloadScan only logs its errors, so the presence of the
                // file is the only sign that the download worked.
                if (!FileSystemLayer.FileExists(scanFile))
                {
                    MessageBox.Show(
                        "It was not possible to download the file at this time. Please contact a member of technical support.",
                        DomainManager.Instance.Domain + " - Download",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The split form is shown modeless and owned by the MDI parent. Its Text acts as a
                // format string that receives the domain name.
                Scanning.Wizard.SplitScanForm form = new Scanning.Wizard.SplitScanForm();
                form.Scan = scan;

                form.Text = string.Format(form.Text, DomainManager.Instance.Domain);

                form.StartPosition = FormStartPosition.CenterScreen;
                form.Show(DesktopMdiParent.Instance.MdiParent);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Worker that downloads one file using the three-element array built by the split command,
        /// reporting to the callback.
        /// </summary>
        protected void DownloadScan(object threadState)
        {
            object[] array = threadState as object[];
            IProgressCallback callback = array[0] as IProgressCallback;
            string localFile = array[1] as string;
            string remoteFile = array[2] as string;

            try
            {
                // Begin is called with no range, which suits the marquee style set by the caller.
                callback.Begin();

                Business.Doc.Transfer.FileTransferClient ftc = new Business.Doc.Transfer.FileTransferClient(false);
                ftc.Download(localFile, remoteFile, callback);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
            finally
            {
                // The callback is ended whether or not the download succeeded.
                callback.End();
            }
        }
    }

    /// <summary>
    /// Creates a re-split scan menu command
    /// </summary>
    public class RedoSplitScanMenuCommandEx: BaseMenuCommandEx
    {
        /// <summary>
        /// Command for discarding a scan's split output and starting the split again.
        /// </summary>
        public RedoSplitScanMenuCommandEx(Scanning.TreeListView.ScanTreeListView innerTreeView): base(innerTreeView)
        {
            this.Text = "Re-split Scan...";
            this.ImageIndex = CMSImageList.Instance.ImportScan;
            this.Visible = innerTreeView.Selection.Count == 1;
        }

        /// <summary>
        /// Occurs when the menu command has been clicked
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick (e);

            if (innerTreeView.Selection.Count != 1)
                return;

            // Get the scan
            TreeListNode selectedNode = innerTreeView.Selection[0];

            if (selectedNode == null)
                return;

            ScanInfo scan = selectedNode.Tag as ScanInfo;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Only files directly inside the extract directory are listed.
                string[] scanExtracts = Directory.GetFiles(ScanUtil.Instance.LocalScanExtractDirectoryName(scan));

                // Delete All the files that were created from this scan.
                foreach (string scanFile in scanExtracts)
                {
                    try
                    {
                        // Each delete failure is ignored so the remaining files are still
                        // attempted.
                        File.Delete(scanFile);
                    }
                    catch (Exception) {}
                }

                try
                {
                    // A non-recursive delete that fails if anything is left in the directory; that
                    // failure is ignored and the split still starts.
                    System.IO.Directory.Delete(ScanUtil.Instance.LocalScanExtractDirectoryName(scan));
                }
                catch (Exception) {}

                // A fresh split command is built over the same tree view and triggered with
                // OnForceClick. It repeats the local-file check and download before opening the
                // split form.
                SplitScanMenuCommandEx import = new SplitScanMenuCommandEx(innerTreeView);
                import.OnForceClick();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }

    /// <summary>
    /// Creates a reassign scan menu command
    /// </summary>
    public class ReassignScanMenuCommandEx: BaseMenuCommandEx
    {
        /// <summary>
        /// Command for moving the selected scans to another user chosen in a dialog.
        /// </summary>
        public ReassignScanMenuCommandEx(Scanning.TreeListView.ScanTreeListView innerTreeView): base(innerTreeView)
        {
            this.Text = "Reassign Scan...";
            this.ImageIndex = CMSImageList.Instance.ImportScan;
        }

        /// <summary>
        /// Occurs when the menu command has been clicked
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick (e);

            if (innerTreeView.Selection.Count == 0)
                return;

            // Only the first node's type is checked here; the loop below filters the rest.
            if (!(innerTreeView.Selection[0].Tag is ScanInfo))
                return;

            Scanning.Util.ReassignScanForm form = new Scanning.Util.ReassignScanForm();
            form.StartPosition = FormStartPosition.CenterParent;

            if (form.ShowDialog() == DialogResult.Cancel)
                return;

            // Every selected node holding a ScanInfo is collected; nodes of other kinds are
            // skipped.
            List<ScanInfo> scanInfos = new List<ScanInfo>();

            // Obtain the scans
            foreach (TreeListNode item in innerTreeView.Selection)
            {
                if (item.Tag is ScanInfo)
                    scanInfos.Add(item.Tag as ScanInfo);
            }

            // Get the user.
            Business.User.IUserInfo user = form.User;

            // Reassign the document
            for (int i = 0; i < scanInfos.Count; i++)
            {
                ScanInfo scanInfo = scanInfos[i];

                // Scans already owned by the chosen user are skipped, comparing users by ID.
                if (scanInfo.User.ID == user.ID)
                    continue;

                try
                {
                    // Each scan is updated on its own. A failure shows a message and the loop goes
                    // on to the next scan.
                    scanInfo.User = user;
                    BusinessAdapter.Instance.Scan.UpdateScan(ref scanInfo, Authentication.Instance.LoggedOnUser);

                    // One UPDATE notification is raised per scan whose update succeeded.
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(
                        NotificationClass.SCAN, NotificationType.UPDATE, scanInfo));
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    MessageBox.Show("An unexpected problem occurred while attempting to reassign this Scan",
                        string.Format("{0} - Reassign Scan", DomainManager.Instance.Domain),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
    }

    /// <summary>
    /// Creates a rename scan menu command
    /// </summary>
    public class RenameScanMenuCommandEx: BaseMenuCommandEx
    {
        /// <summary>
        /// The command is enabled only when exactly one node is selected at construction.
        /// </summary>
        public RenameScanMenuCommandEx(Scanning.TreeListView.ScanTreeListView innerTreeView): base(innerTreeView)
        {
            this.Text = "Rename Scan...";
            this.ImageIndex = CMSImageList.Instance.ImportScan;
            this.Enabled = innerTreeView.Selection.Count == 1;
        }

        /// <summary>
        /// Occurs when the menu command has been clicked
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);

            if (innerTreeView.Selection.Count != 1)
                return;

            TreeListNode selectedNode = innerTreeView.Selection[0];

            if (selectedNode == null)
                return;

            try
            {
                // A ScanInfo is renamed through the server; a ScanExtract is renamed as a local
                // file. Any other Tag does nothing.
                if (selectedNode.Tag as ScanInfo != null)
                {
                    // Obtain a unique document name.
                    Controls.Archive.Util.RenameDocumentNameSelectorDialog form =
                        new Controls.Archive.Util.RenameDocumentNameSelectorDialog();

                    form.ForceDifferentName = true;

                    form.StartPosition =
                        FormStartPosition.CenterScreen;

                    form.DocumentName = (selectedNode.Tag as ScanInfo).Name;

                    if (form.ShowDialog() == DialogResult.Cancel)
                        return;

                    ScanInfo scan = selectedNode.Tag as ScanInfo;
                    // The new name is set on the same object held by the tree node, then saved and
                    // announced with UPDATE.
                    scan.Name = form.DocumentName;

                    BusinessAdapter.Instance.Scan.UpdateScan(ref scan, Authentication.Instance.LoggedOnUser);

                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(
                        NotificationClass.SCAN, NotificationType.UPDATE, scan));

                }
                else if (selectedNode.Tag as ScanExtract != null)
                {
                    Controls.Archive.Util.RenameDocumentNameSelectorDialog form =
                        new CMS.Ui.Controls.Archive.Util.RenameDocumentNameSelectorDialog();

                    form.ForceDifferentName = true;

                    form.StartPosition =
                        FormStartPosition.CenterScreen;

                    form.DocumentName = (selectedNode.Tag as ScanExtract).Extract;

                    if (form.ShowDialog() == DialogResult.Cancel)
                        return;

                    ScanExtract info = selectedNode.Tag as ScanExtract;
                    // The new name is kept in the extract's folder and used exactly as typed. For
                    // example, renaming C:\w\a.pdf to b.pdf gives C:\w\b.pdf.
                    string newExtractName = Path.Combine(Path.GetDirectoryName(info.Extract), form.DocumentName);
                    // File.Move throws when the target already exists; the handler below reports
                    // it.
                    System.IO.File.Move(info.Extract, newExtractName);

                    info.Extract = newExtractName;
                    // The tree node's Name column is updated directly, because no notification is
                    // raised for extracts.
                    this.innerTreeView.Selection[0].SetValue("Name", form.DocumentName);
                }

            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("An unexpected problem occurred while attempting to reassign this Scan",
                    DomainManager.Instance.Domain + " - Reassign Scan",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

    }
    /// <summary>
    /// Creates a delete scans menu command
    /// </summary>
    public class DeleteScanMenuCommandEx: BaseMenuCommandEx
    {
        /// <summary>
        /// When false, scans go through DeleteScan; when true, they go through
        /// PermanentlyDeleteScan and the prompt says "permanently delete". It is protected, so a
        /// derived command can set it.
        /// </summary>
        protected bool permanentDelete = false;

        public DeleteScanMenuCommandEx(Scanning.TreeListView.ScanTreeListView innerTreeView): base(innerTreeView)
        {
            this.Text = "Delete Scans";
            this.ImageIndex = CMSImageList.Instance.ImportScan;
        }

        /// <summary>
        /// Occurs when the menu command has been clicked
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick (e);

            // The wording follows the selection count. With one node it asks "delete this scanned
            // document?"; with three it asks "delete these scanned documents?". The count includes
            // every selected node, not only scans.
            if (MessageBox.Show(string.Format("Are you sure you want to {0} {1} scanned document{2}?",
                permanentDelete?"permanently delete":"delete",
                innerTreeView.Selection.Count == 1 ? "this" : "these",
                innerTreeView.Selection.Count == 1 ? string.Empty : "s"),
                string.Format("{0} - Delete Scan{1}", DomainManager.Instance.Domain, innerTreeView.Selection.Count == 1 ? string.Empty : "s"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            try
            {
                // Only ScanInfo nodes are collected; other selected nodes are ignored.
                List<ScanInfo> scanInfos = new List<ScanInfo>();

                // Obtain the scans
                foreach (TreeListNode item in innerTreeView.Selection)
                {
                    if (item.Tag is ScanInfo)
                        scanInfos.Add(item.Tag as ScanInfo);
                }

                for (int i = 0; i < scanInfos.Count; i++)
                {
                    ScanInfo scanInfo = scanInfos[i];

                    // Delete the file locally
                    string scanFile = ScanUtil.Instance.LocalScanFilename(scanInfo);
                    // Local files are removed before the server call for each scan.
                    FileSystemLayer.TryDeleteIfExists(scanFile);

                    // Delete the scan extracts(work area)
                    if (Directory.Exists(ScanUtil.Instance.LocalScanExtractDirectoryName(scanInfo)))
                    {
                        // Files in subfolders are listed too, and each is removed before the
                        // directory itself is deleted.
                        string[] scanExtracts = Directory.GetFiles(ScanUtil.Instance.LocalScanExtractDirectoryName(scanInfo),
                            "*", SearchOption.AllDirectories);

                        // Delete All the files that were created from this scan.
                        foreach (string scanFile1 in scanExtracts)
                        {
                            FileSystemLayer.TryDeleteIfExists(scanFile1);
                        }
                        Directory.Delete(ScanUtil.Instance.LocalScanExtractDirectoryName(scanInfo));
                    }

                    // Delete the scan merges(work area)
                    if (Directory.Exists(ScanUtil.Instance.LocalScanMergeDirectoryName(scanInfo)))
                    {
                        string[] scanExtracts = Directory.GetFiles(ScanUtil.Instance.LocalScanMergeDirectoryName(scanInfo),
                            "*", SearchOption.AllDirectories);

                        // Delete All the files that were created from this scan.
                        foreach (string scanFile1 in scanExtracts)
                        {
                            FileSystemLayer.TryDeleteIfExists(scanFile1);
                        }
                        Directory.Delete(ScanUtil.Instance.LocalScanMergeDirectoryName(scanInfo));
                    }

                    // The server-side delete follows the local cleanup, using the mode set by
                    // permanentDelete.
                    if (!permanentDelete)
                    {
                        BusinessAdapter.Instance.Scan.DeleteScan(ref scanInfo, Authentication.Instance.LoggedOnUser);
                    }
                    else
                    {
                        BusinessAdapter.Instance.Scan.PermanentlyDeleteScan(ref scanInfo, Authentication.Instance.LoggedOnUser);
                    }

                    // One DELETE notification is raised for each scan, after its server delete.
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(
                        NotificationClass.SCAN, NotificationType.DELETE, scanInfo));
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining scans. Scans already processed stay deleted and
                // notified.
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("An unexpected problem occurred while attempting to delete this scan",
                    DomainManager.Instance.Domain + " - Delete Scan",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }

}
