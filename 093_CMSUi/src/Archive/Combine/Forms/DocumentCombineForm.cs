/*
 * Shows a dialog where the user picks documents and an optional cover sheet, orders the documents,
 * and merges them into one PDF stored in a folder chosen from a tree. Callers set InfoDes,
 * Documents and optionally CoverSheet, StackedDocument and ExpandFolderPath before the form loads,
 * because OnLoad builds the folder tree from infoDes. On Finish, OnCreateStack downloads each
 * listed document in list order, feeds it to a PdfBundleBuilder with the cover sheet template,
 * saves the result to a temp file, then imports it as a new document or overwrites and checks in
 * the existing one. Either path then raises a local document notification.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using CMS.Business.Booklet;
using CMS.Business.Brief;
using CMS.Business.Client;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.Notification;
using CMS.Business.Util;

using CMS.Ui.CoverSheets;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Doc.Images;
using CMS.Ui.Document.Combine.Forms;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMS.Ui.Archive.Combine.Forms
{
    public class DocumentCombineForm : Form
    {
        #region Members

        /// <summary>
        /// Read only once, by OnLoad, which passes it to ExpandPath.
        /// </summary>
        string expandFolderPath = string.Empty;
        bool _showVersionDialog = false;
        DocumentExplorerTreeView infoFolderTreeView;
        /// <summary>
        /// The descriptor the dialog works against; it scopes the folder tree, the Add Document
        /// menu command and cover sheet creation.
        /// </summary>
        IDDInfoDescriptor infoDes = null;
        IInfo info = null;
        /// <summary>
        /// Set from the descriptor's ID by the InfoDes setter; starts as InfoBase.INVALID_ID until
        /// then.
        /// </summary>
        int infoId = InfoBase.INVALID_ID;
        /// <summary>
        /// When null, Finish imports a new document into the selected folder; when set, Finish
        /// overwrites that document's work-area file and checks it in. After a successful import it
        /// holds the new document.
        /// </summary>
        IDocumentInfo stackedDocumentInfo = null;
        /// <summary>
        /// Set through CoverSheet or by reference in OnSelectCoverPage. When null,
        /// coverSheetText.Tag holds a template path and its name is taken from the text box alone.
        /// </summary>
        IDocumentInfo coverSheetInfo = null;

        private System.Windows.Forms.Panel southPanel;
        private System.Windows.Forms.Panel westPanel;
        private System.Windows.Forms.Splitter splitter;
        private System.Windows.Forms.Panel centrePanel;
        private System.Windows.Forms.Panel westCentrePanel;
        private DragAndDropRowReorderListView stackDocumentsListView;
        private System.Windows.Forms.Panel westNorthPanel;
        private System.Windows.Forms.Button coverSheetButton;
        private System.Windows.Forms.TextBox coverSheetText;
        private System.Windows.Forms.Label coverSheetLabel;
        private System.Windows.Forms.Panel centreCentrePanel;
        private System.Windows.Forms.Panel centreNorthPanel;
        private System.Windows.Forms.TextBox stackedDocumentText;
        private System.Windows.Forms.Label stackDocumentLabel;
        private System.Windows.Forms.Button finishButton;
        private System.Windows.Forms.Button cancelButton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Accessors

        /// <summary>
        /// Get/Set the Folder to be expanded and displayed
        /// </summary>
        public string ExpandFolderPath
        {
            get { return expandFolderPath; }
            set { expandFolderPath = value; }
        }

        public bool ShowVersionDialog
        {
            get { return _showVersionDialog; }
            set { _showVersionDialog = value; }
        }

        public IDDInfoDescriptor InfoDes
        {
            set
            {
                // The setter dereferences value, so null throws. If the descriptor is none of the
                // three handled kinds, info keeps whatever it held before, and OnCreateStack later
                // reads info.ID.
                infoDes = value;
                infoId = value.ID;
                if (value is IClientInfoDescriptor)
                {
                    info = ClientMgmtSession.Session.GetClientByID(infoId);
                }
                else
                    if (value is ICaseInfoDescriptor)
                    {
                        info = BusinessAdapter.Instance.Case.GetCaseByCaseID(infoId);
                    }
                    else
                        if (value is IDocumentLibraryInfoDescriptor)
                        {
                            info = DocumentLibraryUtil.Instance.LibraryCache[value.ID];
                        }
            }
        }

        public IDocumentInfo StackedDocument
        {
            get { return stackedDocumentInfo; }
            set { stackedDocumentInfo = value; }
        }

        public IDocumentInfo CoverSheet
        {
            get { return coverSheetInfo; }
            set
            {
                coverSheetInfo = value;
                // The Tag is what OnCreateStack passes as the bundle template. Setting Text
                // afterwards raises TextChanged, so OnCoverSheetChanged sees the new
                // coverSheetInfo when it rebuilds the output name.
                coverSheetText.Tag = CoverSheetController.GetCoverSheetDocument(value);
                coverSheetText.Text = value.Name;
            }
        }

        public List<IDocumentInfo> Documents
        {
            set
            {
                // Appends to the list rather than replacing it. Each item's Tag carries the
                // document, which StackDocuments reads back.
                foreach (IDocumentInfo document in value)
                {
                    ListViewItem item = new ListViewItem();

                    item.Text = document.Name;
                    item.ImageIndex = DocumentImageUtil.GetImageIndex(document);
                    item.Tag = document;

                    stackDocumentsListView.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Get the stack folder
        /// </summary>
        private IFolderInfo StackFolder
        {
            get
            {
                // infoFolderTreeView is created only in OnLoad, so reading this before the form
                // loads throws.
                return infoFolderTreeView.SelectedFolder;
            }
        }

        /// <summary>
        /// Get the documents to be stacked
        /// </summary>
        private List<IDocumentInfo> StackDocuments
        {
            get
            {
                List<IDocumentInfo> stackDocuments = new List<IDocumentInfo>();
                // Items are read in their current visual order, which is the order the documents
                // are combined in, since sorting is set to None and rows can be dragged to
                // reorder.
                foreach (ListViewItem item in stackDocumentsListView.Items)
                {
                    stackDocuments.Add(item.Tag as IDocumentInfo);
                }
                return stackDocuments;
            }
        }
        #endregion

        #region Constructor

        public DocumentCombineForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Must run after InitializeComponent, which creates the controls it touches. It sets
            // the default output name to "Combined.pdf" and turns sorting off so the list keeps
            // insertion and drag order.
            CustomInitializeComponent();
        }

        private void CustomInitializeComponent()
        {
            this.stackDocumentsListView.MouseUp += new MouseEventHandler(OnStackDocumentsPopup);

            this.stackedDocumentText.Text = "Combined.pdf";

            this.stackDocumentsListView.SortOrder = SortOrder.None;
        }

        #endregion

        #region Main Panel Overides

        /// <summary>
        /// Initialisation that is done when the form is displayed for the first time
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The tree is built here rather than in the designer code. Documents are hidden and
            // only one folder can be selected, so SelectedFolder gives a single destination.
            infoFolderTreeView = new DocumentExplorerTreeView();
            infoFolderTreeView.DisplayDocuments = false;
            infoFolderTreeView.MultiSelect = false;
            infoFolderTreeView.HideSelection = false;
            infoFolderTreeView.ImageList = CMSImageList.Instance.Icons;
            infoFolderTreeView.CheckBoxes = false;
            infoFolderTreeView.FolderCheck = false;
            infoFolderTreeView.Dock = DockStyle.Fill;

            centreCentrePanel.Controls.Add(infoFolderTreeView);

            // Copies the descriptor given before loading; setting InfoDes after the form has
            // loaded does not reach the tree.
            infoFolderTreeView.InfoDes = infoDes;

            ExpandPath(this.expandFolderPath);
        }
        #endregion

        #region Popups

        void OnStackDocumentsPopup(object sender, MouseEventArgs e)
        {
            // Only right-clicks open the menu; other buttons fall through to the list view's own
            // handling.
            if (e.Button != MouseButtons.Right)
                return;

            PopupMenu menu = new PopupMenu();

            menu.MenuCommands.Add(new AddDocumentToCombine("Add Document", stackDocumentsListView, infoDes));
            // Remove is offered only when there is something to remove. Both commands receive the
            // list view and change its items directly.
            if (stackDocumentsListView.Items.Count != 0)
            {
                menu.MenuCommands.Add(new RemoveDocumentFromStack("Remove Document", stackDocumentsListView));
            }

            menu.TrackPopup(stackDocumentsListView, stackDocumentsListView.PointToScreen(new Point(e.X, e.Y)));
        }
        #endregion

        #region Handle Cover Sheet
        /// <summary>
        /// Derives the output name from the cover sheet each time its text changes. For example,
        /// with no document info and text "Intro.docx" the result is "Intro.pdf"; with a document
        /// named "Cover.doc" and VersionTag "3" it is "Cover-3.pdf".
        /// </summary>
        private void OnCoverSheetChanged(object sender, EventArgs e)
        {
            string coverSheet = string.Empty;
            if (coverSheetInfo == null)
                coverSheet = Path.GetFileNameWithoutExtension(coverSheetText.Text);
            else
                coverSheet = string.IsNullOrEmpty(coverSheetInfo.VersionTag) ? Path.GetFileNameWithoutExtension(coverSheetInfo.Name) : string.Format("{0}-{1}", Path.GetFileNameWithoutExtension(coverSheetInfo.Name), coverSheetInfo.VersionTag);

            // This overwrites anything the user typed in the name box, so choosing a cover sheet
            // resets the output name.
            stackedDocumentText.Text = string.Format("{0}.pdf", coverSheet);
        }

        /// <summary>
        /// Show the dialog to allow the user to select a cover page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSelectCoverPage(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                bool cancel;
                string strTemplate;
                string strName;

                // The controller may replace coverSheetInfo through the ref argument, so the
                // checks below read the updated field.
                CoverSheetController.CreateCoverSheetDocument(this.infoDes, out cancel, out strTemplate, out strName, ref coverSheetInfo);

                // have we cancelled?
                if (cancel == true)
                {
                    return;
                }

                // is there a valid template?
                if (strTemplate == null)
                {
                    return;
                }

                // is the doc versioned
                if (coverSheetInfo != null)
                {
                    // Goes through the property so the Tag, the text and the output name are all
                    // refreshed.
                    CoverSheet = coverSheetInfo;
                }
                else
                {
                    // No document info here, so the template path becomes the bundle template and
                    // the text change derives the output name from strName.
                    coverSheetText.Tag = strTemplate;
                    coverSheetText.Text = strName;
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region Handle Create Stack
        private void OnCreateStack(object sender, EventArgs e)
        {
            // Do we have a stack document with a name
            if (string.IsNullOrEmpty(stackedDocumentText.Text))
            {
                // Validation runs before the wait cursor is set, so early returns leave the cursor
                // untouched.
                MessageBox.Show("Please provide a Stack document name before attempting to continue.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);

                stackedDocumentText.Focus();
                return;
            }

            // Do we have a stack folder
            if (StackFolder == null)
            {
                MessageBox.Show("Please provide a Stack destination Folder before attempting to continue.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);

                stackedDocumentText.Focus();
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Determine what the CaseID is
                int caseId = -1;
                // For a case descriptor the value is taken from its ClientId; for any other
                // descriptor it is the descriptor's own ID. It is passed as the first argument to
                // Import.
                if (infoDes is ICaseInfoDescriptor)
                    caseId = (infoDes as ICaseInfoDescriptor).ClientId;
                else
                    caseId = infoDes.ID;

                List<IDocumentInfo> StackedDocuments = this.StackDocuments;

                // Create a bundle
                IBundleBuilder bundleBuilder = new PdfBundleBuilder();
                // Template comes from coverSheetText.Tag, which either OnSelectCoverPage or the
                // CoverSheet setter filled in.
                bundleBuilder.Config = Archive.Document.Combine.Util.DocumentCombineHelper.GetStackBookletConfig();
                bundleBuilder.Template = (string)this.coverSheetText.Tag;

                // For each document download it and add it to the bundle
                foreach (IDocumentInfo document in StackedDocuments)
                {
                    // Download the file back from central storage and data storage
                    string strSourceFile = DocumentController.DownloadDocument(document, null);
                    // A failed download is logged and the loop carries on, passing the empty
                    // result to AddDocument.
                    if (string.IsNullOrEmpty(strSourceFile))
                        CMSLogger.Logger.Error("Failed to download latest version of document");

                    // IndexOf returns the first match, so a document listed twice gets the index
                    // of its first position both times.
                    IBookletContent content = Archive.Document.Combine.Util.DocumentCombineHelper.CreateDocumentBookletContent(document, StackedDocuments.IndexOf(document));

                    // Add the item to the bundle
                    bundleBuilder.AddDocument(content, document, strSourceFile);
                }

                // Create a temporary file name
                string strDestinationFile = FileSystemLayer.GetTempFileName(".pdf");

                // save bundle to the file system
                bundleBuilder.Save(strDestinationFile);

                // Logs the temp file path under the declaring class and method name.
                CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + strDestinationFile + "'");

                // The name for the new stacked document
                string strDocumentName = stackedDocumentText.Text;

                // check extension
                if (Path.GetExtension(strDocumentName) != ".pdf")
                {
                    // Path.GetExtension is compared case-sensitively, so "Report.PDF" is refused
                    // as well. The bundle has already been written to the temp file by this point,
                    // and the form stays open so the user can correct the name.
                    MessageBox.Show("The combined document '" + Path.GetFileName(strDocumentName) + "' must be of file extension type .pdf", DomainManager.Instance.Domain + " - Combine Documents", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Do we have a stack document, if not create one, otherwise update the existing one
                if (stackedDocumentInfo == null)
                {
                    // StackFolder is known to be non-null here; it was checked at the top of the
                    // method.
                    IFolderInfo folder = this.StackFolder;

                    // save the document into the library
                    IDocumentInfo documentInfo = DocumentController.Import(caseId, this.info.ID, folder.ID, strDocumentName, strDestinationFile, 0, string.Empty, null);

                    // On failure the method logs and returns, leaving the form open with its
                    // current result.
                    if (documentInfo == null)
                    {
                        CMSLogger.Logger.Error("Failed to save new document to server");
                        return;
                    }

                    // Keeping the imported document means a later run of this method would take
                    // the update branch for it.
                    stackedDocumentInfo = documentInfo;

                    // now send the event
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, this.stackedDocumentInfo));
                }
                else
                {
                    // The merged PDF replaces the document's non-versioned work-area file at this
                    // location before check-in.
                    string strDestinationLocation = DocPathFormatter.MakeNonVersionedWorkareaLocation(
                                                                             stackedDocumentInfo.FSID,
                                                                             stackedDocumentInfo.InfoID,
                                                                             stackedDocumentInfo.ID,
                                                                             stackedDocumentInfo.Name);

                    // if the file already exists, then it will be overwritten, so check if the file is open
                    if (FileSystemLayer.IsFileOpen(strDestinationLocation))
                    {
                        // An open file could not be replaced, so the dialog closes as cancelled
                        // rather than leaving the user to retry.
                        MessageBox.Show("The document '" + Path.GetFileName(strDestinationLocation) + "' is currently open, please close the document before attempting to Save.", DomainManager.Instance.Domain + " - Checkin Document", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.DialogResult = DialogResult.Cancel;
                        this.Close();
                        return;
                    }

                    // Delete the file too since we crossed the file system
                    File.Delete(strDestinationLocation);
                    // File.Move throws when the destination exists, which is why the old file is
                    // deleted first.
                    File.Move(strDestinationFile, strDestinationLocation);

                    // Update the document
                    DocumentController.Checkin(ref stackedDocumentInfo, "Submitted", Authentication.Instance.LoggedOnUser.ID, null);

                    // now send the event
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, this.stackedDocumentInfo));
                }

                // Reached after either an import or a check-in succeeds; callers can test
                // DialogResult.OK.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (CMS.Business.Exceptions.ValidationException ve)
            {
                // Validation errors show their own message, while any other error shows a generic
                // one. Both paths log and close the form without setting DialogResult to OK.
                MessageBox.Show(ve.Message, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
                CMSLogger.Logger.Error(ve);
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred creating the stack", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
                CMSLogger.Logger.Error(ex);
                this.Close();
            }
            finally
            {
                // Restores the cursor on every exit from the try block, including the returns
                // above.
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region Cancel Button
        private void cancelButton_Click(object sender, EventArgs e)
        {
            // The button also has DialogResult Cancel in the designer code and is the form's
            // CancelButton, so Escape closes the form the same way.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        #region Navigating Folder Helpers

        /// <summary>
        /// Gets the folder tree node for a given folder name
        /// </summary>
        /// <param name="folderName"></param>
        /// <param name="nodes"></param>
        /// <returns></returns>
        private TreeNode GetFolderNode(string folderName, TreeNodeCollection nodes)
        {
            // Searches only the given collection, not its children, matching folder nodes by text
            // without regard to case. For example, "letters" matches a node titled "Letters".
            foreach (TreeNode node in nodes)
            {
                if (node.Tag is IFolderInfo)
                {
                    if (CaseInsensitiveComparer.Default.Compare(node.Text, folderName) == 0)
                    {
                        return node;
                    }
                }
            }

            // Null when no folder node in this level has the name.
            return null;
        }

        private void ExpandPath(string folderPath)
        {
            // Walks the root nodes of the tree, expanding each one and selecting it in turn.
            TreeNodeCollection nodes = infoFolderTreeView.Nodes;

            foreach (TreeNode node in nodes)
            {
                node.Expand();
                // Reassigning nodes does not change the collection being looped over, so only root
                // nodes are visited. The last root node ends up selected and becomes StackFolder.
                nodes = node.Nodes;
                infoFolderTreeView.SelectedNode = node;
            }
        }
        #endregion        

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container only when called from Dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            CustomItemSorter customItemSorter1 = new CustomItemSorter();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentCombineForm));
            this.southPanel = new System.Windows.Forms.Panel();
            this.westPanel = new System.Windows.Forms.Panel();
            this.westCentrePanel = new System.Windows.Forms.Panel();
            this.stackDocumentsListView = new DragAndDropRowReorderListView();
            this.westNorthPanel = new System.Windows.Forms.Panel();
            this.coverSheetButton = new System.Windows.Forms.Button();
            this.coverSheetText = new System.Windows.Forms.TextBox();
            this.coverSheetLabel = new System.Windows.Forms.Label();
            this.splitter = new System.Windows.Forms.Splitter();
            this.centrePanel = new System.Windows.Forms.Panel();
            this.centreCentrePanel = new System.Windows.Forms.Panel();
            this.centreNorthPanel = new System.Windows.Forms.Panel();
            this.stackedDocumentText = new System.Windows.Forms.TextBox();
            this.stackDocumentLabel = new System.Windows.Forms.Label();
            this.finishButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.southPanel.SuspendLayout();
            this.westPanel.SuspendLayout();
            this.westCentrePanel.SuspendLayout();
            this.westNorthPanel.SuspendLayout();
            this.centrePanel.SuspendLayout();
            this.centreCentrePanel.SuspendLayout();
            this.centreNorthPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // southPanel
            // 
            this.southPanel.Controls.Add(this.cancelButton);
            this.southPanel.Controls.Add(this.finishButton);
            this.southPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.southPanel.Location = new System.Drawing.Point(0, 315);
            this.southPanel.Name = "southPanel";
            this.southPanel.Size = new System.Drawing.Size(620, 45);
            this.southPanel.TabIndex = 0;
            // 
            // westPanel
            // 
            this.westPanel.Controls.Add(this.westCentrePanel);
            this.westPanel.Controls.Add(this.westNorthPanel);
            this.westPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.westPanel.Location = new System.Drawing.Point(0, 0);
            this.westPanel.Name = "westPanel";
            this.westPanel.Size = new System.Drawing.Size(276, 315);
            this.westPanel.TabIndex = 1;
            // 
            // westCentrePanel
            // 
            this.westCentrePanel.Controls.Add(this.stackDocumentsListView);
            this.westCentrePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.westCentrePanel.Location = new System.Drawing.Point(0, 45);
            this.westCentrePanel.Name = "westCentrePanel";
            this.westCentrePanel.Size = new System.Drawing.Size(276, 270);
            this.westCentrePanel.TabIndex = 1;
            // 
            // stackDocumentsListView
            // 
            this.stackDocumentsListView.AllowDrop = true;
            this.stackDocumentsListView.AllowRowReorder = true;
            customItemSorter1.Column = 0;
            customItemSorter1.Order = SortOrder.None;
            this.stackDocumentsListView.CustomListItemComparer = customItemSorter1;
            this.stackDocumentsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stackDocumentsListView.FullRowSelect = true;
            this.stackDocumentsListView.GridLines = true;
            this.stackDocumentsListView.HideSelection = false;
            this.stackDocumentsListView.Location = new System.Drawing.Point(0, 0);
            this.stackDocumentsListView.MenuCommandsDisplayed = false;
            this.stackDocumentsListView.Name = "CombineDocumentsListView";
            this.stackDocumentsListView.PaintSortedColumnBackground = false;
            this.stackDocumentsListView.Preferences = null;
            this.stackDocumentsListView.Size = new System.Drawing.Size(276, 270);
            this.stackDocumentsListView.Sorting = System.Windows.Forms.SortOrder.Descending;
            this.stackDocumentsListView.SortingEnabled = true;
            this.stackDocumentsListView.SortOrder = System.Windows.Forms.SortOrder.None;
            this.stackDocumentsListView.TabIndex = 0;
            this.stackDocumentsListView.UseColumnMenuCommands = false;
            this.stackDocumentsListView.UseCompatibleStateImageBehavior = false;
            this.stackDocumentsListView.View = System.Windows.Forms.View.Details;
            // 
            // westNorthPanel
            // 
            this.westNorthPanel.Controls.Add(this.coverSheetButton);
            this.westNorthPanel.Controls.Add(this.coverSheetText);
            this.westNorthPanel.Controls.Add(this.coverSheetLabel);
            this.westNorthPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.westNorthPanel.Location = new System.Drawing.Point(0, 0);
            this.westNorthPanel.Name = "westNorthPanel";
            this.westNorthPanel.Size = new System.Drawing.Size(276, 45);
            this.westNorthPanel.TabIndex = 0;
            // 
            // coverSheetButton
            // 
            this.coverSheetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.coverSheetButton.Location = new System.Drawing.Point(244, 9);
            this.coverSheetButton.Name = "coverSheetButton";
            this.coverSheetButton.Size = new System.Drawing.Size(26, 20);
            this.coverSheetButton.TabIndex = 2;
            this.coverSheetButton.Text = "...";
            this.coverSheetButton.UseVisualStyleBackColor = true;
            this.coverSheetButton.Click += new System.EventHandler(this.OnSelectCoverPage);
            // 
            // coverSheetText
            // 
            this.coverSheetText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.coverSheetText.BackColor = System.Drawing.SystemColors.Window;
            this.coverSheetText.Location = new System.Drawing.Point(87, 9);
            this.coverSheetText.Name = "coverSheetText";
            this.coverSheetText.ReadOnly = true;
            this.coverSheetText.Size = new System.Drawing.Size(151, 20);
            this.coverSheetText.TabIndex = 1;
            this.coverSheetText.TextChanged += new System.EventHandler(this.OnCoverSheetChanged);
            // 
            // coverSheetLabel
            // 
            this.coverSheetLabel.AutoSize = true;
            this.coverSheetLabel.Location = new System.Drawing.Point(12, 13);
            this.coverSheetLabel.Name = "coverSheetLabel";
            this.coverSheetLabel.Size = new System.Drawing.Size(69, 13);
            this.coverSheetLabel.TabIndex = 0;
            this.coverSheetLabel.Text = "Cover Sheet:";
            this.coverSheetLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // splitter
            // 
            this.splitter.Location = new System.Drawing.Point(276, 0);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(3, 315);
            this.splitter.TabIndex = 2;
            this.splitter.TabStop = false;
            // 
            // centrePanel
            // 
            this.centrePanel.Controls.Add(this.centreCentrePanel);
            this.centrePanel.Controls.Add(this.centreNorthPanel);
            this.centrePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.centrePanel.Location = new System.Drawing.Point(279, 0);
            this.centrePanel.Name = "centrePanel";
            this.centrePanel.Size = new System.Drawing.Size(341, 315);
            this.centrePanel.TabIndex = 3;
            // 
            // centreCentrePanel
            // 
            this.centreCentrePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.centreCentrePanel.Location = new System.Drawing.Point(0, 45);
            this.centreCentrePanel.Name = "centreCentrePanel";
            this.centreCentrePanel.Size = new System.Drawing.Size(341, 270);
            this.centreCentrePanel.TabIndex = 2;
            // 
            // centreNorthPanel
            // 
            this.centreNorthPanel.Controls.Add(this.stackedDocumentText);
            this.centreNorthPanel.Controls.Add(this.stackDocumentLabel);
            this.centreNorthPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.centreNorthPanel.Location = new System.Drawing.Point(0, 0);
            this.centreNorthPanel.Name = "centreNorthPanel";
            this.centreNorthPanel.Size = new System.Drawing.Size(341, 45);
            this.centreNorthPanel.TabIndex = 1;
            // 
            // stackedDocumentText
            // 
            this.stackedDocumentText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.stackedDocumentText.BackColor = System.Drawing.SystemColors.Window;
            this.stackedDocumentText.Location = new System.Drawing.Point(114, 10);
            this.stackedDocumentText.Name = "CombinedDocumentText";
            this.stackedDocumentText.ReadOnly = false;
            this.stackedDocumentText.Size = new System.Drawing.Size(215, 20);
            this.stackedDocumentText.TabIndex = 2;
            // 
            // stackDocumentLabel
            // 
            this.stackDocumentLabel.AutoSize = true;
            this.stackDocumentLabel.Location = new System.Drawing.Point(6, 12);
            this.stackDocumentLabel.Name = "CombineDocumentLabel";
            this.stackDocumentLabel.Size = new System.Drawing.Size(102, 13);
            this.stackDocumentLabel.TabIndex = 1;
            this.stackDocumentLabel.Text = "Combined Name:";
            this.stackDocumentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // finishButton
            // 
            this.finishButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.finishButton.Location = new System.Drawing.Point(452, 10);
            this.finishButton.Name = "finishButton";
            this.finishButton.Size = new System.Drawing.Size(75, 23);
            this.finishButton.TabIndex = 0;
            this.finishButton.Text = "Finish";
            this.finishButton.UseVisualStyleBackColor = true;
            this.finishButton.Click += new System.EventHandler(this.OnCreateStack);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(533, 10);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // CombineDocumentForm
            // 
            this.AcceptButton = this.finishButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(620, 360);
            this.Controls.Add(this.centrePanel);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.westPanel);
            this.Controls.Add(this.southPanel);
            this.Icon = this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "CombineDocumentForm";
            this.Text = "Combine Document";
            this.southPanel.ResumeLayout(false);
            this.westPanel.ResumeLayout(false);
            this.westCentrePanel.ResumeLayout(false);
            this.westNorthPanel.ResumeLayout(false);
            this.westNorthPanel.PerformLayout();
            this.centrePanel.ResumeLayout(false);
            this.centreCentrePanel.ResumeLayout(false);
            this.centreNorthPanel.ResumeLayout(false);
            this.centreNorthPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

    }
}
