/*
 * Builds the filter panel for a matter billing report and turns the user's choices into a
 * MattersReportCriteria. Each filter pairs a checkbox with an editor, and the constructor binds
 * each pair so that ticking the box enables its editor. OnLoad runs after the injected services
 * are set: it fills the division and category lists, attaches selector objects to the picker
 * editors and loads the matter labels. Call ValidateChildren before GetCriteria, because
 * GetCriteria casts editor values and converts amounts without checking them.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using SelbeRa.Accounting.Resources;
using DevExpress.XtraReports.UI;
using LANBEREX.Accounting.Interface.Constants;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Label = LANBEREX.Infrastructure.Domain.Label;

#endregion

namespace SelbeRa.SmartClient.Accounting.Report
{
    [SmartPart]
    public partial class MatterBillingReportParameterView : ReportParameterView
    {
        /// <summary>
        /// Last client committed through the client selector. GetCriteria reads ClientID from this
        /// field rather than from clientButtonEdit, so it stays null until a selection is
        /// committed.
        /// </summary>
        private FormattedClient selectedClient;


        public MatterBillingReportParameterView()
        {
            InitializeComponent();
            
            // Binds each checkbox's Checked to its editor's Enabled and writes back as soon as the
            // property changes, so toggling a box enables or disables its editor.
            actingPersonCheckEdit.DataBindings.Add("Checked", actingPersonButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            clientCheckEdit.DataBindings.Add("Checked", clientButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            responsiblePersonCheckEdit.DataBindings.Add("Checked", responsiblePersonButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            categoryCheckEdit.DataBindings.Add("Checked", categoryLookUpEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            divisionCheckEdit.DataBindings.Add("Checked", divisionLookUpEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            periodCheckEdit.DataBindings.Add("Checked", datePanelControl, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            minWIPCheckEdit.DataBindings.Add("Checked", minWIPTextEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            minExpenseCheckEdit.DataBindings.Add("Checked", minExpenseTextEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            exposureCheckEdit.DataBindings.Add("Checked", exposureTextEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            matterCheckEdit.DataBindings.Add("Checked", matterButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            billingContactCheckEdit.DataBindings.Add("Checked", billingContactButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);

            // Makes the period checkbox and its date panel usable from the start.
            // InitializeComponent leaves the date panel disabled, as it does the filter editors.
            periodCheckEdit.Enabled = datePanelControl.Enabled = true;
            // The default period runs from the first of the current month at local midnight to
            // today; on the 17th of a month, that is the 1st through the 17th.
            minDateEdit.DateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, 0, 0, 0, DateTimeKind.Local);
            maxDateEdit.DateTime = DateTime.Today;
            actingPersonCheckEdit.Properties.Caption = UIResources.ActingPerson + ":";
            responsiblePersonCheckEdit.Properties.Caption = UIResources.ResponsiblePerson + ":";
            // This default text equals the second item added below, so SelectedIndex resolves to 1
            // once the list is filled.
            groupingComboBoxEdit.EditValue = UIResources.ActingPerson + ", then by Client";

            // GetCriteria casts SelectedIndex straight to MatterLevelReportGrouping, so the order
            // of these seven items must match that enum. Inserting or reordering an item changes
            // which grouping is sent.
            groupingComboBoxEdit.Properties.Items.Clear();
            groupingComboBoxEdit.Properties.Items.AddRange(new object[]
                                                        {
                                                            "Specified By Template",
                                                            UIResources.ActingPerson + ", then by Client",
                                                            UIResources.ActingPerson + ", then by Matter",
                                                            "Billing Contact, then by Matter",
                                                            UIResources.ResponsiblePerson + ", then by Client",
                                                            UIResources.ResponsiblePerson + ", then by Matter",
                                                            "Client, then by Matter"
                                                        });
        }

        /// <summary>
        /// CompositeUI injects these services when the view joins a WorkItem. OnLoad uses them, so
        /// they must be set before the control loads.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }
                        
        /// <summary>
        /// Runs when a client is committed in the client selector. The as-cast leaves
        /// selectedClient null for any item that is not a FormattedClient.
        /// </summary>
        private void selector_ItemSelectionCommitted(object sender, LANBEREX.SmartClient.Infrastructure.Interface.SelectEventArgs e)
        {
            selectedClient = e.SelectedItem as FormattedClient;
        }

        protected override void OnLoad(EventArgs e)
        {
            List<Division> divisions = BusinessCoreService.FindDivisions(null).ToList();
            // Categories arrive as service types and are translated into PropertyValue, then
            // sorted by Name for display.
            IList<PropertyValue> propertyValues = BusinessCoreService.FindPropertyValues(MatterPropertyID.MatterCategories).
                Select(pv => EntityTranslatorService.Translate<PropertyValue>(pv)).OrderBy(pva => pva.Name).ToList();

            UpdateLookUp(divisions, propertyValues);

            // Each selector drives one button editor and is registered in WorkItem.Items. Only the
            // client selector's commit event is handled here. GetCriteria reads the matter, person
            // and billing contact editors from their EditValue and casts them to FormattedMatter,
            // FormattedEmployee and FormattedEntity.
            ClientSelector clientSelector = new ClientSelector(clientButtonEdit);
            WorkItem.Items.Add(clientSelector);

            clientSelector.ItemSelectionCommitted += selector_ItemSelectionCommitted;

            EmployeeSelector actingPersonSelector = new EmployeeSelector(actingPersonButtonEdit);
            WorkItem.Items.Add(actingPersonSelector);

            EmployeeSelector responsiblePersonSelector = new EmployeeSelector(responsiblePersonButtonEdit);
            WorkItem.Items.Add(responsiblePersonSelector);

            MatterSelector matterSelector = new MatterSelector(matterButtonEdit);
            WorkItem.Items.Add(matterSelector);
			
            EntitySelector entitySelector = new EntitySelector(billingContactButtonEdit);
            WorkItem.Items.Add(entitySelector);

            //Populate matter Labels
            var matterLabels = AccountingService.FindLabels(new LabelCriteria { Type = (short)LabelType.Matter }).ToList();
            // Gives the label filter control the matter-type labels it offers for inclusion and
            // exclusion.
            matterLabelFilterUserControl1.BindMatterLabels(matterLabels);            
        }

        /// <summary>
        /// Creates a MattersReportCriteria object from the criteria entered in UI.
        /// </summary>
        public MattersReportCriteria GetCriteria()
        {
            // An unchecked filter yields null, meaning no restriction on that field.
            // Convert.ToDecimal turns a null EditValue into 0 but throws on text that is not a
            // number, so ValidateChildren checks these three amounts first.
            MattersReportCriteria criteria = new MattersReportCriteria
            {
                ActivityPeriodStart = !periodCheckEdit.Checked ? null : (DateTime?)minDateEdit.EditValue,
                ActivityPeriodEnd = !periodCheckEdit.Checked ? null : (DateTime?)maxDateEdit.EditValue,
                DivisionID = !divisionCheckEdit.Checked ? null : (long?)divisionLookUpEdit.EditValue,
                IncludeOnlyBillableMatters = true,
                IncludeAllActiveMatters = ShowMattersWithNoWorkItemsCheckbox.Checked,
                ClientID = !clientCheckEdit.Checked || selectedClient == null ? null : selectedClient.ClientID,
                MatterID = !matterCheckEdit.Checked || matterButtonEdit.EditValue == null ? null : (long?)((FormattedMatter)matterButtonEdit.EditValue).MatterID,
                MatterCategory = !categoryCheckEdit.Checked || categoryLookUpEdit.EditValue == null ?  null :  ((SqlVariant)categoryLookUpEdit.EditValue).StringValue,
                ActingEmployeeID = !actingPersonCheckEdit.Checked || actingPersonButtonEdit.EditValue == null ? null : (long?)((FormattedEmployee)actingPersonButtonEdit.EditValue).EmployeeID,
                ResponsibleEmployeeID = !responsiblePersonCheckEdit.Checked || responsiblePersonButtonEdit.EditValue == null ? null : (long?)((FormattedEmployee)responsiblePersonButtonEdit.EditValue).EmployeeID,
                MinWIPValue = !minWIPCheckEdit.Checked ? null : Convert.ToDecimal(minWIPTextEdit.EditValue),
                MinExpenseValue = !minExpenseCheckEdit.Checked ? null : Convert.ToDecimal(minExpenseTextEdit.EditValue),
                MinExposureValue = !exposureCheckEdit.Checked ? null : Convert.ToDecimal(exposureTextEdit.EditValue),
                GroupBy = (MatterLevelReportGrouping) groupingComboBoxEdit.SelectedIndex,
                BillingContactID = !billingContactCheckEdit.Checked || billingContactButtonEdit.EditValue == null ? null : (long?)((FormattedEntity)billingContactButtonEdit.EditValue).EntityID
            };
            // The same label control supplies both sets: the calls without an argument return the
            // included labels and their operator, and the calls with true return the excluded
            // ones.
            criteria.IncludedMatterLabelIds = matterLabelFilterUserControl1.GetMatterLabels();
            criteria.IncludedMatterLabelsOperator = matterLabelFilterUserControl1.GetMatterLabelsOperator();
            criteria.ExcludedMatterLabelIds = matterLabelFilterUserControl1.GetMatterLabels(true);
            criteria.ExcludedMatterLabelsOperator = matterLabelFilterUserControl1.GetMatterLabelsOperator(true);
            return criteria;
        }

        public override bool ValidateChildren()
        {
            // Clears the markers from the previous run first, so a field the user has since
            // corrected loses its error.
            ErrorProvider.ClearErrors();
            bool result = base.ValidateChildren();

            // The division, matter, client, acting person and responsible person pickers are
            // checked for a value, and the minimum amounts for a number. Any failure clears the
            // result but the remaining checks still run, so every error is shown together.
            if (divisionCheckEdit.Checked && divisionLookUpEdit.EditValue == null)
            {
                ErrorProvider.SetError(divisionLookUpEdit, "Please specify a valid division");
                result = false;
            }

            if (matterCheckEdit.Checked && matterButtonEdit.EditValue == null)
            {
                ErrorProvider.SetError(matterButtonEdit, "Please specify a valid matter");
                result = false;
            }

            if (clientCheckEdit.Checked && clientButtonEdit.EditValue == null)
            {
                ErrorProvider.SetError(clientButtonEdit, "Please specify a valid client");
                result = false;
            }

            if (actingPersonCheckEdit.Checked && actingPersonButtonEdit.EditValue == null)
            {
                ErrorProvider.SetError(actingPersonButtonEdit, "Please specify a valid acting person");
                result = false;
            }

            if (responsiblePersonCheckEdit.Checked && responsiblePersonButtonEdit.EditValue == null)
            {
                ErrorProvider.SetError(responsiblePersonButtonEdit, "Please specify a valid responsible person");
                result = false;
            }

            if (minWIPCheckEdit.Checked && !IsValidAmount(minWIPTextEdit.EditValue))
            {
                ErrorProvider.SetError(minWIPTextEdit, "Please specify a valid amount");
                result = false;
            }

            if (minExpenseCheckEdit.Checked && !IsValidAmount(minExpenseTextEdit.EditValue))
            {
                ErrorProvider.SetError(minExpenseTextEdit, "Please specify a valid amount");
                result = false;
            }

            if (exposureCheckEdit.Checked && !IsValidAmount(exposureTextEdit.EditValue))
            {
                ErrorProvider.SetError(exposureTextEdit, "Please specify a valid amount");
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Treats an empty editor as valid; GetCriteria then turns the null into 0. Otherwise the
        /// value's text must parse as a decimal in the current culture, so 250 passes and abc
        /// fails.
        /// </summary>
        private static bool IsValidAmount(object value)
        {
            decimal amount;
            return value == null || decimal.TryParse(Convert.ToString(value), out amount);
        }

        private void UpdateLookUp(IList<Division> divisions, IList<PropertyValue> categories)
        {
            // A null entry goes first so the list offers a blank row. The selection is then reset
            // to null, so the lookup shows its null text until a division is picked. GetCriteria
            // casts the DivisionID value member to long?.
            IList<Division> divisionsForCombo = new Division[] { null }.Concat(divisions).ToList();
            divisionsBindingSource.DataSource = divisionsForCombo;
            divisionLookUpEdit.EditValue = null;

            // Categories get the same leading null row. Their Value member is what GetCriteria
            // casts to SqlVariant to read StringValue.
            matterCategoryBindingSource.DataSource = new PropertyValue[] {null}.Concat(categories).ToList();
        }

        private void divisionCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // Sets the same state as the Checked/Enabled binding made in the constructor for the
            // division lookup.
            divisionLookUpEdit.Enabled = divisionCheckEdit.Checked;
        }

        private void clientCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // Also handles CheckedChanged for the period, WIP, expense and exposure checkboxes.
            // Whichever box fires, it sets the client editor from the client checkbox alone.
            clientButtonEdit.Enabled = clientCheckEdit.Checked;
        }
    }

}
