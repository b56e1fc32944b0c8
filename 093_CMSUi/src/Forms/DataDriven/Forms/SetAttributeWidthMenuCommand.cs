/*
 * Submenu with one WidthPercentageMenuItem for each width set the row tile offers. It has no click
 * action of its own.
 */
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Forms.DataDriven.Forms
{
    public class SetAttributeWidthMenuCommand : CMSMenuCommand
    {
        public SetAttributeWidthMenuCommand(DataDrivenCellTileItem cell)
        {
            ImageList = CMSImageList.Instance.Icons;
            Text = "Set Width";
            
            var widths = cell.RowTile.GetAvailableWidths();
            // A null list leaves the submenu empty.
            if (widths == null) return;

            foreach (var width in widths)
            {
                MenuCommands.Add(new WidthPercentageMenuItem(cell, width));
            }
        }
    }
}
