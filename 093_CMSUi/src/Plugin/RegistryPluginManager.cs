/*
 * Plugin manager for IRegistryPlugin; each new instance sets the search options, and GetPlugins
 * simply returns the base class's result.
 */
using System.Collections;
using CMS.Business.Plugin;


namespace CMS.Ui.Plugin
{
	/// <summary>
	/// Summary description for RegistryPluginManager.
	/// </summary>
	public class RegistryPluginManager : PluginManager
	{
		public RegistryPluginManager()
		{
			this.PluginType = typeof(IRegistryPlugin);
			this.InterfacePlugin = true;
		}

		public override ArrayList GetPlugins()
		{
			return base.GetPlugins();
		}
	}
}
