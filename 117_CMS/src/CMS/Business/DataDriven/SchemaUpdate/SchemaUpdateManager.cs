using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CMS.Business.Plugin;

namespace CMS.Business.DataDriven.SchemaUpdate
{
	/// <summary>
	/// Manages schema updates to the CaseMap
	/// </summary>
	public class SchemaUpdateManager
	{
		/// <summary>
		/// Created eagerly in the static initializer, so plugin discovery runs the first time the
		/// class is touched.
		/// </summary>
		private static readonly SchemaUpdateManager instance = new SchemaUpdateManager();
		/// <summary>
		/// The singleton instance of the SchemaUpdateManager
		/// </summary>
		public static SchemaUpdateManager Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// Default constructor searches for implementations of <see cref="ISchemaUpdate"/> and stores them in the schemaUpdateCache
		/// </summary>
		public SchemaUpdateManager()
		{
			// The constructor is public, so every further instance repeats the full plugin scan.
			LoadAllSchemaUpdates();
		}
		
		/// <summary>
		/// Loads all known schema updates into the cache.
		/// </summary>
		private void LoadAllSchemaUpdates()
		{
			PluginManager pm = new PluginManager();
			pm.PluginType = typeof(ISchemaUpdate);
			pm.InterfacePlugin=true;
			ArrayList plugins = pm.GetPlugins();
			foreach ( ISchemaUpdate plugin in plugins )
			{
				// Keyed by the full type name, so when two plugins share a type only the last one
				// found is kept.
				schemaUpdateCache[plugin.GetType().ToString()] = plugin;
			}
		}

		/// <summary>
		/// A list of known schema updates to the CaseMap application.
		/// </summary>
		public List<ISchemaUpdate> SchemaUpdates
		{
			get
			{
				// Returns a copy, so changing the list does not change the cache; the order
				// follows the dictionary and is not guaranteed.
				return schemaUpdateCache.Values.ToList();
			}
		}

		/// <summary>
		/// A cache of schema updates.
		/// </summary>
		private Dictionary<string, ISchemaUpdate> schemaUpdateCache = new Dictionary<string, ISchemaUpdate>();

		/// <summary>
		/// Finds all schema updates that apply to the current version of the software
		/// </summary>
		/// <returns>A list of supported <see cref="ISchemaUpdate"/> objects.</returns>
		public List<ISchemaUpdate> GetSupportedSchemaUpdates()
		{
			// IsSupported is evaluated on every call and is not cached.
			return schemaUpdateCache.Values.Where(su => su.IsSupported).ToList();
		}
	}
}
