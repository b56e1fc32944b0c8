/*
 * Narrows the cashbook report to its cash receipts part. It builds a single CashReceiptsReport in
 * place of the merged report and binds only that report. It reuses the inherited parameter view,
 * criteria handling and Execute.
 */
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
    public class CashReceiptsReportController : CashbookReportController
    {
        public override void ConstructReport(ReportContext context)
        {
            _report = this.ConstructReport<CashReceiptsReport>("report://Accounting/Report/CashReceiptsReport");
        }

        public override void DisplayReport(ReportContext context)
        {
            if (_reportData != null)
            {
                ((CashReceiptsReport)_report).SetData(_reportData);
            }
            if (_reportData != null &&
                _reportData.StartPage != null)
            {
                var key = string.Format("sequence://CashReceiptReportStartPage/Journal[{0}]", _reportData.JournalID);
                var numberSequence = BusinessCoreService.GetNumberSequenceByName(key);
                _report.CreateDocument();
                // CreateDocument must run first so Pages.Count is known. The stored value is the
                // last page number: StartPage 1 with 4 pages saves 4, under a key that is separate
                // for each journal.
                numberSequence.Value = _report.Pages.Count + _reportData.StartPage.Value - 1;
                BusinessCoreService.SaveNumberSequence(numberSequence);
            }
        }
    }
}
