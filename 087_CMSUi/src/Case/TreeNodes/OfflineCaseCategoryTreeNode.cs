/*
 * Category node for offline cases whose Category is just its displayed text; ClientDescriptor is
 * only stored and returned.
 */
using CMS.Business.Case;
using CMS.Business.DataDriven;

namespace CMS.Ui.Case.TreeNodes
{
	public class OfflineCaseCategoryTreeNode : CaseCategoryTreeNode
	{
		private IClientInfoDescriptor _clientDes					= null;

		public OfflineCaseCategoryTreeNode( string category )
		{
			Text											= category;
		}

		public override string Category
		{
			get
			{
				return Text;
			}
		}

		public override IClientInfoDescriptor ClientDescriptor
		{
			set
			{
				_clientDes									= value;
			}

			get
			{
				return _clientDes;
			}
		}
	}
}
