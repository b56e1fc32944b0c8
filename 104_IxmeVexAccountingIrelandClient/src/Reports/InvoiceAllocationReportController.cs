/*
 * Controls the invoice allocation report through the same step pattern, with state carried between
 * calls in private fields. Its parameter view yields a matter and the chosen invoices. Execute
 * sends them to the Irish accounting service, which the CompositeUI builder injects through the
 * property at the end. DisplayReport then loads the resulting breakdown into the report built by
 * ConstructReport.
 */
using System.Threading;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using IxmeVex.Accounting.Ireland.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// Runs the invoice allocation report that the module registers: the matter and its invoices chosen in the
    /// parameter view, their fee earners' shares from the Irish accounting service.
    /// </summary>
    public class InvoiceAllocationReportController : XtraReportController
    {
        private InvoiceAllocationReportParameterView _view;
        private InvoiceAllocationReport _report;
        private InvoiceAllocationReportCriteria _criteria;
        private InvoiceAllocationBreakdownReportData _data;

        public override object ParameterView
        {
            get { return _view ?? (_view = WorkItem.SmartParts.AddNew<InvoiceAllocationReportParameterView>()); }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<InvoiceAllocationReport>(ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // The view's GetCriteria reads the matter without a null check, so validation must
            // pass before it is called.
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            // Uses whatever _criteria holds, so without a successful PrepareCriteria the service
            // receives null.
            _data = IrishAccountingService.GetInvoiceAllocationReport(_criteria);
        }

        public override void DisplayReport(ReportContext context)
        {
            // Needs _report from ConstructReport and _data from Execute; either one missing gives
            // a NullReferenceException here.
            _report.SetData(_data);
            _report.CreateDocument();
        }

        public override object Report
        {
            get { return _report; }
        }

        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }
    }
}
