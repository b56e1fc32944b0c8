/*
 * Submenu item for one way of splitting a row into cell widths. Clicking it resizes the row tile's
 * cells to those percentages and then marks the row as overlayed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Forms.DataDriven.Forms
{
    public class WidthPercentageMenuItem : CMSMenuCommand
    {
        private DataDrivenCellTileItem cell;
        private int[] widths;

        public WidthPercentageMenuItem(DataDrivenCellTileItem cell, int[] widths)
        {
            this.cell = cell;
            this.widths = widths;
            
            ImageList = CMSImageList.Instance.Icons;
            ImageIndex = CMSImageList.Instance.BriefEditor;
            // Each width is followed by a percent sign, so {50, 50} is labelled "50%, 50%".
            Text = string.Join("%, ", widths) + "%";
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            cell.RowTile.ResizeCells(widths);
            cell.RowTile.SetAsOverlayed();
        }
    }
}
