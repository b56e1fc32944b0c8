/*
 * Groups offline actions under an "Offline" menu with a single Refresh entry.
 */
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Offline.MenuCommands
{
	public class OfflineMenuCommands : CMSMenuCommand
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public OfflineMenuCommands()
		{
			this.Text = "Offline";

			// Add submenu items
			this.MenuCommands.Add(new RefreshOfflineClientsMenuCommand());
		}
	}
}
