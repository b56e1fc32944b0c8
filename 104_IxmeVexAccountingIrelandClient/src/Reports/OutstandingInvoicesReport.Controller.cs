using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using IxmeVex.Accounting.Ireland.Interface.Services;
using System.Threading;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// Controller for the outstanding invoices report. It gets the criteria from the parameter view
    /// and fetches the report data in one service call.
    /// </summary>
    public class OutstandingInvoicesReportController : XtraReportController
    {
        private OutstandingReportParameterView _view;

        private OustandingInvoicesReport _report;

        private InvoiceLedgerReportCriteria _criteria;

        private OutstandingInvoicesReportData _data;

        /// <summary>
        /// Gets the parameter view. This smartpart is added to the Report Viewer.
        /// It is also also used to properly dispose the smart parts after the report is done processing.
        /// </summary>
        public override object ParameterView
        {
            get
            {
                // Created once and registered in the WorkItem's smart parts, so later reads return
                // the same view.
                if (_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<OutstandingReportParameterView>();
                }
                return _view;
            }
        }

        /// <summary>
        /// Create a new report.
        /// </summary>
        /// <param name="context"></param>
        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<OustandingInvoicesReport>(ReportInfo.ReportName);
        }

        /// <summary>
        /// Ask the user for the criteria (e.g. date range, resource) used for the report.
        /// </summary>
        /// <param name="context">report context</param>
        /// <returns>
        /// true if user selected valid input, false if user cancels (This will cancel the report and no data will be retried.)
        /// </returns>
        public override bool PrepareCriteria(ReportContext context)
        {
            // Returns false if the view was never requested or validation fails, so Execute is not
            // run.
            if (_view != null && _view.ValidateChildren())
            {
                // Construct a criteria object using the input data.
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Method to report the retrieved data.
        /// </summary>
        /// <param name="context">report context</param>
        public override void DisplayReport(ReportContext context)
        {
            // Passes whatever Execute stored; the report does no fetching of its own.
            _report.SetData(_data);
            _report.CreateDocument();
        }

        /// <summary>
        /// Do the work of retrieving data for the report.  This method is executed asynchronously.
        /// </summary>
        /// <param name="context">report context</param>
        /// <param name="cancellationToken">
        /// The token to monitor for cancellation requests. If user canceled the operation, IsCancellationRequested will be true.
        /// You should be using this.IsCancellationRequested to determine whether to stop the operation.
        /// </param>
        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            // The criteria come from PrepareCriteria and hold a single as-at date, not a range.
            _data = IrishAccountingService.GetOutstandingInvoiceReport(_criteria);
        }

        /// <summary>
        /// Return the report that is showing the data. (This report is the root object in the report viewer.)
        /// </summary>
        /// <value>report to be the root view</value>
        public override object Report
        {
            get { return _report; }
        }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        /// <summary>
        /// Gets or sets the accountingService.
        /// </summary>
        /// <value>service for getting accounting data, set by CAB</value>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        /// <summary>
        /// Gets or sets the irishAccountingService.
        /// </summary>
        /// <value>service for getting irish-specific accounting data, set by CAB</value>
        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }
    }
}
