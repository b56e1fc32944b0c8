/*
 * Collects the journal and the period for the general ledger cube. The journal lookup is created
 * empty and is bound by BindJournals in OnLoad after base.OnLoad. ValidateParameters checks
 * journal and period, and GetCriteria packs the journal ID and one Range into a
 * GeneralLedgerCubeCriteria.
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
    /// <summary>The general ledger cube's parameters: the journal and the period analysed.</summary>
    public class GeneralLedgerCubeParameterView : PlainReportParameterView
    {
        private readonly LookUpEdit journalLookUpEdit;
        private readonly DateEdit startDateEdit;
        private readonly DateEdit endDateEdit;

        public GeneralLedgerCubeParameterView()
        {
            journalLookUpEdit = AddLookUp("Journal:");
            startDateEdit = AddDate("From:", MonthStart.AddYears(-1));
            endDateEdit = AddDate("To:", DateTime.Today);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            BindJournals(journalLookUpEdit);
        }

        protected override bool ValidateParameters()
        {
            // Using & instead of && evaluates ValidatePeriod even when ValidateChoice returns
            // false.
            return ValidateChoice(journalLookUpEdit, "journal") & ValidatePeriod(startDateEdit, endDateEdit);
        }

        public GeneralLedgerCubeCriteria GetCriteria()
        {
            // The (long) cast unboxes EditValue and throws if it holds null or another type, so
            // this relies on a journal having been chosen.
            return new GeneralLedgerCubeCriteria
            {
                JournalID = (long)journalLookUpEdit.EditValue,
                Period = new Range<DateTime>(startDateEdit.DateTime, endDateEdit.DateTime)
            };
        }
    }
}
