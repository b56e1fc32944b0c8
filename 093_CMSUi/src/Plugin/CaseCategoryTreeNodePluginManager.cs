/*
 * Supplies the ICaseCategoryTreeNodePlugin plugins through one shared instance; the private
 * constructor makes Instance the only way to reach it.
 */
using System.Collections;
using CMS.Business.Plugin;

namespace CMS.Ui.Plugin
{	
	public class CaseCategoryTreeNodePluginManager : PluginManager
	{
        private static CaseCategoryTreeNodePluginManager instance = new CaseCategoryTreeNodePluginManager();

        public static CaseCategoryTreeNodePluginManager Instance
        {
            get { return instance; }
        }

        private CaseCategoryTreeNodePluginManager()
		{		
		}

		public override ArrayList GetPlugins()
		{
			// Set before each base lookup.
			PluginType = typeof(ICaseCategoryTreeNodePlugin);
			InterfacePlugin = true;
			return base.GetPlugins();
		}
	}
}
