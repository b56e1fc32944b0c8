/*
 * Collects the aged billing report's filters from the user and turns them into an
 * AgedBillingReportParameter. The constructor ties each person and balance checkbox to its
 * editor's Enabled state and fills the grouping list. OnLoad loads divisions, attaches employee
 * pickers, restores the saved date-range settings and binds matter labels. ValidateChildren
 * rejects a first day threshold that is not below the second. GetCriteria turns the two thresholds
 * into three date ranges counted back from the balance date, then saves the date-range settings.
 * GetCriteria depends on OnLoad having run first, because OnLoad creates config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using SelbeRa.SmartClient.Accounting.Report.ReportParameterEntities;
using SelbeRa.Accounting.Resources;
using LANBEREX.Infrastructure.Interface;

namespace SelbeRa.SmartClient.Accounting.Report
{
    [SmartPart]
    public partial class AgedBillingReportParameterView : ReportParameterView
    {
        /// <summary>
        /// Stays null until OnApplyMySettings runs in OnLoad; OnSaveMySettings writes into it.
        /// </summary>
        AgedBillingReportParameterConfig config;

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        public AgedBillingReportParameterView()
        {
            InitializeComponent();
			
			// The checkbox's Checked property is pushed into the editor's Enabled property on
			// every change, so ticking the checkbox unlocks the employee picker.
			respPersonCheckEdit.DataBindings.Add("Checked", respPersonButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
			actingPersonCheckEdit.DataBindings.Add("Checked", actingPersonButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
			balanceAsAtCheckEdit.DataBindings.Add("Checked", balanceAsAtDateEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);

            // Grouping items come from the AgedBillingReportGrouping enum, with FeeEarner
            // preselected; if no item matches, EditValue becomes null.
            IList<AgedBillingReportGroupingInfo> sortColumnList = EnumUtils.ToBindingList<AgedBillingReportGrouping, AgedBillingReportGroupingInfo>();
            this.groupingComboBoxEdit.Properties.Items.Clear();
            this.groupingComboBoxEdit.Properties.Items.AddRange(sortColumnList.ToArray());
            this.groupingComboBoxEdit.EditValue = sortColumnList.FirstOrDefault(ei => (AgedBillingReportGrouping)ei.InternalValue == AgedBillingReportGrouping.FeeEarner);
			
			actingPersonCheckEdit.Properties.Caption = string.Format("{0}:", UIResources.ActingPerson);
			respPersonCheckEdit.Properties.Caption = string.Format("{0}:", UIResources.ResponsiblePerson);
        }

        protected override void OnLoad(EventArgs e)
        {
            this.UpdateLookUp(this.BusinessCoreService.FindDivisions(null).ToList());

            EmployeeSelector respPersonSelector = new EmployeeSelector(respPersonButtonEdit);
            this.WorkItem.Items.Add(respPersonSelector);
            EmployeeSelector actingPersonSelector = new EmployeeSelector(actingPersonButtonEdit);
            this.WorkItem.Items.Add(actingPersonSelector);
            // Loads config, which must happen before the reads below. The spin values are
            // overwritten only when saved values exist; otherwise the designer defaults of 7 and
            // 30 remain.
            OnApplyMySettings();

            if (config.DateRange1 != null)
                dateRange1SpinEdit.Value = config.DateRange1.Value;

            if (config.DateRange2 != null)
                dateRange2SpinEdit.Value = config.DateRange2.Value;

            dateRangeCheckEdit.Checked = config.DateRangeSelected;

            // Matter label filter
            var labels = this.AccountingService.FindLabels(new LabelCriteria { Type = (short)LANBEREX.Accounting.Interface.Constants.LabelType.Matter }).ToList();
            this.matterLabelFilterUserControl1.BindMatterLabels(labels);
        }

        public override bool ValidateChildren()
        {
            //Validate all children and return the aggregate result
            bool result = base.ValidateChildren();

            // Error Provider Message Validation
            ErrorProvider.ClearErrors();

            // Equal or descending thresholds fail. For example, 30 then 7 flags the checkbox and
            // returns false. This is the same condition for which GetCriteria throws.
            if (dateRangeCheckEdit.Checked == true)
            {
                Double day1 = (Double)dateRange1SpinEdit.Value;
                Double day2 = (Double)dateRange2SpinEdit.Value;

                if (day1 >= day2)
                {
                    ErrorProvider.SetError(dateRangeCheckEdit, UIResources.AgeRangeError);
                    result = false;
                }
            }

            return result;
        }

        public AgedBillingReport GetReport()
        {
            return (AgedBillingReport)this.Report;
        }

        private void UpdateLookUp(IList<Division> divisions)
        {
            // new Division[1] holds one null, so the list starts with an empty row. Choosing that
            // row yields a null division, and no DivisionID is sent.
            IList<Division> combinedDivisions = new Division[1].Concat(divisions).ToList();
            this.divisionsBindingSource.DataSource = combinedDivisions;
            // Clears any selection so the lookup shows its null text.
            this.divisionLookUpEdit.EditValue = null; //refresh the control
        }



        public AgedBillingReportParameter GetCriteria()
        {
            long? responsiblePersonId = null;
            // An id is sent only when the checkbox is ticked and the picker holds a
            // FormattedEmployee; otherwise the filter stays null.
            if (this.respPersonCheckEdit.Checked && this.respPersonButtonEdit.EditValue != null && this.respPersonButtonEdit.EditValue is FormattedEmployee)
            {
                responsiblePersonId = ((FormattedEmployee)this.respPersonButtonEdit.EditValue).EmployeeID;
            }
            long? actingPersonId = null;
            if (this.actingPersonCheckEdit.Checked && this.actingPersonButtonEdit.EditValue != null &&
                this.actingPersonButtonEdit.EditValue is FormattedEmployee)
            {
                actingPersonId = ((FormattedEmployee)this.actingPersonButtonEdit.EditValue).EmployeeID;
            }

            Division division = this.divisionLookUpEdit.EditValue as Division;

            // Falls back to today when the box is unticked or the date is unset, so balanceAs is
            // never null here.
            DateTime? balanceAs = balanceAsAtCheckEdit.Checked && balanceAsAtDateEdit.DateTime != DateTime.MinValue ? balanceAsAtDateEdit.DateTime : DateTime.Today;
            Range<DateTime?>[] ageRanges = null;

            if (dateRangeCheckEdit.Checked == true)
            {
                DateTime start = balanceAs ?? DateTime.Today;
                Double range1 = (Double)dateRange1SpinEdit.Value;
                Double range2 = (Double)dateRange2SpinEdit.Value;

                // With balance day D and thresholds 7 and 30, the ranges are: D-7 onward with an
                // open end, D-30 to D-7, and an open start up to D-30. Bounds are passed as
                // earlier, then later.
                if (range1 < range2)
                {
                    // Age 1
                    Range<DateTime?>[] ranges = new Range<DateTime?>[3];
                    ranges[0] = new Range<DateTime?>(start.AddDays(-range1), null);

                    // Age 2
                    ranges[1] = new Range<DateTime?>(start.AddDays(-range2), start.AddDays(-range1));

                    // Age 3
                    ranges[2] = new Range<DateTime?>(null, start.AddDays(-range2));

                    // Put ages into an age range list
                    ageRanges = ranges;
                }
                else
                {
                    // Reached only if ValidateChildren was skipped or ignored, since it reports
                    // the same condition first.
                    throw new ArgumentException("Age range in not in ascending order", "original");
                }
            }

            AgedBillingReportCriteria result = new AgedBillingReportCriteria()
            {
                DivisionID = division == null ? null : division.DivisionID,
                ResponsiblePersonID = responsiblePersonId,
                ActingPersonID = actingPersonId,
                AgeRanges = ageRanges,
                BalanceAsAt = balanceAs,
                ReportOnBillingAmount = this.useBillingAmountCheckEdit.Checked,
                IncludedMatterLabelIds = this.matterLabelFilterUserControl1.GetMatterLabels(false),
                IncludedMatterLabelsOperator = this.matterLabelFilterUserControl1.GetMatterLabelsOperator(false),
                ExcludedMatterLabelIds = this.matterLabelFilterUserControl1.GetMatterLabels(true),
                ExcludedMatterLabelsOperator = this.matterLabelFilterUserControl1.GetMatterLabelsOperator(true)
            };

            // A null selection falls back to FeeEarner below.
            AgedBillingReportGroupingInfo selectedGrouping = (AgedBillingReportGroupingInfo)this.groupingComboBoxEdit.SelectedItem;

            // Persists the current spin values and checkbox state every time criteria are built.
            OnSaveMySettings();

            // The chained assignment stores the same grouping on both the criteria and the
            // parameter.
            return new AgedBillingReportParameter() { SearchCriteria = result, Grouping = result.Grouping = selectedGrouping == null ? AgedBillingReportGrouping.FeeEarner : (AgedBillingReportGrouping)selectedGrouping.InternalValue };
        }

        /// <summary>
        /// Both spin edits follow the checkbox. Clearing errors removes a stale AgeRangeError once
        /// the range no longer applies.
        /// </summary>
        private void dateRangeCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (dateRangeCheckEdit.Checked == true)
            {
                dateRange1SpinEdit.Enabled = true;
                dateRange2SpinEdit.Enabled = true;
            }
            else
            {
                dateRange1SpinEdit.Enabled = false;
                dateRange2SpinEdit.Enabled = false;
            }

            ErrorProvider.ClearErrors();
        }

        /// <summary>
        /// Any edit to either threshold clears the error. It is shown again only on the next
        /// ValidateChildren.
        /// </summary>
        private void dateRangeSpinEdit_ValueChanged(object sender, EventArgs e)
        {
            ErrorProvider.ClearErrors();
        }

        private void OnApplyMySettings()
        {
            // A null result means nothing was saved, so a default config is used instead.
            config = GetViewConfig<AgedBillingReportParameterConfig>();
            if (config == null)
            {
                config = new AgedBillingReportParameterConfig();
            }
        }

        private void OnSaveMySettings()
        {
            // These values are read back in OnLoad the next time the view loads.
            config.DateRange1 = dateRange1SpinEdit.Value;
            config.DateRange2 = dateRange2SpinEdit.Value;
            config.DateRangeSelected = dateRangeCheckEdit.Checked;
            SaveViewConfig(config);
        }
    }
}
