/*
 * Builds the criteria for the Irish matters report from a panel of optional filters, each switched
 * on by a tick box beside its editor. The constructor binds most tick boxes to their editors'
 * Enabled, formats the six balance amounts as currency and creates one IrishMattersReportCriteria.
 * OnLoad then fills the lookups from the injected services and builds the selectors and sort
 * lists. Hosts tune the panel through the Visible setters, SetSortingVisible and
 * SetCharacteristics; SetCharacteristics must run before load for its tick default to apply.
 * GetCriteria reads every control into that one criteria instance and returns it, leaving a filter
 * null when its box is unticked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.BusinessCore.Interface.Constants;
using DevExpress.Utils;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls;
using IxmeVex.Accounting.Ireland.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using SelbeRa.Accounting.Resources;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using IxmeVex.Accounting.Ireland.Client.Reports;
using Label = LANBEREX.Infrastructure.Domain.Label;

namespace IxmeVex.Accounting.Ireland.Client.Views
{
    [SmartPart]
    public partial class MattersReportParameterView : LANBEREX.SmartClient.BusinessCore.Views.ReportParameterView
    {
        /// <summary>
        /// Set only by the client selector's ItemSelectionCommitted event, not read from
        /// clientButtonEdit. GetCriteria takes ClientID from here while the client box is ticked.
        /// Unticking the box does not clear it.
        /// </summary>
        private FormattedClient selectedClient;

        /// <summary>
        /// Service dependencies are filled by the composite UI container. OnLoad uses this one for
        /// divisions, matter category values and the department property.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }
        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }
        /// <summary>
        /// Used in OnLoad to fetch both client and matter labels.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        /// <summary>
        /// Item of the sort field combo. FieldName goes into the criteria, while Description is
        /// what the list shows, because the combo displays an item's ToString.
        /// </summary>
        private class SortFieldComboItem
        {
            public string FieldName { get; private set; }
            public string Description { get; private set; }

            public SortFieldComboItem(string fieldName, string description)
            {
                this.FieldName = fieldName;
                this.Description = description;
            }

            public override string ToString()
            {
                return this.Description;
            }
        }

        /// <summary>
        /// Records the value and the tick default for OnLoad: UpdateLookUp reapplies the value
        /// after binding the list, and OnLoad sets characteristicsCheckEdit.Checked from the flag.
        /// If called after load, the value is set at once but the tick default is never applied.
        /// </summary>
        public void SetCharacteristics(LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.MatterCharacteristics characteristics, bool characteristicsCheckedDefault)
        {
            this.characteristicsCheckedDefault = characteristicsCheckedDefault;
            this.characteristicsDefault = characteristics;
            this.characteristicsLookUpEdit.EditValue = characteristics;
        }

        /// <summary>
        /// Write-only; shows or hides the tick box and its editor together. Only Visible changes
        /// and Checked is kept, so GetCriteria still reads the pair while it is hidden.
        /// </summary>
        public bool ResponsiblePersonVisible
        {
            set
            {
                this.responsiblePersonCheckEdit.Visible = this.responsiblePersonButtonEdit.Visible = value;
            }
        }

        public bool CharacteristicsVisible
        {
            set
            {
                this.characteristicsCheckEdit.Visible = this.characteristicsLookUpEdit.Visible = value;
            }
        }

        /// <summary>
        /// Hides or shows the tick box, comparison combo and amount editor as one group. The other
        /// balance setters below follow the same pattern.
        /// </summary>
        public bool ClientBalanceVisible
        {
            set
            {
                this.cboClientBalComparison.Visible = this.textClientBalanceOver.Visible = this.clientBalanceCheckEdit.Visible = value;
            }
        }

        public bool WIPBalanceVisible
        {
            set
            {
                this.cboWIPBalance.Visible = this.textWIPBalanceOver.Visible = this.wipBalanceCheckEdit.Visible = value;
            }
        }

        public bool MatterCreditsBalanceVisible
        {
            set
            {
                this.cboMatterCredits.Visible = this.textMatterCreditsOver.Visible = this.matterCreditsCheckEdit.Visible = value;
            }
        }

        public bool DebtorBalanceVisible
        {
            set
            {
                this.cboDebtorBalanceComparison.Visible = this.textDebtorBalanceOver.Visible = this.debtorBalCheckEdit.Visible = value;
            }
        }

        public bool DisbursementBalanceVisible
        {
            set
            {
                this.cboDisbursementBalanceComparison.Visible = this.textDisbursementBalanceOver.Visible = this.disbursementBalanceCheckEdit.Visible = value;
            }
        }

        public bool CalculatedOutlayBalanceVisible
        {
            set
            {
                this.cboCalculatedOutlayBalanceComparison.Visible = this.textCalculatedOutlayBalanceOver.Visible = this.calculatedOutlayCheckEdit.Visible = value;
            }
        }

        /// <summary>
        /// The designer creates this pair hidden, so the inactive-since filter only appears after a
        /// host sets this to true.
        /// </summary>
        public bool InactiveSinceVisible
        {
            set
            {
                this.inactiveSinceCheckEdit.Visible = this.dateInactiveSince.Visible = value;
            }
        }

        /// <summary>
        /// Tick state applied to the characteristics box in OnLoad; false unless SetCharacteristics
        /// ran first.
        /// </summary>
        private bool characteristicsCheckedDefault;

        /// <summary>
        /// Characteristics value to select after the lookup is bound. When null, UpdateLookUp
        /// selects the first row instead.
        /// </summary>
        private object characteristicsDefault;

        public MattersReportParameterView()
        {
            InitializeComponent();

            // Two-way bindings: each tick box's Checked follows its editor's Enabled, and with
            // OnPropertyChanged, ticking the box writes back to Enabled. The designer creates most
            // of these editors disabled, so their boxes start unticked.
            this.clientCheckEdit.DataBindings.Add("Checked", this.clientButtonEdit, "Enabled",
                false, DataSourceUpdateMode.OnPropertyChanged);
            this.responsiblePersonCheckEdit.DataBindings.Add("Checked", this.responsiblePersonButtonEdit, "Enabled",
                false, DataSourceUpdateMode.OnPropertyChanged);
            this.actingPersonCheckEdit.DataBindings.Add("Checked", this.actingPersonButtonEdit, "Enabled",
                false, DataSourceUpdateMode.OnPropertyChanged);

            this.clientPartnerCheckEdit.DataBindings.Add("Checked", this.clientPartnerButtonEdit, "Enabled",
                                                        false, DataSourceUpdateMode.OnPropertyChanged);
            // Appends a colon only when the resource lacks one. For example, "Client Partner"
            // becomes "Client Partner:", while "Client Partner:" stays unchanged.
            this.clientPartnerCheckEdit.Text = UIResources.ClientPartner.EndsWith(":") ? UIResources.ClientPartner : UIResources.ClientPartner + ":";

            this.categoryCheckEdit.DataBindings.Add("Checked", this.categoryLookUpEdit, "Enabled",
                false, DataSourceUpdateMode.OnPropertyChanged);
            this.divisionCheckEdit.DataBindings.Add("Checked", this.divisionLookUpEdit, "Enabled",
                false, DataSourceUpdateMode.OnPropertyChanged);
            this.characteristicsCheckEdit.DataBindings.Add("Checked", this.characteristicsLookUpEdit, "Enabled",
                false, DataSourceUpdateMode.OnPropertyChanged);
            // Here the direction is reversed: the combo's Enabled is bound to the status box's
            // Checked, so the combo is the bound control and the tick box is the source.
            this.statusesCheckedComboBox.DataBindings.Add("Enabled", this.statusCheckEdit, "Checked",
                false, DataSourceUpdateMode.OnPropertyChanged);
            this.balanceAsAtCheckEdit.DataBindings.Add("Checked", this.balancesAsAtDateEdit, "Enabled",
                false, DataSourceUpdateMode.OnPropertyChanged);
            // The department combo is not disabled in the designer, so this binding first shows
            // the box ticked; OnLoad unticks it.
            this.departmentCheckEdit.DataBindings.Add("Checked", this.departmentComboboxEdit, "Enabled",
                false, DataSourceUpdateMode.OnPropertyChanged);
            this.matterCheckEdit.DataBindings.Add("Checked", this.matterButtonEdit, "Enabled",
               false, DataSourceUpdateMode.OnPropertyChanged);


            // Each balance filter gets a handler that enables its amount and comparison. The
            // amount editor gets a numeric c2 mask, a two-decimal currency value in the current
            // culture, right-aligned and shown formatted out of focus. Starting at Decimal.Zero
            // gives Convert.ToDecimal in GetCriteria a number to read.
            this.clientBalanceCheckEdit.CheckedChanged += clientBalanceCheckEdit_CheckedChanged;
            this.textClientBalanceOver.Properties.Mask.MaskType = MaskType.Numeric;
            this.textClientBalanceOver.Properties.Mask.EditMask = "c2";
            this.textClientBalanceOver.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.textClientBalanceOver.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.textClientBalanceOver.EditValue = Decimal.Zero;

            this.debtorBalCheckEdit.CheckedChanged += debtorBalCheckEdit_CheckedChanged;
            this.textDebtorBalanceOver.Properties.Mask.MaskType = MaskType.Numeric;
            this.textDebtorBalanceOver.Properties.Mask.EditMask = "c2";
            this.textDebtorBalanceOver.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.textDebtorBalanceOver.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.textDebtorBalanceOver.EditValue = Decimal.Zero;

            this.disbursementBalanceCheckEdit.CheckedChanged += disbursementBalanceCheckEdit_CheckedChanged;
            this.textDisbursementBalanceOver.Properties.Mask.MaskType = MaskType.Numeric;
            this.textDisbursementBalanceOver.Properties.Mask.EditMask = "c2";
            this.textDisbursementBalanceOver.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.textDisbursementBalanceOver.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.textDisbursementBalanceOver.EditValue = Decimal.Zero;

            this.calculatedOutlayCheckEdit.CheckedChanged += CalculatedOutlayCheckEdit_CheckedChanged;
            this.textCalculatedOutlayBalanceOver.Properties.Mask.MaskType = MaskType.Numeric;
            this.textCalculatedOutlayBalanceOver.Properties.Mask.EditMask = "c2";
            this.textCalculatedOutlayBalanceOver.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.textCalculatedOutlayBalanceOver.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.textCalculatedOutlayBalanceOver.EditValue = Decimal.Zero;

            this.wipBalanceCheckEdit.CheckedChanged += wipBalanceCheckEdit_CheckedChanged;
            this.textWIPBalanceOver.Properties.Mask.MaskType = MaskType.Numeric;
            this.textWIPBalanceOver.Properties.Mask.EditMask = "c2";
            this.textWIPBalanceOver.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.textWIPBalanceOver.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.textWIPBalanceOver.EditValue = Decimal.Zero;

            this.matterCreditsCheckEdit.CheckedChanged += matterCreditsCheckEdit_CheckedChanged;
            this.textMatterCreditsOver.Properties.Mask.MaskType = MaskType.Numeric;
            this.textMatterCreditsOver.Properties.Mask.EditMask = "c2";
            this.textMatterCreditsOver.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.textMatterCreditsOver.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.textMatterCreditsOver.EditValue = Decimal.Zero;

            // Only the client balance amount gets this hint, which asks for a positive figure.
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.textClientBalanceOver, "Enter a positive number. Conversion to negative balances are automatically handled");

            // Every comparison combo and amount editor starts disabled and every balance box
            // unticked. This matches the handlers' rule that an editor is enabled only while its
            // box is ticked.
            this.cboMatterCredits.Enabled = this.textMatterCreditsOver.Enabled = false;
            this.cboCalculatedOutlayBalanceComparison.Enabled = this.textCalculatedOutlayBalanceOver.Enabled = this.dateInactiveSince.Enabled = this.cboWIPBalance.Enabled = this.cboClientBalComparison.Enabled = this.cboDebtorBalanceComparison.Enabled = this.cboDisbursementBalanceComparison.Enabled = this.textWIPBalanceOver.Enabled = this.textClientBalanceOver.Enabled = this.textDebtorBalanceOver.Enabled = this.textDisbursementBalanceOver.Enabled = false;
            this.matterCreditsCheckEdit.Checked = this.calculatedOutlayCheckEdit.Checked = this.inactiveSinceCheckEdit.Checked = this.clientBalanceCheckEdit.Checked = this.debtorBalCheckEdit.Checked = this.disbursementBalanceCheckEdit.Checked = this.wipBalanceCheckEdit.Checked =
                false;
            // Hooked after the boxes are unticked above, so the constructor never runs this
            // handler and the date stays null until the box is ticked.
            this.inactiveSinceCheckEdit.CheckedChanged += inactiveSinceCheckEdit_CheckedChanged;
            // Index 0 is ">" in every comparison combo, so each balance filter defaults to
            // greater-than.
            this.cboWIPBalance.SelectedIndex = this.cboMatterCredits.SelectedIndex = 0;
            this.cboDisbursementBalanceComparison.SelectedIndex = this.cboDebtorBalanceComparison.SelectedIndex = this.cboClientBalComparison.SelectedIndex = this.cboCalculatedOutlayBalanceComparison.SelectedIndex = 0;
            // The single instance GetCriteria fills and returns on every call. ActivityPeriodStart
            // starts null and the end defaults to today. Fields that GetCriteria does not write
            // keep whatever is set here.
            this.criteria = new Reports.IrishMattersReportCriteria { ActivityPeriodStart = null, ActivityPeriodEnd = DateTime.Today };
            this.criteriaBindingSource.DataSource = criteria;
        }

        /// <summary>
        /// Enables the WIP amount and comparison only while the box is ticked. The balance handlers
        /// that follow apply the same rule to their own pairs.
        /// </summary>
        private void wipBalanceCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.textWIPBalanceOver.Enabled = this.cboWIPBalance.Enabled = this.wipBalanceCheckEdit.Checked;
        }

        private void matterCreditsCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.textMatterCreditsOver.Enabled = this.cboMatterCredits.Enabled = this.matterCreditsCheckEdit.Checked;
        }

        private void disbursementBalanceCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.textDisbursementBalanceOver.Enabled = this.cboDisbursementBalanceComparison.Enabled = this.disbursementBalanceCheckEdit.Checked;
        }
        private void CalculatedOutlayCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.textCalculatedOutlayBalanceOver.Enabled = this.cboCalculatedOutlayBalanceComparison.Enabled = this.calculatedOutlayCheckEdit.Checked;
        }

        private void debtorBalCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.textDebtorBalanceOver.Enabled = this.cboDebtorBalanceComparison.Enabled = this.debtorBalCheckEdit.Checked;
        }

        private void clientBalanceCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.textClientBalanceOver.Enabled = this.cboClientBalComparison.Enabled = this.clientBalanceCheckEdit.Checked;
        }

        /// <summary>
        /// Both ticking and unticking reset the date to 1 January 1900, so a freshly ticked filter
        /// sends that date unless the user picks another.
        /// </summary>
        private void inactiveSinceCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.dateInactiveSince.Enabled = this.inactiveSinceCheckEdit.Checked;
            this.dateInactiveSince.EditValue = new DateTime(1900, 1, 1);
        }

        /// <summary>
        /// Keeps the committed item as a FormattedClient for GetCriteria, or null when the item is
        /// another type.
        /// </summary>
        private void selector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            this.selectedClient = e.SelectedItem as FormattedClient;
        }

        /// <summary>
        /// The criteria of the report: the balances' date and each filter whose box is ticked, the sorting.
        /// </summary>
        public IrishMattersReportCriteria GetCriteria()
        {
            // Without a ticked balances date, balances are taken as at today.
            criteria.ActivityPeriodEnd = balanceAsAtCheckEdit.Checked ? balancesAsAtDateEdit.DateTime : DateTime.Today;
            // Picking the null first row added in UpdateLookUp gives a null EditValue, which is
            // the same as no division filter.
            criteria.DivisionID = divisionCheckEdit.Checked ? divisionLookUpEdit.EditValue as long? : null;
            // Null when no client has been committed, even if the box is ticked.
            criteria.ClientID = clientCheckEdit.Checked ? selectedClient?.ClientID : null;
            // The selector editors are expected to hold FormattedMatter or FormattedEmployee
            // values. Any other EditValue yields null through the as cast.
            criteria.MatterID = matterCheckEdit.Checked ? (matterButtonEdit.EditValue as FormattedMatter)?.MatterID : null;
            criteria.ResponsibleEmployeeID = responsiblePersonCheckEdit.Checked ? (responsiblePersonButtonEdit.EditValue as FormattedEmployee)?.EmployeeID : null;
            criteria.ActingEmployeeID = actingPersonCheckEdit.Checked ? (actingPersonButtonEdit.EditValue as FormattedEmployee)?.EmployeeID : null;
            criteria.ClientPartnerEmployeeID = clientPartnerCheckEdit.Checked ? (clientPartnerButtonEdit.EditValue as FormattedEmployee)?.EmployeeID : null;
            // The category arrives as text from the Value member of the PropertyValue rows. The
            // null first row gives null.
            criteria.MatterCategory = categoryCheckEdit.Checked ? categoryLookUpEdit.EditValue?.ToString() : null;
            criteria.Characteristics = characteristicsCheckEdit.Checked ? characteristicsLookUpEdit.EditValue as MatterCharacteristics? : null;
            // Only items whose state is Checked are sent, and the cast needs each item's Value,
            // taken from InternalValue, to be a MatterStatusType. With the box ticked and nothing
            // checked, the array is empty rather than null.
            criteria.MatterStatuses = statusCheckEdit.Checked
                ? statusesCheckedComboBox.Properties.GetItems().Cast<CheckedListBoxItem>().Where(item => item.CheckState == CheckState.Checked).Select(item => (MatterStatusType)item.Value).ToArray()
                : null;
            criteria.Department = departmentCheckEdit.Checked ? departmentComboboxEdit.EditValue as string : null;
            // Each amount is null when its box is unticked, but its comparison is always set from
            // the combo text, whatever the tick state. Convert.ToDecimal turns a null EditValue
            // into 0.
            criteria.ClientBalanceOver = clientBalanceCheckEdit.Checked ? Convert.ToDecimal(textClientBalanceOver.EditValue) : null;
            criteria.ClientBalanceComparison = ToComparison(cboClientBalComparison.Text);
            criteria.DebtorBalanceOver = debtorBalCheckEdit.Checked ? Convert.ToDecimal(textDebtorBalanceOver.EditValue) : null;
            criteria.DebtorBalanceComparison = ToComparison(cboDebtorBalanceComparison.Text);
            criteria.DisbursementBalanceOver = disbursementBalanceCheckEdit.Checked ? Convert.ToDecimal(textDisbursementBalanceOver.EditValue) : null;
            criteria.DisbursementBalanceComparison = ToComparison(cboDisbursementBalanceComparison.Text);
            criteria.CalculatedOutlayBalanceOver = calculatedOutlayCheckEdit.Checked ? Convert.ToDecimal(textCalculatedOutlayBalanceOver.EditValue) : null;
            criteria.CalculatedOutlayBalanceComparison = ToComparison(cboCalculatedOutlayBalanceComparison.Text);
            criteria.WIPBalanceOver = wipBalanceCheckEdit.Checked ? Convert.ToDecimal(textWIPBalanceOver.EditValue) : null;
            criteria.WIPBalanceComparison = ToComparison(cboWIPBalance.Text);
            criteria.MatterCreditsBalanceOver = matterCreditsCheckEdit.Checked ? Convert.ToDecimal(textMatterCreditsOver.EditValue) : null;
            criteria.MatterCreditsBalanceComparison = ToComparison(cboMatterCredits.Text);
            criteria.InactiveSince = inactiveSinceCheckEdit.Checked ? dateInactiveSince.EditValue as DateTime? : null;
            // Client labels come back null when the box is unticked, and as an empty array when it
            // is ticked with nothing checked.
            criteria.ClientLabelIds = GetSelectedClientLabels();
            // The included and excluded matter labels and their operators come from the label
            // filter control; the calls passing true fill the excluded fields.
            criteria.IncludedMatterLabelIds = matterLabelFilterUserControl1.GetMatterLabels();
            criteria.IncludedMatterLabelsOperator = matterLabelFilterUserControl1.GetMatterLabelsOperator();
            criteria.ExcludedMatterLabelIds = matterLabelFilterUserControl1.GetMatterLabels(true);
            criteria.ExcludedMatterLabelsOperator = matterLabelFilterUserControl1.GetMatterLabelsOperator(true);
            // SortField is the FieldName of the chosen SortFieldComboItem, or null when nothing is
            // selected. SortOrder is the literal text "Ascending" or "Descending".
            criteria.SortField = (sortingLookUpEdit.SelectedItem as SortFieldComboItem)?.FieldName;
            criteria.SortOrder = sortOrderLookUpEdit.Text;
            return criteria;
        }

        /// <summary>
        /// Shows or hides the field list, its "Order By" label and the order list together.
        /// </summary>
        public void SetSortingVisible(bool visible)
        {
            this.sortOrderLookUpEdit.Visible = this.labelControl1.Visible = this.sortingLookUpEdit.Visible = visible;
        }

        /// <summary>
        /// Fills the panel once the control loads: selectors, lookups, sort lists, captions,
        /// departments and labels, all read through the injected services.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Each selector is tied to its button editor and added to WorkItem.Items for the
            // container to manage. Only the client selector's commit event is handled here; the
            // other editors are read straight from EditValue in GetCriteria.
            ClientSelector clientSelector = new ClientSelector(this.clientButtonEdit);
            this.WorkItem.Items.Add(clientSelector);

            clientSelector.ItemSelectionCommitted += new EventHandler<SelectEventArgs>(selector_ItemSelectionCommitted);

            EmployeeSelector cmbResponsibleEmployee = new EmployeeSelector(this.responsiblePersonButtonEdit);
            this.WorkItem.Items.Add(cmbResponsibleEmployee);

            MatterSelector cmbMatterSelector = new MatterSelector(this.matterButtonEdit);
            this.WorkItem.Items.Add(cmbMatterSelector);

            EmployeeSelector cmbActingEmployee = new EmployeeSelector(this.actingPersonButtonEdit);
            this.WorkItem.Items.Add(cmbActingEmployee);

            EmployeeSelector cmbClientPartner = new EmployeeSelector(this.clientPartnerButtonEdit);
            this.WorkItem.Items.Add(cmbClientPartner);

            // The lookup data is fetched here and passed to UpdateLookUp, which adds the blank
            // rows and sets the starting selections.
            List<Division> divisions = new List<Division>(BusinessCoreService.FindDivisions(null));
            IList<PropertyValue> matterCategory = BusinessCoreService.FindPropertyValues(9L).Select(pv => EntityTranslatorService.Translate<PropertyValue>(pv)).ToList();
            IList<MatterCharacteristicsInfo> matterCharacteristics = EnumUtils.ToBindingList<MatterCharacteristics, MatterCharacteristicsInfo>();
            IList<MatterStatusTypeInfo> statuses = EnumUtils.ToBindingList<MatterStatusType, MatterStatusTypeInfo>();

            UpdateLookUp(divisions, matterCategory, statuses, matterCharacteristics);

            // Typing is disabled so only the listed fields can be chosen. Index 0, Instruction
            // Date, is the default.
            this.sortingLookUpEdit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.sortingLookUpEdit.Properties.Items.Add(new SortFieldComboItem("InstructionDate", "Instruction Date"));
            this.sortingLookUpEdit.Properties.Items.Add(new SortFieldComboItem("MatterNumber", "Matter Number"));
            this.sortingLookUpEdit.Properties.Items.Add(new SortFieldComboItem("ClientName", "Client Name"));
            this.sortingLookUpEdit.Properties.Items.Add(new SortFieldComboItem("MatterName", "Matter Name"));
            this.sortingLookUpEdit.Properties.Items.Add(new SortFieldComboItem("WorkType", "Work Type"));
            // The fee earner field uses the acting person resource text as its label, the same
            // text used for the acting person caption below.
            this.sortingLookUpEdit.Properties.Items.Add(new SortFieldComboItem("FeeEarnerName", UIResources.ActingPerson));
            this.sortingLookUpEdit.Properties.Items.Add(new SortFieldComboItem("UnbilledFees", "Unbilled Fees"));
            this.sortingLookUpEdit.Properties.Items.Add(new SortFieldComboItem("OfficeBalance", "Office Balance"));
            this.sortingLookUpEdit.Properties.Items.Add(new SortFieldComboItem("ClientBalance", "Client Balance"));
            this.sortingLookUpEdit.Properties.Items.Add(new SortFieldComboItem("DepositBalance", "Deposit Balance"));
            this.sortingLookUpEdit.Properties.Items.Add(new SortFieldComboItem("LastTimeEntry", "Last Time Entry"));
            this.sortingLookUpEdit.Properties.Items.Add(new SortFieldComboItem("LastOfficeEntry", "Last Office Entry"));
            sortingLookUpEdit.SelectedIndex = 0;

            this.actingPersonCheckEdit.Properties.Caption = UIResources.ActingPerson + ":";
            this.responsiblePersonCheckEdit.Properties.Caption = UIResources.ResponsiblePerson + ":";

            this.sortOrderLookUpEdit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.sortOrderLookUpEdit.Properties.Items.Add("Ascending");
            this.sortOrderLookUpEdit.Properties.Items.Add("Descending");
            this.sortOrderLookUpEdit.SelectedIndex = 0;

            // Department choices are the values of the Department employee property, so
            // GetCriteria reads a string EditValue.
            this.departmentComboboxEdit.Properties.Items.Clear();
            PropertyDataAggregate propertyData = BusinessCoreService.GetProperty(LANBEREX.BusinessCore.Interface.Constants.EmployeePropertyID.Department);
            this.departmentComboboxEdit.Properties.Items.AddRange(new UIProperty(EntityTranslatorService.Translate<Property>(propertyData)).PropertyValues.Select(pv => pv.Value).ToArray());
            // Through the constructor binding, unticking also disables the combo. The
            // characteristics tick takes the default passed to SetCharacteristics.
            this.departmentCheckEdit.Checked = false;
            this.characteristicsCheckEdit.Checked = this.characteristicsCheckedDefault;

            // Kept in a field because GetSelectedClientLabels matches the ticked ids against this
            // list.
            this.clientLabels = AccountingService.FindLabels(new LabelCriteria { Type = (short)LabelType.Client }).ToList();
            this.clientLabelsBindingSource.DataSource = this.clientLabels;

            List<Label> matterLabels = AccountingService.FindLabels(new LabelCriteria { Type = (short)LabelType.Matter }).ToList();
            this.matterLabelFilterUserControl1.BindMatterLabels(matterLabels);
        }

        /// <summary>
        /// Binds the four lookups and sets their starting selection. The division and category
        /// lists get a null first row, so the user can return to no choice, shown by the lookup's
        /// NullText.
        /// </summary>
        private void UpdateLookUp(IList<Division> divisions, IList<PropertyValue> categories, IList<MatterStatusTypeInfo> statuses, IList<MatterCharacteristicsInfo> characteristics)
        {
            IList<Division> divisionOption = new Division[1].Concat(divisions).ToList();
            this.divisionsBindingSource.DataSource = divisionOption;
            this.divisionLookUpEdit.EditValue = null;

            this.matterCategoryBindingSource.DataSource = new PropertyValue[1].Concat(categories).ToList();

            this.statusBindingSource.DataSource = statuses;
            // Enabled is bound to the status tick box in the constructor. CheckAll checks every
            // status, then items 1 to 3 are unchecked, so index 0 and any item from index 4 on
            // stay checked. The indexes assume at least four status values.
            this.statusesCheckedComboBox.Enabled = true;
            this.statusesCheckedComboBox.CheckAll();
            this.statusesCheckedComboBox.Properties.Items[0].CheckState = CheckState.Checked;
            this.statusesCheckedComboBox.Properties.Items[1].CheckState = CheckState.Unchecked;
            this.statusesCheckedComboBox.Properties.Items[2].CheckState = CheckState.Unchecked;
            this.statusesCheckedComboBox.Properties.Items[3].CheckState = CheckState.Unchecked;

            this.characteristicsBindingSource.DataSource = characteristics;
            // A default stored by SetCharacteristics wins; otherwise the first characteristic is
            // selected.
            if (this.characteristicsDefault != null)
                this.characteristicsLookUpEdit.EditValue = this.characteristicsDefault;
            else
                this.characteristicsLookUpEdit.ItemIndex = 0;
        }

        /// <summary>
        /// Returns the ids of the ticked client labels, or null when the client label box is
        /// unticked.
        /// </summary>
        private long[] GetSelectedClientLabels()
        {
            if (clientLabelCheckEdit.Checked)
            {
                List<long> selectedLabelnames =
                    clientLabelsCheckedComboBoxEdit.Properties.GetItems().Cast<CheckedListBoxItem>()
                        .Where(item => item.CheckState == CheckState.Checked).Select(item => (long)item.Value).ToList();

                // Matching against clientLabels drops any id not in the loaded list and orders the
                // result by that list. For example, ticked ids 7 and 3 with labels loaded as 3, 5,
                // 7 give [3, 7].
                return this.clientLabels.Where(l => selectedLabelnames.Contains(l.LabelID)).Select(l => l.LabelID).ToArray();
            }

            return null;
        }

        /// <summary>
        /// Filled in OnLoad. GetSelectedClientLabels reads it whenever the box is ticked, so load
        /// must have run first.
        /// </summary>
        private List<Label> clientLabels;

        /// <summary>
        /// Maps the comparison combo text to a comparison; for example, "!=" gives NotEqualTo. Any
        /// text other than the three symbols falls back to GreaterThan.
        /// </summary>
        private IrishMattersReportCriteriaComparison ToComparison(string text)
        {
            switch (text)
            {
                case ">":
                    return IrishMattersReportCriteriaComparison.GreaterThan;
                case "<":
                    return IrishMattersReportCriteriaComparison.Lessthan;
                case "!=":
                    return IrishMattersReportCriteriaComparison.NotEqualTo;
                default:
                    return IrishMattersReportCriteriaComparison.GreaterThan;
            }
        }

        /// <summary>
        /// Hooked in the designer; it sets the same Enabled that the constructor binding also
        /// tracks.
        /// </summary>
        private void divisionCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.divisionLookUpEdit.Enabled = this.divisionCheckEdit.Checked;
        }

        private void clientCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.clientButtonEdit.Enabled = this.clientCheckEdit.Checked;
        }

        /// <summary>
        /// Created once in the constructor. GetCriteria overwrites its filter fields on each call
        /// and returns this same instance.
        /// </summary>
        private IrishMattersReportCriteria criteria;

        /// <summary>
        /// Set by Dispose in the designer part, so a second Dispose returns at once.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Toggles ReadOnly rather than Enabled, so the label list stays usable-looking but can
        /// only be changed while the box is ticked.
        /// </summary>
        private void clientLabelCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.clientLabelsCheckedComboBoxEdit.Properties.ReadOnly = !clientLabelCheckEdit.Checked;
        }
    }
}
