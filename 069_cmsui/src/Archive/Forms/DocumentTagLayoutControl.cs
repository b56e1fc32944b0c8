/*
 * Shows a tag layout as a WinForms tree and saves it through an IDocumentTagLayoutController.
 * Setting Controller hooks its DirtyEvent and rebuilds the tree, and Refresh walks the
 * controller's Layout in order to rebuild it. The Save button follows controller.Dirty after each
 * save, each dirty event and each refresh.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.DataDriven.Archive;

namespace CMS.Ui.Archive.Forms
{
    /// <summary>
    /// The tag layout designer's view: the layout's sections and tags as a tree (each node under
    /// its ParentNode, in the layout's order) and Save, enabled while the controller has edits.
    /// </summary>
    public class DocumentTagLayoutControl : UserControl, IDocumentTagLayoutView
    {
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly Button save = new Button { Text = "Save", Dock = DockStyle.Bottom, Enabled = false };
        private IDocumentTagLayoutController controller;

        public DocumentTagLayoutControl()
        {
            Controls.Add(tree);
            Controls.Add(save);
            // The handler assumes a controller is set; the button starts disabled, and only
            // Refresh, once a controller is set, can enable it.
            save.Click += (s, e) => { controller.Save(); save.Enabled = controller.Dirty; };
        }

        public IDocumentTagLayoutController Controller
        {
            get { return controller; }
            set
            {
                controller = value;
                // The handler reads the field when it fires, so it reports the Dirty state of
                // whichever controller is set at that moment. A handler is added on each
                // assignment and none is ever removed here.
                controller.DirtyEvent += (s, e) => save.Enabled = controller.Dirty;
                Refresh();
            }
        }

        /// <summary>
        /// Shows the controller's layout again.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            tree.Nodes.Clear();
            if (controller == null)
            {
                return;
            }
            var shown = new Dictionary<IDocumentTagLayoutNode, TreeNode>();
            // A parent has to come before its children in Layout: an entry whose ParentNode is not
            // yet in shown, or is not in the layout at all, becomes a root node.
            for (var node = controller.Layout.First; node != null; node = node.Next)
            {
                var treeNode = new TreeNode(node.Value.Label) { Tag = node.Value };
                TreeNode parent;
                if (node.Value.ParentNode != null && shown.TryGetValue(node.Value.ParentNode, out parent))
                {
                    parent.Nodes.Add(treeNode);
                }
                else
                {
                    tree.Nodes.Add(treeNode);
                }
                shown[node.Value] = treeNode;
            }
            tree.ExpandAll();
            save.Enabled = controller.Dirty;
        }
    }
}
