/*
 * Runs the budgets overview report. The parameter view is created lazily, and PrepareCriteria
 * copies its criteria once the controls validate. Execute passes those criteria unchanged to the
 * accounting service, and DisplayReport binds the result to the report from ConstructReport and
 * generates its document.
 */
using System.Threading;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using Microsoft.Practices.CompositeUI;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
	public class BudgetsOverviewReportController : XtraReportController
	{
		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }

		private BudgetsOverviewReportParameterView _view;
		private BudgetsOverviewReport _report;
		private BudgetsOverviewReportData _reportData;
		private BudgetsOverviewReportCriteria _criteria;

		public override object ParameterView
		{
			get 
			{
				if (_view == null)
				{
					_view = WorkItem.SmartParts.AddNew<BudgetsOverviewReportParameterView>();
				}
				return _view;
			}
		}

		public override void ConstructReport(ReportContext context)
		{
			// The report is looked up by the name held in ReportInfo.
			_report = ConstructReport<BudgetsOverviewReport>(ReportInfo.ReportName);
		}

		public override bool PrepareCriteria(ReportContext context)
		{
			// A null view, meaning ParameterView was never read, or failed validation both return
			// false and keep the previous criteria.
			if (_view != null && _view.ValidateChildren())
			{
				_criteria = _view.GetCriteria();
				return true;
			}
			return false;
		}

		public override void Execute(ReportContext context, CancellationToken cancellationToken)
		{
			_reportData = AccountingService.GetBudgetsOverviewReport(_criteria);
		}

		public override void DisplayReport(ReportContext context)
		{
			_report.SetData(_reportData);
			// SetData runs first so the generated document uses the data from the latest Execute.
			_report.CreateDocument();
		}

		public override object Report
		{
			get { return _report; }
		}
	}
}
