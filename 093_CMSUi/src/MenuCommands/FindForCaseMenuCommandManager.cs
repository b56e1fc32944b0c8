/*
 * Singleton that points each find plugin that supports cases at one case descriptor and collects
 * that plugin's Menu command. Plugins without case support are skipped entirely.
 */
using CMS.Ui.Plugin;
using System.Collections;
using CMS.Business.DataDriven;

namespace CMS.Ui.MenuCommands{
	public class FindForCaseMenuCommandManager{
        private static FindForCaseMenuCommandManager instance = new FindForCaseMenuCommandManager();
		public static FindForCaseMenuCommandManager Instance{
			get{ return instance; }
		}
		private FindForCaseMenuCommandManager(){}
        public ArrayList GetMenuCommands(ICaseInfoDescriptor caseDes)
        {
            ArrayList list = new ArrayList();

            FindPluginManager manager = FindPluginManager.Instance;
            foreach (IFindPlugin plugin in manager.GetPlugins())
            {
                if (!plugin.SupportsCase) continue;
                // Client is cleared before Case is set, so the plugin targets only this case.
                plugin.Client = null;
                plugin.Case = caseDes;
                list.Add(plugin.Menu);
            }

            return list;
        }
	}
}
