/*
 * Builds the parameter panel of the outsource aged-debtors report and turns the user's choices
 * into report criteria. Each filter pairs a check box with an editor, and data bindings keep the
 * two in step. When the panel loads, it fills the division list and the department list from the
 * business-core service. It also attaches employee and client selectors and defaults the as-at
 * date to now. GetCriteria later reads the editors. The view settings are loaded into and saved
 * from the shared config field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using SelbeRa.SmartClient.Accounting.Report.Controllers;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using SelbeRa.SmartClient.Accounting.Report;
using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace SelbeRa.SmartClient.Accounting.Report
{
    [global::Microsoft.Practices.CompositeUI.SmartParts.SmartPart]
    public partial class OutsourceAgedDebtorsReportParameterView : ReportParameterView
    {
        /// <summary>
        /// Set by OnApplyMySettings and written back by OnSaveMySettings.
        /// </summary>
        private AgedDebtorsReportParameterConfig config;

        public OutsourceAgedDebtorsReportParameterView()
        {
            InitializeComponent();

            // Binds each box's Checked to its editor's Enabled, with the OnPropertyChanged update
            // mode, so ticking or unticking a box enables or disables its editor at once. Because
            // the designer starts these editors disabled, their boxes start unticked.
            debtorsAsAtCheckEdit.DataBindings.Add("Checked", debtorsAsAtDateEdit, "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            feeEarnerCheckEdit.DataBindings.Add("Checked", feeEarnerButtonEdit, "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            departmentCheckEdit.DataBindings.Add("Checked", departmentComboBoxEdit, "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            clientCheckEdit.DataBindings.Add("Checked", clientButtonEdit, "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            EnumUtils.ToBindingList<AgedDebtorsReportController.GroupByProperty, AgedDebtorsReportController.GroupByPropertyEnumInfo>();
        }

        protected override void OnLoad(EventArgs e)
        {
            // The division list is loaded before anything else reads divisionLookUpEdit, so its
            // value starts as null.
            UpdateLookUp(BusinessCoreService.FindDivisions(new PageInfo()).ToList());

            // Each selector is tied to its button edit and registered with the WorkItem, which
            // lets the selector fill that editor's value.
            var feeEarnerSelector = new EmployeeSelector(feeEarnerButtonEdit);
            WorkItem.Items.Add(feeEarnerSelector);
            var matterSelector = new ClientSelector(clientButtonEdit);
            WorkItem.SmartParts.Add(matterSelector);

            debtorsAsAtCheckEdit.Checked = false;

            (from v in BusinessCoreService.FindPropertyValues(2006) select v.Name).ToList();

            // Clears the items first so the combo holds only the values of the employee Department
            // property. Each property value is then added as an object.
            departmentComboBoxEdit.Properties.Items.Clear();
            PropertyDataAggregate agg = BusinessCoreService.GetProperty(LANBEREX.BusinessCore.Interface.Constants.EmployeePropertyID.Department);
            LANBEREX.Infrastructure.Domain.Property prop = EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Property>(agg);
            UIProperty uiProp = new UIProperty(prop);

            departmentComboBoxEdit.Properties.Items.AddRange(uiProp.PropertyValues.Select<UIPropertyValue, object>(pv => pv.Value).ToArray());

            //Default value - debtor as at date -> TODAY
            debtorsAsAtDateEdit.Enabled = true;
            debtorsAsAtDateEdit.EditValue = DateTime.Now;
            debtorsAsAtCheckEdit.Checked = true;
        }

        public override bool ValidateChildren()
        {
            // The base result decides the return value. The errors are then cleared, so no error
            // marks stay on the controls.
            bool retVal = base.ValidateChildren();


            ErrorProvider.ClearErrors();
            return retVal;
        }

        /// <summary>
        /// The criteria of the report: the division, the debtors' date (today when its box is not ticked), and
        /// the fee earner, department and client whose boxes are ticked; the client also stands beside them.
        /// </summary>
        public AgedDebtorsReportParameterEx GetCriteria()
        {
            // Computed once so that both ClientID fields always agree. The value is null when the
            // box is unticked, and also when the editor holds anything other than a
            // FormattedClient, for example the empty string the designer assigns.
            long? clientId = clientCheckEdit.Checked ? (clientButtonEdit.EditValue as LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedClient)?.ClientID : null;
            return new AgedDebtorsReportParameterEx
            {
                ClientID = clientId,
                SearchCriteria = new LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports.AgedDebtorsReportCriteria
                {
                    DivisionID = (divisionLookUpEdit.EditValue as Division)?.DivisionID,
                    FeeEarnerID = feeEarnerCheckEdit.Checked ? (feeEarnerButtonEdit.EditValue as LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEmployee)?.EmployeeID : null,
                    Department = departmentCheckEdit.Checked ? (departmentComboBoxEdit.EditValue as string)?.Trim() : null,
                    ClientID = clientId,
                    DebtorsAsAt = debtorsAsAtCheckEdit.Checked ? debtorsAsAtDateEdit.DateTime : DateTime.Today,
                    ShowListing = true
                }
            };
        }

        public AgedDebtorsReport GetReport()
        {
            // A direct cast, so it throws InvalidCastException if Report is of some other type.
            return (AgedDebtorsReport)Report;
        }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        /// <summary>
        /// Updates the look up.
        /// </summary>
        /// <param name="divisions">The divisions.</param>
        private void UpdateLookUp(IList<Division> divisions)
        {
            // Prepends a single null entry, so three divisions become a list of four, and an empty
            // list becomes just the null row. Choosing the null row shows "(Show All Divisions)"
            // and gives GetCriteria a DivisionID of null.
            IList<Division> allDivisions = new Division[1].Concat(divisions).ToList();
            divisionsBindingSource.DataSource = allDivisions;
            divisionLookUpEdit.EditValue = null;
        }

        private string getDebtorStatusValue(string Description)
        {
            String retVal = null;

            // Maps each property value's name to its value. ToLookup keeps duplicate names, and
            // First takes the earliest match. When there is no match, the description itself is
            // returned, so a name of "X" with no entry yields "X".
            var prop = (from v in BusinessCoreService.FindPropertyValues(2006)
                        select new
                        {
                            name = v.Name,
                            value = v.Value.Value
                        }).ToLookup(x => x.name, y => y.value);

            if (prop.Contains(Description))
            {
                retVal = prop[Description].First().ToString();
            }

            return retVal ?? Description;
        }

        private void feeEarnerCheckEdit_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void dateRangeCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // Clears any error left over from an earlier validation.
            ErrorProvider.ClearErrors();
        }

        private void dateRangeSpinEdit_ValueChanged(object sender, EventArgs e)
        {
            ErrorProvider.ClearErrors();
        }

        private void OnApplyMySettings()
        {
            this.config = GetViewConfig<AgedDebtorsReportParameterConfig>();

            if (this.config == null)
            {
                // With no saved config, a fresh config supplies the default ranges 7, 30 and 60.
                this.config = new AgedDebtorsReportParameterConfig();
            }
        }

        private void OnSaveMySettings()
        {
            // Stores whatever config OnApplyMySettings last placed in the field.
            SaveViewConfig<AgedDebtorsReportParameterConfig>(this.config);
        }
    }
}
