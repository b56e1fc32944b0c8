/*
 * Produces the issued invoice report from invoice ledger data restricted to sales. PrepareCriteria
 * reads validated criteria from the form and applies their grouping to the already constructed
 * report. Execute limits the criteria to sale transactions, fetches the ledger, and wraps the
 * result for the UI. DisplayReport sets that data and builds the pages. Because the criteria and
 * data fields pass state between steps, ConstructReport, PrepareCriteria, Execute and
 * DisplayReport must run in that order.
 */
using System.Threading;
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
using Microsoft.Practices.CompositeUI.UIElements;


namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class InvoiceIssuedReportController : XtraReportController
    {
        private InvoiceIssuedReportParameterView _view;
        private InvoiceIssuedReport _report;
        private UIInvoiceLedgerReportData _data;
        private InvoiceLedgerReportCriteria _criteria;

        public override object ParameterView
        {
            get
            {
                if (_view == null)
                {
                    // Created once and added to the work item's smart parts; every later read
                    // returns this instance.
                    _view = this.WorkItem.SmartParts.AddNew<InvoiceIssuedReportParameterView>();
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = this.ConstructReport<InvoiceIssuedReport>(this.ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // A missing form or a failed child validation returns false and leaves both the
            // criteria and the report's grouping unchanged.
            if (_view != null && _view.ValidateChildren())
            {
                this._criteria = _view.GetCriteria();
                // Writing the grouping onto the report requires ConstructReport to have run first,
                // or the report field is null.
                _report.GroupBy = _criteria.GroupBy;

                return true;
            }
            return false;
        }

        public override void DisplayReport(ReportContext context)
        {
            this._report.SetData(this._data);
            // Pages are generated only after the new data is set, so the document matches the
            // latest fetch.
            this._report.CreateDocument();
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            // Replaces whatever transaction types the form supplied with Sale alone, changing the
            // stored criteria object itself. This is what makes this report list only sales,
            // although it shares its criteria type and service call with the collection report.
            this._criteria.TransactionTypes = new TransactionType[] { TransactionType.Sale };
            var results = this.AccountingService.GetInvoiceLedgerReport(this._criteria);

            // Wrapping happens here rather than at display time, so DisplayReport only passes the
            // prepared object to the report.
            this._data = new UIInvoiceLedgerReportData(results);
        }

        public override object Report
        {
            get { return this._report; }
        }

        #region web service access
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }
        #endregion

    }
}
