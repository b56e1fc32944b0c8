/*
 * Produces the cashbook report for a journal by merging three reports, the cashbook, cash receipts
 * and cash payments, all bound to one CashbookReportData from the accounting service.
 * ConstructReport builds the three parts, PrepareCriteria reads criteria from the parameter view,
 * and Execute fetches the data. DisplayReport binds, merges and renders the parts, then records
 * the last printed page number in a number sequence for the journal when a start page was given.
 * The cash receipts and cash payments controllers derive from this class, override ConstructReport
 * and DisplayReport, and reuse the rest.
 */
using System.Windows.Forms;
using System.Linq;
using System.Threading;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Accounting.Views.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Utility;

using DevExpress.XtraReports.UI;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
    public class CashbookReportController : XtraReportController
    {
        #region services

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IReportRegistryService ReportRegistry { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IPrintingService PrintingService { get; set; }

        #endregion

        #region field

        private CashReportParameterView _view;
        /// <summary>
        /// Set by DisplayReport to the merged report here, or by a derived controller's
        /// ConstructReport to its single report; Report returns whichever is current.
        /// </summary>
        protected XtraReport _report;
        private CashbookReportCriteria _criteria;
        private CashbookReport _cashbookReport;
        private CashReceiptsReport _receiptsReport;
        private CashPaymentReport _paymentsReport;
        /// <summary>
        /// Shared with derived controllers, which bind it in their own DisplayReport.
        /// </summary>
        protected CashbookReportData _reportData;

        #endregion

        #region public properties

        public override object ParameterView
        {
            get
            {
                if (_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<CashReportParameterView>();
                    // Passes the runtime type name, which differs for each derived controller, to
                    // the view.
                    _view.SetContext(GetType().Name);
                }
                return _view;
            }
        }

        public override object Report
        {
            get
            {
                return _report;
            }
        }

        #endregion

        #region public operations

        public override void ConstructReport(ReportContext context)
        {
            // First throws if no report is registered under this URI.
            ReportInfo = ReportRegistry.FindReports("report://Accounting/Report/CashbookReport").First();
            _cashbookReport = this.ConstructReport<CashbookReport>("report://Accounting/Report/CashbookReport");
            _receiptsReport = ReportRegistry.CreateReport<CashReceiptsReport>("report://Accounting/Report/CashReceiptsReport");
            _paymentsReport = ReportRegistry.CreateReport<CashPaymentReport>("report://Accounting/Report/CashPaymentsReport");
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }

            return false;
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            _reportData = AccountingService.GetCashbookReport(_criteria);

            // Only replaces the start page when one was entered. JournalID is always copied from
            // the criteria, so the sequence key in DisplayReport names the chosen journal.
            if (_criteria.StartPage.HasValue)
            {
                _reportData.StartPage = _criteria.StartPage;
            }

            _reportData.JournalID = _criteria.JournalID;
        }

        public override void DisplayReport(ReportContext context)
        {
            if (_reportData == null)
            {
                // Falls back to data passed in the report context under "CashbookReportData" when
                // Execute has not produced any.
                _reportData = context.State["CashbookReportData"] as CashbookReportData;
            }

            if (_reportData != null)
            {
                _cashbookReport.SetData(_reportData);
                _receiptsReport.SetData(_reportData);
                _paymentsReport.SetData(_reportData);
            }

            // The merge runs even when no data was found, so after this call _report is always the
            // merged report.
            var mergedReport = (XtraReport)PrintingService.MergeReport("Cashbook Report", new object[] { _cashbookReport, _receiptsReport, _paymentsReport });
            _report = mergedReport;
            mergedReport.CreateDocument();

            if (_reportData != null && _reportData.StartPage.HasValue)
            {
                var key = string.Format("sequence://CashBookReportStartPage/Journal[{0}]", _reportData.JournalID);
                NumberSequence numberSequence = BusinessCoreService.GetNumberSequenceByName(key);
                // Stores the last page number of the merged output: 8 pages with StartPage 1 saves
                // 8, and 8 pages with StartPage 21 saves 28.
                numberSequence.Value = mergedReport.Pages.Count + _reportData.StartPage.Value - 1;
                BusinessCoreService.SaveNumberSequence(numberSequence);
            }
        }

        #endregion
    }
}
