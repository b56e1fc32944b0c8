/*
 * Collects a journal and a period for the expenses summary. The lookup is created empty in the
 * constructor and filled by BindJournals only in OnLoad, after the base load has run. Validation
 * checks both inputs, and GetCriteria turns them into an ExpenseReportCriteria with one period.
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
    /// <summary>The expenses summary's parameters: the journal and the period summed.</summary>
    [SmartPart]
    public class ExpensesSummaryReportParameterView : PlainReportParameterView
    {
        private readonly LookUpEdit journalLookUpEdit;
        private readonly DateEdit startDateEdit;
        private readonly DateEdit endDateEdit;

        public ExpensesSummaryReportParameterView()
        {
            journalLookUpEdit = AddLookUp("Journal:");
            startDateEdit = AddDate("From:", MonthStart);
            endDateEdit = AddDate("To:", DateTime.Today);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            BindJournals(journalLookUpEdit);
        }

        protected override bool ValidateParameters()
        {
            // The non-short-circuit & runs ValidatePeriod even when the journal choice fails, so
            // both checks always execute.
            return ValidateChoice(journalLookUpEdit, "journal") & ValidatePeriod(startDateEdit, endDateEdit);
        }

        public ExpenseReportCriteria GetCriteria()
        {
            // The (long) cast unboxes EditValue, so EditValue must hold a boxed long; null or any
            // other type throws.
            var criteria = new ExpenseReportCriteria { JournalID = (long)journalLookUpEdit.EditValue };
            // Periods is a list, and this view always adds exactly one range to it.
            criteria.Periods.Add(new Range<DateTime>(startDateEdit.DateTime, endDateEdit.DateTime));
            return criteria;
        }
    }
}
