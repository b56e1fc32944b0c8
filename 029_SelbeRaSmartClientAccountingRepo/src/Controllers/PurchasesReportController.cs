/*
 * Runs one of several payables reports through a single controller. The concrete report class is
 * whatever ConstructReport produces for the configured report name, and both PrepareCriteria and
 * DisplayReport branch on that runtime type. PrepareCriteria adjusts the disbursement criteria for
 * each report type, Execute fetches disbursement data once with them, and DisplayReport hands
 * criteria and data to the matching report and renders it. ConstructReport must run before
 * PrepareCriteria, because while _report is still null no type-specific option gets set.
 */
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using SelbeRa.SmartClient.Accounting.Report.Views;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using LANBEREX.Accounting.Interface.Constants;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class PurchasesReportController : XtraReportController
    {
        private PurchasesReportParameterView _view;
        /// <summary>
        /// Held as the base XtraReport because the concrete type is known only at run time; the
        /// type checks in PrepareCriteria and DisplayReport depend on it.
        /// </summary>
        private XtraReport _report = null;
        private DisbursementsReportCriteria _criteria = null;
        private DisbursementsReportData _reportData = null;


        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IReportRegistryService ReportRegistryService { get; set; }


        public override object ParameterView
        {
            get
            {
                if (_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<PurchasesReportParameterView>();
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<XtraReport>(this.ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                // These two flags are the defaults for every report type. The branches below only
                // add to them, except for the disbursement action report, which overrides one.
                _criteria.UseTransactionDivisionID = true;
                _criteria.HasDisbursementSet = true;

                // The payment report keeps only paid items and the details report adds journal
                // entries. The summary report gets no extra flags beyond the defaults.
                if (_report is PayablesPaymentReport)
                {
                    _criteria.IncludeOnlyIfPaid = true;
                }
                else if (_report is PayablesDetailsReport)
                {
                    _criteria.IncludeJournalEntries = true;
                }
                else if (_report is DisbursementActionReport)
                {
                    // The disbursement action report drops the transaction division filter,
                    // includes items, and limits payment statuses to approved for payment alone.
                    _criteria.UseTransactionDivisionID = false;
                    _criteria.IncludeItems = true;
                    _criteria.PaymentStatuses = new PaymentStatusType[] {
                    PaymentStatusType.ApprovedForPayment
                };
                }

                return true;
            }
            return false;
        }

        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            _reportData = AccountingService.GetDisbursementsReport(_criteria);
        }

        public override void DisplayReport(ReportContext context)
        {
            PayablesPaymentReport payablesPaymentReport = _report as PayablesPaymentReport;
            if (payablesPaymentReport != null)
            {
                payablesPaymentReport.SetData(_criteria, _reportData);
                payablesPaymentReport.CreateDocument();
                return;
            }
            PayablesDetailsReport payablesDetailsReport = _report as PayablesDetailsReport;
            if (payablesDetailsReport != null)
            {
                payablesDetailsReport.SetData(_criteria, _reportData);
                payablesDetailsReport.CreateDocument();
                return;
            }
            PayablesSummaryReport payablesSummaryReport = _report as PayablesSummaryReport;
            if (payablesSummaryReport != null)
            {
                // Only the summary report receives the data wrapped in UIDisbursementsReportData;
                // the other reports take the service result as is.
                payablesSummaryReport.SetData(_criteria, new UIDisbursementsReportData(_reportData));
                payablesSummaryReport.CreateDocument();
                return;
            }
            // If the report matches none of the four types, nothing is bound or rendered.
            DisbursementActionReport disbursementActionReport = _report as DisbursementActionReport;
            if (disbursementActionReport != null)
            {
                disbursementActionReport.SetData(_criteria, _reportData);
                disbursementActionReport.CreateDocument();
            }
        }

        public override object Report
        {
            get { return _report; }
        }
    }
}
