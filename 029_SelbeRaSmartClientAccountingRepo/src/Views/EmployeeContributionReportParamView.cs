/*
 * Holds the parameter panel for an employee WIP report. The constructor ties each filter check box
 * to the editor it controls. OnLoad fills the division and matter category lookups from
 * BusinessCoreService, creates the criteria with a default date range and binds it to the date
 * editors. GetCriteria then reads the controls and clears any filter whose box is unchecked.
 * OnLoad must run before GetCriteria, because the criteria object is created there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library.Security;
using LANBEREX.Infrastructure.Security;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    [SmartPart]
    public partial class EmployeeContributionReportParamView : ReportParameterView
    {
        #region Private Fields

        /// <summary>
        /// Property type ID passed to FindPropertyValues to fetch the entries listed in the matter
        /// category lookup.
        /// </summary>
        private const long MatterCategoryPropertyTypeID = 9;

        /// <summary>
        /// Bound to criteriaBindingSource, so minDate and maxDate write their edits straight into
        /// it; GetCriteria fills in the other fields and returns this same instance.
        /// </summary>
        private EmployeeWIPReportCriteria criteria;

        #endregion

        #region Constructors

        public EmployeeContributionReportParamView()
        {
            InitializeComponent();

            //  If date range is unchecked, ignore date values.
            dateRangeCheckEdit.DataBindings.Add("Checked", dateRangePanelControl, "Enabled",
                false, DataSourceUpdateMode.OnPropertyChanged);

            // The check box's Checked is bound to the editor's Enabled, and updates on every
            // change, so ticking the box enables the editor at once. Because the designer disables
            // the editor, the box starts unchecked.
            employeeCheckEdit.DataBindings.Add("Checked", employeeButtonEdit, "Enabled",
                false, DataSourceUpdateMode.OnPropertyChanged);

            divisionCheckEdit.DataBindings.Add("Checked", divisionLookUpEdit, "Enabled",
                false, DataSourceUpdateMode.OnPropertyChanged);

            categoryCheckEdit.DataBindings.Add("Checked", categoryLookUpEdit, "Enabled",
                false, DataSourceUpdateMode.OnPropertyChanged);
        }

        #endregion

        #region Events

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            //  Create an employee selector
            EmployeeSelector employeeSelector = new EmployeeSelector(
                this.employeeButtonEdit);
            this.WorkItem.Items.Add(employeeSelector);

            //  Populate divisions lookup edit
            List<Division> divisions = BusinessCoreService.FindDivisions(null).ToList();
            this.divisionsBindingSource.DataSource = divisions;

            //  Populate matter category lookup edit
            IList<PropertyValue> values = BusinessCoreService.FindPropertyValues(MatterCategoryPropertyTypeID)
                .Select(pv => EntityTranslatorService.Translate<PropertyValue>(pv)).OrderBy(pva => pva.Name).ToList();
            this.matterCategoryBindingSource.DataSource = values;

            //  Get criteria, setting default values
            DateTime minDate = DateTime.Today.AddMonths(-1);
            // Worked example: if today is 15 March, AddMonths(-1) gives 15 February and this gives
            // 1 February at midnight; the end below is 1 March, so the default range is the
            // previous month.
            minDate = new DateTime(minDate.Year, minDate.Month, 1, 0, 0, 0, DateTimeKind.Local);
            this.criteria = new EmployeeWIPReportCriteria
            {
                TimePeriodStart = minDate,
                TimePeriodEnd = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0, DateTimeKind.Local)
            };
            // Makes the date editors show these defaults and push user edits back into criteria.
            criteriaBindingSource.DataSource = this.criteria;

            //  If the user doesn't have permission to view reports on
            //  all employees then default to current employee.
            if (!new ReportPermission("report://Accounting/EmployeeWIPReport", true)
                    .IsGranted())
            {
                // Checking the box also enables the employee editor through the binding. Making
                // both controls read-only then stops the user from choosing another employee.
                employeeCheckEdit.Checked = true;
                employeeButtonEdit.EditValue =
                    new FormattedEmployee(BDIdentity.GetCurrent().Employee);
                employeeCheckEdit.Properties.ReadOnly =
                    employeeButtonEdit.Properties.ReadOnly = true;
            }
        }
        
        #endregion

        #region Public Methods

        public EmployeeWIPReportCriteria GetCriteria()
        {
            //  Get grouping
            EmployeeWIPReportGrouping grouping;
            // The three grouping radios share RadioGroupIndex 0 and Employee is checked by
            // default, so Client is chosen only when neither of the other two is checked.
            if (groupMatterCategoryCheckEdit.Checked)
                grouping = EmployeeWIPReportGrouping.MatterCategory;
            else if (employeeGroupCheckEdit.Checked)
                grouping = EmployeeWIPReportGrouping.Employee;
            else
                grouping = EmployeeWIPReportGrouping.Client;

            //  Get criteria - return only fields which are relevant
            //  according to their check boxes.
            criteria.EmployeeID = employeeCheckEdit.Checked && employeeButtonEdit.EditValue != null
                ? ((FormattedEmployee)employeeButtonEdit.EditValue).EmployeeID
                : null;
            // The as cast yields null when nothing is selected, so a checked box with no division
            // filters on nothing, as the "[All Divisions]" null text suggests.
            criteria.DivisionID = divisionCheckEdit.Checked
                ? divisionLookUpEdit.EditValue as long?
                : null;
            // This cast applies once the box is checked and a category has been picked. The lookup's
            // Value member is read as a SqlVariant and only its string form is sent.
            criteria.MatterCategory = categoryCheckEdit.Checked && categoryLookUpEdit.EditValue != null
                ? ((SqlVariant)categoryLookUpEdit.EditValue).StringValue
                : null;
            // The dates already sit in criteria through the binding; they are only cleared here.
            // The date box is read-only and starts checked, so the dates are normally kept.
            criteria.TimePeriodStart = dateRangeCheckEdit.Checked
                ? criteria.TimePeriodStart
                : null;
            criteria.TimePeriodEnd = dateRangeCheckEdit.Checked
                ? criteria.TimePeriodEnd
                : null;
            criteria.Grouping = grouping;

            criteria.MinWIPValue = criteria.MinWIPValue;

            return criteria;
        }
        #endregion

        #region Service Dependencies

        /// <summary>
        /// Set by CompositeUI injection; OnLoad calls it, so it must be present before the view
        /// loads.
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
