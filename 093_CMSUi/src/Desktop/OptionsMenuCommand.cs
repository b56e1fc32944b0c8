/*
 * A menu command that, when clicked, opens a new options form as a modal dialog centred over the
 * desktop MDI parent window.
 */
using System;
using CMS.Config;
using CMS.Ui.MenuCommands;
using CMS.Ui.Images;
using CMS.Ui.Options.Form;

namespace CMS.Ui.Desktop
{
	public class OptionsMenuCommand : CMSMenuCommand
	{
		public OptionsMenuCommand() : base()
		{
			this.Text = "&Options...";
			this.ImageIndex = CMSImageList.Instance.ModifyClient;;
		}

		protected override void OnClick(EventArgs e)
		{
            CMSOptionsForm optionsForm = new CMSOptionsForm();
            optionsForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            optionsForm.ShowDialog(DesktopMdiParent.Instance.MdiParent);
		}
	}
}
