/*
 * Tree node for one client, showing the client icon and name. Its context menu offers an open
 * command and, when CreateMenuCommand is set, a separator followed by that command. Double-click
 * runs the open command directly.
 */
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Registrar.MenuCommands;
using CMS.Ui.Util;

namespace CMS.Ui.Registrar.TreeNodes
{
	public class ClientRegistrarTreeNode : RegistrarTreeNode
	{
		IClientInfoDescriptor clientDes = null;
		CMSMenuCommand createMenuCommand = null;

		public ClientRegistrarTreeNode()
		{
			ImageIndex = CMSImageList.Instance.Client;
			SelectedImageIndex = CMSImageList.Instance.Client;
		}

		public IClientInfoDescriptor Client
		{
			get
			{
				return clientDes;
			}
			set
			{
				clientDes = value;
				// The node text comes from the descriptor, so the value assigned must not be null.
				Text = clientDes.Name;
			}
		}
		
		public CMSMenuCommand CreateMenuCommand
		{
			get
			{
				return createMenuCommand;
			}
			set
			{
				createMenuCommand = value;
			}
		}

		public override CMSMenuCommand[] ContextMenuItems
		{
			get
			{
				CMSMenuCommand[] results = null;

				if (CreateMenuCommand == null)
				{
					results = new CMSMenuCommand[]{new OpenClientMenuCommand(TreeView as RegistrarTreeView)
					};
				}
				else
				{
					results = new CMSMenuCommand[]{new OpenClientMenuCommand(TreeView as RegistrarTreeView),
												   new SeparatorMenuCommand(),
												   CreateMenuCommand
					};
				}
				return results;
			}
		}

		public override void OnDoubleClick()
		{
			OpenClientMenuCommand openClientMenuCommand = new OpenClientMenuCommand(TreeView as RegistrarTreeView);
			openClientMenuCommand.OnForceClick();
		}
	}
}
