/*
 * Shows a tree of users with their scans and the scans' extracts as children, and keeps it in step
 * with scan add, update and remove calls. Top-level nodes are tagged with an IUserInfo, their
 * children with a ScanInfo, and the scans' children with a ScanExtract; every lookup and menu
 * choice goes by these tags. Files dropped onto a user node are uploaded one by one on a
 * thread-pool thread while a modal progress window blocks the UI, and a CREATE notification is
 * then sent for each scan that was created. A right-click builds a context menu that depends on
 * the tag type of the selection and on the mode. The mode, fixed at construction, changes what the
 * menus offer, whether checkboxes show and whether local extracts are loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Business.Notification;
using CMS.Business.Scanning;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.DragAndDrop;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Scanning.MenuCommands;
using CMS.Ui.Util;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using CMS.Ui.Archive.Util;
using CMS.Ui.Doc.Images;

namespace CMS.Ui.Scanning.TreeListView
{
    /// <summary>
    /// The Scan TreeListView folder explorer class.
    /// </summary>
    public class ScanTreeListView : DevExpress.XtraTreeList.TreeList
    {
        /// <summary>
        /// Aspose file drop target, so that files can be dragged onto the scan tree list view.
        /// </summary>
        FileDropTargetManager asposeFileDropMgr;

        /// <summary>
        /// The menu commands.
        /// </summary>
        private ArrayList userMenuCommands = null;

        // The scan tree view mode
        private ScanTreeListViewMode mode = ScanTreeListViewMode.Standard;

        // constructor
        public ScanTreeListView(ScanTreeListViewMode mode)
        {
            // The mode is stored before CustomInitializeComponent runs, because that method reads
            // it to decide whether checkboxes are shown.
            this.mode = mode;
        }

        /// <summary>
        /// Sets up the columns, options and event handlers of the tree list.
        /// </summary>
        public void CustomInitializeComponent()
        {
            // Scan TreeList View Columns
            List<object[]> columns = new List<object[]>();
            columns.Add(new object[] { "Name", 300 });
            columns.Add(new object[] { "Size", 70 });
            columns.Add(new object[] { "Creator", 150 });
            columns.Add(new object[] { "Created", 120 });

            for (int index = 0; index < columns.Count; index++)
            {
                object[] column = columns[index];

                TreeListColumn c = Columns.Add();

                c.Name = c.Caption = column[0] as string;
                c.Visible = true;
                c.Width = (int)column[1];
                this.Columns.Add(c);
            }

            // 
            // treeListView
            // 
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "treeListView";
            this.Size = new System.Drawing.Size(816, 558);
            this.TabIndex = 0;
            this.TabIndex = 0;

            this.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            this.SelectImageList = CMS.Ui.Images.CMSImageList.Instance.Icons;
            this.OptionsBehavior.AutoChangeParent = false;
            this.OptionsBehavior.AutoNodeHeight = false;
            this.OptionsBehavior.CloseEditorOnLostFocus = false;
            this.OptionsView.AutoWidth = false;
            this.OptionsBehavior.Editable = false;
            this.OptionsBehavior.KeepSelectedOnClick = false;
            this.OptionsBehavior.ShowToolTips = false;
            this.OptionsBehavior.SmartMouseHover = true;
            this.OptionsSelection.MultiSelect = true;
            this.OptionsView.ShowVertLines = false;
            this.OptionsView.ShowHorzLines = false;
            this.OptionsView.ShowIndicator = false;
            this.OptionsView.ShowIndentAsRowStyle = true;
            this.OptionsBehavior.KeepSelectedOnClick = true;
            this.OptionsView.FocusRectStyle = DrawFocusRectStyle.None;
            this.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.OptionsView.ShowCheckBoxes = (mode == ScanTreeListViewMode.Deleted);
            this.SelectionChanged += new EventHandler(OnSelectionChanged);

            this.AllowDrop = true;
            this.MouseUp += new MouseEventHandler(OnMouseUp);
            this.DragEnter += new DragEventHandler(OnDragEnter);
            this.DragOver += new DragEventHandler(OnDragOver);
            this.DragDrop += new DragEventHandler(OnDragDrop);

            userMenuCommands = UserMenuCommands();
        }
        /// <summary>
        /// Registers the Aspose file drop target, so that files can be dragged onto the scan tree list view.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            // The base call comes first so the control's handle exists before the Aspose drop
            // target is registered against it.
            base.OnHandleCreated(e);
            asposeFileDropMgr = new FileDropTargetManager(this);
            asposeFileDropMgr.EnsureRegistered(this);
        }

        /// <summary>
        /// Re-checks on every move, because the node under the cursor changes as the drag passes
        /// over the tree.
        /// </summary>
        private void OnDragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            VerifyDrag(e);
        }

        private void OnDragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            VerifyDrag(e);
        }

        private void OnDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // e.X and e.Y are screen coordinates, so they are converted to client coordinates
            // before the hit test; a drop on empty space does nothing.
            TreeListNode node = this.ViewInfo.GetHitTest(this.PointToClient(new Point(e.X, e.Y))).Node;
            if (node == null)
                return;

            List<string> eFileNames = AsposeFileDragEventArgsUtility.FileNames(e as FileDragEventArgs, true);
            if (eFileNames == null || eFileNames.Count == 0)
                return;

            // Only user nodes accept files; a drop on a scan or an extract node is ignored here,
            // just as VerifyDrag refuses it.
            if (node.Tag is IUserInfo)
            {
                IUserInfo userInfo = node.Tag as IUserInfo;
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    ProgressWindow progressWindow = new ProgressWindow();
                    progressWindow.Text = DomainManager.Instance.Domain + " - Importing";
                    ScanState threadState = new ScanState();
                    threadState.userInfo = userInfo;
                    threadState.scans = new ArrayList(eFileNames);
                    // The delete-original choice is asked once, before the import starts, and it
                    // applies to every dropped file.
                    threadState.cleanOnUpload = (MessageBox.Show("Would you like to Delete the original scan document?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
                    threadState.progress = progressWindow;
                    // Thread for __Progress__
                    ThreadPool.QueueUserWorkItem(new WaitCallback(ImportScans), threadState);
                    progressWindow.ShowDialog();
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show("Failed to Import the scan(s).", DomainManager.Instance.Domain + " - Import Scans", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread with the ScanState built by OnDragDrop. Each file is
        /// handled in its own try block, so one failed file shows a message and the loop moves on
        /// to the next.
        /// </summary>
        protected void ImportScans(object threadState)
        {
            Cursor.Current = Cursors.WaitCursor;
            ScanState state = threadState as ScanState;
            // The progress range is the file count; for example, with 3 files the bar goes 0..3
            // and StepTo(index) marks how many files came before the current one.
            state.progress.Begin(0, state.scans.Count);

            List<ScanInfo> importedScanInfos = new List<ScanInfo>(state.scans.Count);
            try
            {
                int index = 0;
                while (index < state.scans.Count)
                {
                    string eFileName = state.scans[index] as string;

                    state.progress.SetText(string.Format("Importing {0}", FileSystemLayer.GetFileName(eFileName)));
                    state.progress.StepTo(index);
                    // Abort is checked before each file. Files uploaded before the abort stay
                    // uploaded, and the finally block still sends their notifications.
                    if (state.progress.IsAborting)
                    {
                        state.progress.End();
                        return;
                    }
                    try
                    {
                        // The scan starts with INVALID_SCAN_ID. Its Created and Size values come
                        // from the local file, and its owner is the drop target user, not the
                        // logged-on creator.
                        ScanInfo scanInfo = new ScanInfo(ScanInfo.INVALID_SCAN_ID, FileSystemLayer.GetFileName(eFileName));
                        scanInfo.Creator = Authentication.Instance.LoggedOnUser;
                        scanInfo.User = state.userInfo;
                        scanInfo.Created = File.GetCreationTimeUtc(eFileName);
                        scanInfo.Size = new FileInfo(eFileName).Length;
                        FileTransferClient fileTransferClient = new FileTransferClient(false);
                        IFileTransferContext ctx = fileTransferClient.Upload(eFileName, null);
                        // scanInfo is passed by ref, so whatever CreateScan leaves in it is the
                        // object that gets added to importedScanInfos and sent in the
                        // notification.
                        BusinessAdapter.Instance.Scan.CreateScan(ref scanInfo, ctx, Authentication.Instance.LoggedOnUser);
                        importedScanInfos.Add(scanInfo);

                        // The local file is deleted only after CreateScan returns without
                        // throwing, so a failed upload keeps the original file.
                        if (state.cleanOnUpload)
                        {
                            // Prepare to delete local eFileName file
                            File.SetAttributes(eFileName, FileAttributes.Normal);
                            // Attributes are reset to Normal first, so a read-only file can still
                            // be deleted.
                            FileSystemLayer.DeleteIfExists(eFileName);
                        }
                    }
                    catch (Business.Doc.Exceptions.DocumentReadException drx)
                    {
                        MessageBox.Show(string.Format("Failed to read file '{0}'. Please make sure you have adequate read permissions on the document.", Path.GetFileName(eFileName)), DomainManager.Instance.Domain + " - Upload Scan", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        CMSLogger.Logger.Error(drx);
                    }
                    catch (UnauthorizedAccessException uax)
                    {
                        MessageBox.Show(string.Format("Failed to read file '{0}'. You do not have adequate permissions to access this file.", Path.GetFileName(eFileName)), DomainManager.Instance.Domain + " - Upload Scan", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        CMSLogger.Logger.Error(uax);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("An unexpected problem occurred while attempting to upload the scan", DomainManager.Instance.Domain + " - Upload Scan", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        CMSLogger.Logger.Error(ex);
                    }
                    index++;
                }
                // The folder of the first dropped file is remembered as the import location.
                ImportExistingLocation.Location = Path.GetDirectoryName(state.scans[0] as string);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("An unexpected problem occurred while attempting to upload the scan", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                state.progress.End();
                // Notifications go out in finally, so scans created before an abort or an outer
                // error are still announced.
                SendScanCreateNotifications(importedScanInfos);
                Cursor.Current = Cursors.Default;
            }
        } // ImportScans(object threadState)

        /// <summary>
        /// Each ScanInfo becomes a local SCAN/CREATE event. An exception on one stops the rest of
        /// the loop; it is logged and not rethrown.
        /// </summary>
        protected void SendScanCreateNotifications(List<ScanInfo> scans)
        {
            try
            {
                foreach (ScanInfo scanInfo in scans)
                {
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.SCAN, NotificationType.CREATE, scanInfo));
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
        /// <summary>
        /// You can only drop files on Users
        /// </summary>
        /// <param name="e"></param>
        private void VerifyDrag(System.Windows.Forms.DragEventArgs e)
        {
            // The drop is allowed, as Copy, only when the cursor is over a node tagged with
            // IUserInfo and the drag carries at least one file; any exception refuses the drop.
            try
            {
                TreeListNode node = this.ViewInfo.GetHitTest(this.PointToClient(new Point(e.X, e.Y))).Node;

                if (node == null)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }

                List<string> eFileNames = AsposeFileDragEventArgsUtility.FileNames(e as FileDragEventArgs, false);
                if (eFileNames.Count == 0)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
                if (!(node.Tag is IUserInfo))
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
                // Focusing the tree while a valid drop target is under the cursor gives the
                // control focus for the drop.
                this.Focus();
                e.Effect = DragDropEffects.Copy;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                e.Effect = DragDropEffects.None;
            }
        }


        /// <summary>
        /// The first selected node decides the kind of selection. Later nodes are deselected when
        /// they differ from it in being a ScanInfo, or when the first node is a user and they are
        /// not users. For example, a selection of scan, extract, scan deselects the extract.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            bool isScanTag = false;
            bool isUserTag = false;
            List<TreeListNode> nodesToDeselect = new List<TreeListNode>();

            for (int index = 0; index < this.Selection.Count; index++)
            {
                // We don't allow mixed selections, i.e. selecting a scan together with a user or an extract
                if (index == 0)
                {
                    isScanTag = (this.Selection[index].Tag is ScanInfo);
                    isUserTag = (this.Selection[index].Tag is IUserInfo);
                }
                else if ((isScanTag && !(this.Selection[index].Tag is ScanInfo)) || (!isScanTag && (this.Selection[index].Tag is ScanInfo)) || (isUserTag && !(this.Selection[index].Tag is IUserInfo)))
                {
                    nodesToDeselect.Add(this.Selection[index]);
                }
            }
            // Nodes are deselected after the loop, because changing Selected while indexing into
            // Selection would change the collection being read.
            foreach (TreeListNode node in nodesToDeselect)
            {
                node.Selected = false;
            }
        }
        protected void OnMouseUp(object sender, MouseEventArgs e)
        {
            // A plain left or middle click with no modifier keys replaces the whole selection with
            // the clicked node. Ctrl or Shift clicks keep the tree's own multi-select behaviour.
            if (Control.ModifierKeys == Keys.None && e.Button != MouseButtons.Right)
            {
                TreeListNode node = this.CalcHitInfo(new Point(e.X, e.Y)).Node;
                if (node != null)
                {
                    this.Selection.Clear();
                    this.Selection.Add(node);
                }
            }
            if (e.Button == MouseButtons.Right)
            {
                TreeListHitTest hitTest = this.ViewInfo.GetHitTest(new Point(e.X, e.Y));
                // The menu opens 5 pixels right of and below the cursor, in client coordinates;
                // OnPopup converts the point to screen coordinates.
                Point trackPoint = new Point(e.X + 5, e.Y + 5);

                if (hitTest.HitInfoType == HitInfoType.Empty)
                {
                    // A right-click on empty space passes a null node. OnPopup still builds its
                    // menu from the current selection and returns early if nothing is selected.
                    OnPopup(trackPoint, null);
                    return;
                }
                if (hitTest.HitInfoType == HitInfoType.Cell || hitTest.HitInfoType == HitInfoType.Button ||
                    hitTest.HitInfoType == HitInfoType.SelectImage)
                {
                    // Right-clicking an unselected node makes it the only selection, so the menu
                    // acts on the node under the cursor. Right-clicking an already selected node
                    // keeps a multi-selection.
                    if (hitTest.Node != null && !hitTest.Node.Selected)
                    {
                        this.Selection.Clear();
                        hitTest.Node.Selected = true;
                    }
                    OnPopup(trackPoint, hitTest.Node);
                }
            }
        }

        /// <summary>
        /// The menu is built from the selection, not from the node argument. No menu opens when the
        /// selection mixes tag types, or when more than one user is selected.
        /// </summary>
        public void OnPopup(Point trackPoint, TreeListNode node)
        {
            try
            {
                if (this.Selection.Count == 0)
                {
                    return;
                }

                ArrayList menuCommands = null;

                TreeListNode first = this.Selection[0];
                object lastTag = first.Tag;
                foreach (TreeListNode current in this.Selection)
                {
                    // Every node is compared against the first node's tag type. A mix such as a
                    // scan and an extract gives no menu at all.
                    if (lastTag != null && current.Tag != null && current.Tag.GetType() != lastTag.GetType())
                    {
                        return;
                    }
                }

                if (first.Tag is IUserInfo && this.Selection.Count != 1)
                {
                    return;
                }
                else if (first.Tag is IUserInfo)
                {
                    menuCommands = UserMenuCommands();
                }
                else if (first.Tag is ScanInfo)
                {
                    menuCommands = ScanMenuCommands(first.Tag as ScanInfo);
                }
                else if (first.Tag is ScanExtract)
                {
                    List<ScanExtract> extracts = new List<ScanExtract>();

                    foreach (TreeListNode current in this.Selection)
                    {
                        if (current.Tag is ScanExtract)
                        {
                            extracts.Add(current.Tag as ScanExtract);
                        }
                    }
                    menuCommands = ScanExtractMenuCommands(extracts);
                }

                // If the first tag matched none of the branches, menuCommands is still null when
                // it reaches AddRange; the surrounding catch then logs the exception and no menu
                // appears.
                PopupMenu popupMenu = new PopupMenu();
                popupMenu.MenuCommands.AddRange(menuCommands);
                popupMenu.TrackPopup(this, PointToScreen(trackPoint));
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }



        /// <summary>
        /// In Deleted mode users get an empty list. Otherwise create, import and recycle-bin
        /// commands are always offered. The permission command is added only for a single selected
        /// user who is either the logged-on user or when the logged-on user has the Administrator
        /// role.
        /// </summary>
        public ArrayList UserMenuCommands()
        {
            if (this.mode == ScanTreeListViewMode.Deleted)
                return new ArrayList();

            ArrayList menuCommands = new ArrayList();

            menuCommands.Add(new CreateScanMenuCommandEx(this));
            menuCommands.Add(new ImportScanMenuCommandEx(this));
            menuCommands.Add(new ScanRecycleBinMenuCommand(this));

            if (this.Selection.Count == 1)
            {
                // Casts to the concrete UserInfo, while the rest of the class works with
                // IUserInfo.
                UserInfo userInfo = this.Selection[0].Tag as UserInfo;
                if (userInfo.ID == Authentication.Instance.LoggedOnUser.ID || Authentication.Instance.LoggedOnUser.HasRole("Administrator"))
                    menuCommands.Add(new SetPermissionMenuCommand(this));
            }

            return menuCommands;
        }

        /// <summary>
        /// In Deleted mode the only command is permanent delete. Otherwise the redo-split command
        /// depends on a local extract directory already existing for this scan.
        /// </summary>
        public ArrayList ScanMenuCommands(ScanInfo scanInfo)
        {
            ArrayList menuCommands = new ArrayList();

            if (mode == ScanTreeListViewMode.Deleted)
            {
                menuCommands.Add(new PermanentlyDeleteScanMenuCommandEx(this));
                return menuCommands;
            }

            menuCommands.Add(new SplitScanMenuCommandEx(this));
            if (Directory.Exists(ScanUtil.Instance.LocalScanExtractDirectoryName(scanInfo)))
            {
                menuCommands.Add(new RedoSplitScanMenuCommandEx(this));
            }
            menuCommands.Add(new EmailScanMenuCommand(this));
            menuCommands.Add(new FileScanMenuCommandEx(this));
            // The file-by-type command is offered only when FileScanTypeMenuCommandEx.FileTypes
            // holds at least one type.
            if (FileScanTypeMenuCommandEx.FileTypes.Count > 0)       // file type server has returned one or more types
            {
                menuCommands.Add(new FileScanTypeMenuCommandEx(this));
            }
            menuCommands.Add(new SeparatorMenuCommand());
            menuCommands.Add(new ReassignScanMenuCommandEx(this));
            menuCommands.Add(new RenameScanMenuCommandEx(this));
            menuCommands.Add(new DeleteScanMenuCommandEx(this));

            return menuCommands;
        }

        /// <summary>
        /// Every command that needs the items gets the same extracts list, which OnPopup collected
        /// from the selection.
        /// </summary>
        public ArrayList ScanExtractMenuCommands(List<ScanExtract> extracts)
        {
            ArrayList menuCommands = new ArrayList();

            menuCommands = new ArrayList();
            menuCommands.Add(new FileScanExtractsMenuCommandEx(this, extracts));
            menuCommands.Add(new RenameScanMenuCommandEx(this));
            if (FileScanTypeMenuCommandEx.FileTypes.Count > 0)       // file type server has returned one or more types
            {
                menuCommands.Add(new FileScanExtractsTypeMenuCommandEx(this, extracts));
            }

            menuCommands.Add(new AssignScanExtractsMenuCommand(this));
            menuCommands.Add(new EmailScanExtractMenuCommand(this, extracts));
            menuCommands.Add(new DeleteScanExtractsMenuCommandEx(this, extracts));

            return menuCommands;
        }

        /// <summary>
        /// The user is appended as a top-level node (parent null). Only the logged-on user's node
        /// starts expanded.
        /// </summary>
        public TreeListNode AddUser(IUserInfo userInfo)
        {
            TreeListNode node = AppendNode(userInfo, null);

            // SetValue finds the column by the Name given in CustomInitializeComponent, so these
            // strings must match the column names set there.
            node.SetValue("Name", userInfo.FriendlyName);
            node.ImageIndex = node.SelectImageIndex = CMSImageList.Instance.User;
            node.Tag = userInfo;

            if (userInfo.ID == Authentication.Instance.LoggedOnUser.ID)
            {
                node.Expanded = true;
            }

            return node;
        }

        /// <summary>
        /// Wraps the single scan in a list so that it gets the same user lookup and duplicate check
        /// as AddScanRange.
        /// </summary>
        public void AddScan(ScanInfo scanInfo)
        {
            ArrayList scans = new ArrayList();
            scans.Add(scanInfo);
            AddScanRange(scans);
        }

        /// <summary>
        /// If the extract's scan has no node yet, the extract is skipped without any error.
        /// </summary>
        public void AddScanExtract(ScanExtract scanExtract)
        {
            TreeListNode scanNode = GetScanTreeListNode(scanExtract.ScanInfo);

            if (scanNode == null)
                return;

            TreeListNode extractNode = AppendNode(scanExtract, scanNode);

            extractNode.SetValue("Name", Path.GetFileName(scanExtract.Extract));
            extractNode.SetValue("Size", DocumentHelper.GetFormattedFileSize(FileSystemLayer.GetFileSize(scanExtract.Extract)));
            // The Creator column of an extract shows the logged-on user, and Created shows the
            // local file's creation time in the short time pattern.
            extractNode.SetValue("Creator", Authentication.Instance.LoggedOnUser.FriendlyName);
            extractNode.SetValue("Created", File.GetCreationTime(scanExtract.Extract).ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortTimePattern)));
            extractNode.ImageIndex = extractNode.SelectImageIndex = DocumentImageUtil.GetImageIndex(scanExtract.Extract);
            extractNode.Tag = scanExtract;
        }

        /// <summary>
        /// The base handler runs first; F2 then starts a rename through the same command the
        /// context menus use.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.F2)
            {
                RenameScanMenuCommandEx menuCommand = new RenameScanMenuCommandEx(this);
                menuCommand.OnForceClick();
            }
        }

        /// <summary>
        /// Only the user node's direct children are checked, and scans are matched by ID. This
        /// keeps a scan that is added twice from getting a second node.
        /// </summary>
        private bool ContainsScan(TreeListNode userTreeListNode, ScanInfo scanInfo)
        {
            foreach (TreeListNode node in userTreeListNode.Nodes)
            {
                if ((node.Tag is ScanInfo) && (((node.Tag as ScanInfo).ID == scanInfo.ID)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// BeginUpdate and EndUpdate wrap the whole batch, and EndUpdate sits in finally so the
        /// tree is unlocked even when an exception escapes.
        /// </summary>
        public void AddScanRange(ArrayList scans)
        {
            try
            {
                BeginUpdate();
                foreach (ScanInfo scanInfo in scans)
                {
                    // Passing true creates the user's node when it is missing, so scans for users
                    // not yet shown still appear.
                    TreeListNode userNode = GetUserTreeListNode(scanInfo.User, true);
                    if (userNode == null)
                        continue;
                    if (ContainsScan(userNode, scanInfo))
                        continue;

                    TreeListNode scanNode = AppendNode(scanInfo, userNode);
                    SetNodeColumnValues(scanNode, scanInfo);

                    // Only Standard mode loads extracts. It lists every file under the scan's
                    // local merge directory, including subfolders, and adds each one as a child of
                    // the scan.
                    if (mode == ScanTreeListViewMode.Standard)
                    {
                        string extractDirectoryName = ScanUtil.Instance.LocalScanMergeDirectoryName(scanInfo);
                        if (!Directory.Exists(extractDirectoryName))
                        {
                            continue;
                        }

                        string[] files = Directory.GetFiles(extractDirectoryName, "*", SearchOption.AllDirectories);

                        foreach (string file in files)
                        {
                            AddScanExtract(new ScanExtract(scanInfo, file));
                        }
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }


        /// <summary>
        /// A one-item wrapper around UpdateScanRange.
        /// </summary>
        public void UpdateScan(ScanInfo scanInfo)
        {
            ArrayList scans = new ArrayList();
            scans.Add(scanInfo);
            UpdateScanRange(scans);
        }

        /// <summary>
        /// A scan that stays with the same user keeps its node, which is refreshed from the
        /// updated scan. A scan given to another user is removed and added again under the new
        /// user's node.
        /// </summary>
        public void UpdateScanRange(ArrayList scans)
        {
            try
            {
                BeginUpdate();
                foreach (ScanInfo scanInfo in scans)
                {
                    TreeListNode scanNode = GetScanTreeListNode(scanInfo);
                    if (scanNode == null)
                        continue;
                    TreeListNode userNode = scanNode.ParentNode;
                    if (userNode == null)
                        continue;

                    ScanInfo oldScanInfo = scanNode.Tag as ScanInfo;

                    // The owner is compared by ID between the user node's tag and the updated
                    // scan's User.
                    if (((userNode.Tag as IUserInfo).ID == scanInfo.User.ID)) // Same User
                    {
                        SetNodeColumnValues(scanNode, scanInfo);
                    }
                    else // different user, remove scan from the old User's node and re-add to the new user's
                    {
                        // The node's old tag is removed. Removal finds the node by ID and uses the
                        // old scan's extract directory; AddScan then places the updated scan under
                        // the new owner's node, creating that node if needed.
                        RemoveScan(oldScanInfo);
                        AddScan(scanInfo);
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }


        /// <summary>
        /// Also replaces the node's Tag with the given ScanInfo, so later lookups and menus see the
        /// updated object. The Creator column shows the owner (User), not the Creator property.
        /// </summary>
        private static void SetNodeColumnValues(TreeListNode scanNode, ScanInfo scanInfo)
        {
            scanNode.SetValue("Name", scanInfo.Name);
            scanNode.SetValue("Size", scanInfo.ScanSize);
            scanNode.SetValue("Creator", scanInfo.User.FriendlyName);
            // Created is converted to local time for display.
            scanNode.SetValue("Created", DateTimeUtil.ToLocalDt(scanInfo.Created));
            scanNode.ImageIndex = scanNode.SelectImageIndex = DocumentImageUtil.GetImageIndex(scanInfo.Name);
            scanNode.Tag = scanInfo;
        }

        /// <summary>
        /// A one-item wrapper around RemoveScanRange.
        /// </summary>
        public void RemoveScan(ScanInfo scanInfo)
        {
            ArrayList scans = new ArrayList();
            scans.Add(scanInfo);
            RemoveScanRange(scans);
        }

        /// <summary>
        /// Extracts are matched by exact path string among the scan node's children.
        /// </summary>
        public void RemoveScanExtract(ScanExtract scanExtract)
        {
            TreeListNode scanNode = GetScanTreeListNode(scanExtract.ScanInfo);
            if (scanNode == null)
                return;

            foreach (TreeListNode node in scanNode.Nodes)
            {
                if (scanExtract.Extract == (node.Tag as ScanExtract).Extract)
                {
                    // Returning right after Remove also ends the foreach, so the enumeration does
                    // not go on over a collection it has just changed.
                    scanNode.Nodes.Remove(node);
                    return;
                }
            }
        }

        /// <summary>
        /// For each scan that has a node, the extract nodes for files in its local extract
        /// directory are removed first, then the scan node itself. Scans without a node are
        /// skipped.
        /// </summary>
        public void RemoveScanRange(ArrayList scans)
        {
            try
            {
                BeginUpdate();
                foreach (ScanInfo scanInfo in scans)
                {
                    TreeListNode scanNode = GetScanTreeListNode(scanInfo);
                    if (scanNode == null)
                        continue;

                    // This uses LocalScanExtractDirectoryName, while AddScanRange loads extracts
                    // from LocalScanMergeDirectoryName.
                    string extractDirectoryName = ScanUtil.Instance.LocalScanExtractDirectoryName(scanInfo);
                    if (Directory.Exists(extractDirectoryName))
                    {
                        string[] files = Directory.GetFiles(extractDirectoryName, "*", SearchOption.AllDirectories);
                        foreach (string file in files)
                        {
                            RemoveScanExtract(new ScanExtract(scanInfo, file));
                        }
                    }

                    // we must remove the tree list node as well, so that we add to the collection again if there is conflict
                    scanNode.ParentNode.Nodes.Remove(scanNode);
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Only top-level nodes are searched, matched by user ID. With create set, a missing user
        /// gets a new node from AddUser; without it, null is returned.
        /// </summary>
        private TreeListNode GetUserTreeListNode(IUserInfo userInfo, bool create)
        {
            TreeListNode userTreeListNode = null;

            foreach (TreeListNode node in Nodes)
            {
                if ((node.Tag is IUserInfo) && ((node.Tag as IUserInfo).ID == userInfo.ID))
                {
                    return node;
                }
            }
            if (userTreeListNode == null && create)
            {
                return AddUser(userInfo);
            }
            return null;
        }

        /// <summary>
        /// Searches the direct children of every top-level node and matches by scan ID. It returns
        /// the first match, or null when no node has that ID.
        /// </summary>
        public TreeListNode GetScanTreeListNode(ScanInfo scanInfo)
        {
            foreach (TreeListNode userNode in Nodes)
            {
                foreach (TreeListNode scanNode in userNode.Nodes)
                {
                    // A child whose Tag is not a ScanInfo makes this expression dereference null.
                    if ((scanNode.Tag as ScanInfo).ID == scanInfo.ID)
                        return scanNode;
                }
            }
            return null;
        }
    }
}
