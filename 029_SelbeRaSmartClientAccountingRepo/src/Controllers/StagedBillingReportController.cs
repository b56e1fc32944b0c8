/*
 * Runs the staged billing report, whose request needs two criteria objects: a matter search
 * criteria and the report's own criteria. PrepareCriteria fills both from the parameter view in
 * one call. Execute passes them together to the accounting service, and DisplayReport binds the
 * returned data to the report from ConstructReport and renders it. Each step reads fields set by
 * an earlier one, so the order ConstructReport, PrepareCriteria, Execute, DisplayReport is
 * required.
 */
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using SelbeRa.SmartClient.Accounting.Report.Views;
using Microsoft.Practices.CompositeUI;


namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class StagedBillingReportController : XtraReportController
    {
        private StagedBillingReportParameterView _view;
        private StagedBillingReport _report = null;
        /// <summary>
        /// This matter filter is sent alongside _criteria, and both are set together, only in
        /// PrepareCriteria.
        /// </summary>
        private MatterSearchCriteria _matterCriteria = null;
        private StagedBillingReportCriteria _criteria = null;
        private StagedBillingReportData _reportData = null;

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        public override object ParameterView
        {
            get
            {
                if (_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<StagedBillingReportParameterView>();
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<StagedBillingReport>(ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            if (_view != null && _view.ValidateChildren())
            {
                // The view assigns both out parameters in a single call, so the two criteria come
                // from the same validated input.
                _view.GetCriteria(out _matterCriteria, out _criteria);
                return true;
            }
            // When the view is missing or invalid, neither field changes, and Execute would reuse
            // whatever values they held before.
            return false;
        }

        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            _reportData = AccountingService.GetStageBillingReport(_matterCriteria, _criteria);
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
