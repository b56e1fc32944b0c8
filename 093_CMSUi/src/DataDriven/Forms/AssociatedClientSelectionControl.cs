/*
 * Holds the associated clients as child nodes of a single root node, each child tagged with its
 * client descriptor. InitializeData puts the root into the tree. The AssociatedClients setter then
 * fills the root from a list, and the getter reads the tags back. Later edits go through AddNode
 * and RemoveNode, which alone raise Dirty. Loading through the setter raises nothing, so a form
 * can load its data without becoming dirty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Ui.Forms;
using CMS.Ui.Images;

namespace CMS.Ui.Client.Util
{
    /// <summary>
    /// The clients associated with a client, as a tree under one root node. The association
    /// commands find this control two levels above the tree (control, panel, tree) and add or
    /// remove nodes through AddNode and RemoveNode; each change raises Dirty.
    /// </summary>
    public class AssociatedClientSelectionControl : UserControl
    {
        private readonly Panel treePanel = new Panel();
        private readonly BaseTreeView associatedClientTreeView = new BaseTreeView();
        /// <summary>
        /// The same root node is reused across InitializeData calls and carries the children the
        /// getter reads.
        /// </summary>
        private readonly TreeNode rootNode = new TreeNode("Associated Clients");
        private bool displayOnly;

        public event EventHandler Dirty;

        public AssociatedClientSelectionControl()
        {
            treePanel.Dock = DockStyle.Fill;
            associatedClientTreeView.Dock = DockStyle.Fill;
            associatedClientTreeView.ImageList = CMSImageList.Instance.Icons;
            treePanel.Controls.Add(associatedClientTreeView);
            Controls.Add(treePanel);
        }

        public void InitializeData()
        {
            rootNode.ImageIndex = rootNode.SelectedImageIndex = CMSImageList.Instance.Client;
            // Clearing before re-adding keeps exactly one root in the tree even when
            // InitializeData runs again.
            associatedClientTreeView.Nodes.Clear();
            associatedClientTreeView.Nodes.Add(rootNode);
        }

        public bool DisplayOnly
        {
            get { return displayOnly; }
            set
            {
                displayOnly = value;
                // A disabled tree takes no clicks or selection, so the tree cannot be edited
                // through the mouse while display-only.
                associatedClientTreeView.Enabled = !value;
            }
        }

        public List<IClientInfoDescriptor> AssociatedClients
        {
            get
            {
                List<IClientInfoDescriptor> clients = new List<IClientInfoDescriptor>();
                foreach (TreeNode node in rootNode.Nodes)
                {
                    // A child whose Tag is not a client descriptor gives a null entry, so nodes
                    // added through AddNode need descriptors in Tag.
                    clients.Add(node.Tag as IClientInfoDescriptor);
                }
                return clients;
            }
            set
            {
                // Replaces all children and skips null clients. Expanding the root shows the new
                // children at once.
                rootNode.Nodes.Clear();
                foreach (IClientInfoDescriptor client in value)
                {
                    if (client == null) continue;
                    TreeNode node = new TreeNode(client.Name);
                    node.ImageIndex = node.SelectedImageIndex = CMSImageList.Instance.Client;
                    node.Tag = client;
                    rootNode.Nodes.Add(node);
                }
                rootNode.Expand();
            }
        }

        public void AddNode(List<TreeNode> nodes, TreeNode parent)
        {
            // The nodes may go under any parent, but the getter reads only the root's direct
            // children. Dirty fires once per call, however many nodes were added.
            parent.Nodes.AddRange(nodes.ToArray());
            OnDirty();
        }

        public void RemoveNode(TreeNode node)
        {
            node.Remove();
            OnDirty();
        }

        private void OnDirty()
        {
            if (Dirty != null)
            {
                Dirty(this, EventArgs.Empty);
            }
        }
    }
}
