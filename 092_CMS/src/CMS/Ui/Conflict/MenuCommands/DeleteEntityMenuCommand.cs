/*
 * Context-menu command that deletes the entity behind a conflict-check tree node, but only when
 * the node has no children. It reads the entity descriptor from the node's Tag and asks the form
 * to load the node's children as if it were being expanded. Any child node that results counts as
 * a use of the entity and blocks the delete.
 */
using System;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Ui.MenuCommands;
using DevExpress.XtraTreeList.Nodes;

namespace CMS.Ui.Conflict.MenuCommands
{
    public class DeleteEntityMenuCommand : CMSMenuCommand
    {
        private TreeListNode entityNode = null;
        private ConflictCheckForm form = null;

        public DeleteEntityMenuCommand(TreeListNode entityNode, ConflictCheckForm form)
        {
            Text = "Delete";
            this.entityNode = entityNode;
            this.form = form;
        }

        protected override void OnClick(EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                IDataDrivenEntityInfoDescriptor descriptor = entityNode.Tag as IDataDrivenEntityInfoDescriptor;

                if (descriptor == null) return;

                // This call fills entityNode.Nodes, so it must run before the child count is
                // checked below.
                form.OnLoadEntityContext(this, new DevExpress.XtraTreeList.BeforeExpandEventArgs(entityNode));

                Cursor.Current = Cursors.Default;
                if (0 == entityNode.Nodes.Count)
                {
                    // If empty, go ahead and delete it.
                    bool ok = EntityUtil.Instance.Session.Delete(descriptor.ModelId, descriptor.ID);
                    // When the session refuses the delete, a message is shown, but the node is
                    // still removed from the tree on the next line.
                    if (!ok)
                        MessageBox.Show(string.Format("'{0}' cannot be deleted as this time", descriptor.Name), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    entityNode.TreeList.DeleteNode(entityNode);
                }
                else
                {
                    // Notify user.
                    MessageBox.Show(string.Format("'{0}' cannot be deleted as it's currently in use", descriptor.Name), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            finally
            {
                // This also runs when the Tag is not a descriptor and the method returns early.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
