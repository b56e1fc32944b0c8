/*
 * Drives an audit-trail report that uses a journal parameter view for input: the view supplies
 * validated criteria, Execute loads the matching transactions and all cost centres, and
 * DisplayReport turns them into formatted transactions with account and cost centre names before
 * handing them to the report. The methods share state only through the private fields, so
 * ConstructReport, PrepareCriteria and Execute must all run before DisplayReport.
 */
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Reports;
using IxmeVex.Accounting.Ireland.Interface.Services;
using AccountingResources = SelbeRa.Accounting.Resources;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
	public class OutsourceAuditTrailReportController : XtraReportController
	{
		#region Public Implementations

		[ServiceDependency]
		public IEntityTranslatorService EntityTranslatorService { get; set; }

		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }

		[ServiceDependency]
		public IIrishAccountingService IrishAccountingService { get; set; }

		public override object ParameterView
		{
			get
			{
				// The view is created on first access and then reused, so PrepareCriteria reads
				// from the same view the user filled in.
				if (_view == null)
				{
					_view = WorkItem.SmartParts.AddNew<LANBEREX.SmartClient.Accounting.Report.Views.JournalReportParameterView>();
				}
				return _view;
			}
		}

		public override void ConstructReport(ReportContext context)
		{
			_report = ConstructReport<OutsourceAuditTrailReport>(ReportInfo.ReportName);
		}

		public override bool PrepareCriteria(ReportContext context)
		{
			// Returns false when the view was never requested or fails validation; _criteria then
			// keeps its earlier value, which is null at first.
			if (_view != null && _view.ValidateChildren())
			{
				_criteria = _view.GetCriteria();
				return true;
			}
			return false;
		}

		public override void DisplayReport(ReportContext context)
		{
			// The first journal supplies the header name; every journal found supplies the accounts
			// used for the entries below.
			var journals = _data.Journals.Select(ag => EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Journal>(ag)).ToList();
			var header = journals.FirstOrDefault();
			var txs = _data.Transactions.Select(ag => new FormattedTransaction(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Transaction>(ag))).ToList();
			txs.SelectMany(tx => tx.JournalEntries).ForEach(je =>
			{
				// Every entry's AccountID must match an account on one of those journals, or
				// FirstOrDefault yields null and reading Account throws.
				je.Account = new FormattedAccount(journals.SelectMany(j => j.JournalAccounts).FirstOrDefault(ja => ja.AccountID == je.AccountID).Account);
				// Entries without a cost centre, or whose ID is not among the loaded centres, keep
				// their existing CostCentreName.
				if (je.CostCentreID.HasValue)
				{
					string centreName;
					if (_costCentres.TryGetValue(je.CostCentreID.Value, out centreName))
					{
						je.CostCentreName = centreName;
					}
				}
			});
			// With no journals the header name is null; the date range comes straight from the
			// criteria's two entry date bounds.
			_report.SetData(new JournalReportParameter { JournalName = header != null ? header.JournalName : null, FromDate = _criteria.EntryDateBound1, ToDate = _criteria.EntryDateBound2 }, txs);
		}

		public override void Execute(ReportContext context, CancellationToken cancellationToken)
		{
			// The result stays in _data for DisplayReport, which reads its Journals and
			// Transactions.
			_data = AccountingService.FindTransactions(_criteria, new PageInfo());
			var centres = AccountingService.FindCostCentres(new CostCentreCriteria());
			// Maps each cost centre ID to its name for the lookups in DisplayReport; ToDictionary
			// throws if two centres share an ID.
			_costCentres = centres.ToDictionary(cc => cc.CostCenterID, cc => cc.Name);
		}

		#endregion Public Implementations

		#region Private Implementatiohns

		/// <summary>
		/// Null until ConstructReport has run.
		/// </summary>
		public override object Report { get { return _report; } }

		#endregion Private Implementatiohns

		#region Private Fields

		private LANBEREX.SmartClient.Accounting.Report.Views.JournalReportParameterView _view;
		private OutsourceAuditTrailReport _report;
		private JournalTransactionsAggregate _data;
		private TransactionCriteria _criteria;
		private IDictionary<long, string> _costCentres;

		#endregion Private Fields
	} // end OutsourceAuditTrailReportController
}
