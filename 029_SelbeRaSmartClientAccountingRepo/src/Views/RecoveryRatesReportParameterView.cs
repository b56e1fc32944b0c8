/*
 * Gathers the filter choices for the recovery rates report and turns them into a report parameter.
 * The constructor links each filter check box to the Enabled state of its editor, sets the end
 * date to today and fills the grouping list with the fee earner entry selected. OnLoad needs the
 * injected services to be set; it fills the division, department and matter-label choices, adds
 * selectors for the button editors to the WorkItem, and unticks every filter. GetCriteria then
 * reads the controls, works out the MTD or YTD date range and packs it all into a search criteria
 * plus a grouping.
 */
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.SmartClient.Accounting.Report.Controllers;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using Common.Logging;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace SelbeRa.SmartClient.Accounting.Report.Views
{
	[SmartPart]
	public partial class RecoveryRatesReportParameterView : ReportParameterView
	{
		#region Constructors

		public RecoveryRatesReportParameterView()
		{
			InitializeComponent();

			// Each binding ties a check box's Checked to its editor's Enabled and writes back on
			// every change, so ticking a filter box enables that editor and unticking disables it.
			this.checkEditFeeEarner.DataBindings.Add(
				new System.Windows.Forms.Binding("Checked", this.buttonEditFeeEarner, "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.checkEditDepartment.DataBindings.Add(
				new System.Windows.Forms.Binding("Checked", this.comboBoxEditDepartment, "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.checkEditMatter.DataBindings.Add(
				new System.Windows.Forms.Binding("Checked", this.buttonEditMatter, "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.checkEditClient.DataBindings.Add(
				new System.Windows.Forms.Binding("Checked", this.buttonEditClient, "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));

			// The end date starts at today, so the default MTD range runs from the first of the
			// current month to today.
			this.activityMaxDateEdit.DateTime = DateTime.Today;

			// The grouping choices come from the controller's GroupByProperty enum; the selection
			// is the FeeEarner entry, found by comparing each item's InternalValue.
			var items = EnumUtils.ToBindingList<RecoveryRatesReportController.GroupByProperty, RecoveryRatesReportController.GroupByPropertyEnumInfo>();
			this.comboBoxEditGroupBy.Properties.Items.Clear();
			this.comboBoxEditGroupBy.Properties.Items.AddRange(items.ToArray());
			this.comboBoxEditGroupBy.EditValue = items.FirstOrDefault(ei => (RecoveryRatesReportController.GroupByProperty)ei.InternalValue == RecoveryRatesReportController.GroupByProperty.FeeEarner);
		}

		#endregion

		#region WorkItem, Services injection

		/// <summary>
		/// These services are injected by the CompositeUI container; OnLoad and GetCriteria call
		/// them directly, so they must be set before either runs.
		/// </summary>
		[ServiceDependency]
		public IBusinessCoreService BusinessCoreService { get; set; }

		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }

		[ServiceDependency]
		public IEntityTranslatorService EntityTranslatorService { get; set; }
		#endregion

		#region Methods

		/// <summary>
		/// Perform form controls initialization
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			// Null is passed as the division search argument; UpdateLookUp then puts a null row
			// ahead of the results.
			this.UpdateLookUp(this.BusinessCoreService.FindDivisions(null).ToList());

			// Each selector wraps its button editor and is added to the WorkItem's items.
			EmployeeSelector employeeSelector = new EmployeeSelector(this.buttonEditFeeEarner);
			WorkItem.Items.Add(employeeSelector);

			ClientSelector clientSelector = new ClientSelector(this.buttonEditClient);
			WorkItem.Items.Add(clientSelector);

			MatterSelector matterSelector = new MatterSelector(this.buttonEditMatter);
			WorkItem.Items.Add(matterSelector);

			// Through the constructor's bindings, unticking these boxes disables the four filter
			// editors, so every filter starts off.
			this.checkEditFeeEarner.CheckState = CheckState.Unchecked;
			this.checkEditDepartment.CheckState = CheckState.Unchecked;
			this.checkEditMatter.CheckState = CheckState.Unchecked;
			this.checkEditClient.CheckState = CheckState.Unchecked;


			//Initializing Department combobox
			this.comboBoxEditDepartment.Properties.Items.Clear();
			// Department choices are the Value strings of the employee Department property,
			// translated to a domain Property and wrapped in UIProperty; GetCriteria reads the
			// chosen item back as a string.
			var departmentProperty = BusinessCoreService.GetProperty(LANBEREX.BusinessCore.Interface.Constants.EmployeePropertyID.Department);
			var propertyDecorator = new UIProperty(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Property>(departmentProperty));
			this.comboBoxEditDepartment.Properties.Items.AddRange((from pv in propertyDecorator.PropertyValues select pv.Value).ToArray());


			//for matter label multi select
			List<LANBEREX.Infrastructure.Domain.Label> labels = this.AccountingService.FindLabels(new LabelCriteria(){Type = (short) LANBEREX.Accounting.Interface.Constants.LabelType.Matter}).ToList();

			// Only matter-type labels are offered; GetCriteria reads the included and excluded
			// label sets back from this control.
			this.matterLabelFilterUserControl1.BindMatterLabels(labels);
		}
	

		public SelbeRa.SmartClient.Accounting.Report.Reports.RecoveryRatesReport GetReport()
		{
			// The base Report is cast to RecoveryRatesReport, so any other report type throws
			// InvalidCastException here.
			return (SelbeRa.SmartClient.Accounting.Report.Reports.RecoveryRatesReport)this.Report;
		}
		/// <summary>
		/// Initialize search criteria from form controls data and return it
		/// </summary>
		/// <returns></returns>
		public SelbeRa.SmartClient.Accounting.Report.ReportParameterEntities.RecoveryRatesReportParameter GetCriteria()
		{
			// The config is read for its FinancialYearStart, which only the YTD branch uses.
			var config = this.AccountingService.GetAccountingConfig();
			long? feeEarnerId = null;
			// The ID stays null unless the box is ticked and the editor holds a FormattedEmployee;
			// any other value type is ignored, and the client filter below follows the same rule.
			if (checkEditFeeEarner.Checked && this.buttonEditFeeEarner.EditValue != null)
				if (this.buttonEditFeeEarner.EditValue is FormattedEmployee)
				{
					var feeEarner = (FormattedEmployee)this.buttonEditFeeEarner.EditValue;
					feeEarnerId = feeEarner.EmployeeID;
				}

			long? clientId = null;
			if (checkEditClient.Checked && this.buttonEditClient.EditValue != null)
				if (this.buttonEditClient.EditValue is FormattedClient)
				{
					var client = (FormattedClient)this.buttonEditClient.EditValue;
					clientId = client.ClientID;
				}



			long? matterId = (checkEditMatter.Checked && this.buttonEditMatter.EditValue != null) ? (long?)((FormattedMatter)this.buttonEditMatter.EditValue).MatterID : null;


			// The "(Show All Divisions)" row is null, so DivisionID below stays null and no
			// division filter is sent.
			Division selectedDivision = this.lookUpEditDivision.EditValue as Division;

			Range<DateTime> dateRange = default(Range<DateTime>);

			//Selected Period by user MTD/YTD
			if (periodComboBoxEdit.SelectedIndex == 0)
			{
				// Index 0 is "MTD": the range runs from the first of the end date's month to the
				// end date, e.g. an end date of 17 March gives 1 March to 17 March. Any other
				// index, including no selection, takes the YTD branch.
				dateRange = new Range<DateTime>(
				new DateTime(activityMaxDateEdit.DateTime.Year, activityMaxDateEdit.DateTime.Month, 1, 0, 0, 0, DateTimeKind.Local),
					activityMaxDateEdit.DateTime.Date
					);
				
			}
			else
			{
				// Year-to-date starts on the financial-year start day in the end date's year,
				// moved back a year when that day falls after the end date. With a 1 April start
				// and an end date of 15 May 2023, or 1 April 2023 itself, it starts on 1 April
				// 2023; with an end date of 10 February 2023 it starts on 1 April 2022. Both ends
				// are local midnight.
				var startDate = new DateTime(activityMaxDateEdit.DateTime.Year, config.FinancialYearStart.Month, config.FinancialYearStart.Day, 0, 0, 0, DateTimeKind.Local);
				startDate = startDate <= activityMaxDateEdit.DateTime.Date ? startDate : startDate.AddYears(-1);

				dateRange = new Range<DateTime>(
					startDate,
					activityMaxDateEdit.DateTime.Date
					);
			}

			

			
			

			// The same InternalValue is cast twice below: to WIPBillingCollectionGrouping for the
			// service criteria and to GroupByProperty for the report parameter.
			RecoveryRatesReportController.GroupByPropertyEnumInfo grouping = (RecoveryRatesReportController.GroupByPropertyEnumInfo)this.comboBoxEditGroupBy.SelectedItem;

			// Department is sent only when its box is ticked; passing false to the label control
			// gives the included labels and true gives the excluded ones.
			var searchCriteria = new FeeEarnerWIPBillingCollectionReportCriteria
			{
				DivisionID = (selectedDivision == null) ? null : selectedDivision.DivisionID,
				FeeEarnerID = feeEarnerId,
				ClientID = clientId,
				Department = checkEditDepartment.Checked ? (string)this.comboBoxEditDepartment.EditValue : null,
				MatterID = matterId,
				Period = dateRange,
				Grouping = (WIPBillingCollectionGrouping)grouping.InternalValue,
				TimeResolution = default(TimeResolution),
				IncludedMatterLabelIds = this.matterLabelFilterUserControl1.GetMatterLabels(false),
				IncludedMatterLabelsOperator = this.matterLabelFilterUserControl1.GetMatterLabelsOperator(false),
				ExcludedMatterLabelIds = this.matterLabelFilterUserControl1.GetMatterLabels(true),
				ExcludedMatterLabelsOperator = this.matterLabelFilterUserControl1.GetMatterLabelsOperator(true)
			};

			// The report gets both the service criteria and the controller's grouping.
			return new SelbeRa.SmartClient.Accounting.Report.ReportParameterEntities.RecoveryRatesReportParameter()
			{
				SearchCriteria = searchCriteria,
				Grouping = (RecoveryRatesReportController.GroupByProperty)grouping.InternalValue
			};
		}



		/// <summary>
		/// Update control for division drop down
		/// </summary>
		/// <param name="divisions"></param>
		private void UpdateLookUp(IList<Division> divisions)
		{
			// The leading null row shows the lookup's "(Show All Divisions)" text, and setting
			// EditValue to null selects it.
			var allMatters = new List<Division>() { null }.Concat(divisions).ToList();
			this.divisionsBindingSource.DataSource = allMatters;
			this.lookUpEditDivision.EditValue = null;
		}

		#endregion
	}
}
