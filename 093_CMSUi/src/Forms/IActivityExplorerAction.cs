/*
 * Runs an activity explorer action for a given data-driven info descriptor.
 */
using CMS.Business;
using CMS.Business.Case;
using CMS.Business.DataDriven;

namespace CMS.Ui.Forms
{
	public interface IActivityExplorerAction
	{
		void Run(IDDInfoDescriptor infoDes);
	}
}
