/*
 * A report parameter view that asks only for the review period. It defaults from MonthStart to
 * today, is validated by the base's ValidatePeriod, and becomes criteria whose date range holds
 * both dates.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI.SmartParts;
using SelbeRa.SmartClient.Accounting.Report.Views;

namespace SelbeRa.SmartClient.Accounting.Report
{
    /// <summary>The fee earner review's parameters: the period reviewed.</summary>
    [SmartPart]
    public class FeeEarnerReviewReportParameterView : PlainReportParameterView
    {
        private readonly DateEdit startDateEdit;
        private readonly DateEdit endDateEdit;

        public FeeEarnerReviewReportParameterView()
        {
            startDateEdit = AddDate("From:", MonthStart);
            endDateEdit = AddDate("To:", DateTime.Today);
        }

        protected override bool ValidateParameters()
        {
            return ValidatePeriod(startDateEdit, endDateEdit);
        }

        public FeeEarnerSummaryReportCriteria GetCriteria()
        {
            // Both ends come from the editors, so although the range takes nullable dates, neither
            // end is ever null here.
            return new FeeEarnerSummaryReportCriteria { DateRange = new Range<DateTime?>(startDateEdit.DateTime, endDateEdit.DateTime) };
        }
    }
}
