/*
 * Data-driven model for timesheets; MakeInstance ignores its setDefaults argument and always
 * returns a new TimesheetInfo built for this model with true as its second argument.
 */
using System;

namespace CMS.Business.DataDriven
{
    using CMS.Business.Timesheet;
    using CMS.Business.DataDriven.Timesheet;

    [Serializable]
    public class DataDrivenTimesheetModel : DataDrivenModel, IDataDrivenTimesheetModel
    {
        #region Constructor

        public DataDrivenTimesheetModel(string id)
            : base(id)
        {
        }

        #endregion

        #region instance methods

        public override IDataDrivenInfo MakeInstance(bool setDefaults)
        {            
            return new TimesheetInfo(this, true);
        }

        #endregion
    }
}
