/*
 * Report view of a statement of financial position, giving the journal, the point in time and the
 * balances of the asset, liability and equity entries.
 */
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using System;

namespace SelbeRa.SmartClient.Accounting.Report.BusinessEntities
{
    public class FormattedSFPoReportData : Decorator<SFPoReportData>
    {
        public FormattedSFPoReportData(SFPoReportData inner) : base(inner) { }

        public string JournalName { get { return Inner.JournalName; } }
        public DateTime PointInTime { get { return Inner.PointInTime; } }

        /// <summary>
        /// Each total reads its entry's Balance directly, so a null entry throws when the property
        /// is read.
        /// </summary>
        public decimal TotalAssets { get { return Inner.AssetEntry.Balance; } }
        public decimal TotalLiabilities { get { return Inner.LiabilityEntry.Balance; } }
        public decimal TotalEquities { get { return Inner.EquityEntry.Balance; } }
    }
}
