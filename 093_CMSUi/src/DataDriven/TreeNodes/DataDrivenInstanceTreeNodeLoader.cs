/*
 * Exposes the data-driven case models to the case tree as categories and the instances within
 * them. It also reports whether an instance's model is a root, and creates
 * DataDrivenInstanceTreeNode objects for given cases.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Ui.Case.TreeNodes;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;

namespace CMS.Ui.DataDriven.TreeNodes
{
	public class DataDrivenInstanceTreeNodeLoader : CMS.Ui.Plugin.IDataDrivenCaseInstanceTreeNodeLoader
	{
		#region ICaseInstanceTreeNodeLoader Members

        public string[] Categories
        {
            get
            {
                List<string> categories = new List<string>();
                foreach (IDataDrivenCaseModel model in DDMdlCache.Instance.GetModels<IDataDrivenCaseModel>(true).Values)
                {
                    // Gives the same distinct-category list as the category loader: case-sensitive
                    // matching, in first-seen order.
                    if (!categories.Contains(model.Category))
                    {
                        categories.Add(model.Category);
                    }
                }
                return categories.ToArray();
            }
        }

		public string[] CategoryInstances(string category)
		{
            List<string> instances = new List<string>();
            foreach (IDataDrivenCaseModel model in DDMdlCache.Instance.GetModels<IDataDrivenCaseModel>(true).Values)
            {
                // The category match ignores case but the instance check does not. So category
                // "lit" matches models in "Lit", while instances "X" and "x" are both listed.
                if ((string.Compare(model.Category, category,true) == 0) && !instances.Contains(model.Instance))
                {
                    instances.Add(model.Instance);
                }
            }
            return instances.ToArray();
		}

        public bool IsRootInstance(string category, string instance)
        {
            IDataDrivenModel model = DDMdlCache.Instance.GetModelByCategoryAndInstance(category, instance);
            // No model for the pair counts as not a root; otherwise a model without a parent model
            // is a root.
            if (model == null) return false;
            return (model.ParentModel == null) ? true : false;
        }

        public CaseInstanceTreeNode InstanceTreeNode(TreeView treeView,CMS.Business.DataDriven.ICaseInfoDescriptor caseDes)
        {
            return new DataDrivenInstanceTreeNode(treeView, caseDes);
        }
		#endregion
	}
}
