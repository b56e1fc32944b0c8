/*
 * Builds an Excel matter listing with a reconciliation of general ledger balances against matter
 * totals. Execute fetches a ledger summary per journal and the advanced matter summary data, then
 * adds ledger balances for four groups of accounts into that data. PrepareReport writes the data
 * with Aspose.Cells as a filter header, a reconciliation block with variance formulas and one row
 * per matter, then saves it as a temporary .xlsx file that DisplayReport opens through the shell.
 * The steps share fields and must run in order: ParameterView creates _view, PrepareCriteria fills
 * criteria from it, Execute fills reportData, and DisplayReport reads both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using Aspose.Cells;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.Accounting.Resources;
using SelbeRa.SmartClient.Accounting.Report;
using CMS.Business.Doc;
using CMS.Business.Util;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using IxmeVex.Accounting.Ireland.Client.Views;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using IxmeVex.Accounting.Ireland.Interface.Services;

namespace IxmeVex.Accounting.Ireland.Client.Reports {
    public class AdvancedMatterSummaryReportControllerWithoutProfitability : XtraReportController {
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }
        
        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        /// <summary>
        /// Created on first read of ParameterView; PrepareCriteria dereferences it, so the view
        /// must have been requested first.
        /// </summary>
        private MattersReportParameterView _view;
        private MatterSummaryReport _report;
        /// <summary>
        /// Cutoff for GetDateValue: dates on or before this one are shown as blank cells.
        /// </summary>
        private readonly DateTime minDate = new DateTime(1900,1,1);
        /// <summary>
        /// Null until Execute runs; DisplayReport passes it straight to PrepareReport.
        /// </summary>
        private DetailedMatterSummaryReportData reportData;
        /// <summary>
        /// Set only by PrepareCriteria; Execute and PrepareReport read it without a null check.
        /// </summary>
        private IrishMattersReportCriteria criteria;

        public override object ParameterView {
            get {
                if ( _view == null ) {
                    // The view is created in the WorkItem's SmartParts collection and hidden
                    // sorting is switched off once, on that first creation.
                    _view = WorkItem.SmartParts.AddNew<MattersReportParameterView>();
                    _view.SetSortingVisible(false);
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context) { }

        public override void DisplayReport(ReportContext context) {
            ExecuteOpen(PrepareReport(reportData));
        }
        
        public override bool PrepareCriteria(ReportContext context) {
            // Criteria are taken only when the view's child controls validate; on failure the
            // previous criteria stay and false is returned.
            if ( _view.ValidateChildren()) {
                this.criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }
        
        private string GetDateValue(DateTime dateTime) {
            // The comparison is strict, so exactly 1900-01-01 also gives an empty string.
            if (dateTime > minDate) {
                return dateTime.ToShortDateString();
            }

            return string.Empty;
        }
        
        private string PrepareReport(DetailedMatterSummaryReportData data) {

            // The Aspose.Cells licence file is read from the folder of the executing assembly
            // before any workbook is built.
            var licensePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Aspose.Cells.lic";
            var license = new Aspose.Cells.License();
            license.SetLicense(licensePath);
            var workbook = new Workbook();
            var worksheet = workbook.Worksheets[0];
            // A1's style is fetched, made bold at size 16, and written back so only the title cell
            // gets it.
            var headerStyle = worksheet.Cells[0, 0].GetStyle();
            headerStyle.Font.IsBold = true;
            headerStyle.Font.Size = 16;
            
            
            worksheet.Cells[0, 0].Value = "Matter Listing Report";
            worksheet.Cells[0, 0].SetStyle(headerStyle);
            
            worksheet.Cells[1, 0].Value = "This report gives a list of matters showing its opening date and current financial summary/";
            // Rows 0 to 8 of columns A and B describe the filters; all values come from the report
            // data except Client Label, which comes from criteria.
            worksheet.Cells[2, 0].Value = "Matter Category";
            worksheet.Cells[2, 1].Value = data.MatterCategory;
            worksheet.Cells[3, 0].Value = "Matter Status";
            worksheet.Cells[3, 1].Value = data.MatterStatuses;
            worksheet.Cells[4, 0].Value = "Division";
            worksheet.Cells[4, 1].Value = data.DivisionName;
            worksheet.Cells[5, 0].Value = "Client Name";
            worksheet.Cells[5, 1].Value = data.ClientName;
            worksheet.Cells[6, 0].Value = UIResources.ResponsiblePerson;
            worksheet.Cells[6, 1].Value = data.ReponsiblePerson;
            worksheet.Cells[7, 0].Value = "Client Label";
            worksheet.Cells[7, 1].Value = criteria.ClientLabel;
            worksheet.Cells[8, 0].Value = "Balances As At";
            worksheet.Cells[8, 1].Value = data.ActivityPeriodEnd.HasValue ? GetDateValue(data.ActivityPeriodEnd.Value) : string.Empty;

            worksheet.Cells[0, 6].Value = "General Ledger";
            worksheet.Cells[0, 7].Value = "General Ledger";
            worksheet.Cells[0, 8].Value = "Matter Listing";
            worksheet.Cells[0, 9].Value = "Variance";
            worksheet.Cells[1, 5].Value = "Trade Debtors";
            worksheet.Cells[1, 6].Value = data.TradeDebtors;
            worksheet.Cells[2, 5].Value = "Disbursements";
            worksheet.Cells[2, 6].Value = data.Disbursements;
            worksheet.Cells[3, 5].Value = "Disbursements Recovery";
            worksheet.Cells[3, 6].Value = data.DisbursementsRecovery;
            // H3 combines the two disbursement ledger figures, G3 plus G4, so J3 compares that
            // combined value with the matter listing figure.
            worksheet.Cells[2, 7].Formula = "=SUM(G3:G4)";
            worksheet.Cells[4, 5].Value = "Office Credits";
            worksheet.Cells[4, 6].Value = data.OfficeCredits;


            var monetaryHeaderStyle = worksheet.Cells[8, 0].GetStyle();
            monetaryHeaderStyle.Font.IsBold = true;
            
            
            // Row 9 is the column header row for the matter table; data rows start at row index
            // 10.
            worksheet.Cells[9, 0].Value = "Matter Reference";
            worksheet.Cells[9, 0].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 1].Value = "Fee Earner";
            worksheet.Cells[9, 1].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 2].Value = "Work Type";
            worksheet.Cells[9, 2].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 3].Value = "Client";
            worksheet.Cells[9, 3].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 4].Value = "Matter";
            worksheet.Cells[9, 4].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 5].Value = "Year Opened";
            worksheet.Cells[9, 5].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 6].Value = "Date Opened";
            worksheet.Cells[9, 6].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 7].Value = "Expected Fee";
            worksheet.Cells[9, 7].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 8].Value = "Expected End Date";
            worksheet.Cells[9, 8].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 9].Value = "Chargeable Hours";
            worksheet.Cells[9, 9].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 10].Value = "Chargeable Value";
            worksheet.Cells[9, 10].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 11].Value = "Billed Value";
            worksheet.Cells[9, 11].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 12].Value = "Collected Value";
            worksheet.Cells[9, 12].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 13].Value = "Debtor Value";
            worksheet.Cells[9, 13].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 14].Value = "Unbilled Disb";
            worksheet.Cells[9, 14].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 15].Value = "Unbilled Disb VAT";
            worksheet.Cells[9, 15].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 16].Value = "Total Unbilled Disb";
            worksheet.Cells[9, 16].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 17].Value = "Matter Credits";
            worksheet.Cells[9, 17].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 18].Value = "Office Balance";
            worksheet.Cells[9, 18].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 19].Value = "Client Balance";
            worksheet.Cells[9, 19].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 20].Value = "Deposit Balance";
            worksheet.Cells[9, 20].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 21].Value = "Last Time Entry";
            worksheet.Cells[9, 21].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 22].Value = "Status";
            worksheet.Cells[9, 22].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 23].Value = "WIP Written Off value";
            worksheet.Cells[9, 23].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 24].Value = "WIP Written Up value";
            worksheet.Cells[9, 24].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 25].Value = "WIP written down value";
            worksheet.Cells[9, 25].SetStyle(monetaryHeaderStyle);
            worksheet.Cells[9, 26].Value = "WIP written off";
            worksheet.Cells[9, 26].SetStyle(monetaryHeaderStyle);
            
            var rowId = 10;
            foreach(var row in data.Rows) {
                worksheet.Cells[rowId, 0].Value = row.MatterNumber;
                worksheet.Cells[rowId, 1].Value = row.ActingPerson;
                worksheet.Cells[rowId, 2].Value = row.MatterCategory;
                worksheet.Cells[rowId, 3].Value = row.ClientName;
                worksheet.Cells[rowId, 4].Value = row.Details;
                // The year needs a date after 1900 while the date column uses the stricter
                // GetDateValue rule; an instruction date of 1900-06-01 shows its date but a blank
                // year.
                worksheet.Cells[rowId, 5].Value =  row.InstructionDate.HasValue && row.InstructionDate.Value.Year > 1900 ? row.InstructionDate.Value.Year.ToString() : string.Empty;
                worksheet.Cells[rowId, 6].Value = row.InstructionDate.HasValue ? GetDateValue(row.InstructionDate.Value) : string.Empty;
                worksheet.Cells[rowId, 7].Value = row.EstimatedFee;
                worksheet.Cells[rowId, 8].Value = !row.ExpectedEndDate.HasValue ? string.Empty : GetDateValue(row.ExpectedEndDate.Value);
                worksheet.Cells[rowId, 9].Value = row.ChargeableHours;
                worksheet.Cells[rowId, 10].Value = row.ChargeableValue;
                worksheet.Cells[rowId, 11].Value = row.BilledFees;
                worksheet.Cells[rowId, 12].Value = row.CollectedValue;
                worksheet.Cells[rowId, 13].Value = row.DebtorBalance;
                worksheet.Cells[rowId, 14].Value = row.UnbilledDisbursements;
                worksheet.Cells[rowId, 15].Value = row.UnbilledDisbursementsTax;
                // Written as a computed value rather than a formula: unbilled 100 plus tax 23
                // stores 123.
                worksheet.Cells[rowId, 16].Value = row.UnbilledDisbursements + row.UnbilledDisbursementsTax;
                worksheet.Cells[rowId, 17].Value = row.MatterCredits;
                worksheet.Cells[rowId, 18].Value = row.OfficeBalance;
                worksheet.Cells[rowId, 19].Value = row.ClientBalance;
                worksheet.Cells[rowId, 20].Value = row.DepositBalance;
                worksheet.Cells[rowId, 21].Value = row.LastTimeEntry.HasValue ? GetDateValue(row.LastTimeEntry.Value) : string.Empty;
                worksheet.Cells[rowId, 22].Value = row.MatterStatus;
                worksheet.Cells[rowId, 23].Value = row.WIPWrittenOffValue;
                worksheet.Cells[rowId, 24].Value = row.WIPWrittenUpValue;
                worksheet.Cells[rowId, 25].Value = row.WIPWrittenDownValue;
                worksheet.Cells[rowId, 26].Value = row.WIPWrittenOffHours;
                rowId++;
            }
            // After the loop rowId is one past the last data row index; because Excel rows are
            // one-based, Excel row rowId is that last data row. With three matters rowId is 13,
            // rows 11 to 13 hold data, and N10:N13 also takes in the text header, which SUM
            // ignores. Column N holds Debtor Value.
            worksheet.Cells[1, 8].Formula = $"=ROUNDDOWN((SUM(N10:N{rowId})),2)";
            worksheet.Cells[1, 9].Formula = "=G2-I2";
            // Column O is Unbilled Disb, excluding VAT; ROUNDDOWN truncates to two places.
            worksheet.Cells[2, 8].Formula = $"=ROUNDDOWN(SUM(O10:O{rowId}),2)";
            worksheet.Cells[2, 9].Formula = "=H3-I3";
            // Column R is Matter Credits; unlike the two rows above, this uses ROUND rather than
            // ROUNDDOWN.
            worksheet.Cells[4, 8].Formula = $"=ROUND(SUM(R10:R{rowId}),2)";
            worksheet.Cells[4, 9].Formula = "=G5-I5";
            worksheet.AutoFitColumns();
            worksheet.AutoFitRows();
            // Column A is refitted using only row 8, so its width follows the "Balances As At" row
            // instead of the long title and description text fitted just above.
            worksheet.AutoFitColumn(0, 8, 8);
            // Panes are frozen at row index 10, the first matter row, keeping the filter,
            // reconciliation and header rows in place while scrolling.
            worksheet.FreezePanes(10, 0, 9, 26);
            var dt = DateTime.Now;
            // Date parts are not zero-padded and stop at minutes, so the name changes only once
            // per minute.
            String fileName = "Detailed Matter Summary " + String.Format("{0}-{1}-{2} {3}-{4}.xlsx", dt.Day, dt.Month, dt.Year, dt.Hour, dt.Minute);

            string tempFileName = FileSystemLayer.CombinePaths(FileSystemLayer.GetTempPath(), fileName);

            workbook.Save(tempFileName, SaveFormat.Xlsx);

            return tempFileName;
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            // Ledger summaries are gathered first and held in a list, because reportData is only
            // replaced by the service call below.
            var journals = AccountingService.FindJournals(default(JournalType));
            List<AccountSummary[]> summaries = new List<AccountSummary[]>();
            foreach (var journal in journals)
            {
                // Journals with no office accounting divisions are skipped entirely; the rest go
                // through the optional division filter.
                if (journal.Journal.OfficeAccountingDivisions.Count != 0)
                {
                    //create criteria to the particular journal specific
                    if (criteria.DivisionID != null)
                    {
                        // Only the first entry of OfficeAccountingDivisions is compared with the
                        // chosen division.
                        if (journal.Journal.OfficeAccountingDivisions[0].DivisionID != criteria.DivisionID.Value)
                        {
                            continue;
                        }
                    }
                    var glCriteria = new GeneralLedgerReportCriteria();
                    glCriteria.JournalIDs = new List<long>() { journal.Journal.JournalID };
                    // A missing period start or end becomes DateTimeUtil.MIN_VALUE; given values
                    // are moved to the start of their day.
                    glCriteria.StartDate = criteria.ActivityPeriodStart.HasValue ? criteria.ActivityPeriodStart.Value.StartOfDay() : DateTimeUtil.MIN_VALUE;
                    glCriteria.EndDate = criteria.ActivityPeriodEnd.HasValue ? criteria.ActivityPeriodEnd.Value.StartOfDay() : DateTimeUtil.MIN_VALUE;
                    // One summary call per journal, each returning an array of account summaries
                    // that the loop at the end adds up.
                    var summary = AccountingService.GetGeneralLedgerSummary(glCriteria);
                    summaries.Add(summary);
                }
            }
            // The matter data comes from the Irish service; its four ledger totals are then
            // increased by the values computed below, not set.
            reportData = this.IrishAccountingService.GetAdvancedMattersSummaryReport(criteria);
            var profitabilityCriteria = new MatterProfitabilityReportCriteria();
            profitabilityCriteria.ActingEmployeeID = criteria.ActingEmployeeID;
            if (criteria.ActivityPeriodEnd.HasValue)
            {
                profitabilityCriteria.ActivityPeriod = new Range<DateTime>(new DateTime(1900, 1, 1), criteria.ActivityPeriodEnd.Value);
            }
            profitabilityCriteria.Characteristics = criteria.Characteristics;
            profitabilityCriteria.ClientID = criteria.ClientID;
            profitabilityCriteria.ClientName = criteria.ClientName;
            profitabilityCriteria.DivisionID = criteria.DivisionID;
            profitabilityCriteria.IncludeAllActiveMatters = criteria.IncludeAllActiveMatters;
            profitabilityCriteria.IncludeMatterComments = criteria.IncludeMatterComments;
            profitabilityCriteria.IncludeOnlyBillableMatters = criteria.IncludeOnlyBillableMatters;
            profitabilityCriteria.MatterCategory = criteria.MatterCategory;
            profitabilityCriteria.MatterID = criteria.MatterID;
            profitabilityCriteria.MatterNumber = criteria.MatterNumber;
            profitabilityCriteria.MatterStatuses = criteria.MatterStatuses;
            profitabilityCriteria.OpenPeriod = null;
            profitabilityCriteria.Characteristics = criteria.Characteristics;
            profitabilityCriteria.ResponsibleEmployeeID = criteria.ResponsibleEmployeeID;
            
            foreach (var summary in  summaries)
            {
                // For each journal the net of debits minus credits over the matching account ids
                // is rounded to two places before it is added. Decimal.Round uses banker's
                // rounding, so a net of 1000.005 minus 200, or 800.005, adds 800.00.
                reportData.TradeDebtors += Decimal.Round(summary.Where(x => reportData.AcccountsReceivableAccountIds.Contains(x.Account.AccountID)).Sum(x => x.TotalDebits-x.TotalCredits),2);
                reportData.Disbursements += Decimal.Round(summary.Where(x => reportData.DisbursementsAccountIds.Contains(x.Account.AccountID)).Sum(x => x.TotalDebits-x.TotalCredits),2);
                reportData.DisbursementsRecovery += Decimal.Round(summary.Where(x => reportData.DisbursementsRecoveryAccountIds.Contains(x.Account.AccountID)).Sum(x => x.TotalDebits-x.TotalCredits),2);
                // Office credits are summed over the client funds account ids that the report data
                // supplies.
                reportData.OfficeCredits += Decimal.Round(summary.Where(x => reportData.ClientFundsAccountIds.Contains(x.Account.AccountID)).Sum(x => x.TotalDebits-x.TotalCredits),2);
            }
        }

        private static bool ExecuteOpen(string docLocation) {
            var startInfo = new ProcessStartInfo();
            // UseShellExecute makes the shell open the .xlsx path with whatever program is
            // registered for that extension.
            startInfo.UseShellExecute = true;
            startInfo.FileName = docLocation;
            try {
                Path.GetExtension(docLocation);
            }
            catch (Exception) {
            }
            // A Win32Exception from Process.Start is swallowed, so the method still returns true;
            // any other exception is rethrown to the caller.
            try {
                Process.Start(startInfo);
            }
            catch (Win32Exception) {
            }
            catch (Exception) {
                throw;
            }
            return true;
        }
    }
}
