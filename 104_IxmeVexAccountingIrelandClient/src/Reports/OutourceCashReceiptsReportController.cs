/*
 * Drives the outsource cash receipts report. A lazily created parameter view collects the
 * criteria. Execute fetches cashbook report data from the accounting service with those criteria.
 * DisplayReport then binds the data and criteria into the report and builds its document. The
 * methods pass state to each other through fields, so PrepareCriteria must succeed before Execute,
 * and both ConstructReport and Execute must run before DisplayReport.
 */
using System.Threading;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.Accounting.Views.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Accounting.Ireland.Interface.Services;


namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    #region Controller

    /// <summary>
    /// Outsource Cash Receipts Report Controller
    /// </summary>
    public class OutourceCashReceiptsReportController : XtraReportController
    {
        #region Members

        /// <summary>
        /// Created on the first read of ParameterView; until then PrepareCriteria returns false.
        /// </summary>
        private CashReportParameterView _view;
        private OutsourceCashReceiptsReport _report;

        /// <summary>
        /// Set by Execute and read by DisplayReport, so it always holds the result of the most
        /// recent fetch.
        /// </summary>
        private CashbookReportData _reportData;
        private CashbookReportCriteria _criteria;

        #endregion

        #region ReportController Overrides

        public override object ParameterView
        {
            get
            {
                // Cached after the first creation so every read returns the same view, and values
                // the user entered stay in place between runs.
                if (_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<CashReportParameterView>();
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<OutsourceCashReceiptsReport>(ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // ValidateChildren runs validation on the view's child controls; if it fails,
            // _criteria keeps whatever value it had before.
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void DisplayReport(ReportContext context)
        {
            _report.SetData(_reportData, _criteria);
            _report.CreateDocument();
        }

        public override object Report
        {
            get
            {
                return _report;
            }
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            // Only the service call happens here; the result is bound to the report later in
            // DisplayReport.
            _reportData = AccountingService.GetCashbookReport(_criteria);
        }
        #endregion

        #region Service Dependency Injection

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }

        #endregion
    }
    #endregion
}
