/*
 * Runs the referrer report. The view is created on first read, and criteria are taken after
 * validation. Execute fetches the report data, labels it with the grouping's display name and
 * drops rows that are zero after rounding. DisplayReport sets the report's grouping and binds the
 * data, so it needs both PrepareCriteria and Execute to have run first.
 */
using System.Linq;
using System.Threading;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using SelbeRa.SmartClient.Accounting.Report.Views;
using Microsoft.Practices.CompositeUI;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
	public class ReferrerReportController : XtraReportController
	{
		[ServiceDependency]
		public IEntityTranslatorService EntityTranslatorService { get; set; }

		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }

		private ReferrerReportParameterView _view;
		private ReferrerReport _report;
		private ReferrerReportCriteria criteria;
		private ReferrerReportData data;

		public override object ParameterView
		{
			get { return _view ?? (_view = WorkItem.SmartParts.AddNew<ReferrerReportParameterView>()); }
		}

		public override void ConstructReport(ReportContext context)
		{
			_report = ConstructReport<ReferrerReport>(ReportInfo.ReportName);
		}

		public override bool PrepareCriteria(ReportContext context)
		{
			// A missing or invalid view returns false and leaves the earlier criteria in place.
			if (_view != null && _view.ValidateChildren())
			{
				criteria = _view.GetCriteria();
				return true;
			}
			return false;
		}

		public override void Execute(ReportContext context, CancellationToken cancellationToken)
		{
			data = AccountingService.GetReferrerReport(criteria);
			// The display name of the selected grouping is stored on the data as its grouping
			// label.
			data.GroupByDescription = criteria.Grouping.GetDisplayName();
			// A row is kept when any of ChargeableAmount, Fees or Collection is nonzero at two
			// decimals. decimal.Round uses banker's rounding, so a Fees of 0.004 or 0.005 rounds
			// to 0.00, and with the other two also zero that row is dropped, while 0.006 keeps it.
			data.Rows = data.Rows.Where(r => (decimal.Round(r.ChargeableAmount, 2) != decimal.Zero ||
					decimal.Round(r.Fees, 2) != decimal.Zero ||
					decimal.Round(r.Collection, 2) != decimal.Zero)).ToList();
		}

		public override void DisplayReport(ReportContext context)
		{
			// The grouping comes from the same criteria that labelled the data in Execute, so the
			// report's grouping and the data's label match.
			_report.Grouping = criteria.Grouping;
			_report.SetData(data);
		}

		public override object Report
		{
			get { return _report; }
		}
	}
}
