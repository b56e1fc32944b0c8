/*
 * Declares a helper class with a parameterless constructor and two Open overloads that take a case
 * descriptor, the second also taking a case management session.
 */
using CMS.Business.Case;
using CMS.Business.DataDriven;

namespace CMS.Ui.Controls.Archive
{
	public class OpenCaseArchiveHelper
	{
		#region construction and initialisation
		public OpenCaseArchiveHelper()
		{
		}

		public void Open( ICaseInfoDescriptor caseDes )
		{
		}

		public void Open( ICaseInfoDescriptor caseDes, ICaseMgmtSession caseMgmtSession )
		{
		}
		#endregion
	}
}
