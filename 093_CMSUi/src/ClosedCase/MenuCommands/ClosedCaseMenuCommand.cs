/*
 * Base for case menu commands on closed cases; it stores the given descriptor in the inherited
 * caseDescriptor field.
 */
using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven;
using CMS.Ui.Case.MenuCommands;

namespace CMS.Ui.ClosedCase.MenuCommands
{
	public abstract class ClosedCaseMenuCommand : CaseMenuCommand
	{
        protected ClosedCaseMenuCommand(ICaseInfoDescriptor closedCaseDes)
		{
			caseDescriptor = closedCaseDes;
		}
	}
}
