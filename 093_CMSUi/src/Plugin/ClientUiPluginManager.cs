/*
 * Single shared plugin manager for IClientUiPlugin that configures the base search on every
 * GetPlugins call.
 */
using System.Collections;

using CMS.Business.Plugin;

namespace CMS.Ui.Plugin
{
	/// <summary>
	/// Summary description for ClientUiPluginManager.
	/// </summary>
	public class ClientUiPluginManager : PluginManager
	{
		public static ClientUiPluginManager Instance
		{
			get{return instance;}
		}

		private static ClientUiPluginManager instance = new ClientUiPluginManager();

		private ClientUiPluginManager(): base()
		{
			
		}

		public override ArrayList GetPlugins()
		{
			this.PluginType = typeof(IClientUiPlugin);
			this.InterfacePlugin = true;
			return base.GetPlugins();
		}

		public IClientUiPlugin Plugin
		{
			get
			{
				// Each access reruns GetPlugins and returns the first entry, or null when the list
				// is empty.
				ArrayList uiPlugins = GetPlugins();

				if(uiPlugins.Count == 0)
				{
					return null;
				}
				else
				{
					// When several plugins are found, the entries after the first are ignored.
					return uiPlugins[0] as IClientUiPlugin;
				}

			}
		}
	}
}
