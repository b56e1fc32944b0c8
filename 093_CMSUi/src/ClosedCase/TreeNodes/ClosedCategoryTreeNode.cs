/*
 * Category node that lists, on first load, the clients having closed cases in its category.
 * Initialize adds a placeholder child, which gives the node an expand button before loading, and
 * creates one loader that every client node shares. Load replaces the children with a client node
 * for each client the logged-on user may see. Each client node fills in its closed cases through
 * that shared loader.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Ui.Client.TreeView.TreeNodes;
using CMS.Business.DataDriven;
using CMS.Ui.Util;
using CMS.Ui.Status;
using CMS.Ui.Images;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.ClosedCase.TreeView;


namespace CMS.Ui.ClosedCase.TreeNodes
{
	/// <summary>
	/// Summary description for ClosedCategoryTreeNode.
	/// </summary>
	public class ClosedCategoryTreeNode: InfoTreeNode
	{
		private ClosedCaseClientTreeView innerTreeView=null;
		private String category = String.Empty;
        	/// <summary>
        	/// Created in Initialize, so Load must follow Initialize or the client nodes get a null
        	/// loader.
        	/// </summary>
        	private IClientLoader loader=null;

		public ClosedCategoryTreeNode(String category) 
		{
			this.category = category;			
			this.Text = this.category;
			ImageIndex=CMSImageList.Instance.Folder;
			this.SelectedImageIndex=CMSImageList.Instance.Folder;
		}

		public override void Initialize()
		{
			this.Nodes.Add(new TreeNode("Blank Node"));
			innerTreeView = this.TreeView as ClosedCaseClientTreeView;
            		loader = new ClosedCaseClientLoader();
		}

		public override void Load()
		{
			if (loaded)
				return;
			CMSStatus.Instance.Text="Loading All "+category+Business.Domain.DomainManager.Instance.CasePlural+", this may take several seconds...";
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			List<IClientInfoDescriptor> clients = BusinessAdapter.Instance.Case.GetClientsOfClosedCases(category);
			// A null list is treated as an error: the user is told, and loading continues with no
			// clients, so the node still ends up marked loaded.
			if(clients==null)
			{
				MessageBox.Show("An error occurred while retrieving "+Business.Domain.DomainManager.Instance.CasePlural,Business.Domain.DomainManager.Instance.Domain,MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation);
				clients = new List<IClientInfoDescriptor>(0);
			}
			this.TreeView.BeginUpdate();
			this.Nodes.Clear();
			foreach(IClientInfoDescriptor client in clients)
			{
				// if it doesn't have permission then don't add it to the tree
				if(!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, client))
					continue;
				AddClient(client);
			}
			this.TreeView.EndUpdate();
			// Set only after the clients are added; later calls return at the top without querying
			// again.
			loaded = true;
			System.Windows.Forms.Cursor.Current = Cursors.Default;
			CMSStatus.Instance.Text="Ready.";
		}

		/// <summary>
		/// Adds a <c>Client</c> node to itself.
		/// </summary>
		/// <param name="clientDes"></param>
		public void AddClient(IClientInfoDescriptor clientDes)
		{
			ClientTreeNode clientNode = new ClientTreeNode(clientDes,false);
			clientNode.Initialize();
			clientNode.Loader = loader;

			Nodes.Add(clientNode);
		}

		/// <summary>
		/// Converts business client data into a descriptor using the unique ID parsed from it, then
		/// goes through the overload above.
		/// </summary>
		public void AddClient(Business.Client.IClientInfo clientInfo)
		{
			Guid guid = EntityUtil.ParseClientUniqueId(clientInfo);
			this.AddClient(new ClientInfoDescriptor(clientInfo, guid));
		}
	}
}
