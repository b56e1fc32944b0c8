/*
 * A "Controls..." menu whose submenu is rebuilt on every update. It holds one entry per panel of
 * the shared dock manager, labelled "Show" or "Hide" plus the panel title, according to the
 * panel's visibility at that moment.
 */
using System;

using CMS.Ui.MenuCommands;
using CMS.Ui.Docking;
using DevExpress.XtraBars.Docking;
using System.Windows.Forms;

namespace CMS.Ui.Desktop
{
	public class ControlsMenuCommand : CMSMenuCommand
	{
		public ControlsMenuCommand()
		{
			this.Text = "Controls...";
		}

		public override void OnUpdate(System.EventArgs e) 
		{
			base.OnUpdate (e);
			MenuCommands.Clear();
			foreach (DockPanel content in DockingSingleton.Instance.DockManagerInstance.Panels)
			{
				String name = String.Empty;
				if (content.Visible)
				{
					name = "Hide " + content.Text;
				}
				else
				{
					name = "Show " + content.Text;
				}

				MenuCommands.Add(new ControlMenuCommand(content, name));
			}
		}
	}
}
