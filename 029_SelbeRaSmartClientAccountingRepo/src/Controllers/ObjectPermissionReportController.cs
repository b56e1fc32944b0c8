/*
 * Runs an object-permission report in steps that share the controller's fields. PrepareCriteria
 * copies validated criteria from the parameter view into _criteria. Execute sends _criteria to the
 * accounting service and keeps the result in _reportData. DisplayReport binds _reportData to the
 * report built by ConstructReport and renders it. The steps must run in that order, since each
 * reads a field that an earlier step fills.
 */
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Accounting.Interface.DataTypes;
using SelbeRa.SmartClient.Accounting.Report.Views;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class ObjectPermissionReportController : XtraReportController
    {
        private ObjectPermissionReportParameterView _view;
        private ObjectPermissionReport _report = null;
        private ObjectPermissionReportData _reportData = null;
        private ObjectPermissionReportCriteria _criteria = null;

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        public override object ParameterView
        {
            get
            {
                // The view is created and registered with the work item's smart parts only on
                // first access, and later reads return the same instance.
                if (_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<ObjectPermissionReportParameterView>();
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<ObjectPermissionReport>(this.ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // Returns false without touching _criteria when the view was never requested or a
            // child control fails validation, so criteria from an earlier run stay in place.
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void Execute(ReportContext context, System.Threading.CancellationToken token)
        {
            _reportData = AccountingService.GetObjectPermissionReportData(_criteria);
        }

        public override void DisplayReport(ReportContext context)
        {
            _report.SetData(_reportData);
            _report.CreateDocument();
        }

        public override object Report
        {
            get { return _report; }
        }
    }

}
