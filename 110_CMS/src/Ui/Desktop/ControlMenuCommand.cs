/*
 * A menu entry that toggles one docking panel: clicking shows the panel if it is hidden and hides
 * it if it is visible. The label is fixed when the entry is built.
 */
using CMS.Ui.MenuCommands;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.Widget;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;

namespace CMS.Ui.Desktop
{
	public class ControlMenuCommand : CMSMenuCommand
	{
		DockPanel content = null;

		public ControlMenuCommand(DockPanel content, string text)
		{
			this.content = content;
			this.Text = text;
		}

		protected override void OnClick(System.EventArgs e)
		{
			base.OnClick (e);
			if (!content.Visible)
			{
				content.Show();
			}
			else
			{
				content.Hide();
			}
		}
	}
}
