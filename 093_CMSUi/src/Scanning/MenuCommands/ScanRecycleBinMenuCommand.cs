/*
 * Opens the scan recycle bin form modally, centred on screen, when the menu item is clicked; the
 * tree selection is not used.
 */
using System;
using CMS.Ui.Forms;
using CMS.Ui.Scanning.TreeListView;

namespace CMS.Ui.Scanning.MenuCommands
{
	public class ScanRecycleBinMenuCommand : BaseMenuCommandEx
	{
		public ScanRecycleBinMenuCommand(ScanTreeListView innerTreeView):base(innerTreeView)
		{
			Text = "Recycle Bin...";
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick (e);
			ScanRecycleBinForm recycleBin = new ScanRecycleBinForm();
			recycleBin.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			recycleBin.ShowDialog();
		}
	}
}
