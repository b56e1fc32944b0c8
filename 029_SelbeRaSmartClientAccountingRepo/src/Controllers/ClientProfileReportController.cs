/*
 * Runs the client profile report through the controller steps. The parameter view is created
 * lazily, criteria are taken after validation, and Execute fetches data from the accounting
 * service. DisplayReport passes both the criteria and the data to the report before generating its
 * document.
 */
using System.Threading;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using Microsoft.Practices.CompositeUI;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
	public class ClientProfileReportController : XtraReportController
	{
		[ServiceDependency]
		public IEntityTranslatorService EntityTranslatorService { get; set; }

		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }

		private Views.ClientProfileReportParameterView _view;
		private ClientProfileReport _report;
		private ClientProfileReportCriteria _criteria;
		private ClientProfileReportData _data;

		public override object ParameterView
		{
			get { return _view ?? (_view = WorkItem.SmartParts.AddNew<Views.ClientProfileReportParameterView>()); }
		}

		public override void ConstructReport(ReportContext context)
		{
			_report = ConstructReport<ClientProfileReport>(ReportInfo.ReportName);
		}

		public override object Report
		{
			get { return _report; }
		}

		public override bool PrepareCriteria(ReportContext context)
		{
			// Both a missing view and failed validation return false, and _criteria then keeps its
			// previous value.
			if (_view != null)
			{
				if (!_view.ValidateChildren())
				{
					return false;
				}
				_criteria = _view.GetCriteria();
				return true;
			}
			return false;
		}

		public override void Execute(ReportContext context, CancellationToken cancellationToken)
		{
			// The service result is stored as returned, with no UI wrapper and no filtering.
			_data = AccountingService.GetClientProfileReportData(_criteria);
		}

		public override void DisplayReport(ReportContext context)
		{
			// This report takes the criteria as well as the data; both come from the last
			// PrepareCriteria and Execute.
			_report.SetData(_criteria, _data);
			_report.CreateDocument();
		}
	}
}
