/*
 * Adapts a DisbursementsReportData for UI data binding. The constructor wraps the purchases in a
 * BindingList and builds two flat lists from them, one for purchase items and one for journal
 * entries, so a report can bind to each level directly. The header and filter properties read
 * straight from Inner on each access.
 */
using System;
using System.ComponentModel;
using System.Linq;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    public class UIDisbursementsReportData : Decorator<DisbursementsReportData>
    {
        private BindingList<DisbursementData> _purchases = null;
        private BindingList<ReportJournalEntryRow> _allJournalEntries = null;
        private BindingList<DisbursementItemData> _disbursements = null;

        public UIDisbursementsReportData(DisbursementsReportData inner)
            : base(inner)
        {
            // This must run before the two flattening lines, which read _purchases; a null
            // Purchases makes the BindingList constructor throw.
            _purchases = new BindingList<DisbursementData>(inner.Purchases);

            // disbursements in fact
            _disbursements = new BindingList<DisbursementItemData>(_purchases.Where(di => di.Items != null).SelectMany(di => di.Items).ToList());
            // Purchases with null JournalEntries are skipped, and rows keep purchase order;
            // purchases holding 2, null and 1 entries give 3 rows. Both flat lists are built only
            // here, so later edits to Purchases do not reach them.
            _allJournalEntries = new BindingList<ReportJournalEntryRow>(_purchases.Where(pi => pi.JournalEntries != null).SelectMany(pi => pi.JournalEntries).ToList());
        }

        public BindingList<DisbursementData> Purchases { get { return _purchases; } }

        // items in Purchases that are actually disbursements
        public BindingList<DisbursementItemData> Disbursements { get { return _disbursements; } }
        public BindingList<ReportJournalEntryRow> AllJournalEntries { get { return _allJournalEntries; } }

        /// <summary>
        /// These pass-throughs keep no copy, so they always show Inner's current values.
        /// </summary>
        public string DivisionName { get { return Inner.DivisionName; } }
        public string SupplierName { get { return Inner.SupplierName; } }
        public string ClientName { get { return Inner.ClientName; } }
        public string MatterNumber { get { return Inner.MatterNumber; } }
        public string ResponsiblePerson { get { return Inner.ResponsiblePerson; } }
        public string ActingPerson { get { return Inner.ActingPerson; } }
        public DateTime? PeriodStart { get { return Inner.PeriodStart; } }
        public DateTime? PeriodEnd { get { return Inner.PeriodEnd; } }
        public string PaymentStatuses { get { return Inner.PaymentStatuses; } }
        public string BillingStatuses { get { return Inner.BillingStatuses; } }
        public string DisbursementTypes { get { return Inner.DisbursementTypes; } }
        public string CategoryAccounts { get { return Inner.CategoryAccounts; } }
        public bool? ShowOnlyRecovered { get { return Inner.ShowOnlyRecovered; } }
        public bool ShowMonthlyBreakdown { get { return Inner.ShowMonthlyBreakdown; } }
    }
}
