/*
 * Tree node for one deed in the registry tree. It shows the deed's text, offers open, modify and
 * delete through its context menu, and runs open on double-click.
 */
using System.Windows.Forms;

using CMS.Business.Deed;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Registrar.TreeNodes;

namespace CMS.Ui.Deed.Registrar {

	public class DeedRegistrarTreeNode : RegistrarTreeNode {
		
		#region Member Variables

		private DeedInfo deedInfo = null;
		private EventSinkResponse response = null;

		#endregion	
	
		#region Constructors Destructors

		public DeedRegistrarTreeNode() {
			this.ImageIndex = CMSImageList.Instance.Case;
			this.SelectedImageIndex = CMSImageList.Instance.Case;
			this.response = new EventSinkResponse();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Setting a deed also resets the node text. If the node is already in a tree whose
		/// selection is a deed node, it asks the deed tree view to refresh the properties pane so
		/// that edits show at once.
		/// </summary>
		public DeedInfo Deed {
			get {
				return this.deedInfo;
			}
			set {
				this.deedInfo = value;
				this.Text = this.deedInfo.ToString();
				if (this.TreeView != null) {
					DeedRegistrarTreeNode selected = this.TreeView.SelectedNode as DeedRegistrarTreeNode;
					if (selected != null) {
						DeedTreeView dtve = this.TreeView as DeedTreeView;
                        dtve.InvalidateProperties();
					}
				}
			}
		}

		#endregion
	
		#region Overloaded methods

		/// <summary>
		/// A new set of commands is built on every read, and modify and delete share this node's
		/// response object.
		/// </summary>
		public override CMSMenuCommand[] ContextMenuItems {
			get {
				return new CMSMenuCommand[] {
												new OpenDeedMenuCommand(this.TreeView as DeedTreeView),
												new ModifyDeedMenuCommand(this.TreeView as DeedTreeView, this.response),
												new DeleteDeedMenuCommand(this.TreeView as DeedTreeView, this.response)
											};
			}
		}

		/// <summary>
		/// Double-click builds a fresh open command and runs it as if it had been clicked.
		/// </summary>
		public override void OnDoubleClick() {
			OpenDeedMenuCommand openCaseCmd = new OpenDeedMenuCommand(this.TreeView as DeedTreeView);
			openCaseCmd.PerformClick();
		}
		#endregion
	}
}
