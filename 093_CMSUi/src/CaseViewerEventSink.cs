/*
 * Keeps a CaseTreeView in step with CASE notifications, applying each change on the UI thread
 * through Control.Invoke. Initialize registers one notification cookie, and Shutdown unregisters
 * it only if registration happened. New cases are added only in the all-cases view, while deletes
 * and updates are always applied. Handlers for user-case relations add or remove the logged-on
 * user's cases, and a category node is dropped once its last case is gone.
 */
using System.Threading;
using System.Windows.Forms;
using Logger = log4net.ILog;
using LogFactory = log4net.LogManager;
using CMS.Business.Case;
using CMS.Business.Notification;
using CMS.Business.DataDriven;
using CMS.Ui.Plugin;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Ui.Case.TreeView;
using CMS.Business.DataDriven.Case;
using CMS.Ui.Case.TreeNodes;
using System.Collections.Generic;
using CMS.Business.Util;
using CMS.Ui.Client.TreeView.TreeNodes;
using CMS.Business.Relations;

namespace CMS.Ui
{
    namespace Case
    {
        public class CaseViewerEventSink : UiEventSink
        {

            CaseTreeView innerTreeView = null;
            /// <summary>
            /// When false, created cases are ignored, so only deletes and updates reach the tree.
            /// </summary>
            bool allCasesView = false;

            int caseCookie = -1;

            CaseCategoryTreeNodeFactory caseCategoryTreeNodeFactory = null;
            CaseInstanceTreeNodeFactory caseInstanceTreeNodeFactory = null;

            #region creator
            public CaseViewerEventSink(CaseTreeView innerTreeView, bool allCasesView, SynchronizationContext context)
                :
                base(context)
            {

                this.innerTreeView = innerTreeView;
                this.allCasesView = allCasesView;
            }
            #endregion

            public void Initialize()
            {
                caseCategoryTreeNodeFactory = new CaseCategoryTreeNodeFactory();
                caseInstanceTreeNodeFactory = CaseInstanceTreeNodeFactory.Instance;

                caseCookie = BusinessAdapter.Instance.Notification.Register(this, NotificationClass.CASE.ToString(), NotificationType.None);
            }

            public void Shutdown()
            {
                // -1 means Initialize never ran, so there is nothing to unregister.
                if (caseCookie != -1)
                {
                    BusinessAdapter.Instance.Notification.Unregister(caseCookie);
                }
            }

            public override void OnUiEvent(ObjectEventArgs e)
            {
                if (e.EventObject is ICaseInfoDescriptor)
                {
                    OnCaseUiEvent(e);
                }
            }
            private void OnCaseUiEvent(ObjectEventArgs e)
            {

                // Wrapped again when passed to Invoke so the whole array becomes the one parameter
                // of ThreadSafeMethod.
                object[] args = { e.EventObject };
                switch (e.EventType)
                {

                    case NotificationType.CREATE:
                        if (allCasesView)
                        {
                            innerTreeView.Invoke(new ThreadSafeMethod(ThreadSafeAddCase), new object[] { args });
                        }
                        break;
                    case NotificationType.DELETE:
                        innerTreeView.Invoke(new ThreadSafeMethod(ThreadSafeDeleteCase), new object[] { args });
                        break;
                    case NotificationType.UPDATE:
                        innerTreeView.Invoke(new ThreadSafeMethod(ThreadSafeUpdateCase), new object[] { args });
                        break;
                }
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
                    innerTreeView.UpdateCaseInstanceTreeNode(args[i] as ICaseInfoDescriptor);
                }
            }
            private void OnMyCaseUiEvent(ObjectEventArgs e)
            {

                object[] args = { e.EventObject };
                switch (e.EventType)
                {

                    case NotificationType.CREATE:
                        innerTreeView.Invoke(new ThreadSafeMethod(ThreadSafeAddMyCase), new object[] { args });
                        break;
                    case NotificationType.DELETE:
                        innerTreeView.Invoke(new ThreadSafeMethod(ThreadSafeDeleteMyCase), new object[] { args });
                        break;
                }
            }
            /// <summary>
            /// Adds the related case only when the relation belongs to the logged-on user.
            /// </summary>
            protected void ThreadSafeAddMyCase(object[] args)
            {
                foreach (UserCaseRelationInfo userCaseRelationInfo in args)
                {
                    if (userCaseRelationInfo.UserID != Authentication.Instance.LoggedOnUser.ID)
                    {
                        continue;
                    }
                    innerTreeView.AddCaseInstanceTreeNode(userCaseRelationInfo.Case);
                }
            }
            protected void ThreadSafeDeleteMyCase(object[] args)
            {
                foreach (UserCaseRelationInfo userCaseRelationInfo in args)
                {
                    if (userCaseRelationInfo.UserID != Authentication.Instance.LoggedOnUser.ID)
                    {
                        continue;
                    }
                    // The category is found through the case's model in the model cache, because
                    // that is how the tree groups case nodes.
                    var categoryName = (DDMdlCache.Instance.GetModel(userCaseRelationInfo.Case.ModelId) as IDataDrivenCaseModel).Category;
                    TreeNode categoryTreeNode = innerTreeView.GetCaseCategoryTreeNode(categoryName);

                    var caseInstanceTreeNode = (CaseInstanceTreeNode)innerTreeView.GetCaseInstanceTreeNode(categoryTreeNode,
                        userCaseRelationInfo.Case);
                    if (caseInstanceTreeNode != null)
                    {
                        // The node is removed from its own parent, which need not be the category
                        // node itself.
                        caseInstanceTreeNode.Parent.Nodes.Remove(caseInstanceTreeNode);
                    }
                    // A category left with no cases is removed from its parent as well.
                    if (categoryTreeNode.Nodes.Count == 0)
                    {
                        categoryTreeNode.Parent.Nodes.Remove(categoryTreeNode);
                    }
                }
            }
            /// <summary>
            /// The shared signature that lets each ThreadSafe method be passed to Control.Invoke.
            /// </summary>
            protected delegate void ThreadSafeMethod(object[] args);
        }
    }
}
