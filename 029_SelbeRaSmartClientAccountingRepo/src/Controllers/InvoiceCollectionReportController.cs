/*
 * Produces the invoice collection report from invoice ledger data, using the same parameter form
 * as the issued invoice report. The form is created once. PrepareCriteria reads validated criteria
 * and immediately applies their grouping to the report. Execute fetches the ledger data and wraps
 * it for the UI, and DisplayReport hands the wrapped data to the report and builds its pages.
 * Because PrepareCriteria writes to the report, ConstructReport must run before it.
 */
using System.Windows.Forms;

using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;

using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;

using LANBEREX.WebService.ServiceContracts;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using SelbeRa.SmartClient.Accounting.Report.Views;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class InvoiceCollectionReportController : XtraReportController
    {
        /// <summary>
        /// Uses the issued invoice parameter form because both reports take the same invoice ledger
        /// criteria.
        /// </summary>
        private InvoiceIssuedReportParameterView _view;
        private InvoiceCollectionReport _report;
        private UIInvoiceLedgerReportData _data;
        private InvoiceLedgerReportCriteria _criteria;

        public override object ParameterView
        {
            get
            {
                if (_view == null)
                {
                    // Created and registered with the work item only on the first read; later
                    // reads reuse it.
                    _view = this.WorkItem.SmartParts.AddNew<InvoiceIssuedReportParameterView>();
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = this.ConstructReport<InvoiceCollectionReport>(this.ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();

                // Sets the grouping on the report before any data is fetched. If ConstructReport
                // has not run, the report field is still null here.
                _report.GroupBy = _criteria.GroupBy;

                return true;
            }
            return false;
        }

        public override void DisplayReport(ReportContext context)
        {
            _report.SetData(this._data);
            // CreateDocument runs after SetData so the generated pages reflect the data just set.
            _report.CreateDocument();
        }

        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            // The ledger result is wrapped in a UI data object as soon as it arrives. Unlike the
            // issued report, the transaction types are left as the form set them.
            this._data = new UIInvoiceLedgerReportData(this.AccountingService.GetInvoiceLedgerReport(this._criteria));
        }

        public override object Report
        {
            get { return _report; }
        }

        #region web service access
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }
        #endregion

    }
}
