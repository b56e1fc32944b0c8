/*
 * Builds aged-creditors report criteria from a journal lookup, a group-by checkbox and an optional
 * as-at date. The constructor ties the checkbox to the date editor. OnLoad fills the lookup with
 * office journals after a leading null entry. GetCriteria maps the controls onto
 * AgedCreditorsReportCriteria, turning an unset or zero journal into null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Domain;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
	[SmartPart]
	public partial class AgedCreditorsReportParameterView : ReportParameterView
	{
		public AgedCreditorsReportParameterView()
		{
			InitializeComponent();

			// Writes Checked into the date editor's Enabled on each change, so the date can only
			// be edited while the box is ticked. The designer starts Enabled as false.
			creditorsAsAtCheckEdit.DataBindings.Add("Checked", creditorsAsAtDateEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			IList<FormattedJournal> journals = AccountingService.FindJournals(JournalType.Office)
                .Select(ja => new FormattedJournal(EntityTranslatorService.Translate<Journal>(ja)))
                .ToList();

			// Puts a null entry ahead of the journals, so two office journals give a three-entry
			// list.
			List<FormattedJournal> returnJournals = new FormattedJournal[] { null }.Concat(journals).ToList();

			journalsBindingSource.DataSource = returnJournals;

			journalLookUpEdit.EditValue = 0;
		}

		public override bool ValidateChildren()
		{
			ErrorProvider.ClearErrors();

			// Clears earlier errors and never blocks the report.
			return true;
		}

		public AgedCreditorsReportCriteria GetCriteria()
		{
			// Unchanged, EditValue is a boxed int 0. `as long?` yields null, this becomes 0, and
			// JournalID below becomes null.
			long journalID = journalLookUpEdit.EditValue as long? ?? 0;
			bool groupByAging = groupByAgingCheckEdit.Checked;

			return new AgedCreditorsReportCriteria()
			{
				JournalID = journalID != 0 ? journalID : null,
				CreditorsAsAt = creditorsAsAtCheckEdit.Checked ? creditorsAsAtDateEdit.DateTime : null,
				GroupByAgeing = groupByAging
			};
		}

		/// <summary>
		/// OnLoad dereferences AccountingService and EntityTranslatorService, so both must be
		/// injected before loading.
		/// </summary>
		[ServiceDependency]
		public IAccountingService AccountingService
		{ get; set; }

		[ServiceDependency]
		public IBusinessCoreClientService BusinessCoreService
		{ get; set; }

		[ServiceDependency]
		public IEntityTranslatorService EntityTranslatorService { get; set; }
	}
}
