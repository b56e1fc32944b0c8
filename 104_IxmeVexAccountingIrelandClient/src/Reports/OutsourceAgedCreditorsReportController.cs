/*
 * Builds an aged creditors spreadsheet with Aspose.Cells and opens it through the shell, instead
 * of showing a designed report. ParameterView creates the criteria view, and PrepareCriteria
 * copies that view's validated criteria into _criteria. Execute passes those criteria to
 * AccountingService and keeps the returned data. DisplayReport wraps that data and writes it to a
 * temporary workbook. Each step reads a field the earlier step sets, so the calls must come in
 * that order.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using Aspose.Cells;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using SelbeRa.SmartClient.Accounting.Report.Views;
using Microsoft.Practices.CompositeUI;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class OutsourceAgedCreditorsReportController : XtraReportController
    {
        private AgedCreditorsReportParameterView _view;

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        public override object ParameterView
        {
            get
            {
                // Creates the view through the WorkItem's SmartParts only on first access and
                // returns the same instance afterwards.
                if (_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<AgedCreditorsReportParameterView>();
                }
                return _view;
            }
        }

        public override void ConstructReport(LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportContext context)
        {
        }

        private OutcourceAgedCreditorsReport _report;

        public override object Report
        {
            get { return _report; }
        }

        private AgedCreditorsReportCriteria _criteria;

        /// <summary>
        /// Stores the criteria and returns true when the view's validation passes. Returns false
        /// otherwise and leaves _criteria as it was.
        /// </summary>
        public override bool PrepareCriteria(LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportContext context)
        {
            // Reads _view directly, and only the ParameterView getter assigns it, so ParameterView
            // must be read before this runs.
            if (_view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        private AgedCreditorsReportData _reportData;

        public override void DisplayReport(LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportContext context)
        {
            // Uses the _reportData that Execute stored, so Execute must have run first.
            var uiModelData = new OutcourceAgedCreditorsReport.UIAgedCreditorsReportData(_reportData);
            ExportToExcel(uiModelData);
        }

        private void ExportToExcel(OutcourceAgedCreditorsReport.UIAgedCreditorsReportData data)
        {
            var wb = new Workbook();
            var ws = wb.Worksheets[0];

            ws.Cells[0, 0].Value = "Aged Creditors Report";
            SetBoldStyle(ws.Cells[0, 0]);

            ws.Cells[2, 0].Value = "As At:";
            SetBoldStyle(ws.Cells[2, 0]);
            // Falls back to today's date when the data carries no as-at date.
            ws.Cells[2, 1].Value = data.BalanceAsAt.HasValue ? data.BalanceAsAt.Value.ToShortDateString() : System.DateTime.Now.ToShortDateString();

            ws.Cells[3, 0].Value = "Report Date:";
            SetBoldStyle(ws.Cells[3, 0]);
            ws.Cells[3, 1].Value = System.DateTime.Now.ToShortDateString();

            // Row indexes here are zero-based, so the headers land on spreadsheet row 8, leaving a
            // gap below the title block.
            int row = 7;
            int col = 0;
            var headers = new[] { "Supplier Name", "Purchase Date", "Due Date", "Supplier Ref", "Debits", "Total Owed" };
            foreach (var h in headers)
            {
                ws.Cells[row, col].Value = h;
                SetBoldStyle(ws.Cells[row, col]);
                col++;
            }

            row++;
            // Holds zero-based index 8, remembered so the totals formulas can span exactly the
            // data rows.
            int firstDataRow = row;
            // Rows are written oldest purchase date first.
            foreach (var r in data.Rows.OrderBy(r => r.PurchaseDate))
            {
                ws.Cells[row, 0].Value = r.SupplierName;
                ws.Cells[row, 1].Value = r.PurchaseDate;
                SetDateStyle(ws.Cells[row, 1]);
                ws.Cells[row, 2].Value = r.DueDate;
                SetDateStyle(ws.Cells[row, 2]);
                ws.Cells[row, 3].Value = r.SupplierRef;
                ws.Cells[row, 4].Value = r.TotalDebits;
                SetCurrencyStyle(ws.Cells[row, 4]);
                ws.Cells[row, 5].Value = r.TotalOwing;
                SetCurrencyStyle(ws.Cells[row, 5]);
                row++;
            }

            // Converts zero-based indexes to A1 row numbers. With three data rows, firstDataRow is
            // 8 and row ends at 11, so this writes =SUM(E9:E11) into index 11, which is
            // spreadsheet row 12, just below the data.
            ws.Cells[row, 4].Formula = $"=SUM(E{firstDataRow + 1}:E{row})";
            SetCurrencyStyleBold(ws.Cells[row, 4]);
            ws.Cells[row, 5].Formula = $"=SUM(F{firstDataRow + 1}:F{row})";
            SetCurrencyStyleBold(ws.Cells[row, 5]);

            ws.AutoFitColumns();

            // The .xlsx suffix is appended so the shell opens the file with the application
            // registered for spreadsheets.
            var tempFile = Path.GetTempFileName() + ".xlsx";
            wb.Save(tempFile);
            ExecuteOpen(tempFile);
        }

        /// <summary>
        /// Substitutes docLocation for the "%d" placeholder, which leaves FileName as the document
        /// path and Arguments empty. With UseShellExecute set, the operating system opens the file
        /// with its associated application. The method returns true whenever Process.Start does not
        /// throw.
        /// </summary>
        private static bool ExecuteOpen(string docLocation)
        {
            var info = new ProcessStartInfo();
            var verb = "%d";
            var verbTemplate = @verb;
            var argsTemplate = string.Empty;
            info.UseShellExecute = true;
            info.FileName = verbTemplate.Replace(verb, docLocation);
            info.Arguments = argsTemplate.Replace(verb, docLocation);
            Process.Start(info);
            return true;
        }

        private void SetBoldStyle(Cell cell)
        {
            var style = cell.GetStyle();
            style.Font.IsBold = true;
            cell.SetStyle(style);
        }

        private void SetDateStyle(Cell cell)
        {
            var style = cell.GetStyle();
            // In Excel format codes, the "mm" between day and year is read as the month, so dates
            // show as day/month/year.
            style.Custom = "dd/mm/yyyy";
            cell.SetStyle(style);
        }

        private void SetCurrencyStyle(Cell cell)
        {
            var style = cell.GetStyle();
            style.Number = 7;
            cell.SetStyle(style);
        }

        /// <summary>
        /// Applies the same number format as SetCurrencyStyle plus bold, for the totals row.
        /// </summary>
        private void SetCurrencyStyleBold(Cell cell)
        {
            var style = cell.GetStyle();
            style.Number = 7;
            style.Font.IsBold = true;
            cell.SetStyle(style);
        }

        public override void Execute(LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            // Uses the _criteria that PrepareCriteria stored, so PrepareCriteria must have
            // returned true before this call.
            _reportData = AccountingService.GetAgedCreditorsReport(_criteria);
        }
    }
}
