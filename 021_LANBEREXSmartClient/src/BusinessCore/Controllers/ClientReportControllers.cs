/*
 * Two report controllers that follow the same sequence of overrides. ParameterView creates the
 * criteria view on first use. ConstructReport builds the report from its key. PrepareCriteria
 * validates the view and captures its criteria. Execute fetches the data from
 * IBusinessCoreService. DisplayReport gives that data to the report and renders it. State passes
 * between steps only through the private fields, so each step relies on the earlier ones having
 * run: Execute needs _criteria, and DisplayReport needs both _report and _reportData.
 */
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.BusinessCore.Reports;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.BusinessCore.Controllers
{
    /// <summary>
    /// Runs the Client List report: its criteria from the parameter view, the clients and their
    /// matters from the business-core service.
    /// </summary>
    public class ClientListReportController : XtraReportController
    {
        ClientListReportParameterView _view;
        ClientListReport _report;
        ClientListReportCriteria _criteria;
        ClientReportData _reportData;

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        public override object ParameterView
        {
            // The view is added to the WorkItem once; later reads return the same instance, so the
            // criteria already entered are kept.
            get { return _view ?? (_view = WorkItem.SmartParts.AddNew<ClientListReportParameterView>()); }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<ClientListReport>("report://SelbeRa/BusinessCore/ClientListReport", context);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // Returns false both when the parameter view was never requested and when any child
            // control fails validation; in either case _criteria keeps its previous value.
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            // Only stores the service result, using the criteria from the last successful
            // PrepareCriteria; nothing is shown until DisplayReport.
            _reportData = BusinessCoreService.GetClientListReportData(_criteria);
        }

        public override void DisplayReport(ReportContext context)
        {
            _report.SetData(_reportData);
            // CreateDocument comes after SetData, so the rendered pages use the newly set data.
            _report.CreateDocument();
        }

        public override object Report
        {
            get { return _report; }
        }
    }

    /// <summary>
    /// Runs the Clients &amp; Matters Audit report: the audit log's client and matter changes for
    /// the criteria of the parameter view.
    /// </summary>
    public class ClientMatterAuditReportController : XtraReportController
    {
        ClientMatterAuditReportParameterView _view;
        ClientMatterAuditReport _report;
        AuditEntryCriteria _criteria;
        AuditEntryData _reportData;

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        public override object ParameterView
        {
            // Created once per controller, like the client list's view, so later reads keep the
            // entered audit criteria.
            get { return _view ?? (_view = WorkItem.SmartParts.AddNew<ClientMatterAuditReportParameterView>()); }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<ClientMatterAuditReport>("ClientMatterAuditReport", context);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // As in the client list controller, a missing or invalid view returns false and leaves
            // the previous criteria in place.
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            // Fetches the audit log entries matching the captured criteria; DisplayReport binds
            // them.
            _reportData = BusinessCoreService.FindAuditLogEntries(_criteria);
        }

        public override void DisplayReport(ReportContext context)
        {
            _report.SetData(_reportData);
            // Renders only after the entries are set, so the document shows this run's results.
            _report.CreateDocument();
        }

        public override object Report
        {
            get { return _report; }
        }
    }
}
