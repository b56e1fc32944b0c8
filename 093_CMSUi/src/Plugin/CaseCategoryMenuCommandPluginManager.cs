/*
 * Finds the plugins implementing ICaseCategoryMenuCommandPlugin through the inherited
 * PluginManager lookup and returns them sorted by Category.
 */
using System.Collections;
using CMS.Business.Plugin;

namespace CMS.Ui.Plugin
{	
	public class CaseCategoryMenuCommandPluginManager : PluginManager
	{
		public CaseCategoryMenuCommandPluginManager()
		{		
		}

		public override ArrayList GetPlugins()
		{
			// Set on every call, just before base.GetPlugins, so the values are in place whatever
			// an earlier caller left there.
			PluginType = typeof(ICaseCategoryMenuCommandPlugin);
			InterfacePlugin = true;
			ArrayList commandPlugins = base.GetPlugins();
            commandPlugins.Sort(new MenuCommandPluginComparer());
            return commandPlugins;
		}
	}

    public class MenuCommandPluginComparer : System.Collections.IComparer
    {
        public int Compare(object a, object b)
        {
            CMS.Ui.Plugin.ICaseCategoryMenuCommandPlugin commandA = a as CMS.Ui.Plugin.ICaseCategoryMenuCommandPlugin;
            CMS.Ui.Plugin.ICaseCategoryMenuCommandPlugin commandB = b as CMS.Ui.Plugin.ICaseCategoryMenuCommandPlugin;
            // Orders by Category with culture-sensitive String.CompareTo.
            return commandA.Category.CompareTo(commandB.Category);
        }
    }
}
