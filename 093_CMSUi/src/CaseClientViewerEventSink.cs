/*
 * Receives case, client and user-client relation notifications and applies them to a
 * CaseClientTreeView on the UI thread. Initialize registers for CASE and CLIENT notifications, and
 * also for MYCLIENT when MyClientEventSink is true, so that property must be set before
 * Initialize. Shutdown unregisters the cookies that Initialize stored. OnUiEvent dispatches on the
 * event object's type to a per-kind handler. Each handler picks a ThreadSafe method by
 * notification type and runs it through innerTreeView.Invoke, which blocks the notifying thread
 * until the tree is changed. When MyClientEventSink is set, cases are added only if their client
 * is related to the logged-on user.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Logger = log4net.ILog;
using LogFactory = log4net.LogManager;
using CMS.Business.Client;
using CMS.Business.Case;
using CMS.Business.Notification;
using CMS.Business.DataDriven;
using CMS.Ui.Plugin;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Ui.Case.TreeView;
using CMS.Ui.Case.TreeNodes;
using System.Collections.Generic;
using CMS.Business.Relations;
using CMS.Business.Util;

namespace CMS.Ui
{
    namespace Case
    {
        public class CaseClientViewerEventSink : UiEventSink
        {
            #region properties

            /// <summary>
            /// The sink sits on the CaseClient viewer. here's where we check
            /// the type of the client of a new or updated case to listen for
            /// notifications about events related to Matters for the current
            /// user's clients only.
            /// </summary>
            public bool MyClientEventSink
            {
                get { return myClientEventSink; }
                set { myClientEventSink = value; }
            }
            #endregion

            CaseClientTreeView innerTreeView = null;

            /// <summary>
            /// Read by Initialize and by the case add and update paths, so changing it after
            /// Initialize does not change the MYCLIENT registration.
            /// </summary>
            bool myClientEventSink = false;

            /// <summary>
            /// Registration cookies for the three subscriptions; -1 means not registered.
            /// </summary>
            int caseCookie = -1;
            int clientCookie = -1;
            int myClientCookie = -1;

            CaseCategoryTreeNodeFactory caseCategoryTreeNodeFactory = null;
            CaseInstanceTreeNodeFactory caseInstanceTreeNodeFactory = null;

            #region creator
            public CaseClientViewerEventSink(CaseClientTreeView innerTreeView,
                SynchronizationContext context)
                :
                base(context)
            {

                this.innerTreeView = innerTreeView;
            }
            #endregion

            public void Initialize()
            {
                caseCategoryTreeNodeFactory = new CaseCategoryTreeNodeFactory();
                caseInstanceTreeNodeFactory = CaseInstanceTreeNodeFactory.Instance;

                caseCookie = BusinessAdapter.Instance.Notification.Register(this, NotificationClass.CASE.ToString(), NotificationType.None);
                clientCookie = BusinessAdapter.Instance.Notification.Register(this, NotificationClass.CLIENT.ToString(), NotificationType.None);
                if (myClientEventSink)
                {
                    myClientCookie = BusinessAdapter.Instance.Notification.Register(this,
                        NotificationClass.MYCLIENT.ToString(), NotificationType.None);
                }
            }

            public void Shutdown()
            {
                // All three cookies go to Unregister without a -1 check. myClientCookie is still
                // -1 here when MyClientEventSink was false at Initialize.
                List<int> cookies = new List<int>() { caseCookie, clientCookie, myClientCookie };
                foreach (int cookie in cookies)
                {
                    BusinessAdapter.Instance.Notification.Unregister(cookie);
                }
            }

            public override void OnUiEvent(ObjectEventArgs e)
            {
                // Case descriptors are tested first. UserClientRelationInfo must match exactly, so
                // a subclass of it reaches no handler.
                if (e.EventObject is ICaseInfoDescriptor)
                {
                    OnCaseUiEvent(e);
                }
                else if (e.EventObject is IClientInfoDescriptor)
                {
                    OnClientUiEvent(e);
                }
                else if (e.EventObject.GetType() == typeof(UserClientRelationInfo))
                {
                    OnMyClientUiEvent(e);
                }
            }
            private void OnCaseUiEvent(ObjectEventArgs e)
            {

                // The array is wrapped again when passed to Invoke. This makes it the single
                // object[] parameter of ThreadSafeMethod; without the wrapping, Invoke would
                // spread its elements as separate arguments.
                object[] args = { e.EventObject };
                switch (e.EventType)
                {

                    case NotificationType.CREATE:
                        ICaseInfoDescriptor newCase = e.EventObject as ICaseInfoDescriptor;
                        if (newCase == null)
                        {
                            break;
                        }
                        // The client is looked up even when the sink is not in my-client mode. A
                        // case whose client descriptor cannot be found is therefore never added.
                        IClientInfoDescriptor clientInfoDes = BusinessAdapter.Instance.Client.GetClientDescriptor(newCase.ClientId);
                        if (clientInfoDes == null)
                        {
                            break;
                        }
                        if (myClientEventSink
                            && !IsMyClient(clientInfoDes))
                        {
                            break;
                        }
                        innerTreeView.Invoke(new ThreadSafeMethod(ThreadSafeAddCase), new object[] { args });
                        break;
                    // Deletes and updates are not filtered by client ownership.
                    case NotificationType.DELETE:
                        innerTreeView.Invoke(new ThreadSafeMethod(ThreadSafeDeleteCase), new object[] { args });
                        break;
                    case NotificationType.UPDATE:
                        innerTreeView.Invoke(new ThreadSafeMethod(ThreadSafeUpdateCase), new object[] { args });
                        break;
                }
            }
            /// <summary>
            /// Builds a relation from the logged-on user's ID and the client's ID and checks
            /// whether the user-client store contains it.
            /// </summary>
            private bool IsMyClient(IClientInfoDescriptor clientDes)
            {
                UserClientRelationInfo newRelation = new UserClientRelationInfo(Authentication.Instance.LoggedOnUser.ID,
                    clientDes.ID);
                return BusinessAdapter.Instance.UserClient.Contains(newRelation);
            }
            protected void ThreadSafeAddCase(object[] args)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    innerTreeView.AddCaseInstanceTreeNode(args[i] as ICaseInfoDescriptor);
                }
            }
            protected void ThreadSafeDeleteCase(object[] args)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    innerTreeView.RemoveCaseInstanceTreeNode(args[i] as ICaseInfoDescriptor);
                }
            }
            protected void ThreadSafeUpdateCase(object[] args)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    ICaseInfoDescriptor caseDescriptor = args[i] as ICaseInfoDescriptor;
                    // A case that has become closed is removed from the tree rather than updated.
                    if (caseDescriptor.Closed)
                    {
                        innerTreeView.RemoveCaseInstanceTreeNode(caseDescriptor);
                        continue;
                    }
                    CaseInstanceTreeNode node = innerTreeView.GetCaseInstanceTreeNode(innerTreeView.Nodes, caseDescriptor);
                    if (node != null)
                    {
                        innerTreeView.UpdateCaseInstanceTreeNode(caseDescriptor);
                    }
                    else
                    {
                        // A case missing from the tree (for example, one just reopened) is added.
                        // In my-client mode this only happens if its client exists and belongs to
                        // the logged-on user.
                        if (myClientEventSink)
                        {
                            IClientInfoDescriptor clientDes = BusinessAdapter.Instance.Client.GetClientDescriptor(caseDescriptor.ClientId);
                            if (clientDes == null || !IsMyClient(clientDes))
                            {
                                continue;
                            }
                        }
                        innerTreeView.AddCaseInstanceTreeNode(caseDescriptor);
                    }
                }
            }

            private void OnClientUiEvent(ObjectEventArgs e)
            {
                object[] args = { e.EventObject };
                switch (e.EventType)
                {
                    // A new client is not shown; it appears once a case for it arrives.
                    case NotificationType.CREATE:
                        // ignore these now, we don't know if there are cases yet
                        break;
                    case NotificationType.DELETE:
                        innerTreeView.Invoke(new ThreadSafeMethod(ThreadSafeDeleteClient), new object[] { args });
                        break;
                    case NotificationType.UPDATE:
                        innerTreeView.Invoke(new ThreadSafeMethod(ThreadSafeUpdateClient), new object[] { args });
                        break;
                }
            }
            protected void ThreadSafeDeleteClient(object[] args)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    innerTreeView.RemoveClient((args[i] as IClientInfoDescriptor).ID);
                }
            }
            protected void ThreadSafeUpdateClient(object[] args)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    innerTreeView.UpdateClient(args[i] as IClientInfoDescriptor);
                }
            }
            private void OnMyClientUiEvent(ObjectEventArgs e)
            {

                object[] args = { e.EventObject };
                switch (e.EventType)
                {
                    case NotificationType.CREATE:
                        innerTreeView.Invoke(new ThreadSafeMethod(ThreadSafeAddMyClient), new object[] { args });
                        break;
                    case NotificationType.DELETE:
                        innerTreeView.Invoke(new ThreadSafeMethod(ThreadSafeDeleteMyClient), new object[] { args });
                        break;
                }
            }
            protected void ThreadSafeAddMyClient(object[] args)
            {
                // The foreach casts each element to UserClientRelationInfo. Relations of other
                // users are skipped, and all existing cases of a newly related client are added at
                // once.
                foreach (UserClientRelationInfo userClientRelationInfo in args)
                {
                    if (userClientRelationInfo.UserID != Authentication.Instance.LoggedOnUser.ID)
                    {
                        continue;
                    }
                    List<ICaseInfoDescriptor> caseInfoDescriptors = BusinessAdapter.Instance.Case.GetCaseDescriptorsByClientID(userClientRelationInfo.ClientID);
                    innerTreeView.AddCaseInstanceTreeNodeRange(caseInfoDescriptors);
                }
            }
            protected void ThreadSafeDeleteMyClient(object[] args)
            {
                foreach (UserClientRelationInfo userClientRelationInfo in args)
                {
                    if (userClientRelationInfo.UserID != Authentication.Instance.LoggedOnUser.ID)
                    {
                        continue;
                    }
                    // Removes the client from the tree when its relation to the logged-on user is
                    // deleted.
                    innerTreeView.RemoveClient(userClientRelationInfo.ClientID);
                }
            }
            /// <summary>
            /// The signature every ThreadSafe method shares, so each can be passed to
            /// Control.Invoke.
            /// </summary>
            protected delegate void ThreadSafeMethod(object[] args);
        }
    }
}
