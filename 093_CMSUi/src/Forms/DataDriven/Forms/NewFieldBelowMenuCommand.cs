/*
 * Context menu entry that asks the cell's parent tile control to add a new row attribute beside
 * the cell's row. Passing false puts the new row below; the above command passes true.
 */
using System;
using System.Windows.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Forms.DataDriven.Forms
{
    public class NewFieldBelowMenuCommand : CMSMenuCommand
    {
        private DataDrivenCellTileItem cell;

        public NewFieldBelowMenuCommand(DataDrivenCellTileItem cell)
        {
            this.cell = cell;
            ImageList = CMSImageList.Instance.Icons;
            ImageIndex = CMSImageList.Instance.AddBelow;
            Text = "Add New Field Below";
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            cell.RowTile.ParentTileControl.AddNewRowAttribute(cell.RowTile, false);
        }
    }
}
