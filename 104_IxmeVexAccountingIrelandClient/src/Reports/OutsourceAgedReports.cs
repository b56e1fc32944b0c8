using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using Amount = LANBEREX.Infrastructure.Domain.DataTypes.Amount;
using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The outsource aged debtors report: its controller writes a spreadsheet of the data that this report
    /// gives it (the report itself is not shown).
    /// </summary>
    public class OutsourceAgedDebtorsReport : AccountingListReport
    {
        public OutsourceAgedDebtorsReport()
            : base("Aged Debtors Report")
        {
        }

        /// <summary>The aged debtors as the spreadsheet lists them: the filters, then a line an invoice.</summary>
        public class UIAgedDebtorsReportData
        {
            public UIAgedDebtorsReportData(AgedDebtorsReportData data, string client)
            {
                DebtorsAsAt = data.DebtorsAsAt;
                Department = data.DepartmentName;
                Client = client;
                FeeEarner = data.FeeEarner;
                Rows = data.Rows.Select(row => new UIAgedDebtorsReportDataRow(row)).ToList();
            }

            public DateTime? DebtorsAsAt { get; private set; }
            public string Department { get; private set; }
            public string Client { get; private set; }
            public string FeeEarner { get; private set; }
            public IList<UIAgedDebtorsReportDataRow> Rows { get; private set; }
        }

        /// <summary>An invoice of the aged debtors; what is owed is the sum of its aged amounts.</summary>
        public class UIAgedDebtorsReportDataRow
        {
            private readonly AgedDebtorsReportDataRow row;

            public UIAgedDebtorsReportDataRow(AgedDebtorsReportDataRow row)
            {
                this.row = row;
            }

            public DateTime InvoiceDate { get { return row.InvoiceDate; } }
            public string ActingPerson { get { return row.ActingPerson; } }
            public string InvoiceNumber { get { return row.InvoiceNumber; } }
            public string ActingPersonDepartment { get { return row.ActingPersonDepartment; } }
            public string ClientName { get { return row.ClientName; } }
            public string MatterNumber { get { return row.MatterNumber; } }
            public decimal TrustBalance { get { return row.TrustBalance; } }

            public decimal TotalOwed
            {
                get { return row.AgingPeriod0Total + row.AgingPeriod1Total + row.AgingPeriod2Total + row.AgingPeriod3Total + row.AgingPeriod4Total; }
            }
        }
    }

    /// <summary>
    /// The outsource aged creditors report: its controller writes a spreadsheet of the data that this
    /// report gives it (the report itself is not shown).
    /// </summary>
    public class OutcourceAgedCreditorsReport : AccountingListReport
    {
        public OutcourceAgedCreditorsReport()
            : base("Aged Creditors Report")
        {
        }

        /// <summary>The aged creditors as the spreadsheet lists them: the date, then a line a purchase.</summary>
        public class UIAgedCreditorsReportData
        {
            public UIAgedCreditorsReportData(AgedCreditorsReportData data)
            {
                BalanceAsAt = data.CreditorsAsAt;
                Rows = data.Rows ?? new AgedCreditorsReportDataRow[0];
            }

            public DateTime? BalanceAsAt { get; private set; }
            public IList<AgedCreditorsReportDataRow> Rows { get; private set; }
        }
    }

    /// <summary>
    /// The outsource aged disbursements report in its plainest form: the date and filters, then a line a
    /// disbursement with its matter's category and client balance and the supplier's reference.
    /// </summary>
    public class OutsourceAgedDisbursementsReport : AccountingListReport
    {
        public OutsourceAgedDisbursementsReport()
            : base("Aged Disbursements Report")
        {
        }

        public void SetData(AgedDisbursementsReportData reportData, MattersSummaryReportData matterSummaryData, Dictionary<long, string> supplierRefs)
        {
            var data = new UIAgedDisbursementReportData(reportData);
            var matters = (matterSummaryData.Matters ?? new List<MatterAccountSummary>()).ToDictionary(m => m.MatterID);
            var rows = data.Rows.Zip(reportData.Rows, (uiRow, row) => new { uiRow, row.MatterID });
            foreach (var each in rows)
            {
                MatterAccountSummary matter;
                if (matters.TryGetValue(each.MatterID, out matter))
                {
                    each.uiRow.MatterCategory = matter.Matter == null ? null : matter.Matter.MatterCategory;
                    Amount trust;
                    each.uiRow.ClientBalance = matter.SummaryAmounts.TryGetValue(SummaryAmountType.TrustBalance, out trust) ? trust.Value : 0m;
                }
                string reference;
                if (each.uiRow.DisbursementID.HasValue && supplierRefs.TryGetValue(each.uiRow.DisbursementID.Value, out reference))
                    each.uiRow.DisbursementReference = reference;
            }
            Subtitle = Describe("Balance as at", data.BalanceAsAt.ToShortDateString(), "Division", data.DivisionName, "Department", data.Department,
                "Responsible person", data.ResponsiblePerson, "Acting person", data.ActingPerson);
            SetRows(data, "Rows");
        }
    }
}
