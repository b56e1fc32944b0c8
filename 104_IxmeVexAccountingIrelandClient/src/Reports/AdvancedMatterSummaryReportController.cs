/*
 * Builds a matter listing spreadsheet with Aspose.Cells and opens it in the program the shell
 * associates with .xlsx files. ParameterView supplies the criteria form, and PrepareCriteria
 * validates it and stores the criteria. Execute uses those criteria to fetch general ledger
 * summaries, the main matter rows, aged WIP totals and matter profitability figures, and merges
 * them into reportData and agedWIPDict. DisplayReport then calls PrepareReport to turn those
 * fields into a workbook in the temp folder and launches it. The calls must run in that order,
 * because PrepareReport reads criteria, reportData and agedWIPDict, and these stay null until the
 * earlier steps fill them.
 */
namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    using Aspose.Cells;
    using LANBEREX.Accounting.Interface.Constants;
    using LANBEREX.Infrastructure.Interface.Services;
    using LANBEREX.Infrastructure.Library.DataTypes;
    using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
    using LANBEREX.SmartClient.Infrastructure.Library.UI;
    using LANBEREX.WebService.ServiceContracts;
    using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
    using CMS.Business.Doc;
    using CMS.Business.Util;
    using Microsoft.Practices.CompositeUI;
    using IxmeVex.Accounting.Ireland.Client.Views;
    using IxmeVex.Accounting.Ireland.Interface.DataTypes;
    using IxmeVex.Accounting.Ireland.Interface.Services;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;

    public class AdvancedMatterSummaryReportController : XtraReportController
    {
        /// <summary>
        /// Cut-off for GetDateValue: a date on or before 1 January 1900 is written as a blank cell.
        /// </summary>
        private DateTime minDate = new DateTime(1900, 1, 1);

        private MattersReportParameterView _view;

        private MatterSummaryReport _report;

        /// <summary>
        /// Filled by Execute and read by DisplayReport. Execute also adds ledger totals into it and
        /// overwrites some values on its rows.
        /// </summary>
        private DetailedMatterSummaryReportData reportData;

        /// <summary>
        /// Set only when PrepareCriteria validates successfully. Execute and PrepareReport both
        /// read it.
        /// </summary>
        private IrishMattersReportCriteria criteria;

        /// <summary>
        /// Maps a MatterID to the sum of its four aging-period totals. Built in Execute and looked
        /// up for the Aged WIP column.
        /// </summary>
        private Dictionary<long, decimal> agedWIPDict;

        #region Public Properties

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        #endregion Public Properties

        /// <summary>
        /// Creates the parameter view on first access through the WorkItem's SmartParts and hides
        /// its sorting option. Later calls return the same instance.
        /// </summary>
        public override object ParameterView
        {
            get
            {
                if (this._view == null)
                {
                    this._view = base.WorkItem.SmartParts.AddNew<MattersReportParameterView>();                   

                    this._view.SetSortingVisible(false);
                }

                return this._view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
        }

        /// <summary>
        /// Expects Execute to have run first, so that reportData and agedWIPDict are filled. The
        /// saved workbook path goes straight to ExecuteOpen.
        /// </summary>
        public override void DisplayReport(ReportContext context)
        {
            ExecuteOpen(PrepareReport(reportData));
        }

        /// <summary>
        /// Criteria are read only when every child control validates. On failure the field keeps
        /// its previous value and false is returned.
        /// </summary>
        public override bool PrepareCriteria(ReportContext context)
        {
            if (this._view.ValidateChildren())
            {                
                criteria = this._view.GetCriteria();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Gives a short date string, or an empty string at or before minDate. For example,
        /// 1900-01-01 gives "" because the comparison is strictly greater than.
        /// </summary>
        private string GetDateValue(DateTime dateTime)
        {
            if (dateTime > minDate)
            {
                return dateTime.ToShortDateString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Lays out the sheet in three zones: report filters in columns A–B, a
        /// ledger-versus-listing reconciliation block in columns F–J of rows 0–4, and one matter
        /// per row from row index 10. The workbook is saved under a timestamped name in the temp
        /// folder, and its full path is returned.
        /// </summary>
        private string PrepareReport(DetailedMatterSummaryReportData data)
        {
            CMSLogger.Logger.Info("DML.10");

            License license = new License();
            // The Aspose license file is expected beside the executing assembly. It is applied
            // before any workbook is created.
            license.SetLicense(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Aspose.Cells.lic");

            Workbook workbook = new Workbook();

            Worksheet sheet = workbook.Worksheets[0];

            // The title cell's style is read, made bold at size 16 and written back with SetStyle.
            // Setting only the font fields would not change the cell.
            Style headStyle = sheet.Cells[0, 0].GetStyle();
            headStyle.Font.IsBold = true;
            headStyle.Font.Size = 16;

            sheet.Cells[0, 0].Value = "Matter Listing Report";
            sheet.Cells[0, 0].SetStyle(headStyle);

            sheet.Cells[1, 0].Value = "This report gives a list of matters showing its opening date and current financial summary/";

            sheet.Cells[2, 0].Value = "Matter Category";
            sheet.Cells[2, 1].Value = data.MatterCategory;
            sheet.Cells[3, 0].Value = "Matter Status";
            sheet.Cells[3, 1].Value = data.MatterStatuses;
            sheet.Cells[4, 0].Value = "Division";
            sheet.Cells[4, 1].Value = data.DivisionName;
            sheet.Cells[5, 0].Value = "Client Name";
            sheet.Cells[5, 1].Value = data.ClientName;
            sheet.Cells[6, 0].Value = "Responsible Person";
            sheet.Cells[6, 1].Value = data.ReponsiblePerson;
            sheet.Cells[7, 0].Value = "Client Label";
            sheet.Cells[7, 1].Value = criteria.ClientLabel;
            sheet.Cells[8, 0].Value = "Balances As At";
            // A missing ActivityPeriodEnd and one on or before 1900 both leave the "Balances As
            // At" cell blank.
            sheet.Cells[8, 1].Value = data.ActivityPeriodEnd.HasValue ? GetDateValue(data.ActivityPeriodEnd.Value) : string.Empty;

            sheet.Cells[0, 6].Value = "General Ledger";
            sheet.Cells[0, 7].Value = "General Ledger";
            sheet.Cells[0, 8].Value = "Matter Listing";
            sheet.Cells[0, 9].Value = "Variance";

            sheet.Cells[1, 5].Value = "Trade Debtors";
            sheet.Cells[1, 6].Value = data.TradeDebtors;
            sheet.Cells[2, 5].Value = "Disbursements";
            sheet.Cells[2, 6].Value = data.Disbursements;
            sheet.Cells[3, 5].Value = "Disbursements Recovery";
            sheet.Cells[3, 6].Value = data.DisbursementsRecovery;
            // H3 adds the Disbursements and Disbursements Recovery ledger figures (G3 and G4). The
            // variance in J3 compares this combined value, not G3 alone, with the listing total.
            sheet.Cells[2, 7].Formula = "=SUM(G3:G4)";            
            sheet.Cells[4, 5].Value = "Office Credits";
            sheet.Cells[4, 6].Value = data.OfficeCredits;

            // The style of row index 8's first cell is reused, made bold, for every column heading
            // in row index 9.
            Style headingStyle = sheet.Cells[8, 0].GetStyle();
            headingStyle.Font.IsBold = true;

            sheet.Cells[9, 0].Value = "Matter Reference";
            sheet.Cells[9, 0].SetStyle(headingStyle);
            sheet.Cells[9, 1].Value = "Fee Earner";
            sheet.Cells[9, 1].SetStyle(headingStyle);
            sheet.Cells[9, 2].Value = "Work Type";
            sheet.Cells[9, 2].SetStyle(headingStyle);
            sheet.Cells[9, 3].Value = "Client";
            sheet.Cells[9, 3].SetStyle(headingStyle);
            sheet.Cells[9, 4].Value = "Matter";
            sheet.Cells[9, 4].SetStyle(headingStyle);
            sheet.Cells[9, 5].Value = "Year Opened";
            sheet.Cells[9, 5].SetStyle(headingStyle);
            sheet.Cells[9, 6].Value = "Date Opened";
            sheet.Cells[9, 6].SetStyle(headingStyle);
            sheet.Cells[9, 7].Value = "Expected Fee";
            sheet.Cells[9, 7].SetStyle(headingStyle);
            sheet.Cells[9, 8].Value = "Expected End Date";
            sheet.Cells[9, 8].SetStyle(headingStyle);
            sheet.Cells[9, 9].Value = "Chargeable Hours";
            sheet.Cells[9, 9].SetStyle(headingStyle);
            sheet.Cells[9, 10].Value = "Aged WIP";
            sheet.Cells[9, 10].SetStyle(headingStyle);
            sheet.Cells[9, 11].Value = "Billed Value";
            sheet.Cells[9, 11].SetStyle(headingStyle);
            sheet.Cells[9, 12].Value = "Collected Value";
            sheet.Cells[9, 12].SetStyle(headingStyle);
            sheet.Cells[9, 13].Value = "Debtor Value";
            sheet.Cells[9, 13].SetStyle(headingStyle);
            sheet.Cells[9, 14].Value = "Unbilled Disb";
            sheet.Cells[9, 14].SetStyle(headingStyle);
            sheet.Cells[9, 15].Value = "Unbilled Disb VAT";
            sheet.Cells[9, 15].SetStyle(headingStyle);
            sheet.Cells[9, 16].Value = "Total Unbilled Disb";
            sheet.Cells[9, 16].SetStyle(headingStyle);
            sheet.Cells[9, 17].Value = "Billed Unpaid AD";
            sheet.Cells[9, 17].SetStyle(headingStyle);
            sheet.Cells[9, 18].Value = "Matter Credits";
            sheet.Cells[9, 18].SetStyle(headingStyle);
            sheet.Cells[9, 19].Value = "Office Balance";
            sheet.Cells[9, 19].SetStyle(headingStyle);
            sheet.Cells[9, 20].Value = "Client Balance";
            sheet.Cells[9, 20].SetStyle(headingStyle);
            sheet.Cells[9, 21].Value = "Deposit Balance";
            sheet.Cells[9, 21].SetStyle(headingStyle);
            sheet.Cells[9, 22].Value = "Last Time Entry";
            sheet.Cells[9, 22].SetStyle(headingStyle);
            sheet.Cells[9, 23].Value = "Status";
            sheet.Cells[9, 23].SetStyle(headingStyle);
            sheet.Cells[9, 24].Value = "WIP Written Off value";
            sheet.Cells[9, 24].SetStyle(headingStyle);
            sheet.Cells[9, 25].Value = "WIP Written Up value";
            sheet.Cells[9, 25].SetStyle(headingStyle);
            sheet.Cells[9, 26].Value = "WIP written down value";
            sheet.Cells[9, 26].SetStyle(headingStyle);
            sheet.Cells[9, 27].Value = "WIP written off";
            sheet.Cells[9, 27].SetStyle(headingStyle);
            sheet.Cells[9, 28].Value = "Last Billed Date";
            sheet.Cells[9, 28].SetStyle(headingStyle);
            // Column 29 is where each row's AdditionalFields begin. Only this one heading is
            // written for that region.
            var colIndex = 29;
            sheet.Cells[9, colIndex].Value = "FileClosingProcedureRun";
            sheet.Cells[9, colIndex].SetStyle(headingStyle);
            colIndex++;

            // Data starts at row index 10, just below the headings. After the loop, rowIndex is 10
            // plus the number of rows.
            var rowIndex = 10;
            foreach (var row in data.Rows)
            {
                sheet.Cells[rowIndex, 0].Value = row.MatterNumber;
                sheet.Cells[rowIndex, 1].Value = row.ActingPerson;
                sheet.Cells[rowIndex, 2].Value = row.MatterCategory;
                sheet.Cells[rowIndex, 3].Value = row.ClientName;
                sheet.Cells[rowIndex, 4].Value = row.Details;
                sheet.Cells[rowIndex, 5].Value =
                    row.InstructionDate.HasValue
                    && row.InstructionDate.Value.Year > 1900 ? row.InstructionDate.Value.Year.ToString() : string.Empty;
                sheet.Cells[rowIndex, 6].Value = row.InstructionDate.HasValue ? GetDateValue(row.InstructionDate.Value) : string.Empty;
                sheet.Cells[rowIndex, 7].Value = row.EstimatedFee;
                sheet.Cells[rowIndex, 8].Value = row.ExpectedEndDate == null ? string.Empty : GetDateValue(row.ExpectedEndDate.Value);
                sheet.Cells[rowIndex, 9].Value = row.ChargeableHours;
                // Matters with no aged WIP rows show 0 instead of failing the dictionary lookup.
                sheet.Cells[rowIndex, 10].Value = 
                    agedWIPDict.ContainsKey(row.MatterID)
                    ?
                    agedWIPDict[row.MatterID]
                    :
                    0;
                sheet.Cells[rowIndex, 11].Value = row.BilledFees;
                sheet.Cells[rowIndex, 12].Value = row.CollectedValue;
                sheet.Cells[rowIndex, 13].Value = row.DebtorBalance;
                sheet.Cells[rowIndex, 14].Value = row.UnbilledDisbursements;
                sheet.Cells[rowIndex, 15].Value = row.UnbilledDisbursementsTax;
                // Total Unbilled Disb is computed here as a value, not as a spreadsheet formula.
                sheet.Cells[rowIndex, 16].Value = row.UnbilledDisbursements + row.UnbilledDisbursementsTax;
                sheet.Cells[rowIndex, 17].Value = row.BilledUnpaidAD;
                sheet.Cells[rowIndex, 18].Value = row.MatterCredits;
                sheet.Cells[rowIndex, 19].Value = row.OfficeBalance;
                sheet.Cells[rowIndex, 20].Value = row.ClientBalance;
                sheet.Cells[rowIndex, 21].Value = row.DepositBalance;
                sheet.Cells[rowIndex, 22].Value = row.LastTimeEntry == null ? string.Empty : GetDateValue(row.LastTimeEntry.Value);
                sheet.Cells[rowIndex, 23].Value = row.MatterStatus;
                sheet.Cells[rowIndex, 24].Value = row.WIPWrittenOffValue;
                sheet.Cells[rowIndex, 25].Value = row.WIPWrittenUpValue;
                sheet.Cells[rowIndex, 26].Value = row.WIPWrittenDownValue;
                sheet.Cells[rowIndex, 27].Value = row.WIPWrittenOffHours;
                // Unlike the other date columns, this one has no 1900 cut-off and only blanks a
                // null date.
                sheet.Cells[rowIndex, 28].Value = row.LastBilledDate.HasValue ? row.LastBilledDate.Value.ToShortDateString() : string.Empty;
                int additionalFieldIndex = 29;
                // Additional field values fill columns 29, 30 and onward in the order
                // AdditionalFields yields them. The count can differ from row to row.
                foreach(var each in row.AdditionalFields)
                {
                    sheet.Cells[rowIndex, additionalFieldIndex].Value = ToValueString(each.Value);
                    additionalFieldIndex++;
                }

                rowIndex++;
            }

            // With 3 data rows, rowIndex is 13 and the rows sit at spreadsheet rows 11–13, so
            // N10:N13 sums Debtor Value. N10 is the heading text, which SUM ignores. ROUNDDOWN
            // truncates to 2 decimals.
            sheet.Cells[1, 8].Formula = String.Format("=ROUNDDOWN((SUM(N10:N{0})),2)", rowIndex);
            sheet.Cells[1, 9].Formula = "=G2-I2";
            // Column O is Unbilled Disb, truncated to 2 decimals. J3 then subtracts it from the
            // combined disbursements figure in H3.
            sheet.Cells[2, 8].Formula = String.Format("=ROUNDDOWN(SUM(O10:O{0}),2)", rowIndex);
            sheet.Cells[2, 9].Formula = "=H3-I3";
           
            // Column S is Matter Credits. This total uses ROUND rather than ROUNDDOWN and is
            // compared against the Office Credits ledger figure in G5.
            sheet.Cells[4, 8].Formula = String.Format("=ROUND(SUM(S10:S{0}),2)", rowIndex);
            sheet.Cells[4, 9].Formula = "=G5-I5";

            sheet.AutoFitColumns();
            sheet.AutoFitRows();
            // Refits column A using only row index 8, so the long title and description text in
            // rows 0 and 1 do not set its width.
            sheet.AutoFitColumn(0, 8, 8);
            sheet.FreezePanes(10, 0, 9, 27);

            DateTime currentDateTime = DateTime.Now;
            // Day, month, hour and minute are not zero-padded. Two runs within the same minute
            // produce the same file name and path.
            string fileName = String.Format("Detailed Matter Summary {0}-{1}-{2} {3}-{4}.xlsx", currentDateTime.Day, currentDateTime.Month, currentDateTime.Year, currentDateTime.Hour, currentDateTime.Minute);
            var file = FileSystemLayer.CombinePaths(FileSystemLayer.GetTempPath(), fileName);

            workbook.Save(file, SaveFormat.Xlsx);

            return file;
        }

        /// <summary>
        /// DateTime values at or before DateTimeUtil.MIN_VALUE become blank, later ones become
        /// short date strings. Any other value uses its own ToString.
        /// </summary>
        private string ToValueString(object oValue)
        {
            if(oValue is DateTime)
            {
                return ((DateTime)oValue) > DateTimeUtil.MIN_VALUE ? ((DateTime)oValue).ToShortDateString() : string.Empty;
            }
            else
            {
                return oValue.ToString();
            }
        }

        /// <summary>
        /// Gathers every dataset PrepareReport needs, using the criteria stored by PrepareCriteria.
        /// Ledger summaries are collected first but are only added into reportData at the end,
        /// after the matter rows exist.
        /// </summary>
        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            var accountSummaryObjectList = new List<LANBEREX.WebService.ServiceContracts.DataTypes.AccountSummary[]>();

            // Only general journals are considered. A journal with no office accounting divisions
            // is skipped entirely.
            var journals = this.AccountingService.FindJournals(JournalType.General);

            foreach (var journal in journals)
            {
                if (journal.OfficeAccountingDivisions.Length > 0)
                {
                    //the result of the new matterlisting criteria when using division
                    //is only the first Journal with same divisions of the original list
                    //we need to used all the journal with the same division id of the new
                    //matterlisting criteria
                    if (criteria.DivisionID != null)
                    {
                        // Only the journal's first division is compared. Without a DivisionID in
                        // the criteria, every journal that has a division is included.
                        if (journal.OfficeAccountingDivisions[0].DivisionID != criteria.DivisionID.Value) continue;
                    }                   

                    var accountSummaryCriteria = new GeneralLedgerReportCriteria();
                    

                    // Each journal gets its own ledger summary request, so there is one
                    // AccountSummary array per journal in the list.
                    accountSummaryCriteria.JournalIDs = new List<long> { journal.Journal.JournalID };

                    // Both dates are truncated to the start of the day. A missing date becomes
                    // DateTimeUtil.MIN_VALUE.
                    accountSummaryCriteria.StartDate = criteria.ActivityPeriodStart.HasValue
                                                           ? DateTimeUtil.StartOfDay(criteria.ActivityPeriodStart.Value)
                                                           : DateTimeUtil.MIN_VALUE;

                    accountSummaryCriteria.EndDate = criteria.ActivityPeriodEnd.HasValue
                                                         ? DateTimeUtil.StartOfDay(criteria.ActivityPeriodEnd.Value)
                                                         : DateTimeUtil.MIN_VALUE;

                    var accountSummary = this.AccountingService.GetGeneralLedgerSummary(accountSummaryCriteria);

                    accountSummaryObjectList.Add(accountSummary);
                }
            }            

            // Main listing rows and the account ID lists used below to classify ledger accounts.
            this.reportData = this.IrishAccountingService.GetAdvancedMattersSummaryReport(criteria);
            
            var agedWIPCriteria = new AgedWIPReportCriteria();

            // Aged WIP is taken as at the activity period end, which may be null.
            agedWIPCriteria.BalanceAsAt = criteria.ActivityPeriodEnd;

            var agedWIPReportData = AccountingService.GetAgedWIPReport(agedWIPCriteria);
            // Each matter's aged WIP is the sum over all its rows of the four aging-period totals.
            // For example, rows of 100+50+0+0 and 20+0+0+0 for one matter give 170.
            this.agedWIPDict = agedWIPReportData.Rows.GroupBy(x => x.MatterID).ToDictionary(x => x.Key,
                x => x.Sum(z => z.AgingPeriod0Total + z.AgingPeriod1Total + z.AgingPeriod2Total + z.AgingPeriod3Total));

            var matterReportCriteria = new MatterProfitabilityReportCriteria();
            matterReportCriteria.ActingEmployeeID = criteria.ActingEmployeeID;
            // The profitability period runs from 1 January 1900 to the end date. With no end date,
            // ActivityPeriod is left at its default.
            if (criteria.ActivityPeriodEnd.HasValue)
            {
                matterReportCriteria.ActivityPeriod = new Range<DateTime>(
                    new DateTime(1900, 1, 1), criteria.ActivityPeriodEnd.Value);
            }
            matterReportCriteria.Characteristics = criteria.Characteristics;
            matterReportCriteria.ClientID = criteria.ClientID;
            matterReportCriteria.ClientName = criteria.ClientName;
            matterReportCriteria.DivisionID = criteria.DivisionID;
            matterReportCriteria.IncludeAllActiveMatters = criteria.IncludeAllActiveMatters;
            matterReportCriteria.IncludeMatterComments = criteria.IncludeMatterComments;
            matterReportCriteria.IncludeOnlyBillableMatters = criteria.IncludeOnlyBillableMatters;
            matterReportCriteria.MatterCategory = criteria.MatterCategory;
            matterReportCriteria.MatterID = criteria.MatterID;
            matterReportCriteria.MatterNumber = criteria.MatterNumber;
            matterReportCriteria.MatterStatuses = criteria.MatterStatuses;
            matterReportCriteria.OpenPeriod = null;
            matterReportCriteria.Characteristics = criteria.Characteristics;
            matterReportCriteria.ResponsibleEmployeeID = criteria.ResponsibleEmployeeID;
            var matterReportData = AccountingService.GetMatterProfitabilityReport(matterReportCriteria);

            // Profitability figures overwrite the listing's values for each matter. A matter with
            // no profitability rows gets 0 for all seven fields. The query is deferred, so each
            // Count and Sum rescans matterReportData.Rows.
            foreach (var row in reportData.Rows)
            {
                var matterAmount = matterReportData.Rows.Where(r => r.MatterID == row.MatterID);
                
                row.ChargeableHours = matterAmount.Count() > 0 ?
                  matterAmount.Sum(x => x.ChargeableHours) : 0;

                row.ChargeableValue = matterAmount.Count() > 0 ? 
                    matterAmount.Sum(x => x.ChargeableValue) : 0;

                // Collected Value is the only merged figure rounded here, to 2 decimals. For
                // example, 10.004 and 5.003 give 15.01.
                row.CollectedValue = matterAmount.Count() > 0? 
                    decimal.Round(matterAmount.Sum(x => x.CollectedValue),2) : 0;

                row.WIPWrittenOffValue = matterAmount.Count() > 0 ? 
                    matterAmount.Sum(x => x.WIPWrittenOffValue) : 0;

                row.WIPWrittenUpValue = matterAmount.Count() > 0 ?
                    matterAmount.Sum(x => x.WIPWrittenUpValue) : 0;

                row.WIPWrittenDownValue = matterAmount.Count() > 0 ?
                    matterAmount.Sum(x => x.WIPWrittenDownValue) : 0;

                row.WIPWrittenOffHours = matterAmount.Count() > 0 ?
                    matterAmount.Sum(x => x.WIPWrittenOffHours) : 0;
            }

            // Each journal's debits minus credits are summed over the accounts in each ID list and
            // rounded to 2 decimals per journal, then added to the values reportData already
            // holds. Trade Debtors uses AcccountsReceivableAccountIds, Disbursements uses
            // DisbursementsAccountIds, Disbursements Recovery uses
            // DisbursementsRecoveryAccountIds, and Office Credits uses ClientFundsAccountIds.
            foreach (var accountSummaryArray in accountSummaryObjectList)  
            {

                reportData.TradeDebtors += decimal.Round(accountSummaryArray.Where(
                    x => reportData.AcccountsReceivableAccountIds.Contains(
                    x.Account.AccountID))
                    .Sum(x => x.TotalDebits - x.TotalCredits), 2);

                reportData.Disbursements += decimal.Round(accountSummaryArray.Where(
                    x => reportData.DisbursementsAccountIds.Contains(
                    x.Account.AccountID))
                    .Sum(x => x.TotalDebits - x.TotalCredits), 2);

                reportData.DisbursementsRecovery += decimal.Round(accountSummaryArray.Where(
                    x => reportData.DisbursementsRecoveryAccountIds.Contains(
                    x.Account.AccountID))
                    .Sum(x => x.TotalDebits - x.TotalCredits), 2);

                reportData.OfficeCredits += decimal.Round(accountSummaryArray.Where(
                    x => reportData.ClientFundsAccountIds.Contains(
                    x.Account.AccountID))
                    .Sum(x => x.TotalDebits - x.TotalCredits), 2);
            }
        }   

        //method to open results
        private static bool ExecuteOpen(string docLocation)
        {
            // Shell execution lets the operating system pick the program registered for the file's
            // extension.
            var startInfo = new ProcessStartInfo
            {
                UseShellExecute = true,
                FileName = docLocation
            };
            try
            {
                Path.GetExtension(docLocation);
            }
            catch (Exception ex)
            { }
            try
            {
                // A Win32Exception, such as when no program is associated with the file, is
                // ignored and the method still returns true. Any other exception is rethrown to
                // the caller.
                Process.Start(startInfo);
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // Couldn't find app, that's OK
            }
            catch (Exception ex)
            {
                throw;
            }
            return true;
        }
    }
}
