/*
 * Opens the entity behind a conflict-check tree node in its editor, then refreshes the node from
 * whatever the editor returns.
 */
using System;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Ui.DataDriven.Render;
using CMS.Ui.MenuCommands;
using DevExpress.XtraTreeList.Nodes;

namespace CMS.Ui.Conflict.MenuCommands
{
    public class OpenEntityMenuCommand : CMSMenuCommand
    {
        private TreeListNode entityNode = null;

        public OpenEntityMenuCommand(TreeListNode entityNode)
        {
            Text = "Open";
            this.entityNode = entityNode;
        }

        protected override void OnClick(EventArgs e)
        {
            IDataDrivenEntityInfoDescriptor descriptor = entityNode.Tag as IDataDrivenEntityInfoDescriptor;

            if (descriptor == null) return;

            // The entity is fetched again by model id and id, and the method returns without
            // action if it is no longer found.
            IDataDrivenInfo entity = EntityUtil.Instance.Session.FindByPrimaryKey(descriptor.ModelId, descriptor.ID);

            if (entity == null) return;

            entity = OneToManyListViewActions.OpenAction(entity, "Save");
            entityNode.Tag = new DataDrivenEntityInfoDescriptor(entity); // Need to set tag so we can handle deletion later.
            // Column 0 now shows the name returned by the editor, which may differ from the old
            // one.
            entityNode.SetValue(0, entity.Name);
        }
    }
}
