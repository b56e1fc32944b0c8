/*
 * Context menu entry that runs the base click handling and then asks the cell to open its
 * properties through ShowProperties.
 */
using System;
using System.Windows.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Forms.DataDriven.Forms
{
    public class ViewPropertiesMenuCommand : CMSMenuCommand
    {
        private DataDrivenCellTileItem cell;

        public ViewPropertiesMenuCommand(DataDrivenCellTileItem cell)
        {
            this.cell = cell;
            ImageList = CMSImageList.Instance.Icons;
            ImageIndex = CMSImageList.Instance.BriefEditor;
            Text = "View Properties";
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            cell.ShowProperties();
        }
    }
}
