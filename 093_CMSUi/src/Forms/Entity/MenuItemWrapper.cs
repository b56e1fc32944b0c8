/*
 * Mirrors a CMSMenuCommand tree as WinForms menu items: each wrapper copies the command's text,
 * wraps its child commands recursively, and forwards clicks to OnForceClick.
 */
using System;
using System.Windows.Forms;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Forms.Entity
{
	public class MenuItemWrapper : MenuItem
	{
		CMSMenuCommand menuCommand = null;
		public MenuItemWrapper(CMSMenuCommand menuCommand)
		{
			this.menuCommand = menuCommand;
			Text = menuCommand.Text;
			foreach (CMSMenuCommand cmd in menuCommand.MenuCommands)
			{
				this.MenuItems.Add(new MenuItemWrapper(cmd));
			}
		}
		
		protected override void OnClick(EventArgs e)
		{
			this.menuCommand.OnForceClick();
		}
	}
}
