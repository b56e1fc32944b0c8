/*
 * Base tree view for registrar screens. Its top-level nodes are clients found by ID, and each
 * double-click is handed to the selected node's own handler.
 */
using System;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Ui.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Registrar.MenuCommands;
using CMS.Ui.Registrar.TreeNodes;
using CMS.Ui.Registrar.Viewers;
using CMS.Ui.Util;

namespace CMS.Ui.Registrar
{
	public class RegistrarTreeView : BaseTreeView
	{
		public RegistrarTreeView()
		{
		}
		
		/// <summary>
		/// An existing node is returned as is. When none exists and load is true, the client
		/// descriptor is fetched and a new node is appended; an unknown client, or load false,
		/// gives null.
		/// </summary>
		public ClientRegistrarTreeNode GetClientNode(int clientID, bool load)
		{
			ClientRegistrarTreeNode result = null;
			foreach (ClientRegistrarTreeNode node in Nodes)
			{
				if (node.Client.ID == clientID)
				{
					result = node;
					break;
				}
			}

			if (result == null && load)
			{
				IClientInfoDescriptor client = BusinessAdapter.Instance.Client.GetClientDescriptor(clientID);

				if (client == null)
				{
					return null;
				}

				result = new ClientRegistrarTreeNode();
				result.Client = client;
				Nodes.Add(result);
			}
			return result;
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);			
			RegistrarTreeNode t = this.SelectedNode as RegistrarTreeNode;		
			if (t != null)
			{
				t.OnDoubleClick();
			}
		}
	
	}
}
