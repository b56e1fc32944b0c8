using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;

using log4net;

using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Business.Client;
using CMS.Business.Case;
using CMS.Business.Process;
using CMS.Business.Notification;
using CMS.Business.Relations;

using CMS.Ui.Notification;
using CMS.Ui.Forms;
using CMS.Ui.Archive.Beta;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.Plugin;
using CMS.Ui.Client.TreeView;
using CMS.Ui.Client.TreeView.TreeNodes;
using CMS.Ui.User;

namespace CMS.Ui.Client
{
	/// <summary>
	/// This event sink is responsible for supporting real-time notification
	/// for groups of clients to which this viewer is subscribed.
	/// </summary>
	public class ClientCaseViewerEventSink : UiEventSink, IViewerEventSink
	{
		//parent tree view (kind of a hack, but passing this reference eliminated the need for another event firing object...)
		private ClientCaseTreeView innerTreeView = null;
		
		//this controls which events are handed
		//Search does not display new domain objects
		//All does display
		private DisplayType displayType = DisplayType.All;
		
		/// <summary>
		/// Both delegates take an object[] so that Control.Invoke can pass the argument array to
		/// the UI thread as one parameter.
		/// </summary>
		protected delegate void ThreadSafeMethod(object[] args);
		protected delegate void ThreadSafeMethodWithEventUserId(int userId, object[] args);

		private IUserInfo userInfo = Authentication.Instance.LoggedOnUser;
		private Dictionary<string, IClientExtenderPlugin> extenders = null;
		
		/// <summary>
		/// Holds one cookie per Register call made in Initialize, so that Stop can undo every
		/// registration.
		/// </summary>
		private List<int> cookies = new List<int>();

		#region Plugin Code
		CaseCategoryTreeNodeFactory caseCategoryTreeNodeFactory = null;
		CaseInstanceTreeNodeFactory caseInstanceTreeNodeFactory = null;
		#endregion
		
		//this sink is responsible for displaying client information in real-time
		//	innerTreeView: pass a reference of the tree view used for visual display - this is dirty, but sync'ing GUI display to business object cache requires this
		//  displayType: will display all objects or only filtered ones
		//  context: monitor threadsafe invocations
		public ClientCaseViewerEventSink(ClientCaseTreeView innerTreeView, DisplayType displayType, 
			SynchronizationContext context): base(context)
		{
			this.innerTreeView = innerTreeView;
			this.displayType = displayType;			
		}
	
		public IUserInfo User
		{
			get
			{
				return userInfo;
			}
			set
			{
				userInfo = value;
			}
		}
		private bool myClientEventSink = false;
		public bool MyClientEventSink
		{
			get
			{
				return myClientEventSink;
			}
			set
			{
				myClientEventSink = value;
			}
		}
		private bool closedClientEventSink = false;
		public bool ClosedClientEventSink
		{
			get
			{
				return closedClientEventSink;
			}
			set
			{
				closedClientEventSink = value;
			}
		}

		#region IViewerEventSink Members
	
		/// <summary>
		/// Flags such as MyClientEventSink must be set before this runs, because the
		/// USER_CLIENT_RELATION registration is decided here.
		/// </summary>
		public bool Initialize()
		{
			// Sink gets alerted to updates for domain contact, case and their respective latest info (i.e. changes)
			#region Plugin Code

			caseCategoryTreeNodeFactory= new CaseCategoryTreeNodeFactory();
			caseInstanceTreeNodeFactory = CaseInstanceTreeNodeFactory.Instance;
			#endregion

			#region ClientEvents
			cookies.Add(BusinessAdapter.Instance.Notification.Register(this, NotificationClass.CLIENT.ToString(), NotificationType.ALL));
			#endregion
			#region CaseEvents
			#region Plugin Code
			//case instances are plugged in to the client hierarchy
			cookies.Add(BusinessAdapter.Instance.Notification.Register(this, NotificationClass.CASE.ToString(), NotificationType.ALL));

			//register every plugin that participates in inference
			foreach (IRegistryPlugin plugin in innerTreeView.RegistryPlugins)
			{
				plugin.Register(this);
			}
			#endregion
			#endregion
			
			#region ExtenderEvents
			// The lookup is case-insensitive, so an event class arriving with a different case
			// still finds its extender in OnUiEvent.
			extenders = new Dictionary<string, IClientExtenderPlugin>(StringComparer.InvariantCultureIgnoreCase);
			//Loop through all the extenders
			foreach (IClientExtenderPlugin p in innerTreeView.Extenders)
			{
				//do nothing if the extender does not support this object's formatter
				if (p.Supported)
				{
					// If two extenders share a ModelId the later one wins the lookup, but both
					// registrations are still added to cookies.
					extenders[p.ModelId]=p;
					cookies.Add(BusinessAdapter.Instance.Notification.Register(this, p.ModelId, NotificationType.ALL));
				}
			}
			#endregion

			#region MyClientEvents
			// Only a "my clients" sink listens for user-client relation events.
			if(myClientEventSink)
			{
				cookies.Add(BusinessAdapter.Instance.Notification.Register(this, NotificationClass.MYCLIENT.ToString(), NotificationType.ALL));
			}
			#endregion
			return true;
		}

		/// <summary>
		/// The cookies list is not cleared, so calling Stop twice unregisters the same cookies
		/// again.
		/// </summary>
		public bool Stop()
		{
			//unregister from server
			//Sink gets alerted to updates for domain contact, case and their respective latest info (i.e. changes)
			foreach (int cookie in cookies)
			{
				BusinessAdapter.Instance.Notification.Unregister(cookie);
			}
			#region Plugin Code
			//when the sink goes, make sure the registry plugins do this as well
			foreach (IRegistryPlugin plugin in innerTreeView.RegistryPlugins)
			{
				plugin.Unregister();
			}
			#endregion
			return true;
		}

		#endregion

		/// <summary>
		/// Runs on the notification thread, so tree changes are marshalled with Invoke and an
		/// exception is logged here rather than propagated.
		/// </summary>
		public override void OnUiEvent(ObjectEventArgs e)
		{
			try
			{
				//ignore these events if they are really searches
				if (e.EventType == NotificationType.CREATE && displayType == DisplayType.Search)
					return;

				// The checks run in this order, so a client or case descriptor never reaches the
				// extenders or the registry plugins.
				if (e.EventObject is IClientInfoDescriptor)
				{
					OnClientUiEvent(e);
				}
				else if (e.EventObject.GetType() == typeof(UserClientRelationInfo))
				{
					// This is an exact type match, so a subclass of UserClientRelationInfo falls
					// through to the later branches.
					OnMyClientUiEvent(e);
				}
				else if (e.EventObject is ICaseInfoDescriptor)
				{
					OnCaseUiEvent(e);
				}
				else if (extenders.ContainsKey(e.EventClass))
				{
					extenders[e.EventClass].OnEvent(e, innerTreeView);
				}
				else
				{
					foreach(IRegistryPlugin plugin in innerTreeView.RegistryPlugins)
					{
						// The first plugin that reports the event as handled stops the loop.
						if(plugin.OnEvent(e))
							break;
					}
				}
				object[] args = new object[]{e.EventObject};
				// The property grid is refreshed after every event, including events that no
				// branch above handled.
				innerTreeView.Invoke(new ThreadSafeMethod(this.ThreadSafeInvalidateProperties), new object[] {args});
			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		protected void ThreadSafeInvalidateProperties(object[] args)
		{
			innerTreeView.InvalidateProperties();
		}

		#region Client Code
		//specialize this event sink for client object updates
		private void OnClientUiEvent(ObjectEventArgs e)
		{
			IClientInfoDescriptor clientDes = e.EventObject as IClientInfoDescriptor;
			object[] args = new object[] {clientDes};

			//DD_Client events
			switch(e.EventType)
			{
				//Add a new client to this tree
				case NotificationType.CREATE:
					// A filtered tree drops added clients that fail its filter.
					if (displayType == DisplayType.Filtered && innerTreeView is FilteredTreeView)
					{
						if (!(innerTreeView as FilteredTreeView).MatchFilter(clientDes))
						{
							break;
						}
					}

					// The "my clients" and closed-client lists do not take plain client adds; they
					// receive clients through relation events and the closed-state transitions in
					// ThreadSafeUpdateClient.
					if(this.myClientEventSink == false && this.closedClientEventSink == false)
					{
						// The whole event is passed, not the descriptor, because
						// ThreadSafeAddClient needs UserID to auto-select the node.
						args = new object[]{e};
						innerTreeView.Invoke(new ThreadSafeMethod(this.ThreadSafeAddClient), new object[] {args});
					}
					break;
				//Perma-deletion of the client
				case NotificationType.DELETE:
					innerTreeView.Invoke(new ThreadSafeMethod(this.ThreadSafeDeleteClient), new object[] {args});
					break;
				//this is a final store money update, which may change the client's name NOT his account number
				case NotificationType.UPDATE:
					if (displayType == DisplayType.Filtered && innerTreeView is FilteredTreeView)
					{
						// A client that no longer matches the filter is removed from this tree
						// rather than updated.
						if (!(innerTreeView as FilteredTreeView).MatchFilter(clientDes))	//refresh client to other tree view
						{
							innerTreeView.Invoke(new ThreadSafeMethod(this.ThreadSafeDeleteClient), new object[] {args});
							break;
						}
					}

					// The user ID is passed along so that an update which turns into an add can
					// still auto-select the node for the acting user.
					innerTreeView.Invoke(new ThreadSafeMethodWithEventUserId(this.ThreadSafeUpdateClient), new object[] {e.UserID, args});
					break;
			}//switch
		}

		protected void ThreadSafeAddClient(object[] args)
		{
			// Every element of args must be an ObjectEventArgs; any other type makes the foreach
			// cast throw.
			foreach(ObjectEventArgs eventType in args)
			{
				IClientInfoDescriptor clientDes = eventType.EventObject as IClientInfoDescriptor;
				if(clientDes == null)
				{
					continue;
				}

				// This assumes the first root node is a ClientCategoryTreeNode.
				ClientCategoryTreeNode root = innerTreeView.Nodes[0] as ClientCategoryTreeNode;
				// This uses break, not continue, so a duplicate stops processing of any later
				// entries in args.
				if (root.Contains(clientDes))
					break;
				
				TreeNode clientNode = root.AddClient(clientDes);

				#region AutoSelect
				//select the client that was just added by this user
				if (root.Loaded && clientNode != null && eventType.UserID != -1 && eventType.UserID == Authentication.Instance.LoggedOnUser.ID)
				{
					clientNode.EnsureVisible();
					innerTreeView.SelectedNode = clientNode;
					innerTreeView.Focus();
				}
				#endregion

			}//foreach
  		}

		protected void ThreadSafeDeleteClient(object[] args)
		{
			foreach(IClientInfoDescriptor clientDes in args)
			{
				// The node is looked up by ID and removed only from the first root's direct
				// children.
				ClientTreeNode clientToDelete = (ClientTreeNode)innerTreeView.GetClientTreeNode(clientDes.ID);
		
				if (clientToDelete != null)
				{
					innerTreeView.Nodes[0].Nodes.Remove(clientToDelete);
				}
			}
		}

		protected void ThreadSafeReactivateClient(object[] args)
		{
		}

		/// <summary>
		/// The branches are checked in order, and a state change becomes an add or a delete here;
		/// only the final else edits the node in place.
		/// </summary>
		protected void ThreadSafeUpdateClient(int userId, object[] args)
		{
            for (int i = 0; i < args.Length; i++)
			{
				// A null descriptor is not handled and would throw on clientDes.Closed.
				IClientInfoDescriptor clientDes = args[i] as IClientInfoDescriptor;
				//clients that are no longer closed leave the closed client list
				if(this.ClosedClientEventSink == true && clientDes.Closed == false && this.ContainsClient(clientDes) == true)
				{
					ThreadSafeDeleteClosedClient(new object[]{clientDes});
				}
				//closed clients need to be inserted once their state has changed from non-closed
				//this the main condition to insert these types of clients...
				else if(this.ClosedClientEventSink == true && clientDes.Closed == true && this.ContainsClient(clientDes) == false)
				{
					ThreadSafeAddClosedClient(new object[]{clientDes});
				}
				//normal state will delete this client from the tree...(in compliance with the class's initial state) 
				else if(this.ClosedClientEventSink == false && clientDes.Closed == true && 
					this.ContainsClient(clientDes) == true && this.MyClientEventSink == false)
				{
					ThreadSafeDeleteClient(new object[]{clientDes});
				}
				//MY CLIENTS LIST WILL REMOVE CLIENT WITH THIS CHANGE IN CLOSED STATUS
				else if(this.ClosedClientEventSink == false && clientDes.Closed == true && 
					this.ContainsClient(clientDes) == true && this.MyClientEventSink == true)
				{
					//artificially make this userId pass the check so the delete occurs with this particular event...
					UserClientRelationInfo mapInfo = new UserClientRelationInfo();
					mapInfo.ClientID = clientDes.ID;
					mapInfo.UserID = User.ID;
					ThreadSafeDeleteMyClient(new object[]{mapInfo});
				}
				//some other client was changed to have closed==no and should appear in this list...
				else if(this.ClosedClientEventSink == false && clientDes.Closed == false && 
					this.ContainsClient(clientDes) == false && this.MyClientEventSink == false && clientDes.Closed == false &&
					displayType != DisplayType.Search)
				{
					// A reopened client is added with a synthetic ADD event that carries the
					// original user ID.
					ThreadSafeAddClient(new object[]{new ObjectEventArgs(NotificationClass.CLIENT, NotificationType.CREATE, clientDes, userId)});
				}
				//treat all other update events normally...updating the information held for the client
				else
				{
					ClientTreeNode c = (ClientTreeNode)innerTreeView.GetClientTreeNode(clientDes);
					if (c != null)
					{
						c.Text = clientDes.Name;
						c.InfoDescriptor = clientDes;
						innerTreeView.InvalidateProperties();
					}
				}
			}
		}

		protected void ThreadSafeAddClosedClient(object[] args)
		{
			foreach(IClientInfoDescriptor clientDes in args)
			{
				// This assumes the first root node is a ClosedClientCategoryTreeNode.
				ClosedClientCategoryTreeNode root = innerTreeView.Nodes[0] as ClosedClientCategoryTreeNode;
				root.AddClient(clientDes);
			}
		}

		protected void ThreadSafeDeleteClosedClient(object[] args)
		{
			foreach(IClientInfoDescriptor clientDes in args)
			{
				ClientTreeNode clientToDelete = (ClientTreeNode)innerTreeView.GetClientTreeNode(clientDes.ID);
				if(clientToDelete != null)
				{
					innerTreeView.Nodes[0].Nodes.Remove(clientToDelete);
				}
			}
		}


		private bool ContainsClient(IClientInfoDescriptor clientDes)
		{
			return innerTreeView.GetClientTreeNode(clientDes) != null;
		}
		#endregion

		#region My Client Code
		//specialize this event sink for client object updates
		private void OnMyClientUiEvent(ObjectEventArgs e)
		{
			object[] args = new object[] {e.EventObject};
			//DD_Client events
			switch(e.EventType)
			{
				//Add a new client to this tree
				case NotificationType.CREATE:
					innerTreeView.Invoke(new ThreadSafeMethod(this.ThreadSafeAddMyClient), new object[] {new object[]{e}});
					break;
					//Perma-deletion of the client
				case NotificationType.DELETE:
					innerTreeView.Invoke(new ThreadSafeMethod(this.ThreadSafeDeleteMyClient), new object[] {args});
					break;
			}//switch
		}
		protected void ThreadSafeAddMyClient(object[] args)
		{
			ObjectEventArgs eventArgs = args[0] as ObjectEventArgs;
			UserClientRelationInfo relInfo = eventArgs.EventObject as UserClientRelationInfo;

			// Relations for other users are ignored, so each user's "my clients" list holds only
			// their own mappings.
			if(relInfo.UserID != User.ID)
				return;
			MyClientCategoryTreeNode root = innerTreeView.Nodes[0] as MyClientCategoryTreeNode;
			if(root.Contains(relInfo.ClientID))
				return;

			// The client descriptor is fetched from the session cache by ID, because the relation
			// carries only the ID.
			MyClientTreeNode newClientTreeNode = root.AddMyClient(ClientMgmtSessionSingleton.Session.GetClientDescriptor(relInfo.ClientID)); 

			//select the client that was just mapped by this user
			if(eventArgs.UserID != -1 && eventArgs.UserID == Authentication.Instance.LoggedOnUser.ID)
			{
				newClientTreeNode.EnsureVisible();
				innerTreeView.SelectedNode = newClientTreeNode;
				innerTreeView.Focus();
			}
		}

		protected void ThreadSafeDeleteMyClient(object[] args)
		{
			foreach(UserClientRelationInfo eventType in args)
			{
				if(eventType.UserID != User.ID)
				{
					continue;
				}
				ClientTreeNode clientToDelete = (ClientTreeNode)innerTreeView.GetClientTreeNode(eventType.ClientID);
				if(clientToDelete != null)
				{
					innerTreeView.Nodes[0].Nodes.Remove(clientToDelete);
				}
			}
		}
		#endregion

		
		#region Case Code
		private void OnCaseUiEvent(ObjectEventArgs e)
		{
			object[] args = new object[] {e.EventObject};
			// Events that arrive after the tree is disposed are dropped, since Invoke on a
			// disposed control would throw.
			if (innerTreeView == null || innerTreeView.IsDisposed)
				return;

			switch(e.EventType)
			{
				//case added to this tree
				case NotificationType.CREATE:
					innerTreeView.Invoke(new ThreadSafeMethod(this.ThreadSafeAddCase), new object[] {new object[] {e}});
					break;
				//case removed from this tree
				case NotificationType.DELETE:
					innerTreeView.Invoke(new ThreadSafeMethod(this.ThreadSafeDeleteCase), new object[] {args});
					break;
				//case instance updated - visual change to visual display - flag change to new user's underlying data
				case NotificationType.UPDATE:
					innerTreeView.Invoke(new ThreadSafeMethod(this.ThreadSafeUpdateCase), new object[] {args});
					break;
			}//switch
		}

        protected void ThreadSafeAddCase(object[] args)
        {
            bool auto = false;
            try
            {
                ObjectEventArgs e = args[0] as ObjectEventArgs;

                // The case node is auto-selected only when the logged-on user created the case.
                if (e.UserID != -1 && e.UserID == Authentication.Instance.LoggedOnUser.ID)
                    auto = true;
                innerTreeView.AddCaseInstanceTreeNode(e.EventObject as ICaseInfoDescriptor, auto);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        protected void ThreadSafeDeleteCase(object[] args)
		{
			foreach(ICaseInfoDescriptor caseDes in args)
			{
				if (caseDes == null) continue;
				
				//get rid of any question of whether docexplorer is active
				DocumentExplorerForm.CloseInstance(caseDes.ID);

				innerTreeView.RemoveCaseInstanceTreeNode(caseDes);
			}//foreach
		}

		protected void ThreadSafeUpdateCase(object[] args)
		{
			for (int i = 0; i < args.Length; i++)
			{
				innerTreeView.UpdateCaseInstanceTreeNode(args[i] as ICaseInfoDescriptor);
			}//foreach
		}

		#endregion

    }
}
