/*
 * Drives a report of fees invoiced and written off, in the controller's usual steps: the parameter
 * view is created on request, validated and turned into criteria, the criteria go to the Irish
 * accounting service for data, and the data and criteria are bound to the report for rendering.
 * The steps share state through fields, so PrepareCriteria must run before Execute, and
 * ConstructReport and Execute before DisplayReport.
 */
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Accounting.Ireland.Interface;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using IxmeVex.Accounting.Ireland.Interface.Services;
using System.Threading;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class OutsourceFeesInvoicedWrittenOffReportController : XtraReportController
    {
        InvoiceIssuedReportParameterView _view;
        FeesInvoicedWrittenOffReport _report;
        FeesInvoicedWrittenOffReportData _data;
        FeesReceivedReportCriteria _criteria;


        public override object ParameterView
        {
            get
            {
                // The view is added to the work item's smart parts once, then reused on later
                // reads.
                if(_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<InvoiceIssuedReportParameterView>();
                }

                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = this.ConstructReport<FeesInvoicedWrittenOffReport>(this.ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // If the view was never requested, or its validation fails, no criteria are built and
            // false is returned.
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void DisplayReport(ReportContext context)
        {
            // A null report or data here means ConstructReport or Execute did not run first.
            _report.SetData(_data, _criteria);
           
            _report.CreateDocument();
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            // The result is held in a field for DisplayReport to bind.
            _data = IrishAccountingService.GetFeesInvoicedWrittenOffReport(_criteria);
        }

        public override object Report
        {
            get { return _report; }
        }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }


    
    }
}
