/*
 * Drives a draft-invoices report: a lazily created parameter view supplies criteria, the Irish
 * accounting service fetches matching data, and the constructed report renders it. The steps share
 * state through private fields, so PrepareCriteria must succeed before Execute, and both
 * ConstructReport and Execute must run before DisplayReport.
 */
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using System.Threading;
using LANBEREX.Infrastructure.Interface.Services;
using IxmeVex.Accounting.Ireland.Interface.Services;
using IxmeVex.Accounting.Ireland.Client.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
	public class DraftInvoicesReportController : XtraReportController
	{
		#region Private Members
		private DraftInvoiceReportParameterView _view;
		private DraftInvoicesReport _report;
		private DraftInvoiceReportData _data;
		private DraftInvoiceReportCriteria _criteria;
		#endregion

		#region Services
		[ServiceDependency]
		public IEntityTranslatorService EntityTranslatorService { get; set; }
		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }
		[ServiceDependency]
		public IIrishAccountingService IrishAccountingService { get; set; }
		#endregion

		#region Overrides
		public override object ParameterView
		{
			get
			{
				// Created once on first access and reused, so later criteria come from the same
				// view instance.
				if (_view == null)
					_view = WorkItem.SmartParts.AddNew<DraftInvoiceReportParameterView>();
				return _view;
			}
		}
		
		public override void ConstructReport(ReportContext context)
		{
			_report = ConstructReport<DraftInvoicesReport>(ReportInfo.ReportName);
		}
		
		public override bool PrepareCriteria(ReportContext context)
		{
			// Fails when the view was never requested or validation fails; _criteria then keeps
			// its earlier value, which is null on a first run.
			if (_view != null && _view.ValidateChildren())
			{
				_criteria = _view.GetCriteria();
				return true;
			}
			return false;
		}
		
		public override void DisplayReport(ReportContext context)
		{
			_report.SetData(_data);
			_report.CreateDocument();
		}
		
		public override void Execute(ReportContext context, CancellationToken cancellationToken)
		{
			// The cancellation token is not passed on, so this fetch runs to completion.
			_data = IrishAccountingService.GetDraftInvoicesReport(_criteria);
		}
		
		public override object Report
		{
			get { return _report; }
		}
		#endregion
	}
}
