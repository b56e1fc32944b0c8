/*
 * Collects the filter settings for an aged WIP report and turns them into a
 * UIAgedWIPReportCriteria. The constructor ties each filter checkbox to the Enabled state of its
 * editor and fills the grouping choices. OnLoad then loads divisions, departments and client and
 * matter labels from the injected services, attaches employee selectors and restores the saved
 * date-range settings. ValidateChildren and GetCriteria both require the three age limits to rise
 * strictly. GetCriteria builds the criteria and saves the settings, so it relies on OnLoad having
 * set config and clientLabels first.
 */
#pragma warning disable 1591

namespace SelbeRa.SmartClient.Accounting.Report
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;

    using LANBEREX.Accounting.Interface.DataTypes;
    using LANBEREX.BusinessCore.Interface.Constants;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.Infrastructure.Interface.Services;
    using LANBEREX.Infrastructure.Library.DataTypes;
    using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
    using LANBEREX.SmartClient.BusinessCore.Views;
    using LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls;
    using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
    using LANBEREX.WebService.ServiceContracts;
    using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
    using LANBEREX.WebService.ServiceContracts.DataTypes;
    using SelbeRa.Accounting.Resources;
    using SelbeRa.SmartClient.Accounting.Report.Reports;

    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.SmartParts;

    using Label = LANBEREX.Infrastructure.Domain.Label;

    [SmartPart]
    public partial class AgedWIPReportParameterView : ReportParameterView
    {
        /// <summary>
        /// Saved date-range settings; null until OnApplyMySettings runs in OnLoad, and
        /// OnSaveMySettings dereferences it, so GetCriteria called before OnLoad throws.
        /// </summary>
        AgedWIPReportParameterConfig config;

        public AgedWIPReportParameterView()
        {
            this.InitializeComponent();

            // Two-way binding of each checkbox's Checked to its editor's Enabled;
            // OnPropertyChanged pushes a tick straight into Enabled. The designer creates these
            // editors disabled, so the checkboxes start unticked.
            this.actingPersonCheckEdit.DataBindings.Add("Checked", this.actingPersonButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            this.respPersonCheckEdit.DataBindings.Add("Checked", this.respPersonButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            this.feeEarnerCheckEdit.DataBindings.Add("Checked", this.feeEarnerButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            this.clientPartnerCheckEdit.DataBindings.Add("Checked", this.clientPartnerButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            // A colon is appended only when the resource text lacks one, so a caption never ends
            // up with two.
            this.clientPartnerCheckEdit.Text = UIResources.ClientPartner.EndsWith(":") ? UIResources.ClientPartner : UIResources.ClientPartner + ":";

            this.balanceAsAtCheckEdit.DataBindings.Add("Checked", this.balanceAsAtDateEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            this.reportAsAtCheckEdit.DataBindings.Add("Checked", this.reportAsAtDateEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            this.departmentCheckEdit.DataBindings.Add("Checked", this.departmentComboBoxEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);

            // Grouping items come from the AgedWIPReportGrouping enum, and the Client item is
            // preselected; if none matches, EditValue is null and GetCriteria falls back to
            // ResponsiblePerson.
            var li = EnumUtils.ToBindingList<AgedWIPReportGrouping, AgedWIPReportGroupingInfo>();
            this.groupingComboBoxEdit.Properties.Items.Clear();
            this.groupingComboBoxEdit.Properties.Items.AddRange(li.ToArray());
            this.groupingComboBoxEdit.EditValue = li.FirstOrDefault(ei => (AgedWIPReportGrouping)ei.InternalValue == AgedWIPReportGrouping.Client);

            this.respPersonCheckEdit.Properties.Caption = UIResources.ResponsiblePerson + ":";
            this.actingPersonCheckEdit.Properties.Caption = UIResources.ActingPerson + ":";
        }

        protected override void OnLoad(EventArgs e)
        {
            List<Division> divisions = this.BusinessCoreService.FindDivisions(null).ToList();
            // UpdateLookUp puts a null entry at the head of the list, which serves as the "all
            // divisions" choice.
            this.UpdateLookUp(divisions);

            // One EmployeeSelector per person editor, each added to the WorkItem's Items
            // collection.
            EmployeeSelector actingPersonSelector = new EmployeeSelector(this.actingPersonButtonEdit);
            this.WorkItem.Items.Add(actingPersonSelector);

            EmployeeSelector responsiblePersonSelector = new EmployeeSelector(this.respPersonButtonEdit);
            this.WorkItem.Items.Add(responsiblePersonSelector);

            EmployeeSelector feeEarnerSelector = new EmployeeSelector(this.feeEarnerButtonEdit);
            this.WorkItem.Items.Add(feeEarnerSelector);

            EmployeeSelector clientPartnerSelector = new EmployeeSelector(this.clientPartnerButtonEdit);
            this.WorkItem.Items.Add(clientPartnerSelector);

            // Must run before the reads below, because it guarantees config is not null.
            this.OnApplyMySettings();

            // A saved value that is null leaves the designer defaults of 7, 30 and 60 days in
            // place.
            if (this.config.DateRange1.HasValue)
            {
                this.dateRange1SpinEdit.Value = this.config.DateRange1.Value;
            }

            if (this.config.DateRange2.HasValue)
            {
                this.dateRange2SpinEdit.Value = this.config.DateRange2.Value;
            }

            if (this.config.DateRange3.HasValue)
            {
                this.dateRange3SpinEdit.Value = this.config.DateRange3.Value;
            }

            // Setting Checked raises dateRangeCheckEdit_CheckedChanged, which enables or disables
            // the three spin edits to match.
            this.dateRangeCheckEdit.Checked = this.config.DateRangeSelected;

            this.departmentComboBoxEdit.Properties.Items.Clear();
            // The Department employee property is translated into a Property and wrapped in a
            // UIProperty, and only the Value of each property value becomes a combo item.
            PropertyDataAggregate propertyDataAggregate = this.BusinessCoreService.GetProperty(EmployeePropertyID.Department);

            this.departmentComboBoxEdit.Properties.Items.AddRange(
                new UIProperty(this.EntityTranslatorService.Translate<Property>(propertyDataAggregate))
                .PropertyValues.Select(pv => pv.Value).ToArray());

            // Client Labels for filter
            this.clientLabels = this.AccountingService.FindLabels(new LabelCriteria { Type = (short)LANBEREX.Accounting.Interface.Constants.LabelType.Client }).ToList();
            // Kept in clientLabels because GetSelectedClientLabels maps checked items back onto
            // this list.
            this.clientLabelsBindingSource.DataSource = this.clientLabels;

            // Matter Labels for filter
            var matterLabels = this.AccountingService.FindLabels(new LabelCriteria { Type = (short)LANBEREX.Accounting.Interface.Constants.LabelType.Matter }).ToList();
            // The filter control later supplies the included and excluded matter label ids and
            // their operators to GetCriteria.
            this.matterLabelFilterUserControl1.BindMatterLabels(matterLabels);
        }

        /// <summary>
        /// Errors are cleared first so that a stale age-range error does not survive a corrected
        /// entry; the base result is then kept unless the range check fails.
        /// </summary>
        public override bool ValidateChildren()
        {
            bool result = base.ValidateChildren();
            ErrorProvider.ClearErrors();

            if (this.dateRangeCheckEdit.Checked == true)
            {
                // Check the range values.
                double rvalue1 = (double)this.dateRange1SpinEdit.Value;
                double rvalue2 = (double)this.dateRange2SpinEdit.Value;
                double rvalue3 = (double)this.dateRange3SpinEdit.Value;

                // The limits must rise strictly: 7, 30, 60 passes, but 7, 30, 30 or 30, 7, 60 sets
                // the error.
                if (rvalue1 >= rvalue2 || rvalue2 >= rvalue3)
                {
                    this.ErrorProvider.SetError(this.dateRangeCheckEdit, UIResources.AgeRangeError);
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// A direct cast, so it throws InvalidCastException if Report holds another report type.
        /// </summary>
        public AgedWIPReport GetReport()
        {
            return (AgedWIPReport)this.Report;
        }

        private void UpdateLookUp(IList<Division> divisions)
        {
            // new Division[1] holds a single null, so three divisions give four entries; picking
            // the null one shows NullText and leaves DivisionID null.
            IList<Division> newDivisionsList = new Division[1].Concat(divisions).ToList();
            this.divisionsBindingSource.DataSource = newDivisionsList;
            this.divisionLookUpEdit.EditValue = null;
        }

        /// <summary>
        /// Each person filter is set only when its checkbox is ticked and its editor holds a
        /// FormattedEmployee; otherwise it stays null. It throws ArgumentException on non-ascending
        /// age limits, so callers should call ValidateChildren first, and every call saves the
        /// date-range settings.
        /// </summary>
        public UIAgedWIPReportCriteria GetCriteria()
        {
            long? actingPerson = null;

            if (this.actingPersonCheckEdit.Checked)
            {
                if (this.actingPersonButtonEdit.EditValue != null)
                {
                    if (this.actingPersonButtonEdit.EditValue is FormattedEmployee)
                    {
                        actingPerson = ((FormattedEmployee)this.actingPersonButtonEdit.EditValue).EmployeeID;
                    }
                }
            }

            long? respPerson = null;
            if (this.respPersonCheckEdit.Checked)
            {
                if (this.respPersonButtonEdit.EditValue != null)
                {
                    if (this.respPersonButtonEdit.EditValue is FormattedEmployee)
                    {
                        respPerson = ((FormattedEmployee)this.respPersonButtonEdit.EditValue).EmployeeID;
                    }
                }
            }

            long? feeEarner = null;
            if (this.feeEarnerCheckEdit.Checked)
            {
                if (this.feeEarnerButtonEdit.EditValue != null)
                {
                    if (this.feeEarnerButtonEdit.EditValue is FormattedEmployee)
                    {
                        feeEarner = ((FormattedEmployee)this.feeEarnerButtonEdit.EditValue).EmployeeID;
                    }
                }
            }

            long? clientPartner = null;
            if (this.clientPartnerCheckEdit.Checked)
            {
                if (this.clientPartnerButtonEdit.EditValue != null)
                {
                    if (this.clientPartnerButtonEdit.EditValue is FormattedEmployee)
                    {
                        clientPartner = ((FormattedEmployee)this.clientPartnerButtonEdit.EditValue).EmployeeID;
                    }
                }
            }

            // The null placeholder or an empty selection gives null here, which means no division
            // filter.
            Division div = this.divisionLookUpEdit.EditValue as Division;

            // Never null: an unticked box means today, whereas reportAsAt below becomes null when
            // its box is unticked.
            DateTime? balanceAsAt = 
                this.balanceAsAtCheckEdit.Checked
                    ? this.balanceAsAtDateEdit.DateTime
                    : DateTime.Today;

            DateTime? reportAsAt =
                this.reportAsAtCheckEdit.Checked
                    ? this.reportAsAtDateEdit.DateTime
                    : null;

            Range<DateTime?>[] ranges = null;

            if (this.dateRangeCheckEdit.Checked)
            {
                // Get the base date.
                DateTime workingDate = (balanceAsAt ?? DateTime.Today).AddDays(1);

                // Get the range values.
                double rvalue1 = (double)this.dateRange1SpinEdit.Value;
                double rvalue2 = (double)this.dateRange2SpinEdit.Value;
                double rvalue3 = (double)this.dateRange3SpinEdit.Value;

                // Repeats the ValidateChildren check so that bad limits never produce overlapping
                // ranges.
                if (rvalue1 < rvalue2 && rvalue2 < rvalue3)
                {
                    Range<DateTime?>[] r = new Range<DateTime?>[4];

                    r[0] = new Range<DateTime?>(workingDate.AddDays(-rvalue1), null);
                    r[1] = new Range<DateTime?>(workingDate.AddDays(-rvalue2), workingDate.AddDays(-rvalue1));
                    r[2] = new Range<DateTime?>(workingDate.AddDays(-rvalue3), workingDate.AddDays(-rvalue2));
                    r[3] = new Range<DateTime?>(null, workingDate.AddDays(-rvalue3));

                    ranges = r;
                }
                else
                {
                    throw new ArgumentException("Age range in not in ascending order", "original");
                }
            }

            // Department is the trimmed combo text when ticked and null otherwise; client labels
            // are null unless their checkbox is ticked.
            AgedWIPReportCriteria reportCriteria = new AgedWIPReportCriteria
                            {
                                DivisionID = (long?)div?.DivisionID,
                                ResponsiblePersonID = respPerson,
                                ActingPersonID = actingPerson,
                                FeeEarnerID = feeEarner,
                                ClientPartnerID = clientPartner,
                                AgeRanges = ranges,
                                BalanceAsAt = balanceAsAt,
                                ReportAsAt = reportAsAt,
                                ReportOnBillingAmount = this.useBillingAmountCheckEdit.Checked,
                                FeeEarnerDepartment = this.departmentCheckEdit.Checked ? ((string)this.departmentComboBoxEdit.EditValue)?.Trim() : null,
                                ClientLabelIds = this.GetSelectedClientLabels(),
                                IncludedMatterLabelIds = this.matterLabelFilterUserControl1.GetMatterLabels(false),
                                IncludedMatterLabelsOperator = this.matterLabelFilterUserControl1.GetMatterLabelsOperator(false),
                                ExcludedMatterLabelIds = this.matterLabelFilterUserControl1.GetMatterLabels(true),
                                ExcludedMatterLabelsOperator = this.matterLabelFilterUserControl1.GetMatterLabelsOperator(true),
                            };

            AgedWIPReportGroupingInfo ei = (AgedWIPReportGroupingInfo)this.groupingComboBoxEdit.SelectedItem;

            // Save settings
            this.OnSaveMySettings();

            // A missing grouping selection falls back to ResponsiblePerson, not to the Client
            // default set in the constructor.
            return new UIAgedWIPReportCriteria
                       {
                           SearchCriteria = reportCriteria,
                           Grouping = ei == null ? AgedWIPReportGrouping.ResponsiblePerson : (AgedWIPReportGrouping)ei.InternalValue
                       };
        }

        /// <summary>
        /// Injected by the CompositeUI container; OnLoad uses all three services, so they must be
        /// set before the view loads.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        /// <summary>
        /// Clearing errors removes any age-range error once the range is switched on or off.
        /// </summary>
        private void dateRangeCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (this.dateRangeCheckEdit.Checked == true)
            {
                this.dateRange1SpinEdit.Enabled = true;
                this.dateRange2SpinEdit.Enabled = true;
                this.dateRange3SpinEdit.Enabled = true;
            }
            else
            {
                this.dateRange1SpinEdit.Enabled = false;
                this.dateRange2SpinEdit.Enabled = false;
                this.dateRange3SpinEdit.Enabled = false;
            }

            this.ErrorProvider.ClearErrors();
        }

        /// <summary>
        /// Shared by all three spin edits; any change clears the shown error until validation runs
        /// again.
        /// </summary>
        private void dateRangeSpinEdit_ValueChanged(object sender, EventArgs e)
        {
            this.ErrorProvider.ClearErrors();
        }

        /// <summary>
        /// Null until OnLoad fills it from the client-label lookup.
        /// </summary>
        private List<Label> clientLabels;

        /// <summary>
        /// The label combo stays read-only, as the designer creates it, until the checkbox is
        /// ticked.
        /// </summary>
        private void clientLabelCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.clientLabelsCheckedComboBoxEdit.Properties.ReadOnly = !this.clientLabelCheckEdit.Checked;
        }

        /// <summary>
        /// Returns the ids of checked items in the order of clientLabels, keeping only ids found in
        /// that list; it gives an empty array when ticked with nothing checked and null when
        /// unticked.
        /// </summary>
        private long[] GetSelectedClientLabels()
        {
            var labels = this.clientLabelCheckEdit.Checked
                       ? this.clientLabels.Where(l => this.clientLabelsCheckedComboBoxEdit.Properties.GetItems()
                                            .Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>().Where(item => item.CheckState == CheckState.Checked)
                                            .Select(item => (long)item.Value).ToList().Contains(l.LabelID)).Select(l => l.LabelID).ToArray()
                       : null;

            return labels;
        }

        /// <summary>
        /// Falls back to a new default config when no view config has been saved.
        /// </summary>
        private void OnApplyMySettings()
        {
            this.config = this.GetViewConfig<AgedWIPReportParameterConfig>();
            if (this.config == null)
            {
                this.config = new AgedWIPReportParameterConfig();
            }
        }

        /// <summary>
        /// Only the three age limits and the date-range tick are persisted; the other filters are
        /// not saved.
        /// </summary>
        private void OnSaveMySettings()
        {
            // Save the settings
            this.config.DateRange1 = this.dateRange1SpinEdit.Value;
            this.config.DateRange2 = this.dateRange2SpinEdit.Value;
            this.config.DateRange3 = this.dateRange3SpinEdit.Value;
            this.config.DateRangeSelected = this.dateRangeCheckEdit.Checked;

            this.SaveViewConfig(this.config);
        }
    }
}

#pragma warning restore 1591
