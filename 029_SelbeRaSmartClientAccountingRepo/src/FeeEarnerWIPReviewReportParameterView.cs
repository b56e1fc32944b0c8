/*
 * A report parameter view for the WIP review: an as-at date that defaults to today and two options
 * to hide fee earners with no budget or no WIP, both unchecked at first. It does not override
 * ValidateParameters, so the base's check is the only one applied. GetCriteria copies the three
 * values across unchanged.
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
    /// <summary>The fee earner WIP review's parameters: the date the WIP is taken at, and which fee earners to leave out.</summary>
    [SmartPart]
    public class FeeEarnerWIPReviewReportParameterView : PlainReportParameterView
    {
        private readonly DateEdit asAtDateEdit;
        private readonly CheckEdit hideZeroBudgetCheckEdit;
        private readonly CheckEdit hideZeroWIPCheckEdit;

        public FeeEarnerWIPReviewReportParameterView()
        {
            asAtDateEdit = AddDate("As at:", DateTime.Today);
            hideZeroBudgetCheckEdit = AddCheck("Hide fee earners with no budget");
            hideZeroWIPCheckEdit = AddCheck("Hide fee earners with no WIP");
        }

        public FeeEarnerWIPReviewReportCriteria GetCriteria()
        {
            // The two flags pass through unchanged, so both unchecked means no fee earner is
            // hidden.
            return new FeeEarnerWIPReviewReportCriteria
            {
                AsAtDate = asAtDateEdit.DateTime,
                HideZeroBudgetFeeEarners = hideZeroBudgetCheckEdit.Checked,
                HideZeroWIPFeeEarners = hideZeroWIPCheckEdit.Checked
            };
        }
    }
}
