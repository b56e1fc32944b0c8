/*
 * Shows the logged-on user's recently used documents as a five-column list and keeps that list in
 * step with two sources. Rows are built from RecentlyUsedManager on load and as it raises Added
 * and Removed, while a notification sink registered on load rewrites or removes rows when
 * documents are updated or deleted elsewhere. LoadDocument and the sink's update resolve client,
 * case or library, and owner names the same way. One form is reused until it is disposed. Dispose
 * detaches the handlers, saves column preferences and unregisters the sink.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using CMS.Business.Doc;
using CMS.Business.Notification;

using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Desktop;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Images;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Client;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.Domain;
using CMS.Business.Case;

using CMS.Ui.Preference;
using System.Windows.Forms.Layout;
using System.Data.SqlTypes;

namespace CMS.Ui.Archive.Forms
{
    /// <summary>
    /// Summary description for RecentDocumentsForm.
    /// </summary>
    public class RecentDocumentsForm : CMSForm
    {
        /// <summary>
        /// Key under which the list view's column preferences are read in OnLoad and written back
        /// in Dispose.
        /// </summary>
        private static readonly string PREFERENCE_KEY = "snaping.recent.documents";
        private static RecentDocumentsForm _instance = null;
        /// <summary>
        /// Gets the application instance.
        /// </summary>
        public static RecentDocumentsForm Instance
        {
            get
            {
                // A disposed form cannot be shown again, so once the window has been closed the
                // next access builds a fresh form, which refills its rows in OnLoad.
                if (_instance == null || _instance.IsDisposed)
                {
                    _instance = new RecentDocumentsForm();
                }
                return _instance;
            }
        }

        /// <summary>
        /// An event sink of creation and deletion of documents from the archive
        /// </summary>
        internal class EventSink : UiEventSink
        {
            BaseListView listView = null;

            /// <summary>
            /// The context comes from the form's OnLoad, which runs on the UI thread, and is passed
            /// to the base UiEventSink.
            /// </summary>
            public EventSink(BaseListView listView, SynchronizationContext context)
                : base(context)
            {
                this.listView = listView;
            }

            /// <summary>
            /// Receives notifications when a new document is updated or deleted
            /// </summary>
            /// <param name="e"></param>
            public override void OnUiEvent(ObjectEventArgs e)
            {
                // Document notifications are expected to carry an IDocumentInfo; any other payload
                // is ignored.
                if (!(e.EventObject is IDocumentInfo))
                {
                    return;
                }

                IDocumentInfo arg = (IDocumentInfo)e.EventObject;

                if (e.EventType == NotificationType.UPDATE)
                {
                    // Invoke runs the change on the thread that owns the list view and waits for
                    // it to finish, because ListView items must only be touched from that thread.
                    listView.Invoke(new Action<BaseListView, IDocumentInfo>(this.ThreadSafeUpdateDocument), new Object[] { listView, arg });
                }
                else if (e.EventType == NotificationType.DELETE)
                {
                    listView.Invoke(new Action<BaseListView, IDocumentInfo>(this.ThreadSafeDeleteDocument), new Object[] { listView, arg });
                }
            }

            /// <summary>
            /// Update document
            /// </summary>
            /// <param name="listView"></param>
            /// <param name="documentInfo"></param>
            protected void ThreadSafeUpdateDocument(BaseListView listView, IDocumentInfo documentInfo)
            {
                // Every row is scanned without stopping at the first match, so if the same
                // document appears twice, both rows are refreshed.
                foreach (ListViewItem item in listView.Items)
                {
                    IDocumentInfo docInfo = item.Tag as IDocumentInfo;

                    if (documentInfo == null || documentInfo.ID != docInfo.ID)
                    {
                        continue;
                    }

                    // The client name starts from FSID. If InfoID matches a case, that case's name
                    // fills the second column. If not, a library with that ID is tried. If there
                    // is neither, the column stays empty and the client is looked up by InfoID
                    // instead, keeping the FSID client when that lookup also finds nothing.
                    CMS.Business.DataDriven.IClientInfoDescriptor clientDescriptor = ClientMgmtSessionSingleton.Session.GetClientDescriptor(documentInfo.FSID);
                    string client = clientDescriptor != null ? clientDescriptor.Name : string.Empty;

                    CMS.Business.DataDriven.ICaseInfoDescriptor caseDescriptor = DDCaseMgmtSession.Session.GetCaseDescriptorById(documentInfo.InfoID);
                    string caseName = caseDescriptor != null ? caseDescriptor.Name : string.Empty;

                    // if there is no case then look for library and then client
                    if(caseDescriptor== null)
                    {
                        IDocumentLibraryInfo libraryInfo = DocumentLibraryUtil.Instance.Session.FindByPrimaryKey(documentInfo.InfoID);
                        caseName = libraryInfo != null ? libraryInfo.Name : string.Empty;
                        if(libraryInfo == null)
                        {
                            clientDescriptor = ClientMgmtSessionSingleton.Session.GetClientDescriptor(documentInfo.InfoID);
                            client = clientDescriptor != null ? clientDescriptor.Name : client;
                        }
                    }
                    // A document without a valid owner shows a blank Owner column instead of
                    // looking up a user.
                    string owner = documentInfo.Owner != InfoBase.INVALID_ID ? UserMgmtSingleton.Session.GetUserByID(documentInfo.Owner).FriendlyName : string.Empty;

                    // Indexes 0 to 4 follow the column order client, case, document, owner,
                    // modified, which is the order LoadDocument adds them in. Subitem 0 is the
                    // item's own text.
                    item.SubItems[0].Text = client;
                    item.SubItems[1].Text = caseName;
                    item.SubItems[2].Text = documentInfo.Name;
                    item.SubItems[3].Text = owner;
                    // The stored modified time is converted to local time and shown with the
                    // application's long date pattern.
                    item.SubItems[4].Text = DateTimeUtil.ToLocalDt(documentInfo.Modified).ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.LongDatePattern));
                    item.Tag = documentInfo;
                    // Shortcut documents get the shortcut variant of the icon. Both indexes are
                    // chosen from the document name, so a rename can change the icon.
                    item.ImageIndex = (documentInfo is IDocumentShortcutInfo) ? DocumentImageUtil.GetShortcutImageIndex(documentInfo.Name) : DocumentImageUtil.GetImageIndex(documentInfo.Name);
                }
            }

            /// <summary>
            /// Remove a deleted document from the list
            /// </summary>
            /// <param name="listView"></param>
            /// <param name="documentInfo"></param>
            protected void ThreadSafeDeleteDocument(BaseListView listView, IDocumentInfo documentInfo)
            {
                // Only the first matching row is removed, and the loop stops at once so
                // enumeration does not continue over the changed collection.
                foreach (ListViewItem item in listView.Items)
                {
                    IDocumentInfo docInfo = item.Tag as IDocumentInfo;

                    if (documentInfo == null || documentInfo.ID != docInfo.ID)
                    {
                        continue;
                    }

                    listView.Items.Remove(item);
                    break;
                }
            }
        }

        /// <summary>
        /// Cookie returned by Register in OnLoad and passed to Unregister in Dispose. It stays -1
        /// until the form has loaded.
        /// </summary>
        private EventSink eventSink = null;
        private int eventSinkCookie = -1;

        private System.Windows.Forms.ColumnHeader clientHeader;
        private System.Windows.Forms.ColumnHeader caseHeader;
        private System.Windows.Forms.ColumnHeader documentHeader;
        private System.Windows.Forms.ColumnHeader ownerHeader;
        private System.Windows.Forms.ColumnHeader modifiedHeader;
        private CMS.Ui.Forms.BaseListView listView;	// Required designer variable.

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The designer layout must exist before CustomInitializeComponent, which sets the list
        /// view's images and formats the designer's title text.
        /// </summary>
        public RecentDocumentsForm()
        {
            InitializeComponent();

            CustomInitializeComponent();
        }

        /// <summary>
        /// Shows the single instance of the form maximised in the given MDI parent
        /// </summary>
        /// <param name="mdiParent"></param>
        /// <returns></returns>
        public static RecentDocumentsForm ShowInstance(Form mdiParent)
        {
            // Reading Instance may create a new form if the previous one was disposed.
            RecentDocumentsForm instance = RecentDocumentsForm.Instance;

            // check to see if we are already the active child
            if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild == instance)
            {
                return instance;
            }

            // The form is attached to the given MDI parent and maximised. BringToFront raises it
            // above other children when it was already open but not active.
            instance.MdiParent = mdiParent;

            instance.WindowState = FormWindowState.Maximized;
            instance.Show();
            instance.BringToFront();
            return instance;
        }

        /// <summary>
        /// Overridden to create the sink
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Rows added by the Added handler before the first load are discarded here, so the
            // list holds exactly what GetAll returns.
            listView.Items.Clear();
            listView.LoadPreferences(PREFERENCE_KEY);

            // Captured here rather than in the constructor so the sink gets the UI thread's
            // context once the form is loading.
            eventSink = new EventSink(listView, SynchronizationContext.Current);
            // Subscribes to every notification type for the document class, although the sink acts
            // only on UPDATE and DELETE.
            eventSinkCookie = BusinessAdapter.Instance.Notification.Register(eventSink, NotificationClass.DOCUMENT.ToString(), NotificationType.ALL);

            // Rows are added in GetAll order, but the list view sorts ascending by item text,
            // which is the client column.
            foreach (IDocumentInfo documentInfo in RecentlyUsedManager.Instance.GetAll())
            {
                LoadDocument(documentInfo);
            }
        }

        /// <summary>
        /// Fills the designer title "{0} - {1}'s Recent Documents" with the domain name and the
        /// user's friendly name, so it must run after InitializeComponent. The RecentlyUsedManager
        /// handlers are attached here, in the constructor, which is why OnLoad clears the list
        /// first.
        /// </summary>
        private void CustomInitializeComponent()
        {
            listView.SmallImageList = CMSImageList.Instance.Icons;
            Text = String.Format(Text, DomainManager.Instance.Domain, Authentication.Instance.LoggedOnUser.FriendlyName);

            RecentlyUsedManager.Instance.Added += new RecentlyUsedManager.RecentEventHandler(OnRecentDocumentAdded);
            RecentlyUsedManager.Instance.Removed += new RecentlyUsedManager.RecentEventHandler(OnRecentDocumentRemoved);
        }

        /// <summary>
        /// Add a row for the document to the list
        /// </summary>
        /// <param name="documentInfo"></param>
        private void LoadDocument(IDocumentInfo documentInfo)
        {
            // Guards against an empty document; nothing is added for null.
            if (listView == null || documentInfo == null)
            {
                return;
            }

            // Same name-resolution chain as the sink's update: client from FSID, then case,
            // library, or client by InfoID.
            CMS.Business.DataDriven.IClientInfoDescriptor clientDescriptor = ClientMgmtSessionSingleton.Session.GetClientDescriptor(documentInfo.FSID);
            string client = clientDescriptor != null ? clientDescriptor.Name : string.Empty;

            CMS.Business.DataDriven.ICaseInfoDescriptor caseDescriptor = DDCaseMgmtSession.Session.GetCaseDescriptorById(documentInfo.InfoID);
            string caseName = caseDescriptor != null ? caseDescriptor.Name : string.Empty;

            // if there is no case then look for library and then client
            if(caseDescriptor == null)
            {
                IDocumentLibraryInfo libraryInfo = DocumentLibraryUtil.Instance.Session.FindByPrimaryKey(documentInfo.InfoID);
                caseName = libraryInfo != null ? libraryInfo.Name : string.Empty;
                if(libraryInfo == null)
                {
                    clientDescriptor = ClientMgmtSessionSingleton.Session.GetClientDescriptor(documentInfo.InfoID);
                    client = clientDescriptor != null ? clientDescriptor.Name : client;
                }
            }

            string owner = documentInfo.Owner != InfoBase.INVALID_ID ? UserMgmtSingleton.Session.GetUserByID(documentInfo.Owner).FriendlyName : string.Empty;

            // Items.Add makes the client name the item text, which is column 0. The remaining
            // values are appended in column order so the sink's SubItems indexes line up.
            ListViewItem item = listView.Items.Add(client);
            item.SubItems.Add(caseName);
            item.SubItems.Add(documentInfo.Name);
            item.SubItems.Add(owner);
            item.SubItems.Add(DateTimeUtil.ToLocalDt(documentInfo.Modified).ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.LongDatePattern)));
            item.Tag = documentInfo;
            item.ImageIndex = (documentInfo is IDocumentShortcutInfo) ? DocumentImageUtil.GetShortcutImageIndex(documentInfo.Name) : DocumentImageUtil.GetImageIndex(documentInfo.Name);
        }

        /// <summary>
        /// Get a Collection of menu commands for the Context Menu
        /// </summary>
        /// <returns></returns>
        public CMSMenuCommand[] GetContextMenuCommands(BaseListView listView)
        {
            // Commands are built only when exactly one row is selected; otherwise null is
            // returned.
            if (this.listView.SelectedItems.Count != 1)
            {
                return null;
            }

            IDocumentInfo documentInfo = this.listView.SelectedItems[0].Tag as IDocumentInfo;
            if (documentInfo == null)
            {
                return null;
            }

            // The document is paired with the descriptor of its containing case, library or client
            // as an InfoDocument, which the command factory takes together with the SEARCH
            // context.
            IDDInfoDescriptor descriptor = ArchiveHelper.GetDocumentContainerDescriptor(documentInfo.InfoID);
            System.Collections.Generic.List<InfoDocument> documentList = new System.Collections.Generic.List<InfoDocument>();
            documentList.Add(new InfoDocument(descriptor, documentInfo));

            System.Collections.Generic.List<IDocumentInfo> alist = new System.Collections.Generic.List<IDocumentInfo>() { documentInfo };
            System.Collections.Generic.List<ExplorerMenuCommand> commandList = new System.Collections.Generic.List<ExplorerMenuCommand>();
            commandList.AddRange(DocumentMenuCommandFactory.Instance.GetMenuCommands(documentList, DocumentMenuCommandsContext.SEARCH));

            foreach (ExplorerMenuCommand documentCommand in commandList)
            {
                // Each command gets the same state, computed from a one-document list.
                documentCommand.ContextMenuCommandState = ExplorerDocumentAction.Instance.GetContextState(alist);
            }

            System.Collections.ArrayList list = new System.Collections.ArrayList(commandList);

            // Snap-ins receive the document and the commands built so far, and may extend the
            // list. The result is converted to a CMSMenuCommand array for the popup.
            CMSMenuCommand[] commands = SnapInManager.Instance.GetSnapInMenuCommands(documentList[0].Document, list).ToArray(typeof(CMSMenuCommand)) as CMSMenuCommand[];
            return commands;
        }

        /// <summary>
        /// Opens the selected document when Return is pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.OnDocumentOpen(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Shows the context menu on a right click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPopup(object sender, MouseEventArgs e)
        {
            // Only a right-button release over a non-empty selection opens the menu. With
            // MultiSelect off, a selection here means exactly one row.
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            BaseListView listView = sender as BaseListView;
            if (listView == null)
            {
                return;
            }

            if (listView.SelectedItems.Count == 0)
            {
                return;
            }

            // The popup is placed at the mouse position, converted from list view coordinates to
            // screen coordinates.
            PopupMenu popup = new PopupMenu();
            popup.MenuCommands.AddRange(this.GetContextMenuCommands(listView));
            popup.TrackPopup(listView, listView.PointToScreen(new Point(e.X, e.Y)));
        }

        /// <summary>
        /// Opens the selected document
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDocumentOpen(object sender, EventArgs e)
        {
            // Double-click and the Return key both arrive here, and both open the single selected
            // document.
            if (this.listView.SelectedItems.Count != 1)
            {
                return;
            }

            IDocumentInfo documentInfo = this.listView.SelectedItems[0].Tag as IDocumentInfo;
            DocumentOpenHelper.OpenDocument(documentInfo);
        }

        /// <summary>
        /// Add the document to the recent documents list
        /// </summary>
        /// <param name="documentInfo"></param>
        private void OnRecentDocumentAdded(IDocumentInfo documentInfo)
        {
            LoadDocument(documentInfo);
        }

        /// <summary>
        /// If the document has been removed then remove it fromthe recent list
        /// </summary>
        /// <param name="documentInfo"></param>
        private void OnRecentDocumentRemoved(IDocumentInfo documentInfo)
        {
            // Keeps the list in step when RecentlyUsedManager drops a document. Only the first row
            // with that ID is removed.
            foreach (ListViewItem item in listView.Items)
            {
                IDocumentInfo docInfo = item.Tag as IDocumentInfo;

                if (documentInfo == null || documentInfo.ID != docInfo.ID)
                {
                    continue;
                }

                listView.Items.Remove(item);
                break;
            }
        }

        /// <summary>
        /// Saves the list preferences and unregisters the event sink
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The handlers are detached only on a disposing call. Otherwise the
            // RecentlyUsedManager singleton would keep the disposed form reachable and keep
            // calling it.
            if (disposing)
            {
                RecentlyUsedManager.Instance.Added -= new RecentlyUsedManager.RecentEventHandler(OnRecentDocumentAdded);
                RecentlyUsedManager.Instance.Removed -= new RecentlyUsedManager.RecentEventHandler(OnRecentDocumentRemoved);

                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            // Column layout is saved under the same key OnLoad reads, so widths and order carry
            // over to the next instance.
            listView.SavePreferences(PREFERENCE_KEY);

            // unregister the event sink
            BusinessAdapter.Instance.Notification.Unregister(eventSinkCookie);

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The column order here fixes the SubItems indexes used throughout.
        /// Sorting is ascending by item text, single selection with full-row select. The owner
        /// column keeps its default width.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecentDocumentsForm));
            this.listView = new CMS.Ui.Forms.BaseListView();
            this.clientHeader = new System.Windows.Forms.ColumnHeader();
            this.caseHeader = new System.Windows.Forms.ColumnHeader();
            this.documentHeader = new System.Windows.Forms.ColumnHeader();
            this.ownerHeader = new System.Windows.Forms.ColumnHeader();
            this.modifiedHeader = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.MultiSelect = false;
            this.listView.GridLines = true;
            this.listView.FullRowSelect = true;
            this.listView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.clientHeader.Text = "Client";
            this.clientHeader.Width = 105;
            this.clientHeader.Name = "client";
            this.caseHeader.Text = DomainManager.Instance.CaseSingular;
            this.caseHeader.Width = 146;
            this.caseHeader.Name = "case";
            this.documentHeader.Text = "Document Name";
            this.documentHeader.Width = 170;
            this.documentHeader.Name = "document";
            this.ownerHeader.Text = "Owner";
            this.ownerHeader.Name = "owner";
            this.modifiedHeader.Text = "Modified";
            this.modifiedHeader.Width = 100;
            this.modifiedHeader.Name = "modified";
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.clientHeader, this.caseHeader, this.documentHeader, this.ownerHeader, this.modifiedHeader });
            this.listView.DoubleClick += new System.EventHandler(this.OnDocumentOpen);
            this.listView.KeyDown += new KeyEventHandler(this.OnKeyDown);
            this.listView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnPopup);
            // 
            // RecentDocumentsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(850, 561);
            this.Controls.Add(this.listView);
            this.Name = "RecentDocumentsForm";
            this.Text = "{0} - {1}'s Recent Documents";
            this.ResumeLayout(false);

        }
    }
}
