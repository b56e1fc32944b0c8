/*
 * Passes business notifications on to the closed-case tree. Initialize registers this sink for
 * case updates and for all client notifications and keeps the returned cookies, which Shutdown
 * later uses to unregister. Each incoming event is sorted by the type of its object and by its
 * event type. It is then marshalled onto the tree's thread with Control.Invoke, where the tree
 * adds, updates or removes nodes and the viewer's properties list is refreshed.
 */
using System;

using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Ui.Desktop;
using CMS.Ui.Notification;

using log4net;
using CMS.Ui.Util;
using System.Threading;
using CMS.Ui.Client.TreeView;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Util;
using CMS.Ui.ClosedCase.TreeView;

namespace CMS.Ui.ClosedCase
{
    public class ClosedCaseClientViewerEventSink : UiEventSink
    {
        private ClosedCaseClientTreeView innerTreeView = null;
        /// <summary>
        /// A value of -1 means not registered. Shutdown skips any cookie still at -1, so it can run
        /// even if Initialize never did.
        /// </summary>
        private int caseCookie = -1;
        private int clientCookie = -1;

        public ClosedCaseClientViewerEventSink(ClosedCaseClientTreeView innerTreeView, SynchronizationContext context)
            : base(context)
        {
            this.innerTreeView = innerTreeView;
        }

        // Defer the registration of notifications until this object is created.
        public void Initialize()
        {
            INotificationSink thisSink = this;

            // Register for Case notification
            caseCookie = BusinessAdapter.Instance.Notification.Register(thisSink, NotificationClass.CASE.ToString(), NotificationType.UPDATE);

            // Register for Client notification
            clientCookie = BusinessAdapter.Instance.Notification.Register(thisSink, EnumUtil.GetDescription(NotificationClass.CLIENT), NotificationType.ALL);

        }

        public void Shutdown()
        {
            if (caseCookie != -1)
            {
                BusinessAdapter.Instance.Notification.Unregister(caseCookie);
            }
            if (clientCookie != -1)
            {
                BusinessAdapter.Instance.Notification.Unregister(clientCookie);
            }
        }

        #region IUiEventSink Members

        public override void OnUiEvent(ObjectEventArgs e)
        {
            try
            {
                // Case descriptors are handled only for UPDATE. Client descriptors go to
                // OnClientUiEvent to be sorted by event type. Any other event is ignored, and
                // every exception is logged rather than thrown.
                if (e.EventObject is ICaseInfoDescriptor && e.EventType == NotificationType.UPDATE)
                {
                    // Invoke spreads its object[] across the delegate's parameters, so the event
                    // object is wrapped twice to arrive as the single object[] args.
                    innerTreeView.Invoke(new ThreadSafeMethod(ThreadSafeUpdateClosedCase), new object[] { new object[] { e.EventObject } });
                }
                else if (e.EventObject is IClientInfoDescriptor)
                {
                    OnClientUiEvent(e);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
        protected void ThreadSafeUpdateClosedCase(object[] args)
        {
            ICaseInfoDescriptor caseInfoDes = args[0] as ICaseInfoDescriptor;
            // A closed case is added, or refreshed if its node already exists. A case that is no
            // longer closed is removed, so reopening a case drops it from this tree.
            if (caseInfoDes.Closed)
            {
                if (innerTreeView.ContainsClosedCaseTreeNode(caseInfoDes))
                {
                    innerTreeView.UpdateClosedCaseTreeNode(caseInfoDes);
                }
                else
                {
                    innerTreeView.AddClosedCaseTreeNode(caseInfoDes);
                }
            }
            else
            {
                innerTreeView.RemoveClosedCaseTreeNode(caseInfoDes);
            }
            // Refreshes the list because the selected node may be the case that just changed.
            innerTreeView.Viewer.InvalidateProperties();
        }

        private void OnClientUiEvent(ObjectEventArgs e)
        {
            object[] parms = new object[] { e.EventObject };
            switch (e.EventType)
            {
                // Client creation needs no change to this tree.
                case NotificationType.CREATE:
                    break;
                case NotificationType.DELETE:
                    innerTreeView.Invoke(new ThreadSafeMethod(ThreadSafeDeleteClient), new object[] { parms });
                    break;
                case NotificationType.UPDATE:
                    innerTreeView.Invoke(new ThreadSafeMethod(ThreadSafeUpdateClient), new object[] { parms });
                    break;
            }
        }

        protected void ThreadSafeDeleteClient(object[] args)
        {
            // Handles every element of args, though the callers here pass one.
            for (int i = 0; i < args.Length; i++)
            {
                innerTreeView.RemoveClient(args[i] as IClientInfoDescriptor);
            }
        }

        protected void ThreadSafeUpdateClient(object[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                innerTreeView.UpdateClient(args[i] as IClientInfoDescriptor);
            }
        }

        protected delegate void ThreadSafeMethod(object[] args);
        #endregion
    }
}
