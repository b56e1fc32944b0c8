/*
 * Drives the fees-received report by pairing a lazily created parameter view with a report
 * instance. The host must read ParameterView before PrepareCriteria, or criteria are never taken
 * and preparation fails. Execute then fetches the report data and client labels using the stored
 * criteria. DisplayReport passes data, criteria, the view's grouping choice and labels to the
 * report built by ConstructReport.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using IxmeVex.Accounting.Ireland.Interface.Services;
using LANBEREX.WebService.ServiceContracts;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
	public class FeesReceivedReportController : XtraReportController
	{
		private InvoiceIssuedReportParameterView _view;
		private FeesReceivedReport _report;
		private FeesReceivedReportData _data;
		private FeesReceivedReportCriteria _criteria;
		private Dictionary<long, string> _clientLabels;

		public override object ParameterView
		{
			get
			{
				// The view is added to the work item's smart parts only once and reused by later
				// calls.
				if (_view == null)
				{
					_view = WorkItem.SmartParts.AddNew<InvoiceIssuedReportParameterView>();
				}
				return _view;
			}
		}

		public override void ConstructReport(ReportContext context)
		{
			_report = ConstructReport<FeesReceivedReport>(ReportInfo.ReportName);
		}

		public override bool PrepareCriteria(ReportContext context)
		{
			// When the view is missing or fails validation, _criteria keeps its previous value and
			// false is returned.
			if (_view != null && _view.ValidateChildren())
			{
				_criteria = _view.GetCriteria();
				return true;
			}
			return false;
		}

		public override void DisplayReport(ReportContext context)
		{
			// GroupBy is read from the view at display time rather than captured with the
			// criteria.
			_report.SetData(_data, _criteria, _view.GroupBy, _clientLabels);
			_report.CreateDocument();
		}

		public override void Execute(ReportContext context, CancellationToken cancellationToken)
		{
			_data = IrishAccountingService.GetFeesReceivedReport(_criteria);
			// Labels are reloaded on every execution, keyed by a long id.
			_clientLabels = IrishAccountingService.GetClientLabels();
		}

		public override object Report => _report;

		[ServiceDependency]
		public IEntityTranslatorService EntityTranslatorService { get; set; }
		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }
		[ServiceDependency]
		public IIrishAccountingService IrishAccountingService { get; set; }
	}
}
