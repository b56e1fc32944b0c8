/*
 * Parent menu command, titled with the domain's plural term for cases, whose four children search
 * by name, date, reference and inactivity.
 */
using CMS.Ui.MenuCommands;
using System.Windows.Forms;
using CMS.Business.Domain;

namespace CMS.Ui.Case.MenuCommands
{
	public class FindCasesMenuCommand : CMSMenuCommand
	{
		public FindCasesMenuCommand(CMS.Business.DataDriven.IClientInfoDescriptor clientInfoDes) : base()
		{	
			this.Text = "Find " + DomainManager.Instance.CasePlural;

			// All four children share the same client descriptor; a null client means their
			// results are not filtered by client.
			this.MenuCommands.Add(new FindCasesByName(clientInfoDes));
			this.MenuCommands.Add(new FindCasesByDate(clientInfoDes));
			this.MenuCommands.Add(new FindCasesByReference(clientInfoDes));
			this.MenuCommands.Add(new FindCasesByLastActivity(clientInfoDes));
		}
	}
}
