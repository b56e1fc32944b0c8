/*
 * Builds the balance sheet report. The parameter view is created on first read, and its criteria
 * are copied once its controls validate. Execute fetches balance sheet data from the accounting
 * service and can strip accounts that are zero in the period and in every comparison period. It
 * then wraps the data with display values taken from the criteria. Execute needs _criteria from
 * PrepareCriteria, and DisplayReport needs _report from ConstructReport and _reportData from
 * Execute.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Threading;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using SelbeRa.SmartClient.Accounting.Report.Views;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
	public class BalanceSheetReportController : XtraReportController
	{
		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }

		private BalanceSheetReportParameterView _view;
		/// <summary>
		/// Set by Execute; holds the filtered service data together with the criteria values the
		/// report displays.
		/// </summary>
		private UIBalanceSheetReportData _reportData;
		private SFPoReportCriteria _criteria;
		private BalanceSheetReport _report;

		public override object ParameterView
		{
			get 
			{
				if (_view == null)
				{
					_view = WorkItem.SmartParts.AddNew<BalanceSheetReportParameterView>();
				}
				return _view;
			}
		}

		public override void ConstructReport(ReportContext context)
		{
			 _report = ConstructReport<BalanceSheetReport>("report://Accounting/BalanceSheetReport");
		}

		public override bool PrepareCriteria(ReportContext context)
		{
			// A view that was never created through ParameterView, or one that fails validation,
			// returns false and leaves the earlier _criteria in place.
			if (_view != null && _view.ValidateChildren())
			{
				_criteria = _view.GetCriteria();
				return true;
			}
			return false;
		}

		public override void Execute(ReportContext context, CancellationToken token)
		{
			BalanceSheetReportData data = AccountingService.GetBalanceSheetReport(_criteria);
			if (_criteria.HideZeroBalanceWithoutBudget)
			{
				// An account qualifies when its own PeriodAmount is zero and, in each comparison
				// period, every row with the same AccountID is zero. An account with no rows in a
				// comparison period passes that period, and with no comparison periods only its
				// own amount counts. ToDictionary needs each qualifying AccountID to appear once,
				// or it throws.
				Dictionary<long?, GLAccountSummaryData>.KeyCollection accountIDs = data.GetAllRows().Where(a => a.PeriodAmount == 0
					&& data.ComparisonPeriods.All(cp => cp.ComparisonData.GetAllRows().Where(b => b.AccountID == a.AccountID).All(b => b.PeriodAmount == 0)))
					.ToDictionary(c => c.AccountID).Keys;
				// Every pass filters all three sections, so a zero account is removed from
				// whichever of assets, liabilities or equities holds it.
				foreach (long zeroId in accountIDs)
				{
					data.Assets = data.Assets.Where(a => a.AccountID != zeroId).ToArray();
					data.Liabilities = data.Liabilities.Where(a => a.AccountID != zeroId).ToArray();
					data.Equities = data.Equities.Where(a => a.AccountID != zeroId).ToArray();
				}
			}

			_reportData = new UIBalanceSheetReportData(data)
				{
					ComparisonPointInTime = _criteria.ComparisonPointInTime,
					ExcludeClosingEntriesAfter = _criteria.ExcludeClosingEntriesAfter,
                    CostCentresNames = _criteria.CostCentresNames,
                    DivisionNames = _criteria.DivisionsNames
				};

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
