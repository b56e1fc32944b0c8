/*
 * Narrows the cashbook report to its cash payments part. It builds a single CashPaymentReport in
 * place of the merged report and binds only that report. It reuses the inherited parameter view,
 * criteria handling and Execute.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
    public class CashPaymentsReportController : CashbookReportController
    {
        public override void ConstructReport(ReportContext context)
        {
            _report = this.ConstructReport<CashPaymentReport>("report://Accounting/Report/CashPaymentsReport");
        }

        public override void DisplayReport(ReportContext context)
        {
            if (_reportData != null)
            {
                ((CashPaymentReport)_report).SetData(_reportData);
            }
            if (_reportData != null && 
                _reportData.StartPage != null)
            {
                var key = string.Format("sequence://CashPaymentReportStartPage/Journal[{0}]", _reportData.JournalID);
                NumberSequence numberSequence = BusinessCoreService.GetNumberSequenceByName(key);
                _report.CreateDocument();
                // CreateDocument must run first so Pages.Count reflects the rendered pages. The
                // stored value is the last page number: StartPage 10 with 3 pages saves 12.
                numberSequence.Value = _report.Pages.Count + _reportData.StartPage.Value - 1;
                BusinessCoreService.SaveNumberSequence(numberSequence);
            }
        }
    }
}
