/*
 * Supplies the Wills category of the client case tree: Load fills a client's node with one child
 * node per will, and later notification events keep those children current. Explorer has to be set
 * before Load, FactoryMenuCommand or any event, since each reads innerTreeView. Register
 * subscribes a sink to will notifications and stores the cookie that Unregister needs. OnEvent
 * takes only WillInfo objects and hands create, update and delete to the ThreadSafe methods on the
 * tree view's thread, which locate the client node, then its category node, and add, replace or
 * remove the matching will node.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Business.Will;
using CMS.Ui.Client.TreeView;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;
using CMS.Ui.Will.MenuCommands;
using CMS.Ui.Will.Registrar;
using CMS.Ui.Will.TreeNodes;

namespace CMS.Ui.Plugin
{
	public class WillRegistryPlugin : IRegistryPlugin
	{
		#region Fields & Properties

		/// <summary>
		/// Returned by Category and used as the key for each GetRegistryTreeNode lookup of the will
		/// category node.
		/// </summary>
		public static string TITLE = "Wills";
		private ClientCaseTreeView innerTreeView = null;
		/// <summary>
		/// -1 means Register has not stored a cookie yet, so Unregister skips the call.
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
			// Built anew on each read, so it uses the tree view set at that time.
			get { return new CMS.Ui.Will.MenuCommands.CreateWillMenuCommand( innerTreeView ); }
		}

		public CMSMenuCommand RegistryMenuCommand
		{
			get { return new WillRegistrarMenuCommand(); }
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
		/// All wills are gathered first; when none exist the method returns before any category
		/// node is created.
		/// </summary>
		public void Load( TreeNode clientTreeNode, IClientInfoDescriptor clientDes )
		{
			long start = DateTime.Now.Ticks;
			WillIterator iter = WillMgmtSessionSingleton.Session.GetWillsForClient( clientDes.ID );
			// Pages through the iterator 100 at a time; the loop stops on the first empty batch,
			// e.g. 120 wills give batches of 100, 20 and 0.
			ArrayList list = iter.GetNext( 100 );
			ArrayList willInfoList = new ArrayList();
			while( list.Count > 0 )
			{
				willInfoList.AddRange( list );
				list = iter.GetNext( 100 );
			}
			iter.Release();
			// The elapsed ticks are 100-nanosecond units: 5,000,000 ticks are logged as
			// 00:00:00.5000000.
			long end = DateTime.Now.Ticks;
			CMSLogger.Logger.Debug( ( new TimeSpan( end - start ).ToString() + " to Retrieve all Wills for client " + clientDes.Name ) );

			if( willInfoList.Count == 0 )
			{
				CMSLogger.Logger.Debug( "No Wills present for client " + clientDes.Name );
				return;
			}

			// An existing category node is reused so that a repeated Load does not add a
			// duplicate.
			TreeNode registryTreeNode = Explorer.GetRegistryTreeNode( Category, clientTreeNode );
			if( registryTreeNode == null )
			{
				registryTreeNode = new WillCategoryTreeNode( Explorer );
				clientTreeNode.Nodes.Add( registryTreeNode );
			}

			// Suspends repainting while the will nodes are added in bulk.
			Explorer.BeginUpdate();
			foreach( WillInfo willInfo in willInfoList )
			{
				WillTreeNode willTreeNode = new WillTreeNode( willInfo, Explorer );
				willTreeNode.Initialize();
				registryTreeNode.Nodes.Add( willTreeNode );
			}
			Explorer.EndUpdate();
			// Timed from end, so only the tree building is counted, not the fetch.
			CMSLogger.Logger.Debug( ( new TimeSpan( DateTime.Now.Ticks - end ).ToString() + " to Load all Wills for client " + clientDes.Name ) );
		}

		public void Register( INotificationSink eventSink )
		{
			NotificationClass cookie = NotificationClass.WILL;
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
			// Anything but a WillInfo gives false; a WillInfo gives true whatever its event type,
			// including types with no case below.
			if( !( e.EventObject is WillInfo ) )
			{
				return false;
			}
			
			switch( e.EventType )
			{
				case NotificationType.CREATE:
					// Invoke runs the handler synchronously on the tree view's own thread, the
					// only thread where its nodes may be changed.
					innerTreeView.Invoke( new Action<WillInfo>( ThreadSafeAddWill ), new object[ ] { e.EventObject } );
					break;
				case NotificationType.UPDATE:
					innerTreeView.Invoke( new Action<WillInfo>( ThreadSafeUpdateWill ), new object[ ] { e.EventObject } );
					break;
				case NotificationType.DELETE:
					innerTreeView.Invoke( new Action<WillInfo>( ThreadSafeDeleteWill ), new object[ ] { e.EventObject } );
					break;
			}
			return true;
		}

		protected void ThreadSafeAddWill( WillInfo willInfo )
		{
			TreeNode clientTreeNode = innerTreeView.GetClientTreeNode( willInfo.ClientID );
			// No node means the client is not in the tree, so there is nothing to add to.
			if( clientTreeNode == null )
			{
				return;
			}
			WillTreeNode willTreeNode = new WillTreeNode( willInfo, innerTreeView );
			willTreeNode.Initialize();
			// The category node may not exist if Load found no wills, so it is created for the
			// first will that arrives.
			TreeNode registryTreeNode = innerTreeView.GetRegistryTreeNode( Category, clientTreeNode );
			if( registryTreeNode == null )
			{
				registryTreeNode = new WillCategoryTreeNode( Explorer );
				clientTreeNode.Nodes.Add( registryTreeNode );
			}
			registryTreeNode.Nodes.Add( willTreeNode );
		}

		protected void ThreadSafeUpdateWill( WillInfo willInfo )
		{
			try
			{
				TreeNode clientTreeNode = innerTreeView.GetClientTreeNode( willInfo.ClientID );
				if( clientTreeNode == null )
					return;

				TreeNode registryTreeNode = innerTreeView.GetRegistryTreeNode( Category, clientTreeNode );
				if( registryTreeNode == null )
					return;

				// The cast assumes every child of the category node is a WillTreeNode; any other
				// child throws, and the exception is logged below.
				foreach( WillTreeNode treeNode in registryTreeNode.Nodes )
				{
					if( treeNode.Will.ID == willInfo.ID )
					{
						// Replaces the data of the first node whose ID matches, then stops.
						treeNode.Will = willInfo;
						break;
					}
				}
			}
			catch( Exception e )
			{
				CMSLogger.Logger.Error( e );
			}
		}

		protected void ThreadSafeDeleteWill( WillInfo willInfo )
		{
			try
			{
				TreeNode clientTreeNode = innerTreeView.GetClientTreeNode( willInfo.ClientID );
				if( clientTreeNode == null )
					return;

				TreeNode registryTreeNode = innerTreeView.GetRegistryTreeNode( Category, clientTreeNode );
				if( registryTreeNode == null )
					return;

				foreach( WillTreeNode treeNode in registryTreeNode.Nodes )
				{
					if( treeNode.Will.ID == willInfo.ID )
					{
						// Breaking right after Remove is needed, because changing Nodes while the
						// foreach runs would invalidate its enumerator.
						registryTreeNode.Nodes.Remove( treeNode );
						break;
					}
				}
				// Removing the emptied category keeps the tree in the same shape Load gives a
				// client without wills.
				if( registryTreeNode.Nodes.Count == 0 )
					clientTreeNode.Nodes.Remove( registryTreeNode );
			}
			catch( Exception e )
			{
				// Logged instead of sent back through Invoke to the caller of OnEvent.
				CMSLogger.Logger.Error( e );
			}
		}
	}
}
