/*
 * Runs the cashbook analysis report. ParameterView creates and registers the view on first read,
 * and PrepareCriteria takes its criteria after validation. Execute fetches the analysis from the
 * accounting service and wraps it in a UI data object, which DisplayReport binds to the report.
 */
using System.Threading;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.Views.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using Microsoft.Practices.CompositeUI;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
	public class CashbookAnalysisReportController : XtraReportController
	{
		[ServiceDependency]
		public IEntityTranslatorService EntityTranslatorService { get; set; }

		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }

		private CashbookAnalysisReportParameterView _view;
		private CashbookAnalysisReport _report;
		private CashbookAnalysisCriteria _criteria;
		private UICashbookAnalysisReportData _data;

		public override object ParameterView
		{
			// The null-coalescing assignment creates the view only once and returns that same
			// instance on later reads.
			get { return _view ?? (_view = WorkItem.SmartParts.AddNew<CashbookAnalysisReportParameterView>()); }
		}

		public override void ConstructReport(ReportContext context)
		{
			_report = ConstructReport<CashbookAnalysisReport>(ReportInfo.ReportName);
		}

		public override bool PrepareCriteria(ReportContext context)
		{
			// _view is used without a null check here, so ParameterView must have been read before
			// criteria are prepared.
			if (_view.ValidateChildren())
			{
				_criteria = _view.GetCriteria();
				return true;
			}
			return false;
		}

		public override void Execute(ReportContext context, CancellationToken cancellationToken)
		{
			// Uses the criteria from the last successful PrepareCriteria and replaces any earlier
			// result.
			_data = new UICashbookAnalysisReportData(AccountingService.GetCashbookAnalysisReport(_criteria));
		}

		public override object Report
		{
			get { return _report; }
		}

		public override void DisplayReport(ReportContext context)
		{
			// Before any Execute, _data is null and the report is left as it was.
			if (_data != null)
			{
				var report = _data;
				_report.SetData(report);
			}
		}
	}
}
