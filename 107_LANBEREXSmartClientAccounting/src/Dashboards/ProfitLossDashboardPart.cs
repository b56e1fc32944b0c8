/*
 * Works out the start of the financial year to date, then asks the accounting service for a profit
 * and loss statement over all office journals from that start to today, on the configured basis.
 * It keeps the first data set and writes its totals into one label. Like the fee earner part, it
 * is its own UI, and ReloadData repeats the full load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    /// <summary>
    /// The dashboard's profit and loss part: the office journals' revenue, expenses and net profit
    /// for the financial year to date.
    /// </summary>
    [SmartPart]
    public class ProfitLossDashboardPart : UserControl, IDashboardPart, IDashboardPartUI
    {
        private readonly Label figuresLabel = new Label { Dock = DockStyle.Fill };
        private ProfitLossStatementData data;
        /// <summary>
        /// Kept so the label can show the start date the figures were taken from.
        /// </summary>
        private DateTime periodStart;

        public ProfitLossDashboardPart()
        {
            Width = 360;
            Height = 160;
            Controls.Add(figuresLabel);
        }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        public string PartID => "ProfitLoss";

        public IDashboardPartUI GetPartUI() => this;

        public void Init(IDictionary<string, object> settings)
        {
        }

        public void LoadData()
        {
            var config = AccountingService.GetAccountingConfig();
            // Takes the first day of the configured start month in this calendar year; the
            // configured day is ignored. An April start gives 1 April this year.
            periodStart = new DateTime(DateTime.Today.Year, config.FinancialYearStart.Month, 1);
            // If that date is still ahead, the year began last calendar year. On 15 February with
            // an April start, the period runs from 1 April of the previous year.
            if (periodStart > DateTime.Today)
            {
                periodStart = periodStart.AddYears(-1);
            }
            // The office journals are looked up on every load, and AccrualBasis follows the config
            // flag. A null or empty DataSets leaves data null, which the label reports as no
            // figures.
            data = AccountingService.GetProfitLossStatementReport(new ProfitLossStatementReportCriteria
            {
                JournalIDs = AccountingService.FindJournals(JournalType.Office).Select(ja => ja.Journal.JournalID).ToList(),
                PeriodStart = periodStart,
                PeriodEnd = DateTime.Today,
                AccrualBasis = config.AccrualAccounting
            }).DataSets?.FirstOrDefault();
            OnReloadData();
        }

        public void ReloadData() => LoadData();

        public void Unload(IDictionary<string, object> settings)
        {
        }

        public void OnInit()
        {
            figuresLabel.Text = "Profit and loss";
        }

        public void OnReloadData()
        {
            // {0:d} is the culture's short date pattern.
            figuresLabel.Text = data == null
                ? "Profit and loss: no figures"
                : string.Format("Profit and loss since {0:d}\nRevenue: {1:N2}\nExpenses: {2:N2}\nNet profit: {3:N2}",
                    periodStart, data.RevenueTotal, data.ExpensesTotal, data.NetProfit);
        }
    }
}
