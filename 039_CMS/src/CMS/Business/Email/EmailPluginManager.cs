/*
 * Sets up the base plugin manager to discover IEmailPlugin implementations and returns them
 * unchanged.
 */
using CMS.Business.Doc;
using CMS.Business.Plugin;

namespace CMS.Business.Email
{
    public class EmailPluginManager : CMS.Business.Plugin.PluginManager
	{
		public EmailPluginManager()
		{
			this.PluginType = typeof(IEmailPlugin);
			this.InterfacePlugin = true;

        }

		public override System.Collections.ArrayList GetPlugins()
		{
			return base.GetPlugins();
		}
	}
}
