/*
 * Builds the parameter panel for a fee earner performance report and turns it into a
 * FeeEarnerWIPBillingCollectionReportCriteria. The constructor links each filter check box to its
 * editor, and sets the end date to today. OnLoad attaches employee selectors, applies the report
 * permission, and fills the department and matter label lists from the injected services.
 * GetCriteria reads the controls, works out the date range and copies the filters. Because the
 * services are injected as properties, OnLoad and GetCriteria need them set before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Infrastructure.Library.Security;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using SelbeRa.Accounting.Resources;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    [SmartPart]
    public partial class FeeEarnerPerformanceReportParameterView : ReportParameterView
    {
        public FeeEarnerPerformanceReportParameterView()
        {
            InitializeComponent();
            // The binding links the check box's Checked to the editor's Enabled, and
            // OnPropertyChanged writes each change straight back, so ticking the box enables the
            // editor at once. At start Checked takes the designer's Enabled value of false.
            feeEarnerCheckEdit.DataBindings.Add("Checked", feeEarnerButtonEdit, "Enabled", false,
                                                 DataSourceUpdateMode.OnPropertyChanged);
                        
            actingPersonCheckEdit.DataBindings.Add("Checked", actingPersonButtonEdit, "Enabled", false,
                                                    DataSourceUpdateMode.OnPropertyChanged);
            respPersonCheckEdit.DataBindings.Add("Checked", respPersonButtonEdit, "Enabled", false,
                                                    DataSourceUpdateMode.OnPropertyChanged);

			departmentCheckEdit.DataBindings.Add("Checked", departmentComboBoxEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            
            // The designer's default period is "MTD", so the view starts as month to date, ending
            // today.
            activityMaxDateEdit.DateTime = DateTime.Today;
        }

		#region base methods
		protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            //Construct the employee selectors for the person button edits
            var empSelectorFeeEarner = new EmployeeSelector(feeEarnerButtonEdit);
            // The selectors are registered in the view's WorkItem, so this runs in OnLoad after
            // base.OnLoad rather than in the constructor.
            WorkItem.Items.Add(empSelectorFeeEarner);

            var empSelectorActingPerson = new EmployeeSelector(actingPersonButtonEdit);
            WorkItem.Items.Add(empSelectorActingPerson);

            var empSelectorRespPerson = new EmployeeSelector(respPersonButtonEdit);
            WorkItem.Items.Add(empSelectorRespPerson);

            bool permissionOk = new ReportPermission("report://Accounting/FeeEarnerPerformanceReport", true).IsGranted();
            if (!permissionOk)
            {
                //Without permission the report is restricted to the current employee
                feeEarnerCheckEdit.Checked = true;
                // Setting Checked also enables the editor through the binding. ReadOnly on both
                // controls keeps the user from clearing it, so GetCriteria always sends this
                // employee's ID.
                feeEarnerButtonEdit.EditValue = new FormattedEmployee(BDIdentity.GetCurrent().Employee);
                feeEarnerCheckEdit.Properties.ReadOnly = feeEarnerButtonEdit.Properties.ReadOnly = true;
            }

            //Populate the department combo box
            this.departmentComboBoxEdit.Properties.Items.Clear();
            // The list is cleared first so a repeated load does not duplicate entries. Only each
            // property value's Value is added, so EditValue is a plain string.
            PropertyDataAggregate departmentData = this.BusinessCoreService.GetProperty(EmployeePropertyID.Department);
            var departments = new UIProperty(this.EntityTranslatorService.Translate<Property>(departmentData));
            this.departmentComboBoxEdit.Properties.Items.AddRange(departments.PropertyValues.Select<UIPropertyValue, Object>(pv => pv.Value).ToArray());
			
			//Populate the matter label filter controls
			List<LANBEREX.Infrastructure.Domain.Label> matterLabels = this.AccountingService.FindLabels(new LabelCriteria { Type = (short)LANBEREX.Accounting.Interface.Constants.LabelType.Matter }).ToList();
			// Only labels of the Matter type are offered to the filter control.
			this.matterLabelFilterUserControl1.BindMatterLabels(matterLabels);
		}

        public override bool ValidateChildren()
        {
            return base.ValidateChildren();
        }

		#endregion base methods
		
		#region New methods

        public FeeEarnerWIPBillingCollectionReportCriteria GetCriteria()
        {
            AccountingConfig accountingConfig = this.AccountingService.GetAccountingConfig();
            Range<DateTime> period;
            // Index 0 is "MTD" in the designer's item order. Any other index, including -1 for no
            // selection, is treated as year to date.
            if (periodComboBoxEdit.SelectedIndex == 0)
			{
                // Month to date runs from the 1st of the chosen month to the chosen day, with the
                // time dropped. For example, the 15th gives the 1st through the 15th.
                period = new Range<DateTime>(new DateTime(activityMaxDateEdit.DateTime.Year, activityMaxDateEdit.DateTime.Month, 1, 0, 0, 0, DateTimeKind.Local), activityMaxDateEdit.DateTime.Date);
			}
            else
			{
                DateTime start = new DateTime(activityMaxDateEdit.DateTime.Year, accountingConfig.FinancialYearStart.Month, accountingConfig.FinancialYearStart.Day, 0, 0, 0, DateTimeKind.Local);
                // If the financial year start in the chosen year falls after the chosen date, the
                // previous year's start is used. For example, with a start on the 1st of month 4
                // and a date in month 2, the year begins in month 4 of the prior year.
                start = (start <= activityMaxDateEdit.DateTime.Date) ? start : start.AddYears(-1);
                period = new Range<DateTime>(start, activityMaxDateEdit.DateTime.Date);
			}

            FeeEarnerWIPBillingCollectionReportCriteria criteria = new FeeEarnerWIPBillingCollectionReportCriteria
            {
                Period = period,
                FeeEarnerID = feeEarnerCheckEdit.Checked && feeEarnerButtonEdit.EditValue != null ? ((FormattedEmployee)feeEarnerButtonEdit.EditValue).EmployeeID : null,
                TimeResolution = TimeResolution.Day,
                Grouping = WIPBillingCollectionGrouping.FeeEarner,
                ShowDetails = showDetailsCheckEdit.Checked,
                Department = (departmentCheckEdit.Checked) ? ((string)this.departmentComboBoxEdit.EditValue) == null ? null : ((string)this.departmentComboBoxEdit.EditValue).Trim() : null,
                IncludedMatterLabelIds = this.matterLabelFilterUserControl1.GetMatterLabels(false),
                IncludedMatterLabelsOperator = this.matterLabelFilterUserControl1.GetMatterLabelsOperator(false),
                ExcludedMatterLabelIds = this.matterLabelFilterUserControl1.GetMatterLabels(true),
                ExcludedMatterLabelsOperator = this.matterLabelFilterUserControl1.GetMatterLabelsOperator(true)
            };

            return criteria;
        }

		#endregion New methods
		
		/// <summary>
		/// These services are set by ServiceDependency injection and used by OnLoad and
		/// GetCriteria.
		/// </summary>
		[ServiceDependency]
		public IBusinessCoreService BusinessCoreService { get; set; }
		
		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }

		[ServiceDependency]
		public IEntityTranslatorService EntityTranslatorService { get; set; }
	}
}
