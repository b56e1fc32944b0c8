/*
 * Single shared plugin manager for IExternalClientUiPlugin that configures the base search on each
 * GetPlugins call.
 */
using System.Collections;

using CMS.Business.Plugin;

namespace CMS.Ui.Plugin
{
	/// <summary>
	/// Summary description for ExternalClientUiPluginManager.
	/// </summary>
	public class ExternalClientUiPluginManager : PluginManager
	{
		public static ExternalClientUiPluginManager Instance
		{
			get{return instance;}
		}

		private static ExternalClientUiPluginManager instance = new ExternalClientUiPluginManager();

		private ExternalClientUiPluginManager() : base()
		{
			
		}

		public override ArrayList GetPlugins()
		{
			this.PluginType = typeof(IExternalClientUiPlugin);
			this.InterfacePlugin = true;
			return base.GetPlugins();
		}

		public bool Exists
		{
			get
			{
				// This goes through Plugin, so each check reruns the plugin search.
				return this.Plugin != null;
			}
		}


		public IExternalClientUiPlugin Plugin
		{
			get
			{
				// Returns the first plugin found, or null when there are none; further entries are
				// ignored.
				ArrayList uiPlugins = GetPlugins();

				if(uiPlugins.Count == 0)
				{
					return null;
				}
				else
				{
					return uiPlugins[0] as IExternalClientUiPlugin;
				}

			}
		}
	}
}
