/*
 * Collects the period of the disbursement report from two base-class date editors, checks it with
 * ValidatePeriod and passes it on as a DisbursementsReportCriteria.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    /// <summary>The disbursement action report's parameters: the period the disbursements were entered in.</summary>
    [SmartPart]
    public class DisbursementActionReportParameterView : PlainReportParameterView
    {
        private readonly DateEdit startDateEdit;
        private readonly DateEdit endDateEdit;

        public DisbursementActionReportParameterView()
        {
            // Unlike the cube views, From defaults to MonthStart itself, with no year subtracted.
            startDateEdit = AddDate("From:", MonthStart);
            endDateEdit = AddDate("To:", DateTime.Today);
        }

        protected override bool ValidateParameters()
        {
            // The result is exactly what ValidatePeriod returns for the pair; this view adds no
            // rule of its own.
            return ValidatePeriod(startDateEdit, endDateEdit);
        }

        public DisbursementsReportCriteria GetCriteria()
        {
            // This criteria takes the two ends as separate PeriodStart and PeriodEnd values
            // instead of a Range.
            return new DisbursementsReportCriteria { PeriodStart = startDateEdit.DateTime, PeriodEnd = endDateEdit.DateTime };
        }
    }
}
