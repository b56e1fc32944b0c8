using System;
using System.Linq;
using System.Windows.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Forms.DataDriven.Forms
{
    /// <summary>
    /// Moves a field by pretending to drag it and then dropping it through the tile control's
    /// normal drop path.
    /// </summary>
    public class MoveFieldToTopCommand : CMSMenuCommand
    {
        private DataDrivenCellTileItem cell;
        private TileControl parentTileControl;

        public MoveFieldToTopCommand(DataDrivenCellTileItem cell)
        {
            this.cell = cell;
            this.parentTileControl = cell.RowTile.ParentTileControl;
            
            // Disabled on the first row.
            Enabled = cell.RowTile.Index > 0;
            ImageList = CMSImageList.Instance.Icons;
            ImageIndex = CMSImageList.Instance.MoveAbove;
            Text = "Move Field To Top";
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Set before the replacement tile is built from the same attribute, so the new tile
            // carries the flag.
            cell.Attribute.Overlayed = true;
 
            //Work out which row tile item its going to go to:
            DataDrivenRowTileItem tAfter = parentTileControl.Controls.OfType<DataDrivenRowTileItem>().LastOrDefault();
 
            //This is the tile that is going to be dropped:
            DataDrivenRowTileItem rti = new DataDrivenRowTileItem(cell.Attribute, cell.Model);
 
            //Delete the element that is being dragged so we can get the correct Z index after the item:
            cell.RowTile.Remove(cell.Attribute, false, true);
 
            //Drop the tile on the new position:
            parentTileControl.DropTile = rti; //fake the drag and drop screen item to be what we have just created
            // The last argument is true here and false in MoveFieldBelowCommand.
            parentTileControl.DoTileDrop(tAfter, false, true); //drop the tile
        }
    }
}
