/*
 * Lazily created plugin manager for IFindPlugin that configures the search in its constructor and
 * caches the first non-null GetPlugins result.
 */
using System.Collections;
using CMS.Business.Plugin;

namespace CMS.Ui.Plugin
{
	/// <summary>
	/// Summary description for FindPluginManager.
	/// </summary>
	public class FindPluginManager : PluginManager
	{
		private static FindPluginManager _instance;
		private ArrayList _plugins = null;

		private FindPluginManager()
		{
			this.PluginType = typeof(IFindPlugin);
			this.InterfacePlugin = true;
		}

		public static FindPluginManager Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new FindPluginManager();
				}
				return _instance;
			}
		}

		public override ArrayList GetPlugins()
		{
			if (_plugins == null)
			{
				// Later calls return this same list object without searching again.
				_plugins = base.GetPlugins();
			}

			return _plugins;
		}
	}
}
