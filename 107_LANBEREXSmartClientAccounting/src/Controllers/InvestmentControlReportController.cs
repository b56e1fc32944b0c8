/*
 * Two report controllers share one parameter view type and one criteria type but fetch and present
 * different data. Each runs the same sequence: ParameterView creates the view on first access,
 * ConstructReport builds the report, PrepareCriteria copies validated criteria from the view,
 * Execute calls the accounting service, and DisplayReport hands the result to the report and
 * creates its document. The investment control controller reshapes the service result into a UI
 * data object with translated ledger entries. The listing controller forces the account type to
 * "Investment" and passes the service result through unchanged. DisplayReport reads _report,
 * _criteria and _reportData, so ConstructReport, PrepareCriteria and Execute must have run before
 * it.
 */
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Configurations;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface.Services;


namespace LANBEREX.SmartClient.Accounting.Controllers
{

	public class InvestmentControlReportController : XtraReportController
	{
		private ControlledMoneyListingReportParameterView _view;

		private InvestmentControlReport _report;

		private InvestmentControlReportData _reportData;

		private ControlledMoneyLedgersReportCriteria _criteria;

		public override object ParameterView
		{
			get
			{
				// The view is created once and reused; until this getter has been read, _view
				// stays null and PrepareCriteria returns false.
				if (_view == null)
				{
					_view = base.WorkItem.SmartParts.AddNew<ControlledMoneyListingReportParameterView>();
				}
				return _view;
			}
		}

		[ServiceDependency]
		public IEntityTranslatorService EntityTranslatorService { get; set; }

		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }

		public override void ConstructReport(ReportContext context)
		{
			_report = ConstructReport<InvestmentControlReport>(base.ReportInfo.ReportName);
		}

		public override bool PrepareCriteria(ReportContext context)
		{
			// If the view is missing or fails validation, false is returned and _criteria keeps
			// its previous value, so Execute would query with stale or null criteria.
			if (_view != null && _view.ValidateChildren())
			{
				_criteria = _view.GetCriteria();
				return true;
			}
			return false;
		}

		public override void Execute(ReportContext context, CancellationToken cancellationToken)
		{
			_reportData = AccountingService.GetInvestmentControlReportData(_criteria);
		}

		public override object Report
		{
			get
			{
				return _report;
			}
		}

		public override void DisplayReport(ReportContext context)
		{
			var reportData = new UIInvestmentControlReportData();

			// The period shown on the report comes straight from the criteria the user entered,
			// not from the service result.
			reportData.PeriodStart = _criteria.ActivityAfter;
			reportData.PeriodEnd = _criteria.PeriodEnding;

			// Each service ledger becomes one UI ledger. A null Transactions collection gives an
			// empty entry list rather than null. Each row is translated into a domain LedgerEntry
			// and then wrapped in a FormattedLedgerEntry.
			reportData.Ledgers = _reportData.Ledgers.Select(ld => new UIInvestmentControlLedgerData()
			{
				Ledger = ld,
				LedgerEntries = ld.Transactions == null ? new FormattedLedgerEntry[0].ToList() : ld.Transactions.Select(row => new FormattedLedgerEntry(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.LedgerEntry>(row))).ToList()
			}).ToList();

			reportData.TransactionLabels = _reportData.Labels;

			// The data is set before CreateDocument so that the document is generated from it.
			_report.SetData(reportData);
			_report.CreateDocument();
		}
	}

	public class InvestmentMoneyListingReportController : XtraReportController
	{
		private ControlledMoneyListingReportParameterView _view;

		private ControlledMoneyListingReport _report;

		private ControlledMoneyLedgersReportCriteria _criteria;

		private ControlledMoneyLedgersReportData _reportData;

		public override object ParameterView
		{
			get
			{
				if (_view == null)
				{
					_view = base.WorkItem.SmartParts.AddNew<ControlledMoneyListingReportParameterView>();
				}
				return _view;
			}
		}

		[ServiceDependency]
		public IEntityTranslatorService EntityTranslatorService { get; set; }

		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }

		public override void ConstructReport(ReportContext context)
		{
			_report = ConstructReport<ControlledMoneyListingReport>(base.ReportInfo.ReportName);
		}

		public override object Report
		{
			get
			{
				return _report;
			}
		}

		public override bool PrepareCriteria(ReportContext context)
		{
			if (_view != null && _view.ValidateChildren())
			{
				_criteria = _view.GetCriteria();
				// The account type is overwritten after reading from the view, so any value the
				// view set is replaced.
				_criteria.AccountType = "Investment";
				return true;
			}
			return false;
		}

		public override void Execute(ReportContext context, CancellationToken cancellationToken)
		{
			_reportData = AccountingService.GetControlledMoneyLedgersReport(_criteria);
		}

		public override void DisplayReport(ReportContext context)
		{
			_report.SetData(_reportData);
			_report.CreateDocument();
		}
	}
}
