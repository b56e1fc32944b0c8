/*
 * Menu command that reuses DeleteScanMenuCommandEx with permanentDelete set, labelled as a
 * permanent scan delete.
 */
using CMS.Ui.Scanning.TreeListView;

namespace CMS.Ui.Scanning.MenuCommands
{
	public class PermanentlyDeleteScanMenuCommandEx : DeleteScanMenuCommandEx
	{
		public PermanentlyDeleteScanMenuCommandEx(ScanTreeListView innerTreeView):base(innerTreeView)
		{
			permanentDelete = true;
			Text = "Delete Scans (Permanently)";
			this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.ImportScan;
		}
	}
}
