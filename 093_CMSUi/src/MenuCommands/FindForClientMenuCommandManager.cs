/*
 * Singleton that points every find plugin at one client descriptor, with its case cleared, and
 * returns each plugin's Menu command as an array.
 */
using System.Collections.Generic;
using CMS.Ui.Plugin;
using CMS.Business.DataDriven;

namespace CMS.Ui.MenuCommands{
	public class FindForClientMenuCommandManager{
        private static FindForClientMenuCommandManager instance = new FindForClientMenuCommandManager();
		public static FindForClientMenuCommandManager Instance{
			get{ return instance; }
		}
		protected FindForClientMenuCommandManager(){}
        public CMSMenuCommand[] GetMenuCommands(IClientInfoDescriptor clientDes)
        {
            List<CMSMenuCommand> commands = new List<CMSMenuCommand>();

            // A null descriptor gives an empty array, not null, so callers can loop over the
            // result without a check.
            if (clientDes == null)
                return commands.ToArray();

			FindPluginManager manager = FindPluginManager.Instance;
			// Unlike the case lookup, no plugin is filtered out here.
			foreach(IFindPlugin plugin in manager.GetPlugins()){
				plugin.Case = null;
				plugin.Client = clientDes;
				commands.Add(plugin.Menu);
			}
			return commands.ToArray();
		}
	}
}
