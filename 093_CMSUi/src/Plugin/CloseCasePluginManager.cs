/*
 * Plugin manager for ICloseCasePlugin, shared through a static instance, that configures and runs
 * its search once in the constructor.
 */
using CMS.Business.Plugin;
using CMS.Config;

namespace CMS.Ui.Plugin
{
	/// <summary>
	/// Summary description for CloseCasePluginManager.
	/// </summary>
	public class CloseCasePluginManager : PluginManager<ICloseCasePlugin>
	{

		public static CloseCasePluginManager Instance
		{
			get { return instance; }
		}

		private static CloseCasePluginManager instance = new CloseCasePluginManager();



		public bool PluginPresent
		{
			// This is true only when exactly one plugin is cached, so with none or several, Plugin
			// returns null.
			get { return pluginCache.Count == 1; }
		}

		public ICloseCasePlugin Plugin
		{
			get { return (PluginPresent ? pluginCache[0] : null); }
		}

		public CloseCasePluginManager()
			: base()
		{
			PluginType = typeof(ICloseCasePlugin);
			InterfacePlugin = true;
			GetPlugins();
		}
	}
}
