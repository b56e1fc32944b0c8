/*
 * Loads every ICaseDataSessionPlugin once, when the static instance is built, and creates one
 * ICaseDataSession per plugin from the plugin's PluginInstance type. Sessions are also indexed
 * under a "Category:Instance" key, so GetDataSession can return the session for a category and
 * instance, or null when none is registered. The two array accessors return the manager's own
 * arrays, in plugin order.
 */
using System;
using System.Data.SqlClient;
using System.Collections;
using System.Text;
using CMS.Business.Plugin;
using CMS.Business.Util;
using CMS.Data.Case;

namespace CMS.Data.Plugin
{
	/// <summary>
	/// Plugin extension to allow mapping of ICaseDataSession interfaces.
	/// </summary>
	public class CaseDataSessionPluginManager:PluginManager
	{

		private static CaseDataSessionPluginManager instance = new CaseDataSessionPluginManager();
		public static CaseDataSessionPluginManager Instance {
			get {
				return instance;
			}
		}

		private ICaseDataSession[] dataSessions = null;
		private ICaseDataSessionPlugin[] dataSessionPlugins = null;
		private Hashtable sessionCache = null;


		private CaseDataSessionPluginManager() 
		{
			sessionCache = new Hashtable();

			PluginType = typeof(ICaseDataSessionPlugin);
			InterfacePlugin = true;

			ArrayList plugins = GetPlugins();
			dataSessionPlugins = new ICaseDataSessionPlugin[plugins.Count];
			dataSessions = new ICaseDataSession[plugins.Count];

			for (int i=0; i< plugins.Count; i++) 
			{

				dataSessionPlugins[i] = plugins[i] as ICaseDataSessionPlugin;
				dataSessions[i] = (ICaseDataSession)Activator.CreateInstance(dataSessionPlugins[i].PluginInstance);
				
				StringBuilder sb = new StringBuilder();
				sb.Append(dataSessionPlugins[i].Category);
				sb.Append(":");
				sb.Append(dataSessionPlugins[i].Instance);
				string key = sb.ToString();
				
				// On a duplicate key the first session stays in the cache. The later one is still
				// created and kept in dataSessions, but GetDataSession cannot reach it.
				if (sessionCache.ContainsKey(key)) 
				{
					CMSLogger.Logger.Warn("Duplicate Data Sessions found for " + key);
					continue;
				} 

				sessionCache.Add(key, dataSessions[i]);
			}

		}

		public ICaseDataSessionPlugin[] GetCaseDataSessionPlugins () 
		{
			return this.dataSessionPlugins;
		}

		public ICaseDataSession[] InstantiatePlugins () 
		{
			return this.dataSessions;
		}

		/// <summary>
		/// Builds the same key as the constructor, e.g. category "A" and instance "B" look up
		/// "A:B".
		/// </summary>
		public ICaseDataSession GetDataSession(string category, string instance) 
		{
			// build key
			StringBuilder sb = new StringBuilder();
			sb.Append(category);
			sb.Append(":");
			sb.Append(instance);
			string key = sb.ToString();

			if (!sessionCache.ContainsKey(key))
				return null;

			return sessionCache[key] as ICaseDataSession;

		}

	}
}
