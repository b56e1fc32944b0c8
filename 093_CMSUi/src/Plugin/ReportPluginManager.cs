/*
 * Plugin manager for IReportPlugin; each new instance sets the search options, and GetPlugins
 * simply returns the base class's result.
 */
using System.Collections;
using CMS.Business.Plugin;

namespace CMS.Ui.Plugin
{
	/// <summary>
	/// Summary description for ReportPluginManager.
	/// </summary>
	public class ReportPluginManager : PluginManager
	{
		public ReportPluginManager()
		{
			this.PluginType = typeof(IReportPlugin);
			this.InterfacePlugin = true;
		}

		public override ArrayList GetPlugins()
		{
			return base.GetPlugins();
		}
	}
}
