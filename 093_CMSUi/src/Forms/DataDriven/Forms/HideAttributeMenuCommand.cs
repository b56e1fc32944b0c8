/*
 * Context menu entry that takes a cell's attribute off its row tile by calling Remove with both
 * flags false. Unlike the delete command, it leaves the attribute in the model and in
 * NewAttributes.
 */
using System;
using System.Windows.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Forms.DataDriven.Forms
{
    public class HideAttributeMenuCommand : CMSMenuCommand
    {
        private DataDrivenCellTileItem cell;

        public HideAttributeMenuCommand(DataDrivenCellTileItem cell)
        {
            this.cell = cell;
            ImageList = CMSImageList.Instance.Icons;
            ImageIndex = CMSImageList.Instance.Delete;
            Text = "Move To Hidden Items";
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            cell.RowTile.Remove(cell.Attribute, false, false);
        }
    }
}
