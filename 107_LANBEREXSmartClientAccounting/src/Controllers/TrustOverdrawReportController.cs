using System.Threading;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Accounting.Views.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface.Services;
using DevExpress.XtraReports.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
	public class TrustOverdrawReportController : XtraReportController
	{
		TrustOverdrawReportParameterView _view;
		TrustOverdrawReport _report;
		TrustOverdrawReportCriteria _criteria;
		TrustOverdrawReportData _reportData;
		public override object ParameterView
		{
			get
			{
				if (_view == null)
					_view = WorkItem.SmartParts.AddNew<TrustOverdrawReportParameterView>();
				return _view;
			}
		}

		public override void ConstructReport(ReportContext context)
		{
			_report = this.ConstructReport<TrustOverdrawReport>("report://Accounting/TrustOverdrawReport");
		}

		public override object Report
		{
			get { return _report; }
		}

		public override bool PrepareCriteria(ReportContext context)
		{
			if (this._view != null && this._view.ValidateChildren())
			{
				_criteria = this._view.GetCriteria();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Runs after PrepareCriteria has stored the criteria; the header change and the data call
		/// must agree on the combined setting.
		/// </summary>
		public override void Execute(ReportContext context, CancellationToken cancellationToken)
		{
			// The setting is read from the configuration service on each access, so the header and
			// the data call make two separate lookups.
			if (CombinedLedgerViewConfig)
				/*
				 * Requirement changed after we plain to go with better classification
				 * on trust ledger code, where we only support combined balance
				 * in /TrustLedgerOverdraw report but not here.
				 * 
				 * However, as the main issue came back for this report
				 * usage, we decide to support it as a quick and dirt solution for now
				 * becauase we still need to get this function to work properly 
				 * before we can move on with others.
				 */
				(this._report.FindControl("xrTableCell11", true) as XRTableCell).Text = "Combined Balance";
			this._reportData = (CombinedLedgerViewConfig) ? AccountingService.GetTrustOverdrawReportCombinedBalance(_criteria) : AccountingService.GetTrustOverdrawReport(_criteria);
		}

		public override void DisplayReport(ReportContext context)
		{
			this._report.SetData(_reportData);
			this._report.CreateDocument();
		}

		private bool CombinedLedgerViewConfig
		{
			get
			{
				// With no global setting stored, this falls back to false. A stored value that is
				// not "true" or "false" makes bool.Parse throw.
				ConfigurationSetting object1 = ConfigurationService.GetConfig(
					ConfigScopeType.Global,
					"config://SelbeRa/Accounting/CombinedLedgerViewConfig",
					"Global",
					null
					);
				if (object1 == null)
					return false;
				else
					return bool.Parse(object1.ConfigData);
			}
		}

		[ServiceDependency]
		public IConfigurationService ConfigurationService { get; set; }

		[ServiceDependency]
		public IEntityTranslatorService EntityTranslatorService { get; set; }

		/// <summary>
		/// Accounting service.
		/// </summary>
		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }
	}
}
