/*
 * Registers DataDrivenInstanceTreeNodeLoader as the loader type for the category and instance
 * keys, which both take the DataDriven value defined on DataDrivenInstanceTreeNode.
 */
using CMS.Ui.Plugin;

namespace CMS.Ui.DataDriven.TreeNodes
{
	public class DataDrivenInstanceTreeNodePlugin : ICaseInstanceTreeNodePlugin
	{
		#region ICaseInstanceTreeNodePlugin Members

		public System.Type PluginInstance
		{
			get { return typeof(DataDrivenInstanceTreeNodeLoader); }
		}

		public string Category
		{
			get { return DataDrivenInstanceTreeNode.CATEGORY; }
		}

		public string Instance
		{
			get { return DataDrivenInstanceTreeNode.INSTANCE; }
		}
		#endregion
	}
}
