/*
 * Builds one flat list of toolbar buttons from the submenu commands of every find plugin, in the
 * order that GetPlugins and SubMenus return them. Each button holds its command and takes its
 * caption from that command. A click on the button forwards to the command's OnForceClick.
 */
using CMS.Ui.Plugin;
using DevExpress.XtraBars;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using CMS.Ui.Archive.MenuCommands;
using CMS.Ui.Case.MenuCommands;
using System.Collections.Generic;

namespace CMS.Ui.MenuCommands{
	public class FindApplicationMenuCommandManager{
		public List<FindApplicationMenuButton> GetMenuItems(){
			List<FindApplicationMenuButton> buttons = new List<FindApplicationMenuButton>();

			FindPluginManager manager = FindPluginManager.Instance;
			foreach(IFindPlugin plugin in manager.GetPlugins()){
				// Only the SubMenus entries become buttons, so the plugin's own Menu command is
				// never added here.
				foreach(CMSMenuCommand cmd in plugin.SubMenus){
					buttons.Add(new FindApplicationMenuButton(cmd));
				}
			}
			return buttons;
		}
	}

	public class FindApplicationMenuButton : BarButtonItem{
		
		private CMSMenuCommand _command = null;
		
		public FindApplicationMenuButton(CMSMenuCommand command){
			_command = command;
			// FindMenuCommandBase is tested before FindCaseMenuCommandBase, and any other command
			// falls back to its Text as the caption.
			if(command is FindMenuCommandBase)
				Caption = ((FindMenuCommandBase)command).DisplayName;
			else if(command is FindCaseMenuCommandBase)
				Caption = ((FindCaseMenuCommandBase)command).DisplayName;
			else
				Caption = command.Text;
			ItemClick += new ItemClickEventHandler(OnItemClick);
		}

		private void OnItemClick(object sender, ItemClickEventArgs e){
			_command.OnForceClick();
		}
	}
}
