/*
 * Context menu entry that deletes a cell's attribute outright, unlike the hide command, which only
 * takes it off the tile.
 */
using System;
using System.Windows.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Forms.DataDriven.Forms
{
    public class RemoveAttributeMenuCommand : CMSMenuCommand
    {
        private DataDrivenCellTileItem cell;

        public RemoveAttributeMenuCommand(DataDrivenCellTileItem cell)
        {
            this.cell = cell;
            ImageList = CMSImageList.Instance.Icons;
            ImageIndex = CMSImageList.Instance.Delete;
            Text = "Delete";
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // The tile drops the attribute first, with the first flag true. The attribute is then
            // removed from the parent control's NewAttributes list and from its model, and only
            // then is SetDirty(true, true) called on the control.
            cell.RowTile.Remove(cell.Attribute, true, false);
            cell.RowTile.ParentControl.NewAttributes.Remove(cell.Attribute);
            cell.RowTile.ParentControl.Model.RemoveAttributeModel(cell.Attribute);
            cell.RowTile.ParentControl.SetDirty(true, true);
        }
    }
}
