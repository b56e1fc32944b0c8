/*
 * Builds an aged debtors report as an Excel workbook and opens it. Criteria come from a parameter
 * view that is created lazily and checked in PrepareCriteria. Execute fetches the rows from the
 * accounting service, zeroes repeated matter-level balances, and optionally filters to one client.
 * DisplayReport resolves the client's name, wraps the data and writes the workbook to a temporary
 * file, which the shell then opens. The calls must run in that order: Execute and DisplayReport
 * both read _parameter, and only a successful PrepareCriteria sets it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Runtime;
using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using SelbeRa.SmartClient.Accounting.Report;
using SC = LANBEREX.SmartClient.Infrastructure.Interface.UI;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class OutsourceAgedDebtorsReportController : XtraReportController
    {
        #region Enumerations

        /// <summary>
        /// Grouping choices, each with the display text held in its EnumInfo attribute.
        /// </summary>
        public enum GroupByProperty
        {
            [EnumInfo("Acting Person, then by Client")]         ActingPersonThenByClient,
            [EnumInfo("Acting Person, then by Matter")]         ActingPersonThenByMatter,
            [EnumInfo("Client")]                                Client,
            [EnumInfo("Department, then by Matter")]            DepartmentThenByMatter,
            [EnumInfo("Invoice Age")]                           InvoiceAge,
            [EnumInfo("Responsible Person, then by Client")]    ResponsiblePersonThenByClient,
            [EnumInfo("Responsible Person, then by Matter")]    ResponsiblePersonThenByMatter
        }

        public class GroupByPropertyEnumInfo : EnumInfo { }

        #endregion

        #region Private Variables

        OutsourceAgedDebtorsReportParameterView _view;
        OutsourceAgedDebtorsReport _report;
        AgedDebtorsReportParameterEx _parameter;
        AgedDebtorsReportData _reportData;

        #endregion

        public override object ParameterView
        {
            get
            {
                // The view is created once on first access and reused after that, so
                // PrepareCriteria sees the same instance the user filled in.
                if (_view == null)
                    _view = WorkItem.SmartParts.AddNew<OutsourceAgedDebtorsReportParameterView>();

                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
        }
        public override object Report
        {
            get { return _report; }
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // This returns false when the view was never requested or its validation fails; in
            // both cases _parameter keeps its earlier value.
            if (_view != null && _view.ValidateChildren())            
            {
                _parameter = _view.GetCriteria();
                return true;
            }

            return false;
        }

        #region Web Service Members

        /// <summary>
        /// The composition framework supplies these service properties through ServiceDependency,
        /// so they are set only when the controller is built by the framework.
        /// </summary>
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        #endregion

        public override void Execute
            (
                ReportContext context,
                System.Threading.CancellationToken cancellationToken
            )
        {
            _reportData = AccountingService.GetAgedDebtorsReport(_parameter.SearchCriteria);
            // Rows are grouped by MatterID, and on every row after the first in each group the
            // trust balance, unbilled fees and unbilled disbursements are set to zero. For
            // example, a matter with three rows each showing trust 100 becomes 100, 0, 0, so the
            // Client Balance total counts that matter once. The row that keeps the values is
            // whichever comes first in the order the service returned.
            _reportData.Rows.GroupBy<AgedDebtorsReportDataRow, long>(r => r.MatterID).AsParallel().ForAll(
                (gp) => { 
                gp.Skip(1).ForEach(
                (i) => { (i.TrustBalance, i.UnbilledFees, i.UnbilledDisbursements)=(0,0,0); 
                });
                }
            );

            // The client filter runs after the zeroing, so it does not change which row of a
            // matter keeps the balances.
            if (_parameter.ClientID.HasValue)
            {
                _reportData.Rows = _reportData.Rows.Where(r => r.ClientID == _parameter.ClientID.Value).ToArray();
            }

        }


        private void ExportToExcel(OutsourceAgedDebtorsReport.UIAgedDebtorsReportData data)
        {
            Aspose.Cells.Workbook wb = new Aspose.Cells.Workbook();
            Aspose.Cells.Worksheet worksheet = wb.Worksheets[0];

            worksheet.Cells[0, 0].Value = "Aged Debtors Report";
            SetBoldStyle(worksheet.Cells[0, 0]);

            worksheet.Cells[2, 0].Value = "As At:";
            SetBoldStyle(worksheet.Cells[2, 0]);
            // When no as-at date is set, the current date is shown.
            worksheet.Cells[2, 1].Value = data.DebtorsAsAt.HasValue ? data.DebtorsAsAt.Value.ToShortDateString() : DateTime.Now.ToShortDateString();

            worksheet.Cells[3, 0].Value = "Department:";
            SetBoldStyle(worksheet.Cells[3, 0]);
            // Empty or null criteria text is shown as "All".
            worksheet.Cells[3, 1].Value = string.IsNullOrEmpty(data.Department)? "All" : data.Department;

            worksheet.Cells[4, 0].Value = "Client:";
            SetBoldStyle(worksheet.Cells[4, 0]);
            worksheet.Cells[4, 1].Value = string.IsNullOrEmpty(data.Client) ? "All" : data.Client;

            worksheet.Cells[5, 0].Value = "Fee Earner:";
            SetBoldStyle(worksheet.Cells[5, 0]);
            worksheet.Cells[5, 1].Value = string.IsNullOrEmpty(data.FeeEarner) ? "All" :  data.FeeEarner;

            worksheet.Cells[6, 0].Value = "Report Date:";
            SetBoldStyle(worksheet.Cells[6, 0]);
            worksheet.Cells[6, 1].Value = DateTime.Now.ToShortDateString();


            // Rows 0 to 6 hold the title and criteria block, the column headers go on row 7, and
            // data starts on row 8. All indexes are zero-based.
            int rowIndex = 7;
            int colIndex = 0;

            string[] headers = new string[] {
                "Invoice Date",
                "Fee Earner",
                "Invoice No",
                "Department",
                "Client",
                "Matter No",
                "Total Outstanding",
                "Client Balance"
            };

            foreach(string header in headers)
            {
                worksheet.Cells[rowIndex, colIndex].Value = header;
                SetBoldStyle(worksheet.Cells[rowIndex, colIndex]);
                colIndex++;
            }

            rowIndex++;

            int firstDataRow = rowIndex;

            // Data rows are written in ascending invoice date order. The eight columns follow the
            // header array position by position, so the two must stay in step.
            foreach (var row in data.Rows.OrderBy(r => r.InvoiceDate))
            {
                worksheet.Cells[rowIndex, 0].Value = row.InvoiceDate;
                SetDateStyle(worksheet.Cells[rowIndex, 0]);

                worksheet.Cells[rowIndex, 1].Value = row.ActingPerson;

                worksheet.Cells[rowIndex, 2].Value = row.InvoiceNumber;

                worksheet.Cells[rowIndex, 3].Value = row.ActingPersonDepartment;

                worksheet.Cells[rowIndex, 4].Value = row.ClientName;

                worksheet.Cells[rowIndex, 5].Value = row.MatterNumber;

                worksheet.Cells[rowIndex, 6].Value = row.TotalOwed;
                SetCurrencyStyle(worksheet.Cells[rowIndex, 6]);

                worksheet.Cells[rowIndex, 7].Value = row.TrustBalance;
                SetCurrencyStyle(worksheet.Cells[rowIndex, 7]);

                rowIndex++;
            }

            // Cell indexes are zero-based but A1 references are one-based, hence the +1 on
            // firstDataRow. With three data rows at indexes 8 to 10, rowIndex ends at 11 and the
            // total goes in index 11 as =SUM(G9:G11). rowIndex itself already equals the one-based
            // number of the last data row.
            worksheet.Cells[rowIndex,6].Formula = "=SUM(G" + (firstDataRow+1) + ":G" + (rowIndex) + ")";
            SetCurrencyStyle(worksheet.Cells[rowIndex, 6]);

            worksheet.Cells[rowIndex, 7].Formula = "=SUM(H" + (firstDataRow + 1) + ":H" + (rowIndex) + ")";
            SetCurrencyStyle(worksheet.Cells[rowIndex, 7]);

            worksheet.AutoFitColumns();

            // Appending ".xlsx" to the generated temporary name gives a separate file path with an
            // extension the shell can associate with a program.
            var filePath = System.IO.Path.GetTempFileName() + ".xlsx";
            wb.Save(filePath);
            ExecuteOpen(filePath);
               
        }

        /// <summary>
        /// "%d" is replaced with the document path, so FileName becomes the file itself and
        /// Arguments stays empty. With UseShellExecute set, the operating system opens the file
        /// with its associated application. The method always returns true when Process.Start does
        /// not throw.
        /// </summary>
        private static bool ExecuteOpen(string docLocation)
        {
            var psi = new System.Diagnostics.ProcessStartInfo();
            const string charParam = "%d";
            var exe = charParam;
            var arglist = string.Empty;
            var exeParam = exe;
            var argsParam = arglist;
            psi.UseShellExecute = true;
            psi.FileName = exeParam.Replace(charParam, docLocation);
            psi.Arguments = argsParam.Replace(charParam, docLocation);
            System.Diagnostics.Process.Start(psi);
            return true;
        }

        private void SetBoldStyle(Aspose.Cells.Cell cell)
        {
            // Each style helper reads the cell's current style, changes one property and writes it
            // back, so earlier formatting on that cell is kept.
            var style = cell.GetStyle();
            style.Font.IsBold = true;
            cell.SetStyle(style);
        }
        private void SetDateStyle(Aspose.Cells.Cell cell)
        {
            var style = cell.GetStyle();
            style.Custom = "dd/mm/yyyy";
            cell.SetStyle(style);
        }

        private void SetCurrencyStyle(Aspose.Cells.Cell cell)
        {
            var style = cell.GetStyle();
            // Built-in number format index 7 is applied to the amount and total cells.
            style.Number = 7;
            cell.SetStyle(style);
        }
        public override void DisplayReport(ReportContext context)
        {
            // The client name stays empty when no client was chosen or the lookup returns null.
            // The export then shows "All" if that value reaches the Client field unchanged.
            string client = string.Empty;

            if (_parameter.ClientID.HasValue)
            {
                ClientAggregate clientWS = BusinessCoreService.GetClient(_parameter.ClientID.Value);
                if (clientWS != null)
                    client = clientWS.Entity.Entity.PreferredName;
            }

            OutsourceAgedDebtorsReport.UIAgedDebtorsReportData uiData = new OutsourceAgedDebtorsReport.UIAgedDebtorsReportData(_reportData, client);

            // The report is shown only as the exported workbook; the Report property's _report is
            // not used on this path.
            ExportToExcel(uiData);
        }
    }
}
