/*
 * A report parameter view for the fee earner profile: a button edit for the fee earner and a month
 * picker. On load, an EmployeeSelector wrapping the button edit is added to the WorkItem's items.
 * The parameters are valid only when the button edit holds a FormattedEmployee, and GetCriteria
 * relies on that cast.
 */
using System;
using System.Linq;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using Microsoft.Practices.CompositeUI.SmartParts;
using SelbeRa.SmartClient.Accounting.Report.Views;

namespace SelbeRa.SmartClient.Accounting.Report
{
    /// <summary>The fee earner profile's parameters: the fee earner and the month assessed.</summary>
    [SmartPart]
    public class FeeEarnerProfileReportParameterView : PlainReportParameterView
    {
        private readonly ButtonEdit employeeButtonEdit;
        private readonly DateEdit monthDateEdit;

        public FeeEarnerProfileReportParameterView()
        {
            employeeButtonEdit = Add("Fee earner:", new ButtonEdit());
            // Defaults to MonthStart. Any day within the month is accepted, because GetCriteria
            // keeps only the year and month.
            monthDateEdit = AddDate("Month:", MonthStart);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Added at load, after the base has loaded, with the button edit it serves.
            WorkItem.Items.Add(new EmployeeSelector(employeeButtonEdit));
        }

        protected override bool ValidateParameters()
        {
            // Any other value, including null or typed text, fails with the error shown on the
            // button edit.
            if (employeeButtonEdit.EditValue is FormattedEmployee)
                return true;
            ErrorProvider.SetError(employeeButtonEdit, "Please specify a valid fee earner");
            return false;
        }

        public FeeEarnerProfileReportCriteria GetCriteria()
        {
            DateTime month = monthDateEdit.DateTime;
            return new FeeEarnerProfileReportCriteria
            {
                EmployeeID = ((FormattedEmployee)employeeButtonEdit.EditValue).EmployeeID,
                AssessmentMonth = new DateTime(month.Year, month.Month, 1)
            };
        }
    }
}
