/*
 * Tree node for one client whose cases load the first time it is expanded. The constructor adds a
 * BlankTreeNode so the node can be expanded, and Load replaces it with one CaseTreeNode per case
 * returned for the client ID, then sets loaded. DisplayProperties fetches the client each time it
 * is read and returns an empty table when none is found.
 */
using System.Collections;

using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Ui.Images;
using CMS.Business.Util;
using CMS.Ui.Util;
using CMS.Business.Client;

namespace CMS.Ui.Reports.CaseActivity.TreeView
{
	public class ClientTreeNode :  SCMTreeNode
    {
        #region Variables

        private IClientInfoDescriptor clientDes = null;

        #endregion

        #region Constructors

        public ClientTreeNode(IClientInfoDescriptor clientDes)
            : base()
        {
            this.clientDes = clientDes;
            this.Text = clientDes.Name;
			this.ImageIndex = SelectedImageIndex = CMSImageList.Instance.Client;

			this.Nodes.Add(new BlankTreeNode());

        }

        #endregion

        #region Override Methods

        public override void Load()
        {
            this.Nodes.Clear();

            // Cases are fetched from the business layer by client ID each time Load runs.
            ArrayList arr = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.Case.GetCasesByClientID(clientDes.ID));
            foreach (CaseInfo child in arr)
            {
                CaseTreeNode node = new CaseTreeNode(child);
                Nodes.Add(node);
            }

            TreeView.EndUpdate();
            loaded = true;
        }

        public override Hashtable DisplayProperties
        {
            get 
            {
                IClientInfo client = BusinessAdapter.Instance.Client.GetClientByID(clientDes.ID);
                if (client == null)
                {
                    return new Hashtable();
                }

                return new Hashtable(client.DisplayProperties); 
            }
        }
        #endregion
    }
}
