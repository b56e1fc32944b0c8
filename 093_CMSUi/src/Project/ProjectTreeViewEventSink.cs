/*
 * Applies case notifications to the project tree. Each create, delete or update that carries a
 * case descriptor is marshalled onto the tree's thread with Invoke. There, nodes under the
 * Projects root are added, removed or given the new descriptor, matched by ID.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using CMS.Ui.Util;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.Notification;
using CMS.Ui.Plugin;
using CMS.Business.Notification;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Client;

namespace CMS.Ui.Project
{
	public class ProjectTreeViewEventSink : UiEventSink
	{
		private ProjectTreeView projectTreeView = null;
		public ProjectTreeViewEventSink(ProjectTreeView projectTreeView, SynchronizationContext context) : base(context)
		{
			this.projectTreeView = projectTreeView;
		}

	
		public override void OnUiEvent(ObjectEventArgs e)
		{
			ICaseInfoDescriptor caseDes = e.EventObject as ICaseInfoDescriptor;
			
			if(caseDes == null)
				return;

			// Other notification types are ignored. Invoke blocks the caller until the handler has
			// run on the tree's thread.
			switch(e.EventType)
			{
				case NotificationType.CREATE:
					projectTreeView.Invoke(new ThreadSafeMethod(ThreadSafeAddCase), new Object[]{caseDes});	
					break;

				case NotificationType.DELETE:
					projectTreeView.Invoke(new ThreadSafeMethod(ThreadSafeRemoveCase), new Object[]{caseDes});	
					break;

				case NotificationType.UPDATE:
					projectTreeView.Invoke(new ThreadSafeMethod(ThreadSafeUpdateCase), new Object[]{caseDes});	
					break;
			}
		}

		

	
		private delegate void ThreadSafeMethod(ICaseInfoDescriptor caseInfo);
	
		/// <summary>
		/// A node added before the first expansion is discarded when Load clears the root's
		/// children and rebuilds them.
		/// </summary>
		private void ThreadSafeAddCase(ICaseInfoDescriptor caseDes)
		{	
			// Create a new node under the projects base node.
			InfoTreeNode node = CaseInstanceTreeNodeFactory.Instance.Create( this.projectTreeView.ProjectsTreeNode, caseDes );
		}

		private void ThreadSafeRemoveCase(ICaseInfoDescriptor caseDes)
		{
			// The placeholder and any other non-case children fail the cast and are skipped. Only
			// the first node with a matching ID is changed.
			foreach(TreeNode treeNode in this.projectTreeView.ProjectsTreeNode.Nodes)
			{
				CaseInstanceTreeNode node = treeNode as CaseInstanceTreeNode;
				if(node != null && node.InfoDescriptor.ID == caseDes.ID)
				{
					// The break is required: removing an item from the collection being enumerated
					// would make the next iteration fail.
					this.projectTreeView.ProjectsTreeNode.Nodes.Remove( node );
					break;
				}
			}
		}

		private void ThreadSafeUpdateCase(ICaseInfoDescriptor caseDes)
		{
			foreach(TreeNode treeNode in this.projectTreeView.ProjectsTreeNode.Nodes)
			{
				CaseInstanceTreeNode node = treeNode as CaseInstanceTreeNode;
				if(node != null && node.InfoDescriptor.ID == caseDes.ID)
				{
					node.InfoDescriptor = caseDes;
					break;
				}
			}
		}
	}
}
