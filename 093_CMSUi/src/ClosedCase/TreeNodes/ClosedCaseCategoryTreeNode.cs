/*
 * Tree node labelled with a localised title built from the plural case term; the title is computed
 * once per type and read by each constructor.
 */
using CMS.Ui.Case.TreeNodes;
using CMS.Business.Localisation;
using CMS.Business.Domain;

namespace CMS.Ui.ClosedCase.TreeNodes
{
	/// <summary>
	/// Summary description for ClosedCaseCategoryTreeNode.
	/// </summary>
	public class ClosedCaseCategoryTreeNode: InfoTreeNode
	{
		public static string TITLE=Local.Instance.GetText(200107,DomainManager.Instance.CasePlural);
		public ClosedCaseCategoryTreeNode() : base()
		{
			Text = TITLE;
		}
	}
}
