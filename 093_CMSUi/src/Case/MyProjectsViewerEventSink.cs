using System;
using System.Threading;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Notification;
using CMS.Business.Relations;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Ui.Case.TreeView;
using CMS.Ui.Plugin;
using CMS.Util;


namespace CMS.Ui.Case
{
	/// <summary>
	/// Keeps a My Projects tree view in step with case and user-case notifications. Every tree
	/// change is marshalled through Invoke onto the tree view's thread, so the handlers below run
	/// on that thread and the notifying thread waits for them.
	/// </summary>
	public class MyProjectsViewerEventSink : UiEventSink
	{
		private MyProjectsTreeView _innerTreeView = null;

		// Used to track the posted notifications
		private int caseCookie = -1;
		/// <summary>
		/// Both cookies stay -1 until Initialize registers, which lets Shutdown run safely before
		/// Initialize has been called.
		/// </summary>
		private int myCaseCookie = -1;
		
        private CaseCategoryTreeNodeFactory caseCategoryTreeNodeFactory = null;
        private CaseInstanceTreeNodeFactory caseInstanceTreeNodeFactory = null;

        /// <summary>
        /// Delegate used to marshal updates onto the tree view's thread
        /// </summary>
        /// <param name="args">Objects to update</param>
        protected delegate void ThreadSafeMethod(object[] args);

        /// <summary>
        /// Primary constructor
        /// </summary>
        /// <param name="context">context of the caller for posting cross thread updates</param>
        public MyProjectsViewerEventSink(MyProjectsTreeView treeView, SynchronizationContext context) : base (context)
		{
			_innerTreeView = treeView;
		}

		/// <summary>
		/// Initializes the event sink and registers it with the appropriate publisher
		/// </summary>
		public void Initialize()
		{
            caseCategoryTreeNodeFactory = new CaseCategoryTreeNodeFactory();
            caseInstanceTreeNodeFactory = CaseInstanceTreeNodeFactory.Instance;

			INotificationSink sink = this;
			NotificationType all = NotificationType.ALL;
			// Two registrations are made: one for case changes and one for changes to which users
			// are linked to a case. Each returns its own cookie, and Shutdown unregisters each one
			// separately.
			caseCookie = BusinessAdapter.Instance.Notification.Register(sink,EnumUtil.GetDescription(NotificationClass.CASE), all);
			myCaseCookie = BusinessAdapter.Instance.Notification.Register(sink,EnumUtil.GetDescription(NotificationClass.MYCASE), NotificationType.ALL);
		}

		/// <summary>
		/// Shuts the event sink down and unregisters it from the various subscription points
		/// </summary>
		public void Shutdown()
		{
			// The cookies are not reset to -1 after unregistering, so a second call to Shutdown
			// would unregister the same cookies again.
			if (caseCookie != -1)
			{
				BusinessAdapter.Instance.Notification.Unregister(caseCookie);
			}
			if (myCaseCookie != -1)
			{
				BusinessAdapter.Instance.Notification.Unregister(myCaseCookie);
			}
		}

		/// <summary>
		/// The two checks are independent rather than else-if, so an object that matched both types
		/// would be routed to both handlers.
		/// </summary>
		public override void OnUiEvent(ObjectEventArgs e)
		{
			if (e.EventObject is ICaseInfoDescriptor)
			{
				OnCaseUiEvent(e);
			}
			if (e.EventObject is UserCaseRelationInfo)
			{
				OnMyCaseUiEvent(e);
			}
		}

		/// <summary>
		/// Processes any UiEvent notifications that are case related and then routes the update into
		/// the correct category and then sends this information to the MyCategoriesTreeView for the update
		/// </summary>
		/// <param name="e">notification argument object</param>
		private void OnMyCaseUiEvent(ObjectEventArgs e)
		{
			object[] eventData = new object[] {e.EventObject};
			switch (e.EventType)
			{
				case NotificationType.CREATE:
					// The event object is wrapped twice. Invoke spreads its outer array into the
					// delegate's parameters, so the single object[] parameter receives eventData.
					_innerTreeView.Invoke(new ThreadSafeMethod(ThreadSafeAddMyCase), new object[]{eventData});
					break;
				case NotificationType.DELETE:
					_innerTreeView.Invoke(new ThreadSafeMethod(ThreadSafeDeleteMyCase), new object[]{eventData});
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// ThreadSafeAddMyCase method implementation
		/// </summary>
		/// <param name="args">Objects to update</param>
		protected void ThreadSafeAddMyCase(object[] args)
		{
			// Relations for other users are skipped, because only the logged-on user's own cases
			// belong in this tree.
			foreach(UserCaseRelationInfo info in args)
			{
				if (info.UserID != Authentication.Instance.LoggedOnUser.ID)
				{
					continue;
				}
				// This leaves the loop entirely rather than skipping one item. With a single
				// relation per event the effect is the same, but extra items after an existing
				// case would not be added.
				if (_innerTreeView.ContainsCase(info.Case))
				{
					// just leave as is as the case is already here
					break;
				}
                _innerTreeView.AddCaseInstanceTreeNode(info.Case);
			}
		}

		/// <summary>
		/// ThreadSafeDeleteMyCase method implementation
		/// </summary>
		/// <param name="args">Objects to update</param>
		protected void ThreadSafeDeleteMyCase(object[] args)
		{
			foreach(UserCaseRelationInfo info in args)
			{
				if (info.UserID != Authentication.Instance.LoggedOnUser.ID)
				{
					continue;
				}
				_innerTreeView.RemoveCaseInstanceTreeNode(info.Case);
			}
		}

		/// <summary>
		/// Processes any UiEvent notifications that are case related and then routes the update into
		/// the correct category and then sends this information to the CaseTreeView for the update
		/// </summary>
		/// <param name="e">notification argument object</param>
		private void OnCaseUiEvent(ObjectEventArgs e)
		{
			object[] eventData = new object[] {e.EventObject};
			switch (e.EventType)
			{
				// Only Deleted and Updated are acted on for cases. Case additions reach the tree
				// only through the user-case relation Added path.
				case NotificationType.DELETE:
					_innerTreeView.Invoke(new ThreadSafeMethod(ThreadSafeDeleteCase), new object[]{eventData});
					break;
				case NotificationType.UPDATE:
					_innerTreeView.Invoke(new ThreadSafeMethod(ThreadSafeUpdateCase), new object[]{eventData});
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// ThreadSafeDeleteCase  method implementation
		/// </summary>
		/// <param name="args">Objects to update</param>
		protected void ThreadSafeDeleteCase(object[] args)
		{
			foreach(ICaseInfoDescriptor info in args)
			{
                _innerTreeView.RemoveCaseInstanceTreeNode(info);
            }
		}

		/// <summary>
		/// ThreadSafeUpdateCase method implementation
		/// </summary>
		/// <param name="args">Objects to update</param>
		protected void ThreadSafeUpdateCase(object[] args)
		{
			foreach(ICaseInfoDescriptor info in args)
			{
                _innerTreeView.UpdateCaseInstanceTreeNode(info);
            }
        }
	}
}
