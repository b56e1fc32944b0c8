/*
 * Supplies the distinct categories of all data-driven case models, and builds a
 * DataDrivenCategoryTreeNode for a chosen category and client.
 */
using System.Collections.Generic;
using CMS.Ui.Case.TreeNodes;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;

namespace CMS.Ui.DataDriven.TreeNodes
{
	public class DataDrivenCategoryTreeNodeLoader : CMS.Ui.Plugin.IDataDrivenCaseCategoryTreeNodeLoader
	{
		#region ICaseCategoryTreeNodeLoader Members

		public string[] Categories
		{
            get
            {
                List<string> categories = new List<string>();
                foreach (IDataDrivenCaseModel model in DDMdlCache.Instance.GetModels<IDataDrivenCaseModel>(true).Values)
                {
                    // Duplicates are dropped by case-sensitive matching, keeping first-seen order:
                    // categories A, B, A give [A, B].
                    if (!categories.Contains(model.Category))
                    {
                        categories.Add(model.Category);
                    }
                }
                return categories.ToArray();
            }
		}

        public CaseCategoryTreeNode CategoryTreeNode(string category, IClientInfoDescriptor clientDes)
        {
            // A new node is created on every call.
            return new DataDrivenCategoryTreeNode(category, clientDes);
        }
		#endregion
	}
}
