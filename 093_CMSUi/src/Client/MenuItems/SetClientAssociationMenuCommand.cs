/*
 * Lets the user replace the whole set of clients shown under the root node of an
 * associated-clients tree. The current children of the root are passed to an
 * AssociatedClientSelectionForm as its starting selection. When the form is confirmed, the root's
 * children are cleared and new nodes built from the form's result are handed to the
 * AssociatedClientSelectionControl two parent levels up. Any exception is logged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.DataDriven;

using CMS.Ui.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Client.Util;
using CMS.Ui.Images;

using CMS.Business.Util;

namespace CMS.Ui.Client.MenuItems
{
    public class SetClientAssociationMenuCommand : CMSMenuCommand
    {
        private BaseTreeView associatedClientTreeView = null;
        
        public SetClientAssociationMenuCommand(BaseTreeView associatedClientTreeView)
        {
            Text = "Set Associations...";
            
            this.associatedClientTreeView = associatedClientTreeView;
            
            ImageIndex = CMSImageList.Instance.Client;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            
            try
            {
                // The wait cursor covers form setup and data loading, and is reset before the
                // modal dialog opens.
                Cursor.Current = Cursors.WaitCursor;

                //set up and show the associated client selection form
                AssociatedClientSelectionForm form = new AssociatedClientSelectionForm();
                form.StartPosition = FormStartPosition.CenterParent;
                form.InitializeData();
                
                List<IClientInfoDescriptor> clients = new List<IClientInfoDescriptor>();
                // The root is taken to be Nodes[0]; with no nodes the indexer throws and the
                // exception is logged. A child whose Tag is not a client descriptor adds a null
                // entry.
                foreach (TreeNode node in associatedClientTreeView.Nodes[0].Nodes)
                {
                    clients.Add(node.Tag as IClientInfoDescriptor);
                }
                form.AssociatedClients = clients;

                Cursor.Current = Cursors.Default;

                // Cancel leaves the tree unchanged, because clearing happens only after this
                // check.
                if (form.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }
                
                List<TreeNode> assoNodes = new List<TreeNode>();
                // Old children are removed first so the tree holds only the form's result, not the
                // old list plus the new one.
                associatedClientTreeView.Nodes[0].Nodes.Clear();

                foreach (IClientInfoDescriptor _client in form.AssociatedClients)
                {
                    TreeNode node = new TreeNode(_client.Name);
                    // Each node shows the client image whether or not it is selected, and keeps
                    // the descriptor in Tag for later use by the remove command.
                    node.ImageIndex = node.SelectedImageIndex = CMSImageList.Instance.Client;
                    node.Tag = _client;
                    assoNodes.Add(node);
                }
                if (associatedClientTreeView.Parent != null)
                {
                    AssociatedClientSelectionControl cust = associatedClientTreeView.Parent.Parent as AssociatedClientSelectionControl;
                    if (cust != null)
                    {
                        // The new nodes are attached only through the control's AddNode under the
                        // root; if the control is not found, the root is left empty.
                        cust.AddNode(assoNodes, associatedClientTreeView.Nodes[0]);
                    }
                }
                    
                associatedClientTreeView.ExpandAll();
            }
            catch (Exception ex)
            {               
                CMSLogger.Logger.Error(ex);
            }
        }
    }
}
