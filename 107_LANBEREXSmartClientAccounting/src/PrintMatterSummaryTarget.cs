/*
 * Collects a report title, a matter, six Show flags, an optional billing period, a non-interactive
 * flag and a MatterAccountingReport, with no logic.
 */
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using System;

namespace LANBEREX.SmartClient.Accounting
{
    public class PrintMatterSummaryTarget
    {
        public string ReportTitle { get; set; }
        public FormattedMatter Matter { get; set; }
        /// <summary>
        /// Every bool in this class starts as false on a new instance, so each Show flag is off
        /// until it is set.
        /// </summary>
        public bool ShowFees { get; set; }
        public bool ShowDisbursements { get; set; }
        public bool ShowOfficeLedger { get; set; }
        public bool ShowTrustLedger { get; set; }
        public bool ShowControlledMonies { get; set; }
        public bool ShowBillableOnly { get; set; }
        /// <summary>
        /// Null leaves the billing period unset.
        /// </summary>
        public Range<DateTime>? BillingPeriod { get; set; }
        public bool NonUserInteractive { get; set; }
        public MatterAccountingReport Report { get; set; }
    }
}
