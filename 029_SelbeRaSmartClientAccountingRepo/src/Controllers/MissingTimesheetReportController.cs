/*
 * Runs the missing timesheet report. The parameter view, created on first access, supplies
 * criteria, Execute asks the accounting service for the matching report data, and DisplayReport
 * binds it and builds the document. The steps share state through _criteria and _reportData, so
 * Execute depends on a successful PrepareCriteria and DisplayReport on a completed Execute.
 */
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using SelbeRa.SmartClient.Accounting.Report.Views;
using Microsoft.Practices.CompositeUI;
using System.Threading;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class MissingTimesheetReportController : XtraReportController
    {
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }
        [ServiceDependency]
        public LANBEREX.WebService.ServiceContracts.IAccountingService AccountingService { get; set; }

        MissingTimesheetReportParameterView _view = null;
        MissingTimesheetReport _report;
        MissingTimesheetReportCriteria _criteria;
        MissingTimesheetReportData _reportData;
        public override object ParameterView
        {
            get
            {
                if (_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<MissingTimesheetReportParameterView>();
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = this.ConstructReport<MissingTimesheetReport>(this.ReportInfo.ReportName);
        }

        /// <summary>
        /// Returns false and keeps the previous criteria when the view hasn't been created or fails
        /// validation.
        /// </summary>
        public override bool PrepareCriteria(ReportContext context)
        {
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            _reportData = AccountingService.GetMissingTimesheetReport(_criteria);
        }

        public override void DisplayReport(ReportContext context)
        {
            // Binding comes first so that CreateDocument generates the document from this data.
            _report.SetData(_reportData);
            _report.CreateDocument();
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
