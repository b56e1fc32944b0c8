/*
 * Builds the parameter panel for the matter category performance report and turns the user's
 * choices into a MatterCategoryPerformanceReportCriteria. OnLoad pulls the accounting config,
 * journals, divisions, client labels, group-by and period options, and matter labels from the
 * injected services, then fills the editors. GetCriteria reads those editors back. The period
 * combo and the two date editors drive each other: choosing year-to-date fills in the dates, and
 * editing either date switches the combo to Custom. The config is fetched first in OnLoad because
 * the period handler reads it when the default period is set later in that method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts;
using SelbeRa.Accounting.Resources;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Views;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
	[SmartPart]
	public partial class MatterCategoryPerformanceReportParameterView : ReportParameterView
	{
		/// <summary>
		/// Null until OnLoad runs; only its FinancialYearStart month is used, to work out the
		/// year-to-date start.
		/// </summary>
		AccountingConfig config;
		public MatterCategoryPerformanceReportParameterView()
		{
			InitializeComponent();
		}

		List<Label> matterLabels;
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			config = AccountingService.GetAccountingConfig();

			IList<Journal> journals = AccountingService.FindJournals(default).Select(ja => EntityTranslatorService.Translate<Journal>(ja)).ToList();
			// The leading null entry lets the user choose no journal, which the editor shows with
			// its NullText.
			this.journalBindingSource.DataSource = new Journal[] { null }.Concat(journals).ToList();
			// As with journals, a null first entry stands for no division, and GetCriteria then
			// sends a null DivisionID.
			IList<Division> divisions = new Division[] { null }.Concat(BusinessCoreService.FindDivisions(null)).ToList();
			this.divisionBindingSource.DataSource = divisions;
			var clientLabels = AccountingService.FindLabels(new LabelCriteria { Type = (short)LANBEREX.Accounting.Interface.Constants.LabelType.Client }).ToList();
			// Tokens are sorted by name and carry the LabelID as their value, so the editor's
			// EditValue becomes a comma-separated list of IDs that GetCriteria parses.
			foreach (var cl in new DecoratedItemTrackingList<Label, UILabel>(clientLabels, entity => new UILabel(entity)).OrderBy(lb => lb.Name))
			{
				this.clientLabelsTokenEdit.Properties.Tokens.Add(new TokenEditToken(cl.Name, cl.LabelID));
			};

			IList<MatterCategoryPerformanceReportGroupByEnumInfo> MatterCategoryPerformanceReportGroupByEnumInfos = EnumUtils.ToBindingList<MatterCategoryPerformanceReportGroupBy, MatterCategoryPerformanceReportGroupByEnumInfo>();
			this.groupingComboBoxEdit.Properties.Items.Clear();
			this.groupingComboBoxEdit.Properties.Items.AddRange(MatterCategoryPerformanceReportGroupByEnumInfos.ToArray());
			this.groupingComboBoxEdit.EditValue = MatterCategoryPerformanceReportGroupByEnumInfos.FirstOrDefault(ei => ei.InternalValue == MatterCategoryPerformanceReportGroupBy.None);


			IList<MatterCategoryPerformanceReportPeriodTypeInfo> MatterCategoryPerformanceReportPeriodTypeInfos = EnumUtils.ToBindingList<MatterCategoryPerformanceReportPeriodType, MatterCategoryPerformanceReportPeriodTypeInfo>();
			this.rangeComboBoxEdit.Properties.Items.Clear();
			this.rangeComboBoxEdit.Properties.Items.AddRange(MatterCategoryPerformanceReportPeriodTypeInfos.ToArray());
			// Setting the default to YearToDate goes through
			// rangeComboBoxEdit_SelectedValueChanged, which also fills in the two dates.
			this.rangeComboBoxEdit.EditValue = MatterCategoryPerformanceReportPeriodTypeInfos.FirstOrDefault(ei => ei.InternalValue == MatterCategoryPerformanceReportPeriodType.YearToDate);

			var matterLabels = AccountingService.FindLabels(new LabelCriteria { Type = (short)LANBEREX.Accounting.Interface.Constants.LabelType.Matter }).ToList();
			this.matterLabelFilterUserControl1.BindMatterLabels(matterLabels);
		}

		[ServiceDependency]
		public IBusinessCoreService BusinessCoreService { get; set; }
		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }
		[ServiceDependency]
		public IEntityTranslatorService EntityTranslatorService { get; set; }

		public MatterCategoryPerformanceReportCriteria GetCriteria()
		{
			Division division = this.divisionLookUpEdit.EditValue as Division;

			MatterCategoryPerformanceReportGroupByEnumInfo matterCategoryPerformanceReportGroupByEnumInfo = (MatterCategoryPerformanceReportGroupByEnumInfo)this.groupingComboBoxEdit.SelectedItem;
			// When the selection has been cleared with the Delete button, grouping falls back to
			// None.
			MatterCategoryPerformanceReportGroupBy MatterCategoryPerformanceReportGroupBy = matterCategoryPerformanceReportGroupByEnumInfo == null ? MatterCategoryPerformanceReportGroupBy.None : matterCategoryPerformanceReportGroupByEnumInfo.InternalValue;

			var criteria = new MatterCategoryPerformanceReportCriteria();
			criteria.DivisionID = division?.DivisionID;
			criteria.Period = new Range<DateTime>(minDate.DateTime, maxDate.DateTime);
			// For example, "12,40" becomes [12, 40]. An empty or whitespace value gives null
			// rather than an empty array.
			criteria.ClientLabelIDs = string.IsNullOrWhiteSpace((string)clientLabelsTokenEdit.EditValue) ? null :
				((string)clientLabelsTokenEdit.EditValue).Split(new[] { ',' }).Select(lb => long.Parse(lb)).ToArray();
			criteria.GroupBy = MatterCategoryPerformanceReportGroupBy;

			// The flag picks the list: false reads the included labels and true reads the excluded
			// ones.
			criteria.IncludedMatterLabelIds = this.matterLabelFilterUserControl1.GetMatterLabels(false);
			criteria.IncludedMatterLabelsOperator = this.matterLabelFilterUserControl1.GetMatterLabelsOperator(false);
			criteria.ExcludedMatterLabelIds = this.matterLabelFilterUserControl1.GetMatterLabels(true);
			criteria.ExcludedMatterLabelsOperator = this.matterLabelFilterUserControl1.GetMatterLabelsOperator(true);

			return criteria;
		}

		private void rangeComboBoxEdit_SelectedValueChanged(object sender, EventArgs e)
		{
			// The date handlers are detached so that setting the dates in code does not switch the
			// period to Custom and fire this handler again. They are reattached at the end.
			this.minDate.EditValueChanged -= this.dateEdit_EditValueChanged;
			this.maxDate.EditValueChanged -= this.dateEdit_EditValueChanged;

			// Any other period type leaves the dates as they are.
			if (((MatterCategoryPerformanceReportPeriodTypeInfo)this.rangeComboBoxEdit.EditValue).InternalValue == MatterCategoryPerformanceReportPeriodType.YearToDate)
			{
				// The start is the 1st of the financial-year start month. If that date has not yet
				// come this year, the previous year is used. For example, with a July start: on 10
				// March 2024 the start is 1 July 2023, and on 5 August 2024 it is 1 July 2024.
				var minDateValue = DateTime.Now < new DateTime(DateTime.Now.Year, config.FinancialYearStart.Month, 1, 0, 0, 0, DateTimeKind.Local) ? new DateTime(DateTime.Now.Year - 1, config.FinancialYearStart.Month, 1, 0, 0, 0, DateTimeKind.Local) : new DateTime(DateTime.Now.Year, config.FinancialYearStart.Month, 1, 0, 0, 0, DateTimeKind.Local);
				this.minDate.DateTime = minDateValue;
				this.maxDate.DateTime = DateTime.Today;
			}

			this.minDate.EditValueChanged += this.dateEdit_EditValueChanged;
			this.maxDate.EditValueChanged += this.dateEdit_EditValueChanged;
		}

		private void dateEdit_EditValueChanged(object sender, EventArgs e)
		{
			// A manual edit of either date marks the period as Custom. If no Custom item exists,
			// this sets null.
			this.rangeComboBoxEdit.EditValue = this.rangeComboBoxEdit.Properties.Items.Cast<MatterCategoryPerformanceReportPeriodTypeInfo>().Where(item => item.InternalValue == MatterCategoryPerformanceReportPeriodType.Custom).FirstOrDefault();
		}
	}
}
