/*
 * Top node of a case tree. On first load it replaces the placeholder with one node per active
 * client, sorted, provided the tree's depth setting allows it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Ui.Images;
using CMS.Business.Localisation;
using CMS.Ui.Util;

namespace CMS.Ui.Case.TreeView.TreeNodes
{
    public class RootTreeNode : BaseTreeNode
    {
        private static CMSDepth depth;    

        public RootTreeNode()
        {
            this.Text = Local.Instance.GetText(200097);
            this.ImageIndex        = CMSImageList.Instance.Folder;
            this.SelectedImageIndex = CMSImageList.Instance.Folder;
        }

        public override void Load()
        {
            // Once loaded, later calls do nothing, so the client list is fetched only once.
            if (this.loaded)
                return;
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Removes the placeholder child even when the depth check then stops the load,
                // leaving the node empty.
                this.Nodes.Clear();

                // Returning here still runs finally, which marks the node loaded, so the node is
                // not loaded again later.
                if (!AllowDepth(((CMSTreeView)this.TreeView).Depth, RootTreeNode.depth))
                    return;

                // add the child client nodes             
                List<IClientInfoDescriptor> clients = BusinessAdapter.Instance.Client.GetActiveClientDescriptors();
                clients.Sort(new ClientInfoDescriptorComparer());

                foreach (IClientInfoDescriptor descriptor in clients)
                {
                    ClientTreeNode node = new ClientTreeNode(descriptor);
                    this.Nodes.Add(node);
                }
            }
            catch (Exception)
            {
                // On error a message box is shown, and finally still marks the node loaded, so the
                // load is not retried.
                MessageBox.Show(Local.Instance.GetText(200098), DomainManager.Instance.Domain + " - " + DomainManager.Instance.CaseSingular + " Viewer - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                this.loaded = true;
                Cursor.Current = Cursors.Default;
            }
        }

        public override Hashtable DisplayProperties
        {
            get
            {
                // The root has no properties to display, so an empty table is returned.
                return new Hashtable(0);
            }
        }
    }
}
