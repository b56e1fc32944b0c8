/*
 * Top node of the selection tree, labelled Clients, with a placeholder child until it is first
 * expanded. Load swaps the placeholder for one ClientTreeNode per active client between
 * BeginUpdate and EndUpdate, so the tree redraws once, and sets loaded so the form does not load
 * it again.
 */
using System.Collections;

using CMS.Business.DataDriven;
using CMS.Ui.Images;
using System.Collections.Generic;
using CMS.Ui.Util;
using CMS.Business.Util;

namespace CMS.Ui.Reports.CaseActivity.TreeView
{
	public class RootTreeNode :  SCMTreeNode
	{
        public RootTreeNode()
            : base()
        {
            this.Text = "Clients";
            this.ImageIndex = SelectedImageIndex = CMSImageList.Instance.Clients;
            
            this.Nodes.Add(new BlankTreeNode());
        }

        public override void Load()
        {
            this.TreeView.BeginUpdate();

            this.Nodes.Clear();

            List<IClientInfoDescriptor> clients = BusinessAdapter.Instance.Client.GetActiveClientDescriptors();
            foreach (IClientInfoDescriptor clientDes in clients)
            {
                ClientTreeNode node = new ClientTreeNode(clientDes);
                this.Nodes.Add(node);
            }

            TreeView.EndUpdate();
            loaded = true;
        }

        public override Hashtable DisplayProperties
        {
            get 
            {
                return new Hashtable(0);
            }
        }
	}
}
