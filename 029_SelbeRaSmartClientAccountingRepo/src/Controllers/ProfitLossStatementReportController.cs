/*
 * Runs the profit and loss statement. PrepareCriteria takes the view's criteria, and Execute
 * fetches the raw statement data from the accounting service with them. DisplayReport sets up the
 * report's column sets from the same criteria, then binds a UI data set built from the fetched
 * data. Criteria and data are kept in fields, so ConstructReport, PrepareCriteria and Execute must
 * all run before DisplayReport.
 */
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using SelbeRa.SmartClient.Accounting.Report.Views;
using LANBEREX.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class ProfitLossStatementReportController : XtraReportController
    {
        private ProfitLossStatementParameterView _view;
        private ProfitLossStatementReport _report = null;
        private ProfitLossStatementDataSet data = null;
        private ProfitLossStatementReportCriteria criteria = null;

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        public override object ParameterView
        {
            get
            {
                // Instead of using AddNew, the view is constructed here and then added to the work
                // item's smart parts, which happens once, on first access.
                if (_view == null)
                {
                    _view = new ProfitLossStatementParameterView();
                    WorkItem.SmartParts.Add(_view);
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<ProfitLossStatementReport>(this.ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            if (_view != null && _view.ValidateChildren())
            {
                criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void DisplayReport(ReportContext context)
        {
            // The second column set is shown only when a second period type was chosen. Each
            // period type is copied only when it has a value, so a missing one leaves the report's
            // existing setting.
            _report.ShowColumnSet2 = criteria.DataSet2PeriodType != null;
            if (criteria.DataSet1PeriodType != null)
                _report.ColumnSet1PeriodType = criteria.DataSet1PeriodType.Value;
            if (criteria.DataSet2PeriodType != null)
                _report.ColumnSet2PeriodType = criteria.DataSet2PeriodType.Value;

            // The depth, category-only and closing-entry options from the criteria go to this
            // wrapper together with the fetched data, and the report is bound to the wrapper
            // rather than to the service result itself.
            var set = new UIProfitLossStatementDataSet(data, criteria.ShowToDepth, criteria.ShowOnlyCategories, criteria.ExcludeClosingEntries);
            _report.SetData(set);
        }

        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            data = AccountingService.GetProfitLossStatementReport(criteria);
        }

        public override object Report
        {
            get { return _report; }
        }
    }
}
