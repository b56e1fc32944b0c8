/*
 * Returns the plugins implementing ICaseInstanceMenuCommandPlugin, setting the inherited search
 * properties before delegating to PluginManager.GetPlugins.
 */
using System.Collections;
using CMS.Business.Plugin;

namespace CMS.Ui.Plugin
{	
	public class CaseInstanceMenuCommandPluginManager : PluginManager
	{
		public CaseInstanceMenuCommandPluginManager()
		{		
		}

		public override ArrayList GetPlugins()
		{
			PluginType = typeof(ICaseInstanceMenuCommandPlugin);		
			InterfacePlugin = true;
			return base.GetPlugins();
		}
	}
}
