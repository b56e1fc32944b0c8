/*
 * Collects fee earner fee review report criteria: a period type with start and end dates, three
 * display options, and included and excluded matter label filters. OnLoad fills the period list,
 * picks Month and loads matter labels through the injected accounting service. Choosing Month sets
 * the dates to the month so far, and a date edit made outside that handler switches the period to
 * Custom. GetCriteria reads every control into one criteria object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls;
using LANBEREX.WebService.ServiceContracts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace SelbeRa.SmartClient.Accounting.Report
{
    [SmartPart]
    public class FeeEarnerFeeReviewReportParameterView : ReportParameterView
    {
        /// <summary>
        /// Gets or sets the accounting service.
        /// </summary>
        /// <value>
        /// The accounting service.
        /// </value>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        public FeeEarnerFeeReviewReportParameterView()
        {
            this.InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Wraps the period type enum in info items; the combo holds these items, so the
            // handlers cast EditValue back and read InternalValue.
            var periodTypes = EnumUtils.ToBindingList<FeeEarnerReviewReportPeriodType, FeeEarnerReviewReportPeriodTypeInfo>();

            this.rangeComboBoxEdit.Properties.Items.Clear();
            this.rangeComboBoxEdit.Properties.Items.AddRange(periodTypes.ToArray());

            // Month is the starting period; if the list has no Month item, FirstOrDefault gives
            // null and nothing is selected.
            this.rangeComboBoxEdit.EditValue = periodTypes.FirstOrDefault(ei => ei.InternalValue == FeeEarnerReviewReportPeriodType.Month);

            // Only matter-type labels are fetched; the label type constant is cast to short to fit
            // the criteria's Type field.
            var searchCriteria = new LabelCriteria { Type = (short)LANBEREX.Accounting.Interface.Constants.LabelType.Matter };
            var matterLabels = AccountingService.FindLabels(searchCriteria).ToList();
            matterLabelFilterUserControl1.BindMatterLabels(matterLabels);
        }

        public FeeEarnerFeeReviewReportCriteria GetCriteria()
        {
            // Expects a period item to be selected, because EditValue is cast and dereferenced.
            // The label filter's boolean picks the set: false for included labels, true for
            // excluded labels.
            return new FeeEarnerFeeReviewReportCriteria()
            {
                PeriodStart = this.minDate.DateTime,
                PeriodEnd = this.maxDate.DateTime,
                PeriodType = ((FeeEarnerReviewReportPeriodTypeInfo)this.rangeComboBoxEdit.EditValue).InternalValue,
                HideZeroBudgetFeeEarners = this.hideZeroBudgetCheckEdit.Checked,
                HideZeroWIPFeeEarners = this.hideZeroFeeRowsCheckEdit.Checked,
                CalculateMonthlyBreakdown = this.showMonthlyBreakdownCheckEdit.Checked,
                IncludedMatterLabelIds = matterLabelFilterUserControl1.GetMatterLabels(false),
                IncludedMatterLabelsOperator = matterLabelFilterUserControl1.GetMatterLabelsOperator(false),
                ExcludedMatterLabelIds = matterLabelFilterUserControl1.GetMatterLabels(true),
                ExcludedMatterLabelsOperator = matterLabelFilterUserControl1.GetMatterLabelsOperator(true)
            };
        }
        private void rangeComboBoxEdit_SelectedValueChanged(object sender, EventArgs e)
        {
            // Detached so that the date writes below do not run dateEdit_EditValueChanged, which
            // would at once switch the period to Custom.
            this.minDate.EditValueChanged -= new System.EventHandler(this.dateEdit_EditValueChanged);
            this.maxDate.EditValueChanged -= new System.EventHandler(this.dateEdit_EditValueChanged);

            FeeEarnerReviewReportPeriodType selectedPeriod = ((FeeEarnerReviewReportPeriodTypeInfo)this.rangeComboBoxEdit.EditValue).InternalValue;
            // Only Month recalculates the dates: on the 17th, for example, the range becomes the
            // 1st to the 17th of the current month. Other period types leave both dates as they
            // were.
            if (selectedPeriod == FeeEarnerReviewReportPeriodType.Month)
            {
                DateTime today = DateTime.Today;

                this.minDate.DateTime = new DateTime(today.Year, today.Month, 1, 0, 0, 0, DateTimeKind.Local);
                this.maxDate.DateTime = today;
            }

            // Reattached so that later user edits again mark the period as Custom.
            this.minDate.EditValueChanged += new System.EventHandler(this.dateEdit_EditValueChanged);
            this.maxDate.EditValueChanged += new System.EventHandler(this.dateEdit_EditValueChanged);
        }

        private void dateEdit_EditValueChanged(object sender, System.EventArgs e)
        {
            // A date change made outside the selection handler selects the Custom item; if the
            // list has no Custom item, FirstOrDefault returns null and the selection is cleared.
            this.rangeComboBoxEdit.EditValue = this.rangeComboBoxEdit.Properties.Items.Cast<FeeEarnerReviewReportPeriodTypeInfo>().Where(delegate(FeeEarnerReviewReportPeriodTypeInfo item)
              {
                  return item.InternalValue == FeeEarnerReviewReportPeriodType.Custom;
              }).FirstOrDefault();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dateRangeLabel = new LabelControl();
            this.hideZeroBudgetCheckEdit = new CheckEdit();
            this.showMonthlyBreakdownCheckEdit = new CheckEdit();
            this.hideZeroFeeRowsCheckEdit = new CheckEdit();
            this.dateRangePanelControl = new PanelControl();
            this.rangeComboBoxEdit = new ComboBoxEdit();
            this.minDate = new DateEdit();
            this.maxDate = new DateEdit();
            this.matterLabelFilterUserControl1 = new MatterLabelFilterUserControl();
            ((ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((ISupportInitialize)(this.hideZeroBudgetCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.showMonthlyBreakdownCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.hideZeroFeeRowsCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.dateRangePanelControl)).BeginInit();
            this.dateRangePanelControl.SuspendLayout();
            ((ISupportInitialize)(this.rangeComboBoxEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.minDate.Properties.CalendarTimeProperties)).BeginInit();
            ((ISupportInitialize)(this.minDate.Properties)).BeginInit();
            ((ISupportInitialize)(this.maxDate.Properties.CalendarTimeProperties)).BeginInit();
            ((ISupportInitialize)(this.maxDate.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // dateRangeLabel
            // 
            this.dateRangeLabel.Location = new Point(11, 16);
            this.dateRangeLabel.Name = "dateRangeLabel";
            this.dateRangeLabel.Size = new Size(61, 13);
            this.dateRangeLabel.TabIndex = 6;
            this.dateRangeLabel.Text = "Date Range:";
            // 
            // hideZeroBudgetCheckEdit
            // 
            this.hideZeroBudgetCheckEdit.Location = new Point(406, 13);
            this.hideZeroBudgetCheckEdit.Name = "hideZeroBudgetCheckEdit";
            this.hideZeroBudgetCheckEdit.Properties.Caption = "Hide Fee Earners without a budget";
            this.hideZeroBudgetCheckEdit.Size = new Size(221, 20);
            this.hideZeroBudgetCheckEdit.TabIndex = 10;
            // 
            // showMonthlyBreakdownCheckEdit
            // 
            this.showMonthlyBreakdownCheckEdit.Location = new Point(406, 64);
            this.showMonthlyBreakdownCheckEdit.Name = "showMonthlyBreakdownCheckEdit";
            this.showMonthlyBreakdownCheckEdit.Properties.Caption = "Show monthly breakdown";
            this.showMonthlyBreakdownCheckEdit.Size = new Size(221, 20);
            this.showMonthlyBreakdownCheckEdit.TabIndex = 10;
            // 
            // hideZeroFeeRowsCheckEdit
            // 
            this.hideZeroFeeRowsCheckEdit.Location = new Point(406, 38);
            this.hideZeroFeeRowsCheckEdit.Name = "hideZeroFeeRowsCheckEdit";
            this.hideZeroFeeRowsCheckEdit.Properties.Caption = "Hide Fee Earners without a fee";
            this.hideZeroFeeRowsCheckEdit.Size = new Size(221, 20);
            this.hideZeroFeeRowsCheckEdit.TabIndex = 10;
            // 
            // dateRangePanelControl
            // 
            this.dateRangePanelControl.BorderStyle = BorderStyles.NoBorder;
            this.dateRangePanelControl.Controls.Add(this.rangeComboBoxEdit);
            this.dateRangePanelControl.Controls.Add(this.minDate);
            this.dateRangePanelControl.Controls.Add(this.maxDate);
            this.dateRangePanelControl.Location = new Point(82, 12);
            this.dateRangePanelControl.Name = "dateRangePanelControl";
            this.dateRangePanelControl.Size = new Size(288, 20);
            this.dateRangePanelControl.TabIndex = 13;
            // 
            // rangeComboBoxEdit
            // 
            this.rangeComboBoxEdit.Location = new Point(0, 0);
            this.rangeComboBoxEdit.Name = "rangeComboBoxEdit";
            this.rangeComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.rangeComboBoxEdit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.rangeComboBoxEdit.Size = new Size(95, 20);
            this.rangeComboBoxEdit.TabIndex = 19;
            this.rangeComboBoxEdit.SelectedValueChanged += new System.EventHandler(this.rangeComboBoxEdit_SelectedValueChanged);
            // 
            // minDate
            // 
            this.minDate.EditValue = null;
            this.minDate.Location = new Point(101, 0);
            this.minDate.Name = "minDate";
            this.minDate.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.minDate.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
                new EditorButton()});
            this.minDate.Size = new Size(90, 20);
            this.minDate.TabIndex = 0;
            this.minDate.EditValueChanged += new System.EventHandler(this.dateEdit_EditValueChanged);
            // 
            // maxDate
            // 
            this.maxDate.EditValue = null;
            this.maxDate.Location = new Point(200, 0);
            this.maxDate.Name = "maxDate";
            this.maxDate.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.maxDate.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
                new EditorButton()});
            this.maxDate.Size = new Size(88, 20);
            this.maxDate.TabIndex = 1;
            this.maxDate.EditValueChanged += new System.EventHandler(this.dateEdit_EditValueChanged);
            // 
            // matterLabelFilterUserControl1
            // 
            this.matterLabelFilterUserControl1.Location = new Point(6, 34);
            this.matterLabelFilterUserControl1.Name = "matterLabelFilterUserControl1";
            this.matterLabelFilterUserControl1.Size = new Size(370, 58);
            this.matterLabelFilterUserControl1.TabIndex = 18;
            // 
            // FeeEarnerFeeReviewReportParameterView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.matterLabelFilterUserControl1);
            this.Controls.Add(this.dateRangePanelControl);
            this.Controls.Add(this.hideZeroFeeRowsCheckEdit);
            this.Controls.Add(this.showMonthlyBreakdownCheckEdit);
            this.Controls.Add(this.hideZeroBudgetCheckEdit);
            this.Controls.Add(this.dateRangeLabel);
            this.MinimumSize = new Size(700, 100);
            this.Name = "FeeEarnerFeeReviewReportParameterView";
            this.Size = new Size(700, 100);
            ((ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((ISupportInitialize)(this.hideZeroBudgetCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.showMonthlyBreakdownCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.hideZeroFeeRowsCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.dateRangePanelControl)).EndInit();
            this.dateRangePanelControl.ResumeLayout(false);
            ((ISupportInitialize)(this.rangeComboBoxEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.minDate.Properties.CalendarTimeProperties)).EndInit();
            ((ISupportInitialize)(this.minDate.Properties)).EndInit();
            ((ISupportInitialize)(this.maxDate.Properties.CalendarTimeProperties)).EndInit();
            ((ISupportInitialize)(this.maxDate.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IContainer components;
        private LabelControl dateRangeLabel;
        private CheckEdit hideZeroBudgetCheckEdit;
        private CheckEdit showMonthlyBreakdownCheckEdit;
        private CheckEdit hideZeroFeeRowsCheckEdit;
        private PanelControl dateRangePanelControl;
        private ComboBoxEdit rangeComboBoxEdit;
        private DateEdit minDate;
        private DateEdit maxDate;
        private MatterLabelFilterUserControl matterLabelFilterUserControl1;
    }
}
