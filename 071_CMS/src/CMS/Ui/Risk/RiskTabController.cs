using System.Collections;

using CMS.Business.Plugin;

namespace CMS.Ui.Risk
{
	/// <summary>
	/// Summary description for RiskTabController.
	/// </summary>
	public static class RiskTabController
	{
		///<summary>
		///Method which returns all the available risk tabs (plugins)
		///</summary>
		///<returns></returns>
		public static ArrayList LoadAllRiskTabs()
		{
			// Collects every plugin that implements IRiskTab. The Risk Centre then filters them
			// through Initialise and Enabled and sorts them.
			PluginManager pluginManager = new PluginManager();
			pluginManager.PluginType = typeof(IRiskTab);
			pluginManager.InterfacePlugin = true;		
			return pluginManager.GetPlugins();
		}
	}
}
