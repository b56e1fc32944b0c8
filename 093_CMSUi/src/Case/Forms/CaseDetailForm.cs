/*
 * Form for a case that accepts a case descriptor only when it is non-null and its ID is neither
 * the invalid nor the unpersisted marker. An accepted descriptor is stored and also assigned to
 * TimesheetCase; a rejected one leaves both as they were.
 */
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Properties;
using CMS.Ui.Timesheet;
using System.Resources;

namespace CMS.Ui.Case.Forms
{
	public class CaseDetailForm : AutoTimesheetForm, ITimeTrackSource
	{
		private ICaseInfoDescriptor caseDes = null;
		public ICaseInfoDescriptor CaseDescriptor
		{
			set
			{
				if (value == null)
					return ;
				if (value.ID == CaseInfo.INVALID_CASE_ID || value.ID == CaseInfo.UNPERSISTED_CASE_ID)
					return ;
				this.caseDes = TimesheetCase = value;
			}
		}
		
		public CaseDetailForm()
		{
			ResourceManager resources = new System.Resources.ResourceManager(this.GetType());
			this.Icon = Resources.App;
		}
	}
}
