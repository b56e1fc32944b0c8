/*
 * Action that opens accounts for a given data-driven info descriptor.
 */
using CMS.Business;
using CMS.Business.Case;
using CMS.Business.DataDriven;

namespace CMS.Ui.Forms
{
	public interface IAccountsOpenAction
	{
		void Execute(IDDInfoDescriptor infoDes);
	}
}
