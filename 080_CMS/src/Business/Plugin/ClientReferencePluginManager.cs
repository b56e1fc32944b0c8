using System.Collections;
using System.Collections.Generic;
using CMS.Business.Configuration;
using CMS.Business.Util;

namespace CMS.Business.Plugin
{
	/// <summary>
	/// Client Reference Plugin Manager
	/// </summary>
	public class ClientReferencePluginManager : PluginManager
	{
		// instance - singleton implementation
		private static ClientReferencePluginManager instance = new ClientReferencePluginManager();

		/// <summary>
		/// Singleton implementation of ClientReferencePluginManager.
		/// </summary>
		public static ClientReferencePluginManager Instance 
		{
			// Built once at type initialization, so the plugin choice is fixed for the process. A
			// failure in the scan surfaces as TypeInitializationException here.
			get { return instance; }
		}

		private IClientReferencePlugin plugin = null;

		/// <summary>
		/// ClientReferencePluginManager constructor
		/// </summary>
		protected ClientReferencePluginManager () 
		{
			this.GetClientReferencePlugin();
		}

		/// <summary>
		/// Indicates whether the manager has a client reference plugin.
		/// </summary>
		public bool HasPlugin
		{
			get { return plugin != null; }
		}

		/// <summary>
		/// Gets the client reference plugin.
		/// </summary>
		public IClientReferencePlugin Plugin
		{
			get { return plugin; }
		}

		private void GetClientReferencePlugin() 
		{
			this.PluginType = typeof(IClientReferencePlugin);
			this.InterfacePlugin = true;
			ArrayList plugins = this.GetPlugins();
			if (plugins.Count == 0)
			{
				return;
			}
			List<IClientReferencePlugin> suppPlugins = new List<IClientReferencePlugin>();
			foreach (IClientReferencePlugin d in plugins)
			{
				// Null entries and unsupported plugins are skipped.
				if (d != null && d.IsSupported)
				{
					suppPlugins.Add(d);
				}
			}

			if (suppPlugins.Count > 1)
			{
				// The first supported plugin in scan order wins. Unlike the case reference
				// manager, the warning names only the chosen one.
				CMSLogger.Logger.WarnFormat("More than one Client Reference plugin has been registered, using {0}", suppPlugins[0].ToString());
			}

			if (suppPlugins.Count > 0)
			{
				plugin = suppPlugins[0];
				CMSLogger.Logger.InfoFormat("Registered Client Reference plugin {0}", plugin.ToString());
			}
			else
			{
				// With none supported, Plugin stays null and HasPlugin is false.
				if (CMSLogger.Logger.IsDebugEnabled) CMSLogger.Logger.Debug("Client reference plugin is not supported.");
			}
		}
	}
}
