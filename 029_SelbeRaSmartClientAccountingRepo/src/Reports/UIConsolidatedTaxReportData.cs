/*
 * Wraps a consolidated tax report, passes its rows and header fields through unchanged and adds a
 * chain of computed totals. Every total is recomputed from Entries on each read, and totals that
 * return null count as zero wherever later totals combine them.
 */
using System.Collections.Generic;
using System.Linq;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;


namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    public class UIConsolidatedTaxReportData : Decorator<ConsolidatedTaxReportData>
    {
        public UIConsolidatedTaxReportData(ConsolidatedTaxReportData inner) : base(inner)
        {

        }

        public List<ConsolidatedTaxReportDataRow> Entries => Inner.Entries;
        public string JournalName => Inner.JournalName;
        public string ReportingMethod => Inner.ReportingMethod;
        public System.DateTime PeriodStart => Inner.PeriodStart;
        public System.DateTime PeriodEnd => Inner.PeriodEnd;

        /// <summary>
        /// Adds supply amount and tax collected across all rows, so an empty Entries list gives
        /// zero.
        /// </summary>
        public decimal? G1 => Entries.Sum(t => t.SupplyAmount + t.TaxCollected);
        public decimal? G2 => null;
        public decimal? G3 => Entries.Where(t => t.TaxCollected == 0).Sum(t => t.SupplyAmount);
        public decimal? G4 => null;
        public decimal? G5 => G2.GetValueOrDefault() + G3.GetValueOrDefault() + G4.GetValueOrDefault();
        public decimal? G6 => G1.GetValueOrDefault() - G5.GetValueOrDefault();
        public decimal? G7 => null;
        public decimal? G8 => G6.GetValueOrDefault() + G7.GetValueOrDefault();
        /// <summary>
        /// For example, G1 of 110 with nothing in G3 passes through G6 and G8 unchanged, so this
        /// returns 10.
        /// </summary>
        public decimal? G9 => G8.GetValueOrDefault() / 11;

        public decimal? G10 => Entries.Where(t => t.TaxCodeName == "GST-CA").Sum(t => t.AcquisitionAmount + t.TaxPaid);
        /// <summary>
        /// Rows are split by an exact, case-sensitive match on "GST-CA", so each row lands in G10
        /// or here and G12 counts it once.
        /// </summary>
        public decimal? G11 => Entries.Where(t => t.TaxCodeName != "GST-CA").Sum(t => t.TaxPaid + t.AcquisitionAmount);
        public decimal? G12 => G10.GetValueOrDefault() + G11.GetValueOrDefault();
        public decimal? G13 => null;
        public decimal? G14 => Entries.Where(t => t.TaxCodeName == "FRE").Sum(t => t.AcquisitionAmount);
        public decimal? G15 => null;
        public decimal? G16 => G13.GetValueOrDefault() + G14.GetValueOrDefault() + G15.GetValueOrDefault();
        public decimal? G17 => G12.GetValueOrDefault() - G16.GetValueOrDefault();
        public decimal? G18 => null;
        public decimal? G19 => G17.GetValueOrDefault() + G18.GetValueOrDefault();
        public decimal? G20 => G19.GetValueOrDefault() / 11;

        /// <summary>
        /// Positive when G9 exceeds G20.
        /// </summary>
        public decimal TotalPayableRefundable => G9.GetValueOrDefault(0) - G20.GetValueOrDefault(0);
    }
}
