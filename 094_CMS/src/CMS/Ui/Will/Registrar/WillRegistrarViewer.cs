/*
 * Shows every will grouped under its client in a tree, with a two-column property list for the
 * selected node and a right-click menu of that node's commands. The form is a single shared
 * instance, and building it loads all wills and subscribes a nested event sink to will and client
 * notifications. That sink marshals each notification onto the tree view's thread with Invoke and
 * adds, updates or removes nodes. After such a change, a will node's setter refreshes the property
 * list through the tree view and back into this form. The registration cookies kept here are
 * released when the form is disposed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Business.Will;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Registrar.TreeNodes;
using CMS.Ui.Util;
using CMS.Ui.Will.MenuCommands;

namespace CMS.Ui.Will.Registrar
{
    public partial class WillRegistrarViewer : Form
    {
		/// <summary>
		/// Protected so that callers go through Instance. InitializeData must run after both
		/// component setups, because it uses the tree view they prepare.
		/// </summary>
		protected WillRegistrarViewer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            CustomInitializeComponent();
            InitializeData();
		}
        private static WillRegistrarViewer instance;
        public static WillRegistrarViewer Instance
        {
            get
            {
                // A disposed instance, such as one whose window was closed, is replaced by a new
                // form, which loads the wills again.
                if ( instance == null || instance.IsDisposed )
                {
                    instance = new WillRegistrarViewer();
                }
                return instance;
            }
        }

        private void CustomInitializeComponent()
        {
            this.innerTreeView.ImageList = CMSImageList.Instance.Icons;
            this.innerTreeView.MouseUp += new MouseEventHandler( OnPopup );
            this.innerTreeView.AfterSelect += new TreeViewEventHandler( OnWillSelect );
        }
        
        protected WillTreeViewEventSink eventSink = null;
        protected EventSinkResponse response = null;
        /// <summary>
        /// Both cookies start at -1, meaning not registered; Dispose unregisters only a cookie that
        /// holds another value.
        /// </summary>
        protected int clientEventCookie = -1;
        protected int willEventCookie = -1;
        protected virtual void InitializeData()
        {
            Cursor.Current = Cursors.WaitCursor;

            // The tree view must know this form before any node is added, because setting a will
            // on a selected node calls back through it.
            this.innerTreeView.Viewer = this;
            this.eventSink = new WillTreeViewEventSink( this.innerTreeView );
            INotificationSink sink = this.eventSink;
            // Will notifications of every type are subscribed, but client notifications only for
            // updates, which are the only client events the sink acts on.
            this.willEventCookie = BusinessAdapter.Instance.Notification.Register( sink, NotificationClass.WILL.ToString(), NotificationType.ALL );
            this.clientEventCookie = BusinessAdapter.Instance.Notification.Register( sink, NotificationClass.CLIENT.ToString(), NotificationType.UPDATE );
            this.response = new EventSinkResponse();
            response.EventSink = this.eventSink;

            WillIterator iter = WillMgmtSessionSingleton.Session.GetAllWills();
            // Wills are read in pages of up to 100 until an empty page comes back, and the
            // iterator is released before the tree is built.
            ArrayList page = iter.GetNext( 100 );
            ArrayList infoList = new ArrayList();
            while ( page.Count > 0 )
            {
                infoList.AddRange( page );
                page = iter.GetNext( 100 );
            }
            iter.Release();
            iter = null;

            foreach( WillInfo willInfo in infoList )
            {
                // A will whose client node comes back null is skipped. The client node's create
                // command is set again for each of its wills, and the last one set stays.
                ClientRegistrarTreeNode clientNode = innerTreeView.GetClientNode( willInfo.ClientID, true );
                if ( clientNode == null )
                    continue;
                clientNode.CreateMenuCommand = new CreateWillMenuCommand( this.innerTreeView );
                WillRegistrarTreeNode node = new WillRegistrarTreeNode( this.response );
                node.Will = willInfo;
                clientNode.Nodes.Add( node );
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Replays a selection event for the current node, so the property list is rebuilt from
        /// that node's latest data.
        /// </summary>
        public void InvalidateProperties()
        {
            this.OnWillSelect( this, new TreeViewEventArgs( this.innerTreeView.SelectedNode, TreeViewAction.Unknown ) );
        }

        public void OnWillSelect( object sender, TreeViewEventArgs e )
        {
            // The list is cleared first, so a selection that is neither a will node nor a client
            // node leaves it empty.
            this.propertiesListView.Items.Clear();
            if ( this.innerTreeView.SelectedNode is WillRegistrarTreeNode )
            {
                this.OnWillTreeNodeSelect();
            }
            else if ( this.innerTreeView.SelectedNode is ClientRegistrarTreeNode )
            {
                this.OnClientTreeNodeSelect();
            }
        }

        private void OnWillTreeNodeSelect()
        {
            WillInfo willInfo = ( this.innerTreeView.SelectedNode as WillRegistrarTreeNode ).Will;
            this.propertiesListView.Items.Add( new ListViewItem( new string[] { "Name", willInfo.Name } ) );
            this.propertiesListView.Items.Add( new ListViewItem( new string[] { "Signature Date", willInfo.SignatureDate.ToLongDateString() } ) );
            this.propertiesListView.Items.Add( new ListViewItem( new string[] { "Custodian", willInfo.Custodian } ) );
            this.propertiesListView.Items.Add( new ListViewItem( new string[] { "Probate Date", willInfo.ProbateDate.ToLongDateString() } ) );
            // Line breaks in the storage text are flattened into the single row: "Shelf 2\r\nBox
            // 5" becomes "Shelf 2\r, Box 5" after the first Replace and "Shelf 2, Box 5" after the
            // second.
            this.propertiesListView.Items.Add( new ListViewItem( new string[] { "Storage", willInfo.Storage.Replace( "\n", ", " ).Replace( "\r", "" ) } ) );
        }

        private void OnClientTreeNodeSelect()
        {
            IClientInfoDescriptor clientInfo = ( this.innerTreeView.SelectedNode as ClientRegistrarTreeNode ).Client;
            this.propertiesListView.Items.Add( new ListViewItem( new string[] { "Name", clientInfo.Name } ) );
        } 

        /// <summary>
        /// Opens only on a right-button release while a node is selected. The menu lists the
        /// selected node's commands and appears at the pointer, converted to screen coordinates.
        /// </summary>
        protected void OnPopup( object sender, MouseEventArgs e )
        {
            if ( e.Button != MouseButtons.Right )
                return;
            if ( this.innerTreeView.SelectedNode == null )
                return;

            RegistrarTreeNode node = ( RegistrarTreeNode )this.innerTreeView.SelectedNode;
            PopupMenu popup = new PopupMenu();
            foreach ( CMSMenuCommand command in node.ContextMenuItems )
            {
                popup.MenuCommands.Add( command );
            }
            popup.TrackPopup( this.innerTreeView, this.innerTreeView.PointToScreen( new Point( e.X, e.Y ) ) );
        }

        #region TreeViewEventSink
        /// <summary>
        /// Receives will and client notifications and applies them to the tree. It keeps its own
        /// EventSinkResponse, pointing back at itself, and hands it to the will nodes it creates.
        /// </summary>
        public class WillTreeViewEventSink : UiEventSink
        {
            private WillTreeView innerTreeView = null;
            private EventSinkResponse response = null;
            public WillTreeViewEventSink( WillTreeView innerTreeView )
            {
                this.innerTreeView = innerTreeView;
                this.response = new EventSinkResponse();
                response.EventSink = this;
            }

            /// <summary>
            /// Dispatch is by the type of the carried object, and any other object is ignored.
            /// </summary>
            public override void OnUiEvent( ObjectEventArgs e )
            {
                if ( e.EventObject is IClientInfoDescriptor )
                {
                    this.OnClientUiEvent( e );
                }
                else if ( e.EventObject is WillInfo )
                {
                    this.OnWillUiEvent( e ); 
                }
            }
            private void OnClientUiEvent( ObjectEventArgs e )
            {
                if ( e.EventType   != NotificationType.UPDATE )
                    return;

                // Invoke runs the update on the tree view's thread and waits for it to finish,
                // because tree nodes may only be changed on that thread.
                this.innerTreeView.Invoke( new Action<IClientInfoDescriptor>( this.ThreadSafeUpdateClient ), new object[] { e.EventObject } );
            }

            private void OnWillUiEvent( ObjectEventArgs e )
            {
                if ( e.EventType == NotificationType.CREATE )
                {
                    this.innerTreeView.Invoke( new Action<WillInfo>( this.ThreadSafeAddWill ), new object[] { e.EventObject } );
                }
                else if ( e.EventType == NotificationType.DELETE )
                {
                    this.innerTreeView.Invoke( new Action<WillInfo>( this.ThreadSafeDeleteWill ), new object[] { e.EventObject } );
                }
                else if ( e.EventType == NotificationType.UPDATE )
                {
                    this.innerTreeView.Invoke( new Action<WillInfo>( this.ThreadSafeUpdateWill ), new object[] { e.EventObject } );
                }
            }

            #region Client Events
            /// <summary>
            /// Replaces the descriptor on an existing client node; when no node is returned for the
            /// ID, the update is dropped.
            /// </summary>
            private void ThreadSafeUpdateClient( IClientInfoDescriptor clientDes )
            {
                if ( clientDes == null )
                    return;
                // Exceptions are logged, not rethrown, so a bad notification does not reach the
                // caller of Invoke; the will handlers below do the same.
                try
                {
                    ClientRegistrarTreeNode clientNode = this.innerTreeView.GetClientNode( clientDes.ID, false );
                    if ( clientNode == null )
                        return;
                    clientNode.Client = clientDes;
                }
                catch ( Exception ex )
                {
                    CMSLogger.Logger.Error( ex );
                }
            }
            #endregion 
            #region Will Events
            /// <summary>
            /// Repeats the initial load for a single will, so a will created elsewhere appears
            /// under its client.
            /// </summary>
            protected void ThreadSafeAddWill( WillInfo willInfo )
            {
                if ( willInfo == null )
                    return;
                try
                {
                    ClientRegistrarTreeNode clientNode = this.innerTreeView.GetClientNode( willInfo.ClientID, true );
                    if ( clientNode == null )
                        return;
                    clientNode.CreateMenuCommand = new CreateWillMenuCommand( this.innerTreeView );

                    WillRegistrarTreeNode node = new WillRegistrarTreeNode( this.response );
                    node.Will = willInfo;
                    clientNode.Nodes.Add( node );
                }
                catch ( Exception ex )
                {
                    CMSLogger.Logger.Error( ex );
                }
            }

            protected void ThreadSafeUpdateWill( WillInfo willInfo )
            {
                if ( willInfo == null )
                    return;

                try
                {
                    WillRegistrarTreeNode node = this.innerTreeView.GetWillNode( willInfo.ID );
                    if ( node == null )
                        return;
                    node.Will = willInfo;
                }
                catch ( Exception ex )
                {
                    CMSLogger.Logger.Error( ex );
                }
            }

            /// <summary>
            /// After the will node is removed, a client node left with no children is also removed
            /// from the tree's top level.
            /// </summary>
            protected void ThreadSafeDeleteWill( WillInfo willInfo )
            {
                if ( willInfo == null )
                    return;

                try
                {
                    WillRegistrarTreeNode node = this.innerTreeView.GetWillNode( willInfo.ID );
                    if ( node == null )
                        return;
                    TreeNode parent = node.Parent;
                    parent.Nodes.Remove( node );
                    if ( parent.Nodes.Count == 0 )
                    {
                        this.innerTreeView.Nodes.Remove( parent );
                    }
                }
                catch( Exception ex )
                {
                    CMSLogger.Logger.Error( ex );
                }
            }
            #endregion 
        }
        #endregion 
    }
}
