/*
 * Removes the selected client from an associated-clients tree after the user confirms. Removal
 * goes through the AssociatedClientSelectionControl two parent levels above the tree view, not
 * through the tree view itself.
 */
using System;
using System.Windows.Forms;

using CMS.Business.DataDriven;

using CMS.Ui.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Client.Util;
using CMS.Ui.Images;

using CMS.Business.Util;
using CMS.Business.Domain;

namespace CMS.Ui.Client.MenuItems
{
    public class RemoveClientAssociationMenuCommand : CMSMenuCommand
    {
        private BaseTreeView associatedClientTreeView = null;
        
        public RemoveClientAssociationMenuCommand(BaseTreeView associatedClientTreeView)
        {
            Text = "Remove Association...";

            this.associatedClientTreeView = associatedClientTreeView;

            ImageIndex = CMSImageList.Instance.Client;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            
            try
            {
                // No selection means the click does nothing.
                if(associatedClientTreeView.SelectedNode == null)
                {
                    return;
                }
                
                TreeNode selectedNode = associatedClientTreeView.SelectedNode;
                // Nodes whose Tag is not a client descriptor, such as a root node, are ignored.
                IClientInfoDescriptor client = selectedNode.Tag as IClientInfoDescriptor;
                if(client == null)
                {
                    return;
                }
                
                DialogResult ret = MessageBox.Show("Are you sure you want to remove the association with '" + client.Name + "'?",
                    DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // Only an explicit No cancels; Yes goes on to remove the node.
                if(ret == DialogResult.No)
                {
                    return;
                }
                
                if (associatedClientTreeView.Parent != null)
                {
                    // The control is looked up two parent levels up; if either level is not that
                    // control, nothing is removed.
                    AssociatedClientSelectionControl cust = associatedClientTreeView.Parent.Parent as AssociatedClientSelectionControl;
                    if (cust != null)
                    {
                        cust.RemoveNode(selectedNode);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not shown to the user.
                CMSLogger.Logger.Error(ex);
            }
        }
    }
}
