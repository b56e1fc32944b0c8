/*
 * Context menu entry that asks the cell's parent tile control to add a new row attribute beside
 * the cell's row. Passing true puts the new row above; the below command passes false.
 */
using System;
using System.Windows.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Forms.DataDriven.Forms
{
    public class NewFieldAboveMenuCommand : CMSMenuCommand
    {
        private DataDrivenCellTileItem cell;

        public NewFieldAboveMenuCommand(DataDrivenCellTileItem cell)
        {
            this.cell = cell;
            ImageList = CMSImageList.Instance.Icons;
            ImageIndex = CMSImageList.Instance.AddAbove;
            Text = "Add New Field Above";
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            cell.RowTile.ParentTileControl.AddNewRowAttribute(cell.RowTile, true);
        }
    }
}
