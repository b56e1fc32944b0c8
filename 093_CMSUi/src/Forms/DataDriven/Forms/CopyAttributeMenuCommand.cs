/*
 * Context menu entry for a form-designer cell. After the base click handling runs, it passes the
 * cell's attribute to the Copy method of the cell's row tile.
 */
using System;
using System.Windows.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Forms.DataDriven.Forms
{
    public class CopyAttributeMenuCommand : CMSMenuCommand
    {
        /// <summary>
        /// The cell the command acts on, fixed when the command is constructed.
        /// </summary>
        private DataDrivenCellTileItem cell;

        public CopyAttributeMenuCommand(DataDrivenCellTileItem cell)
        {
            this.cell = cell;
            ImageList = CMSImageList.Instance.Icons;
            ImageIndex = CMSImageList.Instance.Copy;
            Text = "Send to Copy Fields";
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            //copies the field to the copy window:
            cell.RowTile.Copy(cell.Attribute);

        }
    }
}
