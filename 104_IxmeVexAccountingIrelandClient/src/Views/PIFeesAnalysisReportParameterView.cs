/*
 * Collects the inputs for a fees analysis report. OnLoad fills the journal and division lookups
 * from the injected services, sets a default invoice date range and lists the group-by choices.
 * GetCriteria then reads the controls back into a PIFeesAnalysisReportCriteria, so it expects
 * OnLoad to have run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Library;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI.SmartParts;
using CMS.Util;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;

namespace IxmeVex.Accounting.Ireland.Client.Views
{
	[SmartPart]
	public partial class PIFeesAnalysisReportParameterView : ReportParameterView
	{
		[Microsoft.Practices.CompositeUI.ServiceDependency]
		public IBusinessCoreService BusinessCoreService { get; set; }

		[Microsoft.Practices.CompositeUI.ServiceDependency]
		public IAccountingService AccountingService { get; set; }

		[Microsoft.Practices.CompositeUI.ServiceDependency]
		public IEntityTranslatorService EntityTranslatorService { get; set; }

		public PIFeesAnalysisReportParameterView()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			var journals = AccountingService.FindJournals()
				.Select(
					ja =>
						EntityTranslatorService.Translate<Journal>(ja))
				.ToList();

			// The one-element array adds a null entry at the top, which the lookup shows as
			// "(All)"; picking it makes GetCriteria send a null JournalID.
			journalBindingSource.DataSource = new Journal[1].Concat(journals).ToList();

			// The default range runs from the first of the current month to today, e.g. the 1st to
			// the 17th when today is the 17th.
			invoiceDateFromDateEdit.DateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			invoiceDateToDateEdit.DateTime = DateTime.Today;

			// The same leading null entry gives divisions an "(All)" choice.
			var divisions = new Division[1].Concat(BusinessCoreService.FindDivisions(null)).ToList();
			divisionBindingSource.DataSource = divisions;
		
			groupByComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			// The items are the enum descriptions, not the enum names, so GetCriteria maps the
			// chosen text back with GetEnum; hiding the text editor stops typed text that would
			// match no item.
			var itemArray = Enum.GetValues(typeof(PIFeesAnalysisReportGroupByType)).Cast<PIFeesAnalysisReportGroupByType>().Select(x => x.GetDescription()).ToList();
			groupByComboBoxEdit.Properties.Items.AddRange(itemArray);

			// Selecting the first item here means SelectedItem is already set when GetCriteria
			// runs.
			groupByComboBoxEdit.SelectedItem = groupByComboBoxEdit.Properties.Items[0];
		}

		public PIFeesAnalysisReportCriteria GetCriteria()
		{
			var division = this.divisionLookUpEdit.EditValue as Division;
			var journal = this.journalLookupEdit.EditValue as Journal;
			var groupByType = (PIFeesAnalysisReportGroupByType)(this.groupByComboBoxEdit.SelectedItem as string).GetEnum(typeof(PIFeesAnalysisReportGroupByType));

			var reportCriteria = new PIFeesAnalysisReportCriteria
			{
				DivisionID = division != null ? division.DivisionID : null,
				JournalID = journal != null ? journal.JournalID : null,
				Period = new Range<DateTime>(invoiceDateFromDateEdit.DateTime, invoiceDateToDateEdit.DateTime),
				GroupByType = groupByType,
			};

			return reportCriteria;
		}
	}
}
