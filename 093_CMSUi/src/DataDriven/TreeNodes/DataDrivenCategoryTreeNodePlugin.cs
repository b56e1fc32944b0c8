/*
 * Registers DataDrivenCategoryTreeNodeLoader as the loader type for the category key held in
 * DataDrivenCategoryTreeNode.CATEGORY.
 */
using CMS.Ui.Plugin;

namespace CMS.Ui.DataDriven.TreeNodes
{
	public class DataDrivenCategoryTreeNodePlugin : ICaseCategoryTreeNodePlugin
	{
		#region ICaseCategoryTreeNodePlugin Members

		public System.Type PluginInstance
		{
			get { return typeof(DataDrivenCategoryTreeNodeLoader); }
		}

		public string Category
		{
			get { return DataDrivenCategoryTreeNode.CATEGORY; }
		}
		#endregion
	}
}
