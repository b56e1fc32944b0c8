/*
 * Carries a profit and loss statement across the service boundary. A data set holds one statement
 * per period, plus the division and cost centre names as plain strings. Each statement groups
 * GLAccountSummaryData rows into five sections. Its totals and profit figures are computed on read
 * from those lists and are not data members, so each side recomputes them from the rows it
 * received. Comparison periods nest further complete statements under a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class ProfitLossStatementDataSet
    {
        [DataMember]
        public IList<ProfitLossStatementData> DataSets { get; set; }

        [DataMember]
        public string DivisionNames { get; set; }

        [DataMember]
        public string CostCentresNames { get; set; }
    }

    [DataContract]
    public class ProfitLossStatementData
    {
        [DataMember]
        public string PeriodName { get; set; }

        [DataMember]
        public DateTime PeriodStart { get; set; }

        [DataMember]
        public DateTime PeriodEnd { get; set; }

        [DataMember]
        public string JournalName { get; set; }

        [DataMember]
        public string ReportingMethod { get; set; }

        /// <summary>
        /// Revenue, CostOfSales, Expenses, OtherRevenue and OtherExpenses must all be non-null
        /// before any total or GetAllRows is read, because Where and Union throw on a null source.
        /// </summary>
        [DataMember]
        public List<GLAccountSummaryData> Revenue { get; set; }

        [DataMember]
        public List<GLAccountSummaryData> CostOfSales { get; set; }

        [DataMember]
        public List<GLAccountSummaryData> Expenses { get; set; }

        [DataMember]
        public List<GLAccountSummaryData> OtherRevenue { get; set; }

        [DataMember]
        public List<GLAccountSummaryData> OtherExpenses { get; set; }

        public decimal RevenueTotal
        {
            get
            {
                // Rows without an AccountID are left out of the total. Sum over nullable decimals
                // skips null PeriodAmount values.
                return Revenue.Where(a => a.AccountID.HasValue).Sum(rv => rv.PeriodAmount) ?? 0;
            }
        }

        public decimal CostOfSalesTotal
        {
            get
            {
                return CostOfSales.Where(a => a.AccountID.HasValue).Sum(rv => rv.PeriodAmount) ?? 0;
            }
        }

        public decimal OtherRevenueTotal
        {
            get
            {
                return OtherRevenue.Where(a => a.AccountID.HasValue).Sum(rv => rv.PeriodAmount) ?? 0;
            }
        }

        public decimal ExpensesTotal
        {
            get
            {
                return Expenses.Where(a => a.AccountID.HasValue).Sum(rv => rv.PeriodAmount) ?? 0;
            }
        }

        /// <summary>
        /// The section totals are only added, never subtracted, so cost rows must carry negative
        /// amounts. For example, revenue 1000 and cost of sales -400 give 600.
        /// </summary>
        public decimal GrossProfit
        {
            get
            {
                return RevenueTotal + CostOfSalesTotal;
            }
        }

        public decimal OperatingProfit
        {
            get
            {
                return GrossProfit + ExpensesTotal;
            }
        }

        /// <summary>
        /// Chains the levels: gross is revenue plus cost of sales, operating adds expenses, and net
        /// adds both "other" totals.
        /// </summary>
        public decimal NetProfit
        {
            get
            {
                return OperatingProfit + OtherRevenueTotal + OtherExpensesTotal;
            }
        }

        public decimal OtherExpensesTotal
        {
            get
            {
                return OtherExpenses.Where(a => a.AccountID.HasValue).Sum(rv => rv.PeriodAmount) ?? 0;
            }
        }

        /// <summary>
        /// Union drops rows that are equal under the default equality of GLAccountSummaryData.
        /// Unlike the totals, it keeps rows that have no AccountID. Sections come out in the order
        /// Revenue, CostOfSales, Expenses, OtherRevenue, OtherExpenses.
        /// </summary>
        public IList<GLAccountSummaryData> GetAllRows()
        {
            return Revenue.Union(CostOfSales).Union(Expenses).Union(OtherRevenue).Union(OtherExpenses).ToList();
        }

        /// <summary>
        /// Each entry pairs a display name with a whole statement whose totals are computed the
        /// same way.
        /// </summary>
        [DataMember]
        public IList<ProfitLossStatementComparisonData> ComparisonPeriods { get; set; }
    }

    [DataContract]
    public class ProfitLossStatementComparisonData
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public ProfitLossStatementData ComparisonData { get; set; }
    }
}
