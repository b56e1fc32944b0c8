using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using log4net;

using CMS.Business.Util;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Config;
using CMS.Ui.Status;
using CMS.Ui.Util;

namespace CMS.Ui.Client.TreeView.TreeNodes
{
	/// <summary>
	/// ClosedClientCategoryTreeNode represents the archived clients category node in a client tree view
	/// </summary>
	public class ClosedClientCategoryTreeNode : CMS.Ui.Case.TreeNodes.InfoTreeNode
	{
        public static string TITLE = string.Format("All Archived {0}", CMS.Business.Localisation.Local.Instance.GetText(200215));
		protected ArrayList clientMenuCommands = null;
		protected IClientLoader loader = null;
		
		protected static ClosedClientCategoryTreeNode instance;
		public static ClosedClientCategoryTreeNode Instance
		{
			get 
			{
				if (ClosedClientCategoryTreeNode.instance == null)
				{
					ClosedClientCategoryTreeNode.instance = new ClosedClientCategoryTreeNode();
				}
				return ClosedClientCategoryTreeNode.instance;
			}
		}
		protected ClosedClientCategoryTreeNode()
		{
			this.Text = TITLE;
			// set image
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.Clients;
			this.SelectedImageIndex = this.ImageIndex;
		}
		
        private List<List<DDQueryParameter>> parameters = null;
        /// <summary>
        /// Sets the query parameters used to load the clients and reinitializes the node.
        /// </summary>
		public List<List<DDQueryParameter>> Parameters
		{
			set
			{
				this.parameters = value;
				// Setting the parameters resets the node, so the next expansion reloads using the
				// new queries.
				this.Initialize();
			}
		}
        /// <summary>
        /// Initialize
        /// </summary>
		public override void Initialize()
		{
			// clear any existing nodes under the client category node. reload will be on demand
			this.Nodes.Clear();
			//temporarily add a node so that the clients category node will "expand"
			this.Nodes.Add(new TreeNode("Blank Node"));

			loader = FullClientLoader.Instance;

            this.loaded = false;

			// Collapse the category node.
			this.Collapse();
		}
        /// <summary>
        /// Load
        /// </summary>
		public override void Load()
		{
			// short cut if already loaded
			if (this.loaded) 
				return;

			// The flag is set before any loading so that the AddClients call below, which calls
			// Load when not loaded, does not recurse back into this method.
			loaded = true;

            // Feedback for the user.
            CMSStatus.Instance.Text = "Loading All Closed Clients, this may take several seconds...";

            Cursor.Current = Cursors.WaitCursor;

            // Get the clients, no longer filtered by matter or user
            long t1 = DateTime.Now.Ticks;

            List<IClientInfoDescriptor> clients = null;
            // With no query parameters, archived clients are only fetched when
            // "cms.archived.clients.loadall" is true; otherwise the node expands to an empty list.
            if (parameters == null)
            {
                bool loadClosed = CMSConfigurationSettings.GetConfigBoolean("cms.archived.clients.loadall", false);

                if (loadClosed)
                {
                    clients = BusinessAdapter.Instance.Client.GetAllInactiveClientDescriptors();
                }
                else
                {
                    clients = new List<IClientInfoDescriptor>();
                }
            }
            else
            {
                clients = new List<IClientInfoDescriptor>();
                // Each parameter list runs as a separate query and the results are concatenated,
                // so a client matched by several lists can appear more than once here; AddClients
                // keys them by ID, which keeps one node per client.
                foreach (List<DDQueryParameter> parameterList in this.parameters)
                {
                    clients.AddRange(((ClientMgmtSessionSingleton.Session as IDataDrivenClientMgmtSessionExt).QueryClientDescriptors(parameterList)));
                }
            }

            long t2 = DateTime.Now.Ticks;
            TimeSpan ts = new TimeSpan(t2 - t1);
            CMSLogger.Logger.Debug(ts.ToString() + " to retrieve All Inactive Clients");

            // add all clients nodes.
            try
            {   
                // BeginUpdate and EndUpdate bracket the clear and add so the tree repaints once;
                // the finally keeps painting from staying suspended if adding throws.
                TreeView.BeginUpdate();
                // Clearing drops the placeholder "Blank Node" added by Initialize, so it is not
                // cast to ClientTreeNode when AddClients walks the existing nodes.
                this.Nodes.Clear();
                this.AddClients(clients);
            }
            finally
            {
                TreeView.EndUpdate();
            }

			ts = new TimeSpan(DateTime.Now.Ticks - t2);
			CMSLogger.Logger.Debug(ts.ToString() + " to Load All Inactive Clients");

            Cursor.Current = Cursors.Default;

            CMSStatus.Instance.Text = "Ready.";
        }
		
		/// <summary>
		/// Adds a client node for th supplied IClientInfo
		/// if the client has already been added no new node is created.
		/// </summary>
		/// <param name="client">The client info to create a node for</param>
		public void AddClient(IClientInfoDescriptor client)
		{
            this.AddClients(new List<IClientInfoDescriptor>(new IClientInfoDescriptor[1] { client }));
		}

		/// <summary>
		/// Adds a client node for each supplied client
		/// if the client has already been added no new node is created.
		/// </summary>
		/// <param name="clients">The client infos to create nodes for</param>
		public void AddClients(List<IClientInfoDescriptor> clients)
		{
			// make sure we have loaded all clients.
			if (!this.loaded) 
				this.Load();
			
			// Keyed by client ID, so a later duplicate in the input replaces an earlier one and
			// each ID yields at most one node.
			Dictionary<int, IClientInfoDescriptor> removeManaged = new Dictionary<int, IClientInfoDescriptor>();
			foreach (IClientInfoDescriptor info in clients)
			{
				removeManaged[info.ID] = info;
			}

			List<int> existingClientIDs = new List<int>(removeManaged.Keys);
			// Any client whose ID already has a node under this category is dropped, which makes
			// repeated adds of the same client a no-op.
			foreach(ClientTreeNode treeNode in this.Nodes)
			{
				if (existingClientIDs.Contains(treeNode.InfoDescriptor.ID))
				{
					removeManaged.Remove(treeNode.InfoDescriptor.ID);
				}
			}

			List<ClientTreeNode> treeNodesToAdd = new List<ClientTreeNode>();
			foreach(IClientInfoDescriptor client in removeManaged.Values)
			{
                // Clients the logged-on user has no permission for get no node at all.
                if ( ! BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, client) )
                {
                    continue;
                }

				ClientTreeNode newNode = new ClientTreeNode(client, false);
				newNode.Initialize();
				newNode.Loader = loader;
				treeNodesToAdd.Add(newNode);
			}

			// Nodes are added in one AddRange call after filtering rather than one at a time.
			Nodes.AddRange(treeNodesToAdd.ToArray());
		}
		
		/// <summary>
		/// Removes a client node for the supplied IClientInfo if it exisits.
		/// </summary>
		/// <param name="clientInfo">The client info whose node is removed</param>
		public void RemoveMyClient(IClientInfo clientInfo)
		{
			// Children that are not a ClientTreeNode, such as the placeholder, are skipped. The loop
			// stops at the first ID match, so at most one node is removed.
			foreach (TreeNode child in this.Nodes) 
			{
				ClientTreeNode node = child as ClientTreeNode;
				if (node != null && node.InfoDescriptor.ID ==  clientInfo.ID) 
				{
					this.Nodes.Remove(node);
					break;
				}
			}
		}
	}
}
