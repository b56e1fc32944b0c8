using CMS.Business.DataDriven;
using CMS.Ui.Forms.Util;

namespace CMS.Ui.Timesheet.Forms
{
    /// <summary>
    /// Picks the matter whose row the timesheet scheduler adds.
    /// </summary>
    public class TimesheetResourceSelectionForm : TimesheetCaseSelectorDialog
    {
        public TimesheetResourceSelectionForm()
        {
            InitializeData();
        }

        public ICaseInfoDescriptor CaseDescriptor
        {
            get { return Case; }
        }
    }
}
