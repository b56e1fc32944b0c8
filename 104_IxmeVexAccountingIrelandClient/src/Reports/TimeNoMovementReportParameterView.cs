/*
 * Builds the time-no-movement report's criteria from the parameter editors, reading each optional
 * filter only when its check box is ticked and leaving it null otherwise.
 */
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public partial class TimeNoMovementReportParameterView
    {
        /// <summary>
        /// The criteria the editors hold: a filter whose box is not ticked, or whose editor is
        /// empty, stays off.
        /// </summary>
        public TimeNoMovementReportCriteria GetCriteria()
        {
            // ToDate is always taken from the date editor. Each filter value goes through an
            // as-cast, so a ticked editor holding an object of another type sends null just as an
            // empty one does. The work type is the chosen SqlVariant's StringValue.
            return new TimeNoMovementReportCriteria
            {
                ToDate = invoiceDateFromDateEdit.DateTime,
                FeeEarnerID = actingCheckEdit.Checked ? (actingButtonEdit.EditValue as FormattedEmployee)?.EmployeeID : null,
                ClientID = clientCheckEdit.Checked ? (clientButtonEdit.EditValue as FormattedClient)?.ClientID : null,
                MatterID = matterCheckEdit.Checked ? (matterButtonEdit.EditValue as FormattedMatter)?.MatterID : null,
                Department = departmentCheckEdit.Checked ? departmentComboBoxEdit.EditValue as string : null,
                Worktype = categoryCheckEdit.Checked ? (categoryLookUpEdit.EditValue as SqlVariant)?.StringValue : null
            };
        }
    }
}
