/*
 * Tree view with a single sorted Projects root that loads its cases on first expansion. It
 * registers an event sink for case notifications so later changes reach the tree. Right-click
 * menus and double-click actions depend on the type of the selected node.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using CMS.Ui.Case.TreeNodes;
using CMS.Ui.MenuCommands;
using CMS.Ui.Plugin;
using CMS.Ui.Case.MenuCommands;

namespace CMS.Ui.Project
{
	public class ProjectTreeView : Forms.BaseTreeView
	{
		private bool loaded = false;
		private ProjectTreeViewEventSink eventSink = null;
				
		public ProjectTreeView()
		{
			CustomInitializeComponent();
		}


		private void CustomInitializeComponent()
		{
			
			this.Sorted = true;

			// Create tree

			projectsTreeNode = new ProjectTreeNode();
			this.Nodes.Add(projectsTreeNode);
		
			loaded = false;

			eventSink = new ProjectTreeViewEventSink( this, System.Threading.SynchronizationContext.Current );

			CMS.Ui.Util.BusinessAdapter.Instance.Notification.Register( eventSink, CMS.Business.Notification.NotificationClass.CASE.ToString(),CMS.Business.Notification.NotificationType.ALL);

			this.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.ProjectTreeView_BeforeExpand);
			this.DoubleClick += new EventHandler(ProjectTreeView_DoubleClick);
			this.MouseUp += new MouseEventHandler(ProjectTreeView_MouseUp);
		}

		#region Right Click Menu
		/// <summary>
		/// A menu opens only on a right click with a node selected. The Projects root offers case
		/// creation, a case node supplies its own commands, and any other node gets no menu.
		/// </summary>
		private void ProjectTreeView_MouseUp(object sender, MouseEventArgs e)
		{

			if( e.Button != MouseButtons.Right)
			{
				return;
			}
			if(this.SelectedNode == null)
			{
				return;
			}
			ArrayList menuCommands=null;
			if(this.SelectedNode as ProjectTreeNode != null)
			{
				menuCommands = new ArrayList();
				menuCommands.Add(new CreateCaseMenuCommand());
			}
			else
			{
				CaseInstanceTreeNode clientTreeNode = this.SelectedNode as CaseInstanceTreeNode;
				if(clientTreeNode == null)
				{
					return;
				}
				menuCommands = clientTreeNode.MenuCommands;
			}

			PopupMenu popupMenu = new PopupMenu();
			popupMenu.MenuCommands.AddRange(menuCommands);
			// Mouse coordinates are relative to the control, so they are converted to screen
			// coordinates for the popup.
			popupMenu.TrackPopup(this, this.PointToScreen( new System.Drawing.Point(e.X, e.Y) ) );
			
		}
		#endregion

		private void ProjectTreeView_DoubleClick(object sender, EventArgs e)
		{
			InfoTreeNode node = this.SelectedNode as InfoTreeNode;
			if( node == null )
				return;
			node.OnDoubleClick();
		}


		private void ProjectTreeView_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{

			// The loaded flag makes this run once; later expansions of any node skip it.
			if( !loaded && this.Nodes.Count ==1 )
			{
				try
				{
					this.BeginUpdate();

					// Trigger load
					ProjectsTreeNode.Load();
				}
				finally
				{
					this.EndUpdate();
				}
				loaded = true;
			}
			
		}


		public ProjectTreeNode ProjectsTreeNode
		{
			get
			{
				return projectsTreeNode;
			}
		}
		private ProjectTreeNode projectsTreeNode = null;
	}
}
