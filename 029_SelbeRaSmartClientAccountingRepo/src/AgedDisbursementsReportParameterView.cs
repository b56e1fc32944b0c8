/*
 * Builds the parameter panel for the aged disbursements report and turns the user's choices into
 * report criteria. The constructor wires each filter check box to enable its editor and fills the
 * grouping list. OnLoad then loads divisions, departments and matter labels through the injected
 * services, attaches employee selectors and restores the saved age-range settings.
 * OnApplyMySettings must run before any config read, because it is the only place config is
 * assigned. ValidateChildren and GetCriteria apply the same ascending age-range rule, and
 * GetCriteria also writes the age-range settings back to the view config each time it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.BusinessCore.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.Infrastructure.Library.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Resources = SelbeRa.Accounting.Resources.UIResources;

namespace SelbeRa.SmartClient.Accounting.Report
{
    [SmartPart]
    public partial class AgedDisbursementsReportParameterView : LANBEREX.SmartClient.BusinessCore.Views.ReportParameterView
    {
        /// <summary>
        /// The associated configuration section.
        /// </summary>
        private AgedDisbursementsReportParameterConfig config;
        /// <summary>
        /// Constructor.
        /// </summary>
        public AgedDisbursementsReportParameterView()
        {
            //Init the Control
            InitializeComponent();

            // binding employee's enabled property with employee checkboxes
            this.actingPersonCheckEdit.DataBindings.Add("Checked", actingPersonButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            // Binding Checked to the editor's Enabled property with OnPropertyChanged means
            // ticking the box enables the editor at once, and unticking disables it. The designer
            // starts these editors disabled, so the boxes start unticked.
            this.respPersonCheckEdit.DataBindings.Add("Checked", respPersonButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            this.debtorsAsAtCheckEdit.DataBindings.Add("Checked", debtorsAsAtDateEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            this.departmentCheckEdit.DataBindings.Add("Checked", departmentComboBoxEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);

            // bind Grouping
            var groupingEnumInfos = EnumUtils.ToBindingList<AgedDisbursementsReportGrouping, AgedDisbursementsReportGroupingInfo>();
            // Clearing the items first keeps the list to exactly the enum entries, with no
            // duplicates.
            this.groupingComboBoxEdit.Properties.Items.Clear();
            this.groupingComboBoxEdit.Properties.Items.AddRange(groupingEnumInfos.ToArray());
            // Division is the default grouping. EditValue becomes null if no entry has that value,
            // and GetCriteria then falls back to AccountHead.
            this.groupingComboBoxEdit.EditValue = groupingEnumInfos.FirstOrDefault(ei => ei.InternalValue == AgedDisbursementsReportGrouping.Division);

            // set employee captions
            respPersonCheckEdit.Properties.Caption = Resources.ResponsiblePerson + ":";
            // The captions are overwritten from resources after InitializeComponent, so the
            // designer captions for these two boxes never show.
            actingPersonCheckEdit.Properties.Caption = Resources.ActingPerson + ":";

        }

        /// <summary>
        /// when view is loaded, divisions, employee selectors, saved settings, departments and matter labels are set up
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Find all divisions
            var divisions = BusinessCoreService.FindDivisions(null).ToList();
            // UpdateLookUp puts a null entry first, so the lookup can show its "(Show All
            // Divisions)" null text as a choice.
            UpdateLookUp(divisions);

            // Setup the user input sections to use the employee selector user control
            var empSelector = new EmployeeSelector(actingPersonButtonEdit);
            // Each selector is built around its own button edit, so the acting and responsible
            // person fields get separate instances.
            this.WorkItem.Items.Add(empSelector);
            var respPersonSelector = new EmployeeSelector(respPersonButtonEdit);
            this.WorkItem.Items.Add(respPersonSelector);

            // Apply View Settings
            OnApplyMySettings();

            // restore config values
            if (config.DateRange1.HasValue)
                dateRange1SpinEdit.Value = config.DateRange1.Value;

            // These reads depend on OnApplyMySettings, called just above, having set config. A
            // value without HasValue leaves the designer default (7, 30 or 60) in place.
            if (config.DateRange2.HasValue)
                dateRange2SpinEdit.Value = config.DateRange2.Value;

            if (config.DateRange3.HasValue)
                dateRange3SpinEdit.Value = config.DateRange3.Value;

            // This raises dateRangeCheckEdit_CheckedChanged only if the value actually changes.
            // For a restored true, that handler enables the three spin edits; for false they stay
            // disabled as the designer left them.
            dateRangeCheckEdit.Checked = config.DateRangeSelected;

            // Department 
            departmentComboBoxEdit.Properties.Items.Clear();
            var allDepartments = BusinessCoreService.GetProperty(Constants.EmployeePropertyID.Department);
            var uiDepartments = new UIProperty(EntityTranslatorService.Translate<Property>(allDepartments));
            // Only the Value strings of the department property are listed, so the combo's
            // EditValue is a plain string that GetCriteria trims.
            departmentComboBoxEdit.Properties.Items.AddRange(uiDepartments.PropertyValues.Select(pv => pv.Value).ToArray());

            // Matter Labels
            var labels = AccountingService.FindLabels(new LabelCriteria { Type = (short)LANBEREX.Accounting.Interface.Constants.LabelType.Matter }).ToList();
            // Only labels of the matter label type are offered to the filter control.
            matterLabelFilterUserControl1.BindMatterLabels(labels);
        }

        public override bool ValidateChildren()
        {
            // The base result is kept, so the method returns false if either the base checks or
            // the age-range check below fails.
            var isValid = base.ValidateChildren();

            // Validate the Age Ranges
            ErrorProvider.ClearErrors();
            // Age ranges are checked only when enabled. For example, 7, 30 and 60 pass, while 30,
            // 30 and 60 fail because val1 >= val2.
            if (dateRangeCheckEdit.Checked)
            {
                var val1 = (double)dateRange1SpinEdit.Value;
                var val2 = (double)dateRange2SpinEdit.Value;
                var val3 = (double)dateRange3SpinEdit.Value;
                if ((val1 >= val2) || (val2 >= val3))
                {
                    ErrorProvider.SetError(dateRangeCheckEdit, Resources.AgeRangeError);
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Get the report from the model
        /// </summary>
        public Reports.AgedDisbursementsReport GetReport()
        {
            // An explicit cast, so a Report of another type throws InvalidCastException and a null
            // Report returns null.
            return (Reports.AgedDisbursementsReport)this.Report;
        }
        
        /// <summary>
        /// Sets the datasource of the lookup to an empty entry followed by the given divisions
        /// </summary>
        private void UpdateLookUp(IList<Division> divisions)
        {
            // new Division[1] is a one-element array holding null. Concat puts that null first, so
            // three divisions give four items.
            IList<Division> items = new Division[1].Concat(divisions).ToList();
            divisionsBindingSource.DataSource = items;
        }

        /// <summary>
        /// Populates the AgedDisbursementsReportCriteria object with values from the input fields and user selection
        /// </summary>
        /// <returns>The report criteria together with the selected grouping</returns>
        public UIAgedDisbursementReportCriteria GetCriteria()
        {
            long? actingEmpID = null;
            // The is test already excludes null, so an unticked box or a non-employee value leaves
            // the ID null.
            if (actingPersonCheckEdit.Checked && actingPersonButtonEdit.EditValue != null && actingPersonButtonEdit.EditValue is FormattedEmployee)
                actingEmpID = ((FormattedEmployee)actingPersonButtonEdit.EditValue).EmployeeID;

            long? respEmpID = null;
            if (respPersonCheckEdit.Checked && respPersonButtonEdit.EditValue != null && respPersonButtonEdit.EditValue is FormattedEmployee)
                respEmpID = ((FormattedEmployee)respPersonButtonEdit.EditValue).EmployeeID;

            // The leading null entry, or any non-Division value, gives null here, which becomes a
            // null DivisionID meaning no division filter.
            var selectedDivision = divisionLookUpEdit.EditValue as Division;

            // If the box is unticked, or the date edit reports DateTime.MinValue, today is used
            // instead.
            DateTime? balanceAsAt = debtorsAsAtCheckEdit.Checked && debtorsAsAtDateEdit.DateTime != DateTime.MinValue ? debtorsAsAtDateEdit.DateTime : DateTime.Today;

            Range<DateTime?>[] ageRanges = null;
            if (dateRangeCheckEdit.Checked)
            {
                var balAsAt = balanceAsAt ?? DateTime.Today;
                var range1 = (double)dateRange1SpinEdit.Value;
                var range2 = (double)dateRange2SpinEdit.Value;
                var range3 = (double)dateRange3SpinEdit.Value;
                if ((range1 < range2) && (range2 < range3))
                {
                    // With as-at day D and spins 7, 30 and 60, the ranges are (D-7, null), (D-30,
                    // D-7), (D-60, D-30) and (null, D-60). Adjacent ranges share their boundary
                    // dates.
                    ageRanges = new Range<DateTime?>[]
                                    {
                                        new Range<DateTime?>(balAsAt.AddDays(-range1), null),
                                        new Range<DateTime?>(balAsAt.AddDays(-range2), balAsAt.AddDays(-range1)),
                                        new Range<DateTime?>(balAsAt.AddDays(-range3), balAsAt.AddDays(-range2)),
                                        new Range<DateTime?>(null, balAsAt.AddDays(-range3)),
                                    };
                }
                else
                    throw new ArgumentException("Age range in not in ascending order", "original");
            }

            // create report criteria
            var reportCrit = new AgedDisbursementsReportCriteria()
                {
                    DivisionID = selectedDivision != null ? selectedDivision.DivisionID : null,
                    BalanceAsAt = balanceAsAt,
                    ResponsiblePersonID = respEmpID,
                    ActingPersonID = actingEmpID,
                    AgeRanges = ageRanges,
                    Department = departmentCheckEdit.Checked ? ((string)departmentComboBoxEdit.EditValue)?.Trim() : null,
                    ShowListing = showListingCheckEdit.Checked,

                    // Labels
                    IncludedMatterLabelIds = matterLabelFilterUserControl1.GetMatterLabels(false),
                    IncludedMatterLabelsOperator = matterLabelFilterUserControl1.GetMatterLabelsOperator(false),

                    ExcludedMatterLabelIds = matterLabelFilterUserControl1.GetMatterLabels(true),
                    ExcludedMatterLabelsOperator = matterLabelFilterUserControl1.GetMatterLabelsOperator(true),
                };

            // SelectedItem may be null, in which case the returned Grouping defaults to
            // AccountHead.
            var grouping = (AgedDisbursementsReportGroupingInfo)groupingComboBoxEdit.SelectedItem;

            // Settings are saved on every successful call, after the criteria are built. If the
            // age-range check above throws, nothing is saved.
            OnSaveMySettings(); // Save view settings

            //return the selected criteria
            return new UIAgedDisbursementReportCriteria
            {
                SearchCriteria = reportCrit,
                Grouping = grouping == null ? AgedDisbursementsReportGrouping.AccountHead : grouping.InternalValue
            };
        }

        /// <summary>
        /// This handler is also attached to showListingCheckEdit in the designer. It reads only
        /// dateRangeCheckEdit, so toggling the listing box just reapplies the current enabled state
        /// and clears errors.
        /// </summary>
        private void dateRangeCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (dateRangeCheckEdit.Checked)
            {
                dateRange1SpinEdit.Enabled = true;
                dateRange2SpinEdit.Enabled = true;
                dateRange3SpinEdit.Enabled = true;
            }
            else
            {
                dateRange1SpinEdit.Enabled = false;
                dateRange2SpinEdit.Enabled = false;
                dateRange3SpinEdit.Enabled = false;
            }

            // Clearing here removes an age-range error once the ranges are switched off or on
            // again.
            ErrorProvider.ClearErrors();
        }

        private void spinEdit_ValueChanged(object sender, EventArgs e)
        {
            // Shared by all three spin edits, so any edit removes a stale age-range error until
            // ValidateChildren runs again.
            ErrorProvider.ClearErrors();
        }

        /// <summary>
        /// Applies saved criteria from the local configuration file to the control
        /// </summary>
        private void OnApplyMySettings()
        {
            // If no stored config exists, a new instance is used, so OnLoad and OnSaveMySettings
            // can use config without a null check.
            config = GetViewConfig<AgedDisbursementsReportParameterConfig>();
            if (config == null)
                config = new AgedDisbursementsReportParameterConfig();
        }

        /// <summary>
        /// Updates the local settings file using the selections the user has made
        /// </summary>
        private void OnSaveMySettings()
        {
            // Only the three age-range values and the range box state are persisted. Division,
            // employees, department, labels and grouping are not restored on the next load.
            config.DateRange1 = dateRange1SpinEdit.Value;
            config.DateRange2 = dateRange2SpinEdit.Value;
            config.DateRange3 = dateRange3SpinEdit.Value;
            config.DateRangeSelected = dateRangeCheckEdit.Checked;

            //Save the config in the configuration file
            SaveViewConfig(config);
        }

        #region Services

        /// <summary>
        /// These properties are filled by CompositeUI dependency injection. OnLoad calls them
        /// directly, so they must be injected before the view loads.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        #endregion
    }
}
