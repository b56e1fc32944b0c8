/*
 * Builds the parameter panel for an aged debtors report and turns the user's filter choices into
 * an AgedDebtorsReportParameter. The constructor ties each filter checkbox to the Enabled state of
 * its editor and fills the grouping list. OnLoad loads divisions, client and matter labels, debtor
 * statuses and departments from the injected services, registers the pickers with the WorkItem,
 * and restores saved age ranges from the view config. ValidateChildren and GetCriteria both
 * require the four age boundaries to rise strictly. GetCriteria reads every enabled filter, saves
 * the age settings back to config, and returns the parameter, so it needs OnLoad to have run first
 * because config is only assigned there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using LANBEREX.BusinessCore.Interface.Constants;
using SelbeRa.Accounting.Resources;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Report.Controllers;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using SelbeRa.SmartClient.Accounting.Report.ReportParameterEntities;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace SelbeRa.SmartClient.Accounting.Report
{
    [SmartPart]
    public class AgedDebtorsReportParameterView : ReportParameterView
    {
        /// <summary>
        /// Holds the saved age-range settings. It stays null until OnLoad calls OnApplyMySettings,
        /// and from then on it is never null, which OnSaveMySettings relies on when GetCriteria
        /// writes the current values back.
        /// </summary>
        private AgedDebtorsReportParameterConfig config;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        /// <summary>
        /// Feeds divisionLookUpEdit. UpdateLookUp replaces its DataSource with a list whose first
        /// entry is null.
        /// </summary>
        private System.Windows.Forms.BindingSource divisionsBindingSource;
        private DevExpress.XtraEditors.CheckEdit respPersonCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit respPersonButtonEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.CheckEdit debtorsAsAtCheckEdit;
        private DevExpress.XtraEditors.DateEdit debtorsAsAtDateEdit;
        private DevExpress.XtraEditors.ButtonEdit feeEarnerButtonEdit;
        private DevExpress.XtraEditors.CheckEdit feeEarnerCheckEdit;
        private DevExpress.XtraEditors.CheckEdit feeOnlyCheckEdit;
        private DevExpress.XtraEditors.CheckEdit showInvoiceListingCheckEdit;
        private DevExpress.XtraEditors.CheckEdit dateRangeCheckEdit;
        private DevExpress.XtraEditors.ComboBoxEdit groupingComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit showCommentCheckEdit;
        private DevExpress.XtraEditors.SpinEdit dateRange1SpinEdit;
        private DevExpress.XtraEditors.SpinEdit dateRange2SpinEdit;
        private DevExpress.XtraEditors.SpinEdit dateRange3SpinEdit;
        private DevExpress.XtraEditors.CheckEdit actingPersonCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit actingPersonButtonEdit;
        private DevExpress.XtraEditors.CheckEdit debtorStatusCheckEdit;
        private DevExpress.XtraEditors.ComboBoxEdit debtorStatusComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit showActingPersonCheckEdit;
        private DevExpress.XtraEditors.ComboBoxEdit departmentComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit departmentCheckEdit;
        private DevExpress.XtraEditors.CheckEdit minAgeCheckEdit;
        private DevExpress.XtraEditors.SpinEdit minAgeSpinEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.CheckEdit clientsWithDebtDaysCheckEdit;
        private DevExpress.XtraEditors.SpinEdit clientWithDebtAgeSpinEdit;
        private DevExpress.XtraEditors.SpinEdit dateRange4SpinEdit;
        /// <summary>
        /// Each token added in OnLoad carries a LabelID as its value. GetCriteria reads EditValue
        /// as a comma-separated string of those IDs and parses it.
        /// </summary>
        private DevExpress.XtraEditors.TokenEdit labelTokenEdit;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.CheckEdit clientCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit clientButtonEdit;
        private DevExpress.XtraEditors.CheckEdit clientPartnerCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit clientPartnerButtonEdit;
        private DevExpress.XtraEditors.CheckEdit assistingPersonCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit assistingPersonButtonEdit;
        private LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl matterLabelFilterUserControl1;

        /// <summary>
        /// Each DataBindings.Add binds the checkbox's Checked to the Enabled property of the editor
        /// beside it. With OnPropertyChanged, ticking the box enables the editor at once, and the
        /// designer's Enabled = false makes every such box start unticked.
        /// </summary>
        public AgedDebtorsReportParameterView()
        {
            InitializeComponent();

            respPersonCheckEdit.DataBindings.Add("Checked", respPersonButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            actingPersonCheckEdit.DataBindings.Add("Checked", actingPersonButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            assistingPersonCheckEdit.DataBindings.Add("Checked", assistingPersonButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            clientPartnerCheckEdit.DataBindings.Add("Checked", clientPartnerButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            // Adds a colon only when the resource text lacks one, so the caption never ends with
            // two.
            clientPartnerCheckEdit.Text = UIResources.ClientPartner.EndsWith((":")) ? UIResources.ClientPartner : UIResources.ClientPartner + ":";
            debtorsAsAtCheckEdit.DataBindings.Add("Checked", debtorsAsAtDateEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            feeEarnerCheckEdit.DataBindings.Add("Checked", feeEarnerButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            debtorStatusCheckEdit.DataBindings.Add("Checked", debtorStatusComboBoxEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            departmentCheckEdit.DataBindings.Add("Checked", departmentComboBoxEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            minAgeCheckEdit.DataBindings.Add("Checked", minAgeSpinEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            clientsWithDebtDaysCheckEdit.DataBindings.Add("Checked", clientWithDebtAgeSpinEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            clientCheckEdit.DataBindings.Add("Checked", clientButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);

            // Builds one entry per GroupByProperty member; their InternalValue is cast back to the
            // enum in GetCriteria.
            IList<AgedDebtorsReportController.GroupByPropertyEnumInfo> enumInfos =
                EnumUtils.ToBindingList<AgedDebtorsReportController.GroupByProperty, AgedDebtorsReportController.GroupByPropertyEnumInfo>();

            groupingComboBoxEdit.Properties.Items.Clear();
            groupingComboBoxEdit.Properties.Items.AddRange(enumInfos.ToArray());
            // Preselects InvoiceAge. If no entry matches, EditValue becomes null, and GetCriteria
            // also falls back to InvoiceAge.
            groupingComboBoxEdit.EditValue = enumInfos.FirstOrDefault(ei => (AgedDebtorsReportController.GroupByProperty)ei.InternalValue == AgedDebtorsReportController.GroupByProperty.InvoiceAge);

            //Update the label controls with longer names
            actingPersonCheckEdit.Properties.Caption = UIResources.ActingPerson + ":";
            respPersonCheckEdit.Properties.Caption = UIResources.ResponsiblePerson + ":";
            assistingPersonCheckEdit.Properties.Caption = UIResources.AssistingPerson + ":";
        }

        /// <summary>
        /// The three service properties are injected through ServiceDependency, and OnLoad calls
        /// all of them, so they must be set before the control loads.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            // The division list is shown behind a leading null entry; see UpdateLookUp.
            UpdateLookUp(BusinessCoreService.FindDivisions(null).ToList());

            // Set up employee selector
            var employeeSelectorForRespPerson = new EmployeeSelector(this.respPersonButtonEdit);
            // Each selector wraps one button edit, and adding it to WorkItem.Items registers it
            // with the work item. The same pattern repeats for every person editor and for the
            // client editor.
            this.WorkItem.Items.Add(employeeSelectorForRespPerson);

            var employeeSelectorForActingPerson = new EmployeeSelector(this.actingPersonButtonEdit);
            this.WorkItem.Items.Add(employeeSelectorForActingPerson);

            var employeeSelectorForAssistingPerson = new EmployeeSelector(this.assistingPersonButtonEdit);
            this.WorkItem.Items.Add(employeeSelectorForAssistingPerson);

            var employeeSelectorForClientPartner = new EmployeeSelector(this.clientPartnerButtonEdit);
            this.WorkItem.Items.Add(employeeSelectorForClientPartner);

            var feeEarnerSelector = new EmployeeSelector(this.feeEarnerButtonEdit);
            this.WorkItem.Items.Add(feeEarnerSelector);

            // Set up client selector
            var clientSelector = new ClientSelector(this.clientButtonEdit);
            this.WorkItem.Items.Add(clientSelector);

            // Unticking also disables the date editor through its binding, so GetCriteria uses
            // today's date unless the user ticks the box.
            debtorsAsAtCheckEdit.Checked = false;

            var labels = AccountingService.FindLabels(new LabelCriteria() { Type = (short)LANBEREX.Accounting.Interface.Constants.LabelType.Client }).ToList();
            // Labels are wrapped as UILabel and ordered by Name, so tokens appear alphabetically.
            // Each token's value is the LabelID that GetCriteria later parses.
            foreach (var label in (from lb in new DecoratedItemTrackingList<LANBEREX.Infrastructure.Domain.Label, UILabel>(labels, entity => new UILabel(entity)) orderby lb.Name select lb))
            {
                labelTokenEdit.Properties.Tokens.Add(new TokenEditToken(label.Name, label.LabelID));
            }

            // This call must come before the lines below because it assigns config. A DateRange
            // that has no value leaves the designer default in place (7, 30, 60 or 90).
            OnApplyMySettings();

            // Setting up range
            if (config.DateRange1.HasValue) { dateRange1SpinEdit.Value = config.DateRange1.Value; }
            if (config.DateRange2.HasValue) { dateRange2SpinEdit.Value = config.DateRange2.Value; }
            if (config.DateRange3.HasValue) { dateRange3SpinEdit.Value = config.DateRange3.Value; }
            if (config.DateRange4.HasValue) { dateRange4SpinEdit.Value = config.DateRange4.Value; }

            // Setting Checked raises dateRangeCheckEdit_CheckedChanged, which enables or disables
            // the four spin edits to match the restored choice.
            dateRangeCheckEdit.Checked = config.DateRangeSelected;

            // The combo shows only the Name of each property value. getDebtorStatusValue queries
            // the same property ID to map a chosen name back to its Value.
            List<string> propertyValues = BusinessCoreService.FindPropertyValues(2006L).Select(v => v.Name).ToList();
            debtorStatusComboBoxEdit.Properties.Items.Clear();
            debtorStatusComboBoxEdit.Properties.Items.AddRange(propertyValues.ToArray());

            // Setting up the department drop list
            departmentComboBoxEdit.Properties.Items.Clear();
            // The department property is translated into a UIProperty, and the Value strings of
            // its property values become plain combo items; GetCriteria trims the chosen one.
            PropertyDataAggregate department = BusinessCoreService.GetProperty(LANBEREX.BusinessCore.Interface.Constants.EmployeePropertyID.Department);
            departmentComboBoxEdit.Properties.Items.AddRange(new UIProperty(EntityTranslatorService.Translate<Property>(department)).PropertyValues.Select(pv => pv.Value).ToArray());

            var matterLabels = AccountingService.FindLabels(new LabelCriteria() { Type = (short)LANBEREX.Accounting.Interface.Constants.LabelType.Matter }).ToList();
            // The same matter labels are read back in GetCriteria as included and excluded sets
            // with their operators.
            matterLabelFilterUserControl1.BindMatterLabels(matterLabels);
        }

        /// <summary>
        /// The age check runs only while the date-range box is ticked. For example, 7, 30, 60, 90
        /// passes, while 7, 30, 30, 90 fails because p2 &gt;= p3, which puts AgeRangeError on the
        /// checkbox and returns false. This is the same rule that makes GetCriteria throw.
        /// </summary>
        public override bool ValidateChildren()
        {
            bool isValid = base.ValidateChildren();
            ErrorProvider.ClearErrors();
            if (dateRangeCheckEdit.Checked)
            {
                double p1 = (double)this.dateRange1SpinEdit.Value;
                double p2 = (double)this.dateRange2SpinEdit.Value;
                double p3 = (double)this.dateRange3SpinEdit.Value;
                double p4 = (double)this.dateRange4SpinEdit.Value;
                if (p1 >= p2 || p2 >= p3 || p3 >= p4)
                {
                    ErrorProvider.SetError(dateRangeCheckEdit, UIResources.AgeRangeError);
                    isValid = false;
                }
            }
            return isValid;
        }

        /// <summary>
        /// Casts the base Report to AgedDebtorsReport, so it throws InvalidCastException if another
        /// report type is attached.
        /// </summary>
        public AgedDebtorsReport GetReport()
        {
            return (AgedDebtorsReport)Report;
        }

        /// <summary>
        /// The leading null entry lets the user pick the lookup's NullText item, and clearing
        /// EditValue starts the view with no division chosen. GetCriteria turns a null choice into
        /// a null DivisionID.
        /// </summary>
        private void UpdateLookUp(IList<Division> divisions)
        {
            IList<Division> dataSource = new List<Division> { null }.Concat(divisions).ToList();

            divisionsBindingSource.DataSource = dataSource;
            this.divisionLookUpEdit.EditValue = null;
        }

        /// <summary>
        /// Each ID stays null unless its checkbox is ticked and its editor holds the expected
        /// formatted type. A ticked box with an empty editor therefore adds no filter.
        /// </summary>
        public AgedDebtorsReportParameter GetCriteria()
        {
            long? employeeID = null, actingPersonID = null, assistingPersonID = null, clientPartnerID = null;
            long? feeEarnerId = null;
            if (respPersonCheckEdit.Checked && this.respPersonButtonEdit.EditValue != null && this.respPersonButtonEdit.EditValue is FormattedEmployee)
            {
                FormattedEmployee formattedEmployee = (FormattedEmployee)this.respPersonButtonEdit.EditValue;
                employeeID = formattedEmployee.EmployeeID;
            }

            if (actingPersonCheckEdit.Checked && this.actingPersonButtonEdit.EditValue != null && this.actingPersonButtonEdit.EditValue is FormattedEmployee)
            {
                FormattedEmployee formattedEmployee = (FormattedEmployee)this.actingPersonButtonEdit.EditValue;
                actingPersonID = formattedEmployee.EmployeeID;
            }

            if (assistingPersonCheckEdit.Checked && this.assistingPersonButtonEdit.EditValue != null && this.assistingPersonButtonEdit.EditValue is FormattedEmployee)
            {
                FormattedEmployee formattedEmployee = (FormattedEmployee)this.assistingPersonButtonEdit.EditValue;
                assistingPersonID = formattedEmployee.EmployeeID;
            }

            if (clientPartnerCheckEdit.Checked && this.clientPartnerButtonEdit.EditValue != null && this.clientPartnerButtonEdit.EditValue is FormattedEmployee)
            {
                FormattedEmployee formattedEmployee = (FormattedEmployee)this.clientPartnerButtonEdit.EditValue;
                clientPartnerID = formattedEmployee.EmployeeID;
            }

            if (feeEarnerCheckEdit.Checked && this.feeEarnerButtonEdit.EditValue != null && this.feeEarnerButtonEdit.EditValue is FormattedEmployee)
            {
                FormattedEmployee formattedEmployee = (FormattedEmployee)this.feeEarnerButtonEdit.EditValue;
                feeEarnerId = formattedEmployee.EmployeeID;
            }

            long? clientId = null;
            if (clientCheckEdit.Checked && this.clientButtonEdit.EditValue != null && this.clientButtonEdit.EditValue is FormattedClient)
            {
                FormattedClient client = (FormattedClient)this.clientButtonEdit.EditValue;
                clientId = client.ClientID; ;
            }

            // Uses the editor's date only when the box is ticked and a date was chosen (not
            // DateTime.MinValue); otherwise it uses today. So debtorsAsAt is never null here.
            DateTime? debtorsAsAt = debtorsAsAtCheckEdit.Checked && debtorsAsAtDateEdit.DateTime != DateTime.MinValue ? debtorsAsAtDateEdit.DateTime : DateTime.Today;

            // The null first entry, or any non-Division value, yields null through the as cast.
            Division division = this.divisionLookUpEdit.EditValue as Division;

            // Five buckets are built from the as-at day D. With 7, 30, 60, 90 they are (D-7,
            // null), (D-30, D-7), (D-60, D-30), (D-90, D-60) and (null, D-90). Bounds that are not
            // in ascending order throw ArgumentException, so callers should run ValidateChildren
            // first. When the box is unticked, AgeRanges stays null.
            Range<DateTime?>[] ageRanges = null;
            if (dateRangeCheckEdit.Checked)
            {
                DateTime ageStartDate = debtorsAsAt ?? DateTime.Today;
                double p1 = (double)this.dateRange1SpinEdit.Value;
                double p2 = (double)this.dateRange2SpinEdit.Value;
                double p3 = (double)this.dateRange3SpinEdit.Value;
                double p4 = (double)this.dateRange4SpinEdit.Value;
                if (p1 < p2 && p2 < p3 && p3 < p4)
                    ageRanges = new Range<DateTime?>[5] {
                        new Range<DateTime?>(ageStartDate.AddDays(-p1), null),
                        new Range<DateTime?>(ageStartDate.AddDays(-p2), ageStartDate.AddDays(-p1)),
                        new Range<DateTime?>(ageStartDate.AddDays(-p3), ageStartDate.AddDays(-p2)),
                        new Range<DateTime?>(ageStartDate.AddDays(-p4), ageStartDate.AddDays(-p3)),
                        new Range<DateTime?>(null, ageStartDate.AddDays(-p4))
                    };
                else
                    throw new ArgumentException("Age range in not in ascending order", "original");
            }

            // ClientLabelIDs splits the token string on commas, so "3,12" becomes [3, 12], and
            // whitespace or empty gives null; long.Parse throws FormatException on non-numeric
            // text. DebtorsStatus is mapped from the displayed name by getDebtorStatusValue. The
            // spin values are cast to int, which is exact because the spin edits are integer-only.
            AgedDebtorsReportCriteria searchCriteria = new AgedDebtorsReportCriteria()
            {
                /* 	Only set Division ID if Division was explicitly selected by User
                *  Otherwise, it means all divisions are selected
                */
                DivisionID = division?.DivisionID,
                ResponsiblePersonID = employeeID,
                FeeEarnerID = feeEarnerId,
                AssistingPersonID = assistingPersonID,
                ClientPartnerID = clientPartnerID,
                ClientID = clientId,
                DebtorsAsAt = debtorsAsAt,
                ShowFeesOnly = feeOnlyCheckEdit.Checked,
                ShowActingPersonSummary = showActingPersonCheckEdit.Checked,
                ShowListing = showInvoiceListingCheckEdit.Checked,
                AgeRanges = ageRanges,
                ActingPersonID = actingPersonID,
                DebtorsStatus = debtorStatusCheckEdit.Checked ? getDebtorStatusValue((string)debtorStatusComboBoxEdit.EditValue) : null,
                Department = departmentCheckEdit.Checked ? ((string)departmentComboBoxEdit.EditValue)?.Trim() : null,
                MinAgeInDays = minAgeCheckEdit.Checked ? (int)minAgeSpinEdit.Value : null,
                MinClientDebtInDays = clientsWithDebtDaysCheckEdit.Checked ? (int)clientWithDebtAgeSpinEdit.Value : null,
                ClientLabelIDs = String.IsNullOrWhiteSpace(labelTokenEdit.EditValue as string) ? null : ((string)labelTokenEdit.EditValue).Split(',').Select(lb => long.Parse(lb)).ToArray(),
                IncludedMatterLabelIds = matterLabelFilterUserControl1.GetMatterLabels(false),
                IncludedMatterLabelsOperator = matterLabelFilterUserControl1.GetMatterLabelsOperator(false),
                ExcludedMatterLabelIds = matterLabelFilterUserControl1.GetMatterLabels(true),
                ExcludedMatterLabelsOperator = matterLabelFilterUserControl1.GetMatterLabelsOperator(true)
            };

            // SelectedItem can be null when nothing is selected; the return below maps that case
            // to InvoiceAge.
            AgedDebtorsReportController.GroupByPropertyEnumInfo selectedGroupByProperty = (AgedDebtorsReportController.GroupByPropertyEnumInfo)groupingComboBoxEdit.SelectedItem;
            // The current age boundaries and checkbox state are saved every time criteria are
            // built, so the next OnLoad restores them.
            OnSaveMySettings();

            return new AgedDebtorsReportParameter()
            {
                SearchCriteria = searchCriteria,
                ShowInvoiceListing = showInvoiceListingCheckEdit.Checked,
                ShowComment = showCommentCheckEdit.Checked,
                Grouping = selectedGroupByProperty == null ? AgedDebtorsReportController.GroupByProperty.InvoiceAge : (AgedDebtorsReportController.GroupByProperty)selectedGroupByProperty.InternalValue
            };
        }

        /// <summary>
        /// Fetches the property values again and groups Value by Name. A matching name returns the
        /// first value as a string, so duplicate names resolve to the first entry.
        /// </summary>
        private string getDebtorStatusValue(string Description)
        {
            string output = null;
            var property = BusinessCoreService.FindPropertyValues(2006L).ToLookup(v => v.Name, v => v.Value.Value);

            if (property.Contains(Description))
                output = property[Description].First()?.ToString();

            return output ?? Description;   // if we not found a mapping - send it as the original value
        }

        /// <summary>
        /// Ticking fee earner forces fee-only on and makes it read-only. Unticking removes the lock
        /// but leaves fee-only checked.
        /// </summary>
        private void feeEarnerCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (feeEarnerCheckEdit.Checked)
            {
                feeOnlyCheckEdit.Checked = true;
            }
            feeOnlyCheckEdit.Properties.ReadOnly = feeEarnerCheckEdit.Checked;
        }

        /// <summary>
        /// Turns the four boundary spin edits on or off with the checkbox and clears any shown
        /// error, so an ordering error from ValidateChildren does not stay visible after the range
        /// is switched off.
        /// </summary>
        private void dateRangeCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (dateRangeCheckEdit.Checked)
            {
                dateRange1SpinEdit.Enabled = true;
                dateRange2SpinEdit.Enabled = true;
                dateRange3SpinEdit.Enabled = true;
                dateRange4SpinEdit.Enabled = true;
            }
            else
            {
                dateRange1SpinEdit.Enabled = false;
                dateRange2SpinEdit.Enabled = false;
                dateRange3SpinEdit.Enabled = false;
                dateRange4SpinEdit.Enabled = false;
            }
            ErrorProvider.ClearErrors();
        }

        /// <summary>
        /// Any boundary edit clears the errors, so the ordering message disappears as soon as the
        /// user changes a value and reappears only on the next ValidateChildren.
        /// </summary>
        private void dateRangeSpinEdit_ValueChanged(object sender, EventArgs e)
        {
            ErrorProvider.ClearErrors();
        }

        /// <summary>
        /// Loads the stored config for this view, or creates an empty one when none exists, so
        /// config is non-null after this returns.
        /// </summary>
        private void OnApplyMySettings()
        {
            config = GetViewConfig<AgedDebtorsReportParameterConfig>();

            if (config == null)
            {
                config = new AgedDebtorsReportParameterConfig();
            }
        }

        /// <summary>
        /// Copies the four spin values and the checkbox state into config and persists it with
        /// SaveViewConfig.
        /// </summary>
        private void OnSaveMySettings()
        {
            config.DateRange1 = dateRange1SpinEdit.Value;
            config.DateRange2 = dateRange2SpinEdit.Value;
            config.DateRange3 = dateRange3SpinEdit.Value;
            config.DateRange4 = dateRange4SpinEdit.Value;
            config.DateRangeSelected = dateRangeCheckEdit.Checked;

            SaveViewConfig(config);
        }

        /// <summary>
        /// Disposes the designer container, which owns divisionsBindingSource, before the base
        /// class disposes the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the editors. Every filter editor starts disabled. The spin edits
        /// accept whole numbers from 1 to 999999, with defaults of 7, 30, 60 and 90 for the age
        /// boundaries and 30 for both minimum-age filters. The BeginInit/EndInit pairs hold off
        /// property initialisation until all settings are applied.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.respPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.respPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.debtorsAsAtCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.debtorsAsAtDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.feeEarnerButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.feeEarnerCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.feeOnlyCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.showInvoiceListingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.dateRangeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.groupingComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.showCommentCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.dateRange1SpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.dateRange2SpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.dateRange3SpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.actingPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.actingPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.debtorStatusCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.debtorStatusComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.showActingPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.departmentComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.departmentCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.minAgeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.minAgeSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.clientsWithDebtDaysCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientWithDebtAgeSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.dateRange4SpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.labelTokenEdit = new DevExpress.XtraEditors.TokenEdit();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.clientCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.clientPartnerCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientPartnerButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.assistingPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.assistingPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.matterLabelFilterUserControl1 = new LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorsAsAtCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorsAsAtDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorsAsAtDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeOnlyCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showInvoiceListingCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showCommentCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange1SpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange2SpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange3SpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorStatusCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorStatusComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showActingPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minAgeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minAgeSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientsWithDebtDaysCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientWithDebtAgeSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange4SpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelTokenEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.assistingPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.assistingPersonButtonEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point(131, 3);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionsBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(Show All Divisions)";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(155, 20);
            this.divisionLookUpEdit.TabIndex = 1;
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(6, 6);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(40, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Division:";
            // 
            // respPersonCheckEdit
            // 
            this.respPersonCheckEdit.Location = new System.Drawing.Point(4, 29);
            this.respPersonCheckEdit.Name = "respPersonCheckEdit";
            this.respPersonCheckEdit.Properties.Caption = "Responsible Person:";
            this.respPersonCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.respPersonCheckEdit.TabIndex = 2;
            // 
            // respPersonButtonEdit
            // 
            this.respPersonButtonEdit.Enabled = false;
            this.respPersonButtonEdit.Location = new System.Drawing.Point(131, 29);
            this.respPersonButtonEdit.Name = "respPersonButtonEdit";
            this.respPersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.respPersonButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.respPersonButtonEdit.TabIndex = 3;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(314, 6);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 13);
            this.labelControl2.TabIndex = 15;
            this.labelControl2.Text = "Group By:";
            // 
            // debtorsAsAtCheckEdit
            // 
            this.debtorsAsAtCheckEdit.Location = new System.Drawing.Point(312, 55);
            this.debtorsAsAtCheckEdit.Name = "debtorsAsAtCheckEdit";
            this.debtorsAsAtCheckEdit.Properties.Caption = "Debtors As At:";
            this.debtorsAsAtCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.debtorsAsAtCheckEdit.TabIndex = 19;
            // 
            // debtorsAsAtDateEdit
            // 
            this.debtorsAsAtDateEdit.EditValue = null;
            this.debtorsAsAtDateEdit.Location = new System.Drawing.Point(436, 55);
            this.debtorsAsAtDateEdit.Name = "debtorsAsAtDateEdit";
            this.debtorsAsAtDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.debtorsAsAtDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.debtorsAsAtDateEdit.Size = new System.Drawing.Size(162, 20);
            this.debtorsAsAtDateEdit.TabIndex = 20;
            // 
            // feeEarnerButtonEdit
            // 
            this.feeEarnerButtonEdit.Enabled = false;
            this.feeEarnerButtonEdit.Location = new System.Drawing.Point(131, 178);
            this.feeEarnerButtonEdit.Name = "feeEarnerButtonEdit";
            this.feeEarnerButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.feeEarnerButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.feeEarnerButtonEdit.TabIndex = 14;
            // 
            // feeEarnerCheckEdit
            // 
            this.feeEarnerCheckEdit.Location = new System.Drawing.Point(4, 178);
            this.feeEarnerCheckEdit.Name = "feeEarnerCheckEdit";
            this.feeEarnerCheckEdit.Properties.Caption = "Just for Fee Earner:";
            this.feeEarnerCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.feeEarnerCheckEdit.TabIndex = 13;
            this.feeEarnerCheckEdit.CheckedChanged += new System.EventHandler(this.feeEarnerCheckEdit_CheckedChanged);
            // 
            // feeOnlyCheckEdit
            // 
            this.feeOnlyCheckEdit.Location = new System.Drawing.Point(699, 78);
            this.feeOnlyCheckEdit.Name = "feeOnlyCheckEdit";
            this.feeOnlyCheckEdit.Properties.Caption = "Show fee component only, exclusive of tax";
            this.feeOnlyCheckEdit.Size = new System.Drawing.Size(235, 20);
            this.feeOnlyCheckEdit.TabIndex = 12;
            // 
            // showInvoiceListingCheckEdit
            // 
            this.showInvoiceListingCheckEdit.Location = new System.Drawing.Point(699, 3);
            this.showInvoiceListingCheckEdit.Name = "showInvoiceListingCheckEdit";
            this.showInvoiceListingCheckEdit.Properties.Caption = "Show Invoice Listing";
            this.showInvoiceListingCheckEdit.Size = new System.Drawing.Size(190, 20);
            this.showInvoiceListingCheckEdit.TabIndex = 34;
            // 
            // dateRangeCheckEdit
            // 
            this.dateRangeCheckEdit.Location = new System.Drawing.Point(312, 80);
            this.dateRangeCheckEdit.Name = "dateRangeCheckEdit";
            this.dateRangeCheckEdit.Properties.Caption = "Date Range (days):";
            this.dateRangeCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.dateRangeCheckEdit.TabIndex = 21;
            this.dateRangeCheckEdit.CheckedChanged += new System.EventHandler(this.dateRangeCheckEdit_CheckedChanged);
            // 
            // groupingComboBoxEdit
            // 
            this.groupingComboBoxEdit.EditValue = "";
            this.groupingComboBoxEdit.Location = new System.Drawing.Point(436, 3);
            this.groupingComboBoxEdit.Name = "groupingComboBoxEdit";
            this.groupingComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.groupingComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.groupingComboBoxEdit.Size = new System.Drawing.Size(162, 20);
            this.groupingComboBoxEdit.TabIndex = 16;
            // 
            // showCommentCheckEdit
            // 
            this.showCommentCheckEdit.Location = new System.Drawing.Point(699, 29);
            this.showCommentCheckEdit.Name = "showCommentCheckEdit";
            this.showCommentCheckEdit.Properties.Caption = "Show Client/Matter Comments";
            this.showCommentCheckEdit.Size = new System.Drawing.Size(190, 20);
            this.showCommentCheckEdit.TabIndex = 35;
            // 
            // dateRange1SpinEdit
            // 
            this.dateRange1SpinEdit.EditValue = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.dateRange1SpinEdit.Enabled = false;
            this.dateRange1SpinEdit.Location = new System.Drawing.Point(436, 80);
            this.dateRange1SpinEdit.Name = "dateRange1SpinEdit";
            this.dateRange1SpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateRange1SpinEdit.Properties.IsFloatValue = false;
            this.dateRange1SpinEdit.Properties.Mask.EditMask = "N00";
            this.dateRange1SpinEdit.Properties.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.dateRange1SpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dateRange1SpinEdit.Size = new System.Drawing.Size(50, 20);
            this.dateRange1SpinEdit.TabIndex = 22;
            this.dateRange1SpinEdit.ValueChanged += new System.EventHandler(this.dateRangeSpinEdit_ValueChanged);
            // 
            // dateRange2SpinEdit
            // 
            this.dateRange2SpinEdit.EditValue = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.dateRange2SpinEdit.Enabled = false;
            this.dateRange2SpinEdit.Location = new System.Drawing.Point(492, 80);
            this.dateRange2SpinEdit.Name = "dateRange2SpinEdit";
            this.dateRange2SpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateRange2SpinEdit.Properties.IsFloatValue = false;
            this.dateRange2SpinEdit.Properties.Mask.EditMask = "N00";
            this.dateRange2SpinEdit.Properties.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.dateRange2SpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dateRange2SpinEdit.Size = new System.Drawing.Size(50, 20);
            this.dateRange2SpinEdit.TabIndex = 23;
            this.dateRange2SpinEdit.ValueChanged += new System.EventHandler(this.dateRangeSpinEdit_ValueChanged);
            // 
            // dateRange3SpinEdit
            // 
            this.dateRange3SpinEdit.EditValue = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.dateRange3SpinEdit.Enabled = false;
            this.dateRange3SpinEdit.Location = new System.Drawing.Point(548, 80);
            this.dateRange3SpinEdit.Name = "dateRange3SpinEdit";
            this.dateRange3SpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateRange3SpinEdit.Properties.IsFloatValue = false;
            this.dateRange3SpinEdit.Properties.Mask.EditMask = "N00";
            this.dateRange3SpinEdit.Properties.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.dateRange3SpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dateRange3SpinEdit.Size = new System.Drawing.Size(50, 20);
            this.dateRange3SpinEdit.TabIndex = 24;
            this.dateRange3SpinEdit.ValueChanged += new System.EventHandler(this.dateRangeSpinEdit_ValueChanged);
            // 
            // actingPersonCheckEdit
            // 
            this.actingPersonCheckEdit.Location = new System.Drawing.Point(4, 54);
            this.actingPersonCheckEdit.Name = "actingPersonCheckEdit";
            this.actingPersonCheckEdit.Properties.Caption = "Acting Person:";
            this.actingPersonCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.actingPersonCheckEdit.TabIndex = 4;
            // 
            // actingPersonButtonEdit
            // 
            this.actingPersonButtonEdit.Enabled = false;
            this.actingPersonButtonEdit.Location = new System.Drawing.Point(131, 54);
            this.actingPersonButtonEdit.Name = "actingPersonButtonEdit";
            this.actingPersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.actingPersonButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.actingPersonButtonEdit.TabIndex = 5;
            // 
            // debtorStatusCheckEdit
            // 
            this.debtorStatusCheckEdit.Location = new System.Drawing.Point(312, 179);
            this.debtorStatusCheckEdit.Name = "debtorStatusCheckEdit";
            this.debtorStatusCheckEdit.Properties.Caption = "Debtor Status:";
            this.debtorStatusCheckEdit.Size = new System.Drawing.Size(119, 20);
            this.debtorStatusCheckEdit.TabIndex = 32;
            // 
            // debtorStatusComboBoxEdit
            // 
            this.debtorStatusComboBoxEdit.Enabled = false;
            this.debtorStatusComboBoxEdit.Location = new System.Drawing.Point(439, 179);
            this.debtorStatusComboBoxEdit.Name = "debtorStatusComboBoxEdit";
            this.debtorStatusComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.debtorStatusComboBoxEdit.Size = new System.Drawing.Size(155, 20);
            this.debtorStatusComboBoxEdit.TabIndex = 33;
            // 
            // showActingPersonCheckEdit
            // 
            this.showActingPersonCheckEdit.Location = new System.Drawing.Point(699, 54);
            this.showActingPersonCheckEdit.Name = "showActingPersonCheckEdit";
            this.showActingPersonCheckEdit.Properties.Caption = "Show Summary by Acting Person";
            this.showActingPersonCheckEdit.Size = new System.Drawing.Size(190, 20);
            this.showActingPersonCheckEdit.TabIndex = 36;
            // 
            // departmentComboBoxEdit
            // 
            this.departmentComboBoxEdit.Enabled = false;
            this.departmentComboBoxEdit.Location = new System.Drawing.Point(131, 154);
            this.departmentComboBoxEdit.Name = "departmentComboBoxEdit";
            this.departmentComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.departmentComboBoxEdit.Size = new System.Drawing.Size(155, 20);
            this.departmentComboBoxEdit.TabIndex = 11;
            // 
            // departmentCheckEdit
            // 
            this.departmentCheckEdit.Location = new System.Drawing.Point(4, 154);
            this.departmentCheckEdit.Name = "departmentCheckEdit";
            this.departmentCheckEdit.Properties.Caption = "Department:";
            this.departmentCheckEdit.Size = new System.Drawing.Size(119, 20);
            this.departmentCheckEdit.TabIndex = 10;
            // 
            // minAgeCheckEdit
            // 
            this.minAgeCheckEdit.Location = new System.Drawing.Point(312, 129);
            this.minAgeCheckEdit.Name = "minAgeCheckEdit";
            this.minAgeCheckEdit.Properties.Caption = "Show Only Open Invoices Aged:";
            this.minAgeCheckEdit.Size = new System.Drawing.Size(182, 20);
            this.minAgeCheckEdit.TabIndex = 26;
            this.minAgeCheckEdit.CheckedChanged += new System.EventHandler(this.dateRangeCheckEdit_CheckedChanged);
            // 
            // minAgeSpinEdit
            // 
            this.minAgeSpinEdit.EditValue = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.minAgeSpinEdit.Enabled = false;
            this.minAgeSpinEdit.Location = new System.Drawing.Point(556, 129);
            this.minAgeSpinEdit.Name = "minAgeSpinEdit";
            this.minAgeSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.minAgeSpinEdit.Properties.IsFloatValue = false;
            this.minAgeSpinEdit.Properties.Mask.EditMask = "N00";
            this.minAgeSpinEdit.Properties.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.minAgeSpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.minAgeSpinEdit.Size = new System.Drawing.Size(50, 20);
            this.minAgeSpinEdit.TabIndex = 27;
            this.minAgeSpinEdit.ValueChanged += new System.EventHandler(this.dateRangeSpinEdit_ValueChanged);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(612, 132);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(71, 13);
            this.labelControl3.TabIndex = 28;
            this.labelControl3.Text = "days and older";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(612, 157);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(71, 13);
            this.labelControl4.TabIndex = 31;
            this.labelControl4.Text = "days and older";
            // 
            // clientsWithDebtDaysCheckEdit
            // 
            this.clientsWithDebtDaysCheckEdit.Location = new System.Drawing.Point(312, 154);
            this.clientsWithDebtDaysCheckEdit.Name = "clientsWithDebtDaysCheckEdit";
            this.clientsWithDebtDaysCheckEdit.Properties.Caption = "Show Only Clients with Open Invoices Aged:";
            this.clientsWithDebtDaysCheckEdit.Size = new System.Drawing.Size(251, 20);
            this.clientsWithDebtDaysCheckEdit.TabIndex = 29;
            this.clientsWithDebtDaysCheckEdit.CheckedChanged += new System.EventHandler(this.dateRangeCheckEdit_CheckedChanged);
            // 
            // clientWithDebtAgeSpinEdit
            // 
            this.clientWithDebtAgeSpinEdit.EditValue = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.clientWithDebtAgeSpinEdit.Enabled = false;
            this.clientWithDebtAgeSpinEdit.Location = new System.Drawing.Point(556, 154);
            this.clientWithDebtAgeSpinEdit.Name = "clientWithDebtAgeSpinEdit";
            this.clientWithDebtAgeSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientWithDebtAgeSpinEdit.Properties.IsFloatValue = false;
            this.clientWithDebtAgeSpinEdit.Properties.Mask.EditMask = "N00";
            this.clientWithDebtAgeSpinEdit.Properties.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.clientWithDebtAgeSpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.clientWithDebtAgeSpinEdit.Size = new System.Drawing.Size(50, 20);
            this.clientWithDebtAgeSpinEdit.TabIndex = 30;
            this.clientWithDebtAgeSpinEdit.ValueChanged += new System.EventHandler(this.dateRangeSpinEdit_ValueChanged);
            // 
            // dateRange4SpinEdit
            // 
            this.dateRange4SpinEdit.EditValue = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.dateRange4SpinEdit.Enabled = false;
            this.dateRange4SpinEdit.Location = new System.Drawing.Point(604, 80);
            this.dateRange4SpinEdit.Name = "dateRange4SpinEdit";
            this.dateRange4SpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateRange4SpinEdit.Properties.IsFloatValue = false;
            this.dateRange4SpinEdit.Properties.Mask.EditMask = "N00";
            this.dateRange4SpinEdit.Properties.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.dateRange4SpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dateRange4SpinEdit.Size = new System.Drawing.Size(50, 20);
            this.dateRange4SpinEdit.TabIndex = 25;
            this.dateRange4SpinEdit.ValueChanged += new System.EventHandler(this.dateRangeSpinEdit_ValueChanged);
            // 
            // labelTokenEdit
            // 
            this.labelTokenEdit.Location = new System.Drawing.Point(436, 29);
            this.labelTokenEdit.Name = "labelTokenEdit";
            this.labelTokenEdit.Properties.Separators.AddRange(new string[] {
            ","});
            this.labelTokenEdit.Size = new System.Drawing.Size(162, 20);
            this.labelTokenEdit.TabIndex = 18;
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(314, 32);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(64, 13);
            this.labelControl11.TabIndex = 17;
            this.labelControl11.Text = "Client Labels:";
            // 
            // clientCheckEdit
            // 
            this.clientCheckEdit.Location = new System.Drawing.Point(4, 129);
            this.clientCheckEdit.Name = "clientCheckEdit";
            this.clientCheckEdit.Properties.Caption = "Client";
            this.clientCheckEdit.Size = new System.Drawing.Size(75, 20);
            this.clientCheckEdit.TabIndex = 8;
            // 
            // clientButtonEdit
            // 
            this.clientButtonEdit.Enabled = false;
            this.clientButtonEdit.Location = new System.Drawing.Point(131, 129);
            this.clientButtonEdit.Name = "clientButtonEdit";
            this.clientButtonEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.clientButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientButtonEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.clientButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.clientButtonEdit.TabIndex = 9;
            // 
            // clientPartnerCheckEdit
            // 
            this.clientPartnerCheckEdit.Location = new System.Drawing.Point(4, 104);
            this.clientPartnerCheckEdit.Name = "clientPartnerCheckEdit";
            this.clientPartnerCheckEdit.Properties.Caption = "Client Partner:";
            this.clientPartnerCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.clientPartnerCheckEdit.TabIndex = 6;
            // 
            // clientPartnerButtonEdit
            // 
            this.clientPartnerButtonEdit.Enabled = false;
            this.clientPartnerButtonEdit.Location = new System.Drawing.Point(131, 104);
            this.clientPartnerButtonEdit.Name = "clientPartnerButtonEdit";
            this.clientPartnerButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientPartnerButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.clientPartnerButtonEdit.TabIndex = 7;
            // 
            // assistingPersonCheckEdit
            // 
            this.assistingPersonCheckEdit.Location = new System.Drawing.Point(4, 78);
            this.assistingPersonCheckEdit.Name = "assistingPersonCheckEdit";
            this.assistingPersonCheckEdit.Properties.Caption = "Assisting Person:";
            this.assistingPersonCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.assistingPersonCheckEdit.TabIndex = 53;
            // 
            // assistingPersonButtonEdit
            // 
            this.assistingPersonButtonEdit.Enabled = false;
            this.assistingPersonButtonEdit.Location = new System.Drawing.Point(131, 78);
            this.assistingPersonButtonEdit.Name = "assistingPersonButtonEdit";
            this.assistingPersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.assistingPersonButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.assistingPersonButtonEdit.TabIndex = 54;
            // 
            // matterLabelFilterUserControl1
            // 
            this.matterLabelFilterUserControl1.Location = new System.Drawing.Point(693, 100);
            this.matterLabelFilterUserControl1.Name = "matterLabelFilterUserControl1";
            this.matterLabelFilterUserControl1.Size = new System.Drawing.Size(370, 58);
            this.matterLabelFilterUserControl1.TabIndex = 55;
            // 
            // AgedDebtorsReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.matterLabelFilterUserControl1);
            this.Controls.Add(this.assistingPersonCheckEdit);
            this.Controls.Add(this.assistingPersonButtonEdit);
            this.Controls.Add(this.clientPartnerCheckEdit);
            this.Controls.Add(this.clientPartnerButtonEdit);
            this.Controls.Add(this.clientCheckEdit);
            this.Controls.Add(this.clientButtonEdit);
            this.Controls.Add(this.labelTokenEdit);
            this.Controls.Add(this.labelControl11);
            this.Controls.Add(this.departmentComboBoxEdit);
            this.Controls.Add(this.departmentCheckEdit);
            this.Controls.Add(this.showActingPersonCheckEdit);
            this.Controls.Add(this.debtorStatusComboBoxEdit);
            this.Controls.Add(this.debtorStatusCheckEdit);
            this.Controls.Add(this.actingPersonCheckEdit);
            this.Controls.Add(this.actingPersonButtonEdit);
            this.Controls.Add(this.dateRange4SpinEdit);
            this.Controls.Add(this.dateRange3SpinEdit);
            this.Controls.Add(this.dateRange2SpinEdit);
            this.Controls.Add(this.clientWithDebtAgeSpinEdit);
            this.Controls.Add(this.minAgeSpinEdit);
            this.Controls.Add(this.dateRange1SpinEdit);
            this.Controls.Add(this.showCommentCheckEdit);
            this.Controls.Add(this.groupingComboBoxEdit);
            this.Controls.Add(this.clientsWithDebtDaysCheckEdit);
            this.Controls.Add(this.minAgeCheckEdit);
            this.Controls.Add(this.dateRangeCheckEdit);
            this.Controls.Add(this.showInvoiceListingCheckEdit);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.debtorsAsAtDateEdit);
            this.Controls.Add(this.debtorsAsAtCheckEdit);
            this.Controls.Add(this.feeOnlyCheckEdit);
            this.Controls.Add(this.feeEarnerCheckEdit);
            this.Controls.Add(this.respPersonCheckEdit);
            this.Controls.Add(this.feeEarnerButtonEdit);
            this.Controls.Add(this.respPersonButtonEdit);
            this.Controls.Add(this.divisionLookUpEdit);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MinimumSize = new System.Drawing.Size(889, 218);
            this.Name = "AgedDebtorsReportParameterView";
            this.Size = new System.Drawing.Size(1063, 218);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorsAsAtCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorsAsAtDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorsAsAtDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeOnlyCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showInvoiceListingCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showCommentCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange1SpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange2SpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange3SpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorStatusCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorStatusComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showActingPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minAgeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minAgeSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientsWithDebtDaysCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientWithDebtAgeSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange4SpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelTokenEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.assistingPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.assistingPersonButtonEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
