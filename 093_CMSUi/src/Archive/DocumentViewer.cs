/*
 * Shows documents found by a search as rows in a list. Assigning Documents resolves descriptors to
 * full documents, skips any whose case the logged-on user may not access, and adds one
 * DocumentListViewItem per document. Selection, right-click, double-click and key presses build
 * menu commands in the SEARCH context and pass them to the desktop options menu, a popup, or the
 * shared document action handler. A notification sink registered at construction removes or
 * refreshes matching rows on the list's thread, and Dispose releases that registration. Each row
 * fills its columns from its document and colours the owner column by who holds the check out.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Text;

using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business.Case;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.InternalEmail;

using CMS.Ui.MenuCommands;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Images;
using CMS.Ui.Images;
using CMS.Ui.User;
using CMS.Ui.Util;
using CMS.Ui.Notification;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Desktop;
using CMS.Ui.SnapIn;
using CMS.Business.Notification;

namespace CMS.Ui.Archive
{
    /// <summary>
    /// Form listing found documents.
    /// </summary>

    public class FindDocumentViewer : Form
    {
        /// <summary>
        /// The list and its headers are created in CustomInitializeComponent, not
        /// InitializeComponent; the header order there fixes which SubItems index each
        /// DocumentListViewItem writes to.
        /// </summary>
        private BaseListView innerListView;
        private ColumnHeader clientHeader;
        private ColumnHeader caseHeader;
        private ColumnHeader documentHeader;
        private ColumnHeader modifiedHeader;
        private ColumnHeader ownerHeader;
        private ColumnHeader statusHeader;
        private ColumnHeader _versionHeader;
        private ColumnHeader _sizeHeader;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Write-only: clears and rebuilds every row, so the row count can be lower than the input
        /// count once null and inaccessible documents are skipped.
        /// </summary>
        public List<IDocumentInfo> Documents
        {
            set 
            {
                innerListView.Items.Clear();
                foreach ( var iObj in value )
                {
                    var docInfo = iObj;
                    if(iObj is IDocumentInfoDescriptor)
                    {
                        // A descriptor holds only part of a document, so it is reloaded by ID
                        // before it can fill a row.
                        docInfo = BusinessAdapter.Instance.Document.GetDocument((iObj as IDocumentInfoDescriptor).ID);
                    }

                    // A reload that finds nothing yields null, and that entry is skipped.
                    if(docInfo == null)
                        continue;

                    //[Permissions]: Special code to test for case level permissions
                    ICaseInfoDescriptor caseInfoDescriptor = BusinessAdapter.Instance.Case.GetCaseDescriptorById(docInfo.InfoID);
                    // The permission check runs only when the document's container resolves to a
                    // case; with a null case descriptor the document is always shown.
                    if (caseInfoDescriptor != null && !BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, caseInfoDescriptor))
                    {
                        continue; // If the associated case is not accessible by this user, then skip it     
                    }
                    //[Permissions]: End code to test for case level permissions

                    DocumentListViewItem item = new DocumentListViewItem();
                    // Assigning Document fills the icon and columns at once, which can query the
                    // business layer for each row.
                    item.Document = docInfo;

                    innerListView.Items.Add( item );
                }
            }
        }

        /// <summary>
        /// Rebuilt from the current selection on every read. Each selected document is paired with
        /// its container descriptor; with no selection the factory's commands are returned as they
        /// are, otherwise snap-ins receive the first selected document and may extend the list.
        /// </summary>
        public CMSMenuCommand[] ContextMenuCommands
        {
            get
            {
                List<InfoDocument> docs = new List<InfoDocument>(); 
                foreach( DocumentListViewItem item in innerListView.SelectedItems )
                {
                    IDDInfoDescriptor desc = null;
                    if(item.Document != null)
                        desc = ArchiveHelper.GetDocumentContainerDescriptor( item.Document.InfoID );
                    docs.Add( new InfoDocument( desc, item.Document) );                    
                }

                ArrayList menu = new ArrayList( DocumentMenuCommandFactory.Instance.GetMenuCommands(
								docs, DocumentMenuCommandsContext.SEARCH) );

                if (docs.Count == 0)
                    return (CMSMenuCommand[])menu.ToArray(typeof(CMSMenuCommand));

                return (CMSMenuCommand[])SnapInManager.Instance.GetSnapInMenuCommands(docs[0].Document,menu).ToArray(typeof(CMSMenuCommand));
            }
        }

        /// <summary>
        /// Stays -1 until CustomInitializeComponent registers the sink; Dispose unregisters only
        /// when it has been set.
        /// </summary>
        private int eventCookie = -1;

        public FindDocumentViewer()
        {
            InitializeComponent();

            // Must run after InitializeComponent, since it adds the list to the form and registers
            // the notification sink.
            CustomInitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );

            // Unregistering stops further document events being delivered to this viewer's sink;
            // it runs whether or not disposing is true.
            if(eventCookie != -1)
                BusinessAdapter.Instance.Notification.Unregister(eventCookie);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(703, 465);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FindDocumentViewer";
            this.Text = DomainManager.Instance.Domain + " - Document Viewer";
        }
        #endregion


        #region Custom Code
        /// <summary>
        /// Click and SelectedIndexChanged both call OnItemSelect. Widths of -2 size a column to its
        /// header, so the padded header texts widen those columns; -1 sizes Modified to its longest
        /// entry. The sink captures SynchronizationContext.Current of the constructing thread.
        /// </summary>
        protected void CustomInitializeComponent()
        {
            this.Dock = System.Windows.Forms.DockStyle.Fill;

            this.innerListView = new BaseListView();
            this.innerListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add( this.innerListView );

            this.innerListView.DoubleClick += new EventHandler(OnListViewDoubleClick);
            this.innerListView.Click += new EventHandler(OnItemSelect);
            this.innerListView.SelectedIndexChanged += new EventHandler(OnItemSelect);
            this.innerListView.SmallImageList = CMSImageList.Instance.Icons;


            clientHeader = new ColumnHeader();
            caseHeader = new ColumnHeader();
            documentHeader = new ColumnHeader();
            ownerHeader = new ColumnHeader();
            statusHeader = new ColumnHeader();
            modifiedHeader = new ColumnHeader();
            _versionHeader = new ColumnHeader();
            _sizeHeader = new ColumnHeader();


            this.innerListView.Columns.AddRange( new ColumnHeader[]{ clientHeader, caseHeader, documentHeader, ownerHeader, modifiedHeader ,statusHeader, _versionHeader, _sizeHeader} );
            this.clientHeader.Text = "Client                           ";
            this.caseHeader.Text = DomainManager.Instance.CaseSingular + "                                  ";
            this.documentHeader.Text = "Document Name                         ";
            this.ownerHeader.Text = "Owner              ";
            this.modifiedHeader.Text = "Modified";
            this.statusHeader.Text = "Status";
            this._versionHeader.Text = "Version";
            this._sizeHeader.Text = "Size";

            this.clientHeader.Width = -2;
            this.caseHeader.Width = -2;
            this.documentHeader.Width = -2;
            this.ownerHeader.Width = -2;
            this.modifiedHeader.Width = -1;
            this.statusHeader.Width = -2;
            this._versionHeader.Width = -2;
            this._sizeHeader.Width = -2;
            this._sizeHeader.TextAlign = HorizontalAlignment.Right;

            this.innerListView.MouseUp += new MouseEventHandler(OnPopup);

            this.innerListView.KeyDown += new KeyEventHandler(OnKeyDown);

            NotificationClass eventClass = NotificationClass.DOCUMENT;
            NotificationType eventType = NotificationType.ALL;
            INotificationSink sink = new EventSink( this.innerListView, SynchronizationContext.Current );
            this.eventCookie = BusinessAdapter.Instance.Notification.Register( sink, eventClass.ToString(), eventType );
        }

        protected void OnPopup( object sender, MouseEventArgs e )
        {
            // Only a right-button release with at least one selected row opens the menu.
            if(!(e.Button == MouseButtons.Right))
                return;

            if ( this.innerListView.SelectedItems.Count == 0 )
                return;

            PopupMenu popupMenu = new PopupMenu();
            popupMenu.MenuCommands.AddRange( ContextMenuCommands );
            popupMenu.TrackPopup( this.innerListView, this.innerListView.PointToScreen( new Point(e.X, e.Y) ) );
        }

        protected void OnListViewDoubleClick( object sender, EventArgs e )
        {
            // Opening on double-click needs exactly one selected row; multiple rows are opened
            // through Enter instead.
            if(!(innerListView.SelectedItems.Count == 1))
                return;

            DocumentListViewItem item = innerListView.SelectedItems[0] as DocumentListViewItem;
            ArchiveHelper.OpenDocument(item.Document);
        }

        private void OnKeyDown( object sender, KeyEventArgs e )
        {
            try
            {
                // Enter opens the selection here; every other key goes to the shared handler.
                if(e.KeyCode == Keys.Enter)
                {
                    DoDefaultAction();
                    return;
                }

                List<IDocumentInfo> docs = new List<IDocumentInfo>();
                // The emails list always stays empty, since this viewer lists only documents.
                List<InternalEmailInfo> emails = new List<InternalEmailInfo>();
                foreach ( DocumentListViewItem item in this.innerListView.SelectedItems )
                {
                    docs.Add(item.Document);
                }

                // UserCancelledException is ignored below; any other exception is logged rather
                // than shown.
                ExplorerDocumentAction.Instance.DoDocumentKeyDown(e, docs, emails, DocumentMenuCommandsContext.SEARCH);
            }
            catch(UserCancelledException) {} // no-op
            catch(Exception ex) { CMSLogger.Logger.Error( ex ); }
        }

        protected void DoDefaultAction()
        {
            // Confirmation is asked only for more than one selected row; answering No opens
            // nothing.
            if(this.innerListView.SelectedItems.Count > 1)
            {
                if(MessageBox.Show("Are you sure you want to open multiple documents?", "Confirm opening", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.No)
                    return;
            }

            foreach( DocumentListViewItem item in this.innerListView.SelectedItems )
            {
                DocumentOpenHelper.OpenDocument( item.Document );
            }
        }

        /// <summary>
        /// Builds a key from this form's hash code and each command's Enabled flag, e.g.
        /// "12345TrueFalse" for two commands, and calls SetOptions only when the key differs from
        /// the desktop's current OptionsMenuType, so the options menu is rebuilt only when the form
        /// or enabled states change.
        /// </summary>
        private void OnItemSelect( object sender, EventArgs e )
        {
            //enables disable options
            Cursor.Current = Cursors.WaitCursor;

            StringBuilder sb = new StringBuilder();
            sb.Append( GetHashCode().ToString() );

            CMSMenuCommand[] menus = ContextMenuCommands;
            foreach ( CMSMenuCommand menu in menus )
            {
                sb.Append( menu.Enabled.ToString());
            }

            if (!DesktopMdiParent.Instance.OptionsMenuType.Equals(sb.ToString()))
            {
                DesktopMdiParent.Instance.SetOptions( sb.ToString(), menus );
            }
            
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Event Sink Thread for Document Viewer
        /// </summary>
        public class EventSink : UiEventSink
        {
            /// <summary>
            /// Keeps the list so events can be applied to its rows.
            /// </summary>
            private BaseListView innerListView = null;
            public EventSink( BaseListView innerListView, SynchronizationContext context ) : base(context)
            {
                this.innerListView = innerListView;
            }

            /// <summary>
            /// Non-document objects and CREATE events are ignored, so new documents never appear in
            /// the result list. DELETE and UPDATE are marshalled to the list's thread with Invoke,
            /// which waits until the handler has run; other event types do nothing.
            /// </summary>
            public override void OnUiEvent(ObjectEventArgs e)
            {
                if(!(e.EventObject is IDocumentInfo))
                    return;

                IDocumentInfo document = (IDocumentInfo)e.EventObject;

                //if its a created event dont do anything
                if ( e.EventType == NotificationType.CREATE )
                {
                    return;
                }
                
                //if it is a delete event send to the deleted method
                if ( e.EventType == NotificationType.DELETE )
                {
                    // Thread Safe way of accessing the owning control of the thread.
                    innerListView.Invoke(new ThreadSafeMethod(ThreadSafeDeleteDocument),new object[]{document});
                    return;
                }
                
                //if it is an edited event send to the updated method
                if ( e.EventType == NotificationType.UPDATE )
                {
                    // Thread Safe way of accessing the owning control of the thread.
                    innerListView.Invoke(new ThreadSafeMethod(ThreadSafeUpdateDocument),new object[]{document});
                    return;
                }
            }

            /// <summary>
            /// Safely delete document from list. This method offers so that it can be safely invoked through multiple threads.
            /// </summary>
            /// <param name="obj"></param>
            protected void ThreadSafeDeleteDocument(object obj)
            {
                IDocumentInfo document = obj as IDocumentInfo;
                // Removes the first row with the same ID; the break is required, since changing
                // Items while the foreach still enumerates it would throw.
                foreach ( DocumentListViewItem item in innerListView.Items )
                {
                    if(item.Document.ID == document.ID)
                    {
                        innerListView.Items.Remove( item );
                        break;
                    }
                }
            }

            /// <summary>
            /// Safely update document from list.
            /// </summary>
            /// <param name="obj"></param>
            protected void ThreadSafeUpdateDocument(object obj)
            {
                IDocumentInfo document = obj as IDocumentInfo;
                // Replacing Document on the first matching row reruns the setter, which refreshes
                // icon and columns from the new data.
                foreach ( DocumentListViewItem item in innerListView.Items )
                {
                    if(item.Document.ID == document.ID)
                    {
                        item.Document = document;
                        break;
                    }
                }
            }

            /// <summary>
            /// Generic method to invoke within the owning thread.
            /// </summary>
            /// <param name="obj"></param>
            private delegate void ThreadSafeMethod(object obj);
        }
        #endregion
    }

    /// <summary>
    /// One result row. SubItems index 0 is client, 1 case, 2 name, 3 owner, 4 modified and 5
    /// status; indexes 6 and 7 are not written here.
    /// </summary>
    public class DocumentListViewItem : ListViewItem
    {
        private IDocumentInfo documentInfo = null;

        #region Properties
        public IDocumentInfo Document
        {
            get
            {
                return this.documentInfo;
            }
            set
            {
                this.documentInfo = value;

                // Set the appropriate image ndex for the document and its status.
                ImageIndex = DocumentImageUtil.GetImageIndex( value );

                // When the business layer does not respond, only the name column is filled and
                // owner colour is left unset.
                if (!BusinessAdapter.Instance.Ping)
                {
                    SetOfflineItem();
                    return;
                }
                // A case container fills client and case columns, looking up the client by the
                // case's ClientId; a client container fills only the client column.
                IDDInfoDescriptor treeNode = ArchiveHelper.GetDocumentContainerDescriptor(documentInfo.InfoID);
                if (treeNode is ICaseInfoDescriptor)
                {
                    IClientInfoDescriptor clientInfo = BusinessAdapter.Instance.Client.GetClientDescriptor((treeNode as ICaseInfoDescriptor).ClientId);
                    if (clientInfo != null)
                    {
                        this.SubItems[0].Text = clientInfo.Name;
                    }
                    this.SubItems[1].Text = treeNode.Name;
                }
                else if (treeNode is IClientInfoDescriptor)
                {
                    this.SubItems[0].Text = treeNode.Name;
                }

                this.SubItems[2].Text = value.Name;
                // The owner text is compared with the current user's own text: equal gives green,
                // an Owner of -1 gives black, anything else red. For example, the same user
                // checked out on another machine gets a "[machine]" suffix, so the texts differ
                // and the column turns red.
                string owner = this.OwnerURI(value.Owner, value.OwnerMachine);
                this.SubItems[3].Text = owner;

                if (this.CurrentOwnerURI().Equals(owner))
                {
                    this.SubItems[3].ForeColor = System.Drawing.Color.Green;
                }
                else
                {
                    if (documentInfo.Owner == -1)
                    {
                        this.SubItems[3].ForeColor = System.Drawing.Color.Black;
                    }
                    else
                    {
                        this.SubItems[3].ForeColor = System.Drawing.Color.Red;
                    }
                }

                // The stored time is converted to local time before formatting.
                this.SubItems[4].Text = DateTimeUtil.ToLocalDt(value.Modified).ToString(
                    DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ddMMMyyyyHHmmsstt));

                //set the status description from the cached statuses as long as it is set
                string statusDescription = string.Empty;
                // The status column stays empty when the status is NOT_SET or missing from the
                // cached status dictionary.
                if (!(value.Status == DefaultDocumentStatus.DOCUMENT_STATUS_NOT_SET)) 
                {
                    Dictionary<int, string> statusDictionary = DocumentStatusesUiCache.Instance.Statuses;
                    if (statusDictionary.ContainsKey(value.Status))
                    {
                        statusDescription = statusDictionary[value.Status];
                    }
                }
                //display the status description instead of the status code
                this.SubItems[5].Text = statusDescription;
            }
        }

        /// <summary>
        /// Uses the local machine name, so OwnerURI returns the plain friendly name without a
        /// machine suffix.
        /// </summary>
        private string CurrentOwnerURI()
        {
            return this.OwnerURI(Authentication.Instance.LoggedOnUser, System.Environment.MachineName);
        }

        private string OwnerURI(int ownerID, string machineName)
        {
            // Resolves the ID to a user first; an ID of -1 resolves to null and so gives an empty
            // string.
            return this.OwnerURI(this.GetDocumentOwner(ownerID), machineName);
        }

        /// <summary>
        /// Empty for no owner or ID -1. Name alone when the machine is empty or matches the local
        /// machine ignoring case, otherwise "Name[MACHINE]".
        /// </summary>
        private string OwnerURI(IUserInfo ownerInfo, string machineName)
        {
            if (ownerInfo == null)
                return string.Empty;

            if (ownerInfo.ID == -1)
                return string.Empty; // empty string denotes that the document was not checked out

            if (machineName.Equals(string.Empty) || machineName.ToLower().Equals(System.Environment.MachineName.ToLower()))
                return ownerInfo.FriendlyName;

            System.Text.StringBuilder uri = new System.Text.StringBuilder();
            uri.Append(ownerInfo.FriendlyName);
            uri.Append("[");
            uri.Append(machineName);
            uri.Append("]");

            return uri.ToString();
        }

        private void SetOfflineItem()
        {
            // Only the name column is set; other columns keep their previous or empty text.
            this.SubItems[2].Text = this.documentInfo.Name;
        }

        /// <summary>
        /// Returns null for -1. Otherwise it tries the business layer, then the remote session;
        /// when both fail it shows a message box and logs a warning for that row, then returns
        /// UserInfo.EmptyUser.
        /// </summary>
        protected IUserInfo GetDocumentOwner(int ownerid)
        {
            if (ownerid == -1)
            {
                /* A null value means no owner - deliberate against ownerInfo.ID == -1 */
                return null;
            }

            /* Unknown causes still access DB - delibrate like this for now perf reasons with large result lists */

            IUserInfo ownerInfo = BusinessAdapter.Instance.User.GetUserByID(ownerid);
            if (ownerInfo == null)
            {
                ownerInfo = UserSessionProxy.Instance.RemoteSession.GetUserByID(ownerid);
                if (ownerInfo == null)
                {
                    MessageBox.Show(string.Format("An unidentified User ({0}) is associ" +
                        "ated with a document within this archive.", ownerid),
                        DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    CMSLogger.Logger.WarnFormat("An unidentified User ({0}) is associ" +
                            "ated with a document within this archive.", ownerid);
                    return UserInfo.EmptyUser;
                }
            }
            return ownerInfo;
        }

        /// <returns>IUserInfo Object
        /// Returns an IUserInfo object representing the current owner of the IDocumentInfo which this item represents </returns>
        public IUserInfo CurrentOwner
        {
            // Derives the owner from the owner column's colour set by the Document setter: green
            // gives the document's owner ID, black EmptyUser's ID, red OTHER_USER_ID; any other
            // colour falls back to the document's owner ID.
            get
            {
                // A new object on each read; only its ID is set.
                IUserInfo ownerInfo = new UserInfo();
                System.Drawing.Color color = this.SubItems[3].ForeColor;
                if (color.Equals(System.Drawing.Color.Green))
                {
                    ownerInfo.ID = this.Document.Owner;
                    return ownerInfo;
                }
                if (color.Equals(System.Drawing.Color.Black))
                {
                    ownerInfo.ID = UserInfo.EmptyUser.ID;
                    return ownerInfo;
                }
                if (color.Equals(System.Drawing.Color.Red))
                {
                    ownerInfo.ID = UserInfo.OTHER_USER_ID;
                    return ownerInfo;
                }

                ownerInfo.ID = this.Document.Owner;

                return ownerInfo;
            }
        }
        #endregion

        public DocumentListViewItem() : base()
        {
            this.Text = System.String.Empty;
            // Seven more subitems plus the item's own make eight, one per column, so the setter
            // can index SubItems directly.
            this.SubItems.AddRange( new string[]{ string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty} );
        }

    }

}
