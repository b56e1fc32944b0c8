/*
 * Runs the expenses summary report. The lazily created parameter view supplies validated criteria,
 * Execute passes them to GetExpenseSummaryReport, and DisplayReport wraps the raw result in
 * UIExpensesReportData before handing it to the report. The criteria are not passed to the report
 * itself; they are used only for the service call.
 */
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using SelbeRa.SmartClient.Accounting.Report.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using SelbeRa.SmartClient.Accounting.Report.Views;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class ExpensesSummaryReportController : XtraReportController
    {
        #region Data Members
        private ExpensesSummaryReportParameterView _view;
        private ExpensesSummaryReport _report;
        private ExpensesReportData data;

        //The criteria, taken from the view, which is sent to the core service for the data.
        private ExpenseReportCriteria _criteria;
        #endregion

        #region Properties

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        /// <summary>
        /// Created once through the work item on the first read, then reused.
        /// </summary>
        public override object ParameterView
        {
            get
            {
                if (null == _view)
                {
                    _view = WorkItem.SmartParts.AddNew<ExpensesSummaryReportParameterView>();
                }
                return _view;
            }
        }
        #endregion

        #region Methods

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<ExpensesSummaryReport>(ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // Returns false, and keeps the earlier criteria, if the view was never created or any
            // of its child controls fails validation.
            if (null != _view && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            // Replaces the previous run's data with the service result for the current criteria.
            data = AccountingService.GetExpenseSummaryReport(_criteria);
        }

        public override void DisplayReport(ReportContext context)
        {
            // The report receives the wrapped data only, not the raw service result and not the
            // criteria.
            var expensesReport = new UIExpensesReportData(data);
            _report.SetData(expensesReport);
        }

        public override object Report
        {
            get { return _report; }
        }

        #endregion
    }
}
