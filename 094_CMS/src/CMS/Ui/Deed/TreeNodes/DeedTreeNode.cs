/*
 * Tree node for one deed, holding the deed object and the tree view its commands act on.
 * Initialize labels the node and attaches open, modify and delete commands. A double-click runs a
 * new open command against this node.
 */
using System;

using CMS.Ui.Case.TreeNodes;
using CMS.Business.Deed;
using CMS.Ui.Client.TreeView;
using CMS.Ui.Deed.MenuCommands;
using CMS.Ui.Images;

namespace CMS.Ui.Deed.TreeNodes
{
	public class DeedTreeNode : InfoTreeNode
	{
		public DeedInfo Deed
		{
			get
			{
				return deedInfo;
			}
			set
			{
				// Setting Deed relabels the node with the deed's Name, whereas Initialize labels
				// it with the deed's ToString.
				deedInfo = value;
				Text = deedInfo.Name;
			}
		}

		private ClientCaseTreeView treeView = null;
		private DeedInfo deedInfo = null;
	
		/// <summary>
		/// Unlike the category node, the constructor does not call Initialize, so the text and
		/// commands appear only once the caller invokes it.
		/// </summary>
		public DeedTreeNode(DeedInfo  deedInfo, ClientCaseTreeView treeView) : base()
		{
			this.treeView = treeView;
			this.deedInfo = deedInfo;
			ImageIndex = CMSImageList.Instance.CloseCase;
			SelectedImageIndex = CMSImageList.Instance.CloseCase;
		}

		#region Overrides

		public override void Initialize()
		{
			Text = this.Deed.ToString();
			MenuCommands.Add(new OpenDeedMenuCommand(treeView));
			MenuCommands.Add(new ModifyDeedMenuCommand(treeView));
			MenuCommands.Add(new DeleteDeedMenuCommand(treeView));
		}

		public override void OnDoubleClick()
		{
			base.OnDoubleClick ();
			OpenDeedMenuCommand openMenu = new OpenDeedMenuCommand(treeView);
			openMenu.Execute(this, new EventArgs());
		}

		#endregion
	}
}
