/*
 * Finds one case reference plugin when the static instance is built and exposes it through Plugin
 * and HasPlugin. The constructor asks the inherited PluginManager for plugins implementing
 * ICaseReferencePlugin, keeps the non-null ones whose IsSupported is true, and uses the first. Any
 * further supported plugins are only named in a warning.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using CMS.Business.Configuration;
using CMS.Business.Util;

namespace CMS.Business.Plugin
{
	/// <summary>
	/// CaseReferencePluginManager
	/// </summary>
	public class CaseReferencePluginManager : PluginManager
	{
		// instance - singleton implementation
		private static CaseReferencePluginManager instance = new CaseReferencePluginManager();

		/// <summary>
		/// Instance - singleton pattern
		/// </summary>
		public static CaseReferencePluginManager Instance 
		{
			get { return instance; }
		}

		/// <summary>
		/// Stays null when no plugins load or none reports IsSupported, which makes HasPlugin
		/// false.
		/// </summary>
		private ICaseReferencePlugin plugin = null;

		/// <summary>
		/// CaseReferencePluginManager constructor
		/// </summary>
		protected CaseReferencePluginManager () 
		{
			this.GetCaseReferencePlugin();
		}

		/// <summary>
		/// Indicates whether the manager has a case reference plugin.
		/// </summary>
		public bool HasPlugin
		{
			get { return plugin != null; }
		}

		/// <summary>
		/// Gets the case reference plugin.
		/// </summary>
		public ICaseReferencePlugin Plugin
		{
			get { return plugin; }
		}

		private void GetCaseReferencePlugin() 
		{
			// Both settings must be in place before GetPlugins, which reads them to choose what to
			// load.
			this.PluginType = typeof(ICaseReferencePlugin);
			this.InterfacePlugin = true;
			ArrayList plugins = this.GetPlugins();
			if (plugins.Count == 0)
			{
				return;
			}

			List<ICaseReferencePlugin> suppPlugins = new List<ICaseReferencePlugin>();
			foreach (ICaseReferencePlugin d in plugins)
			{
				if (d != null && d.IsSupported)
				{
					suppPlugins.Add(d);
				}
			}

			if (suppPlugins.Count > 1)
			{
				StringBuilder remainingPlugins = new StringBuilder();
				// Starts at 1 to skip the chosen plugin: with A, B and C supported, A is used and
				// "B,C" is logged once TrimEnd drops the last comma.
				for (int i = 1; i < suppPlugins.Count; i++)
				{
					remainingPlugins.Append(suppPlugins[i].ToString());
					remainingPlugins.Append(",");
				}

				CMSLogger.Logger.WarnFormat("More than one Case Reference plugin has been registered, using {0}. The others are {1}", suppPlugins[0].ToString(), remainingPlugins.ToString().TrimEnd(','));
			}

			if (suppPlugins.Count > 0)
			{
				plugin = suppPlugins[0];
				CMSLogger.Logger.InfoFormat("Registered Case Reference plugin {0}", plugin.ToString());
			}
			else
			{
				if (CMSLogger.Logger.IsDebugEnabled) CMSLogger.Logger.Debug("Case reference plugin is not supported.");
			}
		}
	}
}
