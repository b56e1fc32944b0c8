using System;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.DataDriven.MenuCommands
{
	/// <summary>
	/// Wrapper for the CMSMenuCommand so that it can be used in a normal menu.
	/// </summary>
	public class WrapperMenuCommand : System.Windows.Forms.MenuItem
	{
		/// <summary>
		/// Initializes a new instance of the WrapperMenuCommand class.
		/// </summary>
		/// <param name="menuCommand">The <c>CMSMenuCommand</c> to be wrapped.</param>
		public WrapperMenuCommand(CMS.Ui.MenuCommands.CMSMenuCommand menuCommand)
		{
			this.Text = menuCommand.Text;	
			this.menuCommand = menuCommand;
			// Only commands enabled at construction become child items. The list is rebuilt each
			// time the menu pops up.
			foreach(CMSMenuCommand menu in menuCommand.MenuCommands)
			{
				if(menu.Enabled)
				{
					this.MenuItems.Add(new WrapperMenuCommand(menu));
				}
			}
		}

		/// <summary>
		/// The command to be wrapped.
		/// </summary>
		private CMS.Ui.MenuCommands.CMSMenuCommand menuCommand = null;

		/// <summary>
		/// The commad that is wrapped by this wrapper.
		/// </summary>
		public CMSMenuCommand MenuCommand
		{
			get{return this.menuCommand;}
		}

		/// <summary>
		/// Executes when the popup starts.
		/// </summary>
		protected override void OnInitMenuPopup(System.EventArgs e)
		{
			base.OnInitMenuPopup (e);
			// The children are rebuilt on every popup. The parent's OnPopupStart runs before its
			// MenuCommands are read, and each child's Enabled is checked before that child's
			// OnPopupStart is called.
			this.MenuItems.Clear();
			menuCommand.OnPopupStart();
			foreach(CMSMenuCommand menu in menuCommand.MenuCommands)
			{
				if(menu.Enabled)
				{
					menu.OnPopupStart();
					this.MenuItems.Add(new WrapperMenuCommand(menu));
				}
			}
		}

		/// <summary>
		/// Does the work of the wrapped command.
		/// </summary>
		protected override void OnClick(System.EventArgs e)
		{
			// The click is forwarded through OnForceClick on the wrapped command.
			if(this.menuCommand != null)
			{
				menuCommand.OnForceClick();
			}
		}
	}
}
