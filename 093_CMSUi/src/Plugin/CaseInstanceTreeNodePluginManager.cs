/*
 * Plugin manager that, on each GetPlugins call, sets the type to search for to
 * ICaseInstanceTreeNodePlugin with InterfacePlugin on, then returns the base class's result.
 */
using System.Collections;


using CMS.Business.Plugin;

namespace CMS.Ui.Plugin
{
	/// <summary>
	/// Summary description for CaseInstanceTreeNodePluginManager.
	/// </summary>
	public class CaseInstanceTreeNodePluginManager : PluginManager
	{
		public CaseInstanceTreeNodePluginManager() : base()
		{
			
		}

		public override ArrayList GetPlugins()
		{
			this.PluginType = typeof(ICaseInstanceTreeNodePlugin);
			this.InterfacePlugin = true;
			return base.GetPlugins();
		}
	}
}
