using System;
using System.Linq;
using System.Windows.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Forms.DataDriven.Forms
{
    /// <summary>
    /// Same drop technique as MoveFieldToTopCommand, but it targets the first row tile in the
    /// control's collection.
    /// </summary>
    public class MoveFieldBelowCommand : CMSMenuCommand
    {
        DataDrivenCellTileItem cell;
        TileControl parentTileControl;

        public MoveFieldBelowCommand(DataDrivenCellTileItem cell)
        {
            this.cell = cell;
            this.parentTileControl = cell.RowTile.ParentTileControl;
            // Disabled on the last row.
            Enabled = cell.RowTile.Index < cell.RowTile.ParentTileControl.RowCount - 1;
            ImageList = CMSImageList.Instance.Icons;
            ImageIndex = CMSImageList.Instance.MoveBelow;
            Text = "Move Field To Bottom";
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            cell.Attribute.Overlayed = true;

            //Work out which row tile item its going to go to:
            var tAfter = parentTileControl.Controls.OfType<DataDrivenRowTileItem>().FirstOrDefault();

            //This is the tile that is going to be dropped:
            DataDrivenRowTileItem rti = new DataDrivenRowTileItem(cell.Attribute, cell.Model);

            //Delete the element that is being dragged so we can get the correct Z index after the item:
            cell.RowTile.Remove(cell.Attribute, false, true);

            //Drop the tile on the new position:
            parentTileControl.DropTile = rti; //fake the drag and drop screen item to be what we have just created
            // DropTile must be set before this call, because the drop places whatever tile is
            // stored there.
            parentTileControl.DoTileDrop(tAfter, false, false);
        }
    }
}
