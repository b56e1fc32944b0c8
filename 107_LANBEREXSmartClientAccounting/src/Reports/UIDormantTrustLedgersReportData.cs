/*
 * Wraps formatted trust ledger report data for display, turning each matter trust summary into a
 * FormattedMatterLedgerSummary once at construction and exposing a grouping key that callers set
 * separately.
 */
using System.Collections.Generic;
using System.Linq;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.BusinessEntities.Reports;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    public class UIDormantTrustLedgersReportData
    {
        private FormattedTrustLedgersReportData _data;
        private IList<FormattedMatterLedgerSummary> _trustLedger;
        private string _groupBy;
        public UIDormantTrustLedgersReportData(FormattedTrustLedgersReportData paramData)
        {
            _data = paramData;

            // ToList takes a snapshot of the projection, so summaries added to paramData later do
            // not appear in TrustLedger; paramData must not be null.
            _trustLedger = paramData.MatterTrustSummaries.Select(ms => new FormattedMatterLedgerSummary(ms)).ToList();
        }

        public FormattedTrustLedgersReportData Data
        {
            get { return _data;}
        }

        public IList<FormattedMatterLedgerSummary> TrustLedger
        {
            get { return _trustLedger; }
        }

        /// <summary>
        /// Stays null until a caller assigns it, and nothing in this class reads it.
        /// </summary>
        public string GroupBy
        {
            get { return _groupBy; }
            set { _groupBy = value; }
        }
    }

    /// <summary>
    /// Adds nothing to EnumInfo beyond a parameterless constructor.
    /// </summary>
    public class DormantTrustLedgersReportGroupingInfo : EnumInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DormantTrustLedgersReportGroupingInfo()
        {
        }
    }
}
