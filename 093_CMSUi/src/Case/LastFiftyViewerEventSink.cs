/*
 * Mirrors LastAccessedMattersManager's list in a viewer's tree by listening for CASE_LAST_ACCESSED
 * notifications. The viewer builds the sink with its tree and SynchronizationContext, calls
 * Initialize to register it, and calls Shutdown to unregister it. Each notification that carries a
 * case descriptor becomes a tree change: CREATE adds the case at the top, UPDATE moves it to the
 * top, and DELETE removes it.
 */
namespace CMS.Ui.Case
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Business.DataDriven;
    using Business.Notification;
    using Business.Util;
    using CMS.Util;
    using Ui.Client.Util;
    using Ui.Case.TreeView;
    using Ui.Forms;
    using Ui.Notification;
    using Ui.User;
    using Ui.Util;
    using Util;

    public class LastFiftyViewerEventSink : UiEventSink
    {
        #region "Members"

        /// <summary>
        /// Cases from which ThreadSafeUpdateAll rebuilds the tree.
        /// </summary>
        public List<ICaseInfoDescriptor> _lastFifty = new List<ICaseInfoDescriptor>();

        private MyProjectsTreeView _innerTreeView = null;

        /// <summary>
        /// Registration handle; it stays -1 until Initialize registers, so Shutdown before
        /// Initialize does nothing.
        /// </summary>
        private int _openCaseCookie = -1;

        #endregion

        #region "Constructor"

        public LastFiftyViewerEventSink(MyProjectsTreeView treeView, SynchronizationContext context)
            : base(context)
        {
            this._innerTreeView = treeView;
        }

        #endregion

        #region "Initialize"
        public void Initialize()
        {
            // register with notification services - used by external and internal to signal last access
            INotificationSink sink = this;


            // Subscribes to the notification class the manager publishes after each case access.
            this._openCaseCookie = BusinessAdapter.Instance.Notification.Register(sink
                , NotificationClass.CASE_LAST_ACCESSED.GetDescription()
                , default(NotificationType));

        }
        #endregion

        #region "Shutdown"

        public void Shutdown()
        {
            if (this._openCaseCookie != -1)
            {
                BusinessAdapter.Instance.Notification.Unregister(this._openCaseCookie);
            }
        }

        #endregion

        #region "IUiEventSink Implementation"

        public override void OnUiEvent(CMS.Business.Notification.ObjectEventArgs e)
        {
            if (e.EventObject is ICaseInfoDescriptor)
            {
                OnCaseLastAccessedUiEvent(e);
            }
        }

        #endregion

        #region "UiEvent handlers"

        private void OnCaseLastAccessedUiEvent(CMS.Business.Notification.ObjectEventArgs e)
        {

            ICaseInfoDescriptor caseDescriptor = e.EventObject as ICaseInfoDescriptor;
            if (caseDescriptor == null)
                return;

            object[] states = new object[] { e.EventObject };

            // UPDATE is sent for a case already in the list, so its node is removed and added
            // again at the top rather than duplicated.
            switch (e.EventType)
            {
                case NotificationType.CREATE:
                    {
                        this._innerTreeView.AddCaseInstanceTreeNodeFirst(caseDescriptor);
                        break;
                    }
                case NotificationType.UPDATE:
                    {
                        this._innerTreeView.RemoveCaseInstanceTreeNode(caseDescriptor);
                        this._innerTreeView.AddCaseInstanceTreeNodeFirst(caseDescriptor);
                        break;
                    }
                case NotificationType.DELETE:
                    {
                        this._innerTreeView.RemoveCaseInstanceTreeNode(caseDescriptor);
                        break;
                    }
                // Other notification types leave the tree unchanged.
                default:
                    {
                        return;
                    }
            }
        }

        /// <summary>
        /// Replaces all children of the first top-level node with the cases in _lastFifty, in list
        /// order; errors are logged.
        /// </summary>
        protected void ThreadSafeUpdateAll()
        {
            try
            {
                this._innerTreeView.Nodes[0].Nodes.Clear();

                _innerTreeView.AddCaseInstanceTreeNodeRange(_lastFifty);

            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        #endregion


    }
}
