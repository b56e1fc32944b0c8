/*
 * Drives the invoice list report: it lazily creates the parameter view, turns the view's criteria
 * into service criteria, fetches the data from the accounting service and renders it into the
 * report. State passes between the steps through fields, so the calls must come in the order
 * ConstructReport, PrepareCriteria, Execute, DisplayReport. PrepareCriteria writes to the report
 * that ConstructReport built, and DisplayReport reads what Execute fetched.
 */
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using Microsoft.Practices.CompositeUI;
using System.Threading;
using DevExpress.XtraReports.UI;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using SelbeRa.SmartClient.Accounting.Report.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Infrastructure.Interface.Services;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class InvoiceListReportController : XtraReportController
    {
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        private InvoiceListReportParameterView _view = null;
        private InvoiceListReport _report;
        private LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports.InvoiceReportData _data = null;
        private LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports.InvoiceReportCriteria _serviceCriteria = null;

        public override object ParameterView
        {
            get
            {
                if (_view == null)
                {
                    // Created on first access and registered with the work item's smart parts;
                    // later reads return the same view.
                    _view = WorkItem.SmartParts.AddNew<InvoiceListReportParameterView>();
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {           
            _report = this.ConstructReport<InvoiceListReport>(this.ReportInfo.ReportName);
        }

        /// <summary>
        /// Returns false, leaving the earlier service criteria untouched, when the view has not
        /// been created yet or fails validation.
        /// </summary>
        public override bool PrepareCriteria(ReportContext context)
        {
            if (_view != null && _view.ValidateChildren())
            {
                var criteria = _view.GetCriteria();
                _serviceCriteria = criteria.GetServiceCriteria();
                // Grouping is taken from the view's criteria, not from the service criteria. It is
                // set on the report before any data arrives, which is why ConstructReport must
                // already have run.
                this._report.GroupBy = criteria.GroupMode;                
                return true;
            }
            return false;
        }

        public override void DisplayReport(ReportContext context)
        {
            _report.SetData(_serviceCriteria, _data);
            _report.CreateDocument();
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            _data = this.AccountingService.GetInvoiceListReport(_serviceCriteria);
        }

        public override object Report
        {
            get
            {
                return _report;
            }
        }
    }
}
