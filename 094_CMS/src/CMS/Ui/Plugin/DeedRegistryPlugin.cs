/*
 * Supplies the Deeds category of the client case tree: Load fills a client's node with one child
 * node per deed, and notification events keep those children current afterwards. Explorer must be
 * set before Load, FactoryMenuCommand or any event is used, since each of them reads
 * innerTreeView. Register subscribes a sink to deed notifications and keeps the returned cookie
 * for Unregister. OnEvent accepts only DeedInfo objects and passes create, update and delete to
 * the ThreadSafe methods on the tree view's thread. Those methods find the client node, then its
 * category node, and add, replace or remove the matching deed node.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.Deed;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Ui.Client.TreeView;
using CMS.Ui.Deed.MenuCommands;
using CMS.Ui.Deed.Registrar;
using CMS.Ui.Deed.TreeNodes;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;

namespace CMS.Ui.Plugin
{
	public class DeedRegistryPlugin : IRegistryPlugin
	{
		#region Fields & Properties

		/// <summary>
		/// Category returns this value, and every GetRegistryTreeNode call here uses it to find the
		/// deed category node under a client.
		/// </summary>
		public static string TITLE = "Deeds";
		private ClientCaseTreeView innerTreeView = null;
		/// <summary>
		/// Holds the cookie returned by Register; -1 means nothing is registered, and Unregister
		/// then makes no call.
		/// </summary>
		private int eventCookie = -1;

		public string Category 
		{
			get { return TITLE; }
		}

		public CMSMenuCommand ExplorerMenuCommand
		{
			get { return null; }
		}

		public CMSMenuCommand FactoryMenuCommand
		{
			// A new command is built on each read, bound to whatever tree view is set at that
			// moment.
			get { return new CMS.Ui.Deed.MenuCommands.CreateDeedMenuCommand( innerTreeView ); }
		}

		public CMSMenuCommand RegistryMenuCommand
		{
			get { return new DeedRegistrarMenuCommand(); }
		}

		public ClientCaseTreeView Explorer
		{
			get { return innerTreeView; }
			set { innerTreeView = value; }
		}

		#endregion

		#region Ctors
		#endregion

		/// <summary>
		/// Reads every deed for the client before touching the tree, so an empty result leaves the
		/// client node without a Deeds category.
		/// </summary>
		public void Load( TreeNode clientTreeNode, IClientInfoDescriptor clientDes )
		{
			long start = DateTime.Now.Ticks;
			DeedIterator iter = DeedMgmtSessionSingleton.Session.GetDeedsForClient( clientDes.ID );
			// Fetches in batches of 100 until a batch comes back empty; for 250 deeds the calls
			// return 100, 100, 50 and then 0.
			ArrayList list = iter.GetNext( 100 );
			ArrayList deedInfoList = new ArrayList();
			while( list.Count > 0 )
			{
				deedInfoList.AddRange( list );
				list = iter.GetNext( 100 );
			}
			iter.Release();
			// Ticks are 100-nanosecond units, so a difference of 2,500,000 is logged as
			// 00:00:00.2500000.
			long end = DateTime.Now.Ticks;
			CMSLogger.Logger.Debug( ( new TimeSpan( end - start ).ToString() + " to Retrieve all Deeds for client " + clientDes.Name ) );

			if( deedInfoList.Count == 0 )
			{
				CMSLogger.Logger.Debug( "No Deeds present for client " + clientDes.Name );
				return;
			}

			// Reuses an existing category node so that a reload does not add a second one.
			TreeNode registryTreeNode = Explorer.GetRegistryTreeNode( Category, clientTreeNode );
			if( registryTreeNode == null )
			{
				registryTreeNode = new DeedCategoryTreeNode( Explorer );
				clientTreeNode.Nodes.Add( registryTreeNode );
			}

			// BeginUpdate and EndUpdate stop the tree view from repainting once for every added
			// node.
			Explorer.BeginUpdate();
			foreach( DeedInfo deedInfo in deedInfoList )
			{
				DeedTreeNode deedTreeNode = new DeedTreeNode( deedInfo, Explorer );
				deedTreeNode.Initialize();
				registryTreeNode.Nodes.Add( deedTreeNode );
			}
			Explorer.EndUpdate();
			// Measured from end, so this covers only the category lookup and the building of the
			// nodes.
			CMSLogger.Logger.Debug( ( new TimeSpan( DateTime.Now.Ticks - end ).ToString() + " to Load all Deeds for client " + clientDes.Name ) );
		}

		public void Register( INotificationSink eventSink )
		{
			NotificationClass cookie = NotificationClass.DEED;
			NotificationType type = NotificationType.ALL;
			eventCookie = Util.BusinessAdapter.Instance.Notification.Register( eventSink, cookie.ToString(), type );
		}

		public void Unregister()
		{
			if( eventCookie != -1 )
			{
				Util.BusinessAdapter.Instance.Notification.Unregister( eventCookie );
			}
		}

		public bool OnEvent( ObjectEventArgs e )
		{
			// Returns false for any object that is not a DeedInfo; any DeedInfo gives true, even
			// when its event type matches none of the cases below.
			if( !( e.EventObject is DeedInfo ) )
			{
				return false;
			}

			switch( e.EventType )
			{
				case NotificationType.CREATE:
					// Control.Invoke runs the handler synchronously on the thread that owns the
					// tree view, where its nodes may be changed.
					innerTreeView.Invoke( new Action<DeedInfo>( ThreadSafeAddDeed ), new object[ ] { e.EventObject } );
					break;
				case NotificationType.UPDATE:
					innerTreeView.Invoke( new Action<DeedInfo>( ThreadSafeUpdateDeed ), new object[ ] { e.EventObject } );
					break;
				case NotificationType.DELETE:
					innerTreeView.Invoke( new Action<DeedInfo>( ThreadSafeDeleteDeed ), new object[ ] { e.EventObject } );
					break;
			}
			return true;
		}

		protected void ThreadSafeAddDeed( DeedInfo deedInfo )
		{
			try
			{
				// A client with no node in the tree is not being shown, so the event is ignored.
				TreeNode clientTreeNode = innerTreeView.GetClientTreeNode( deedInfo.ClientID );
				if( clientTreeNode == null )
					return;

				DeedTreeNode deedTreeNode = new DeedTreeNode( deedInfo, innerTreeView );
				deedTreeNode.Initialize();
				// The first deed of a client may arrive by event, so the category node is created
				// here when Load never made one.
				TreeNode registryTreeNode = innerTreeView.GetRegistryTreeNode( Category, clientTreeNode );
				if( registryTreeNode == null )
				{
					registryTreeNode = new DeedCategoryTreeNode( Explorer );
					clientTreeNode.Nodes.Add( registryTreeNode );
				}
				registryTreeNode.Nodes.Add( deedTreeNode );
			}
			catch( Exception e )
			{
				// Errors are logged here instead of passing back through Invoke to the caller of
				// OnEvent.
				CMSLogger.Logger.Error( e );
			}
		}

		protected void ThreadSafeUpdateDeed( DeedInfo deedInfo )
		{
			try
			{
				TreeNode clientTreeNode = innerTreeView.GetClientTreeNode( deedInfo.ClientID );
				if( clientTreeNode == null )
					return;

				TreeNode registryTreeNode = innerTreeView.GetRegistryTreeNode( Category, clientTreeNode );
				if( registryTreeNode == null )
					return;

				// Every child of the category node must be a DeedTreeNode; any other node fails
				// the cast and ends in the logged exception.
				foreach( DeedTreeNode deedTreeNode in registryTreeNode.Nodes )
				{
					// Only the first node with the same ID gets the new data.
					if( deedTreeNode.Deed.ID == deedInfo.ID )
					{
						deedTreeNode.Deed = deedInfo;
						break;
					}
				}
			}
			catch( Exception e )
			{
				CMSLogger.Logger.Error( e );
			}
		}

		protected void ThreadSafeDeleteDeed( DeedInfo deedInfo )
		{
			try
			{
				TreeNode clientTreeNode = innerTreeView.GetClientTreeNode( deedInfo.ClientID );
				if( clientTreeNode == null )
					return;

				TreeNode registryTreeNode = innerTreeView.GetRegistryTreeNode( Category, clientTreeNode );
				if( registryTreeNode == null )
					return;

				foreach( DeedTreeNode deedTreeNode in registryTreeNode.Nodes )
				{
					if( deedTreeNode.Deed.ID == deedInfo.ID )
					{
						// The break is required: changing Nodes during the foreach would
						// invalidate its enumerator.
						registryTreeNode.Nodes.Remove( deedTreeNode );
						break;
					}
				}
				// A category left with no deeds is removed, matching Load, which adds no category
				// for a client without deeds.
				if( registryTreeNode.Nodes.Count == 0 )
					clientTreeNode.Nodes.Remove( registryTreeNode );
			}
			catch( Exception e )
			{
				CMSLogger.Logger.Error( e );
			}
		}
	}
}
