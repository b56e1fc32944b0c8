/*
 * Edits twelve monthly budget amounts for one financial year chosen by typing a year. LoadData
 * must run first: it keeps the caller's budget list, and each year load searches that list and
 * appends any missing monthly entries to it. The grid binds to a BindingList whose change events
 * keep the annual total box equal to the sum of the months. Apply works the other way, spreading a
 * typed annual amount evenly over the months. Value edits in the grid and Apply set IsDirty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.XtraEditors;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.Accounting.Interface.Configuration;
using DevExpress.XtraEditors.Repository;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using System.Globalization;
using LANBEREX.Infrastructure.Library;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public class BudgetEditView : LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView
    {
        private BindingList<UIAccountBudget> _periodBudgets;
        /// <summary>
        /// Caller-owned list. It must be set and allow Add before any year is loaded.
        /// </summary>
        private IList<UIAccountBudget> _budgetsSource;
        /// <summary>
        /// Last in-range date the year editor accepted, restored when an out-of-range date is
        /// entered.
        /// </summary>
        private DateTime oldDateValue;

        [ServiceDependency]
        public IAccountingClientService AccountingClientService { get; set; }
        public bool IsDirty { get; set; }

        #region Constructor
        public BudgetEditView()
        {
            InitializeComponent();

            _periodBudgets = new BindingList<UIAccountBudget>();
            // Subscribed once here; reloads clear and refill this same instance, so the
            // subscription stays valid.
            _periodBudgets.ListChanged += new ListChangedEventHandler(_periodBudgets_ListChanged);

            this.IsDirty = false;
        }

        #endregion

        #region Public Methods
        public void LoadData(IList<UIAccountBudget> budgets)
        {
            // Must be set before the date is assigned below, since that assignment can raise
            // EditValueChanged, which loads from this list.
            this._budgetsSource = budgets;
            if (yearDateEdit.EditValue == null)
            {
                yearDateEdit.DateTime = DateTime.Today;
            }

            this.LoadBudgetForYear(yearDateEdit.DateTime.Year);
        }
        #endregion

        #region Events
        void _periodBudgets_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Runs on each Clear and Add during a reload as well as on edits; Sum skips null month
            // values.
            this.annualValueTextEdit.EditValue = _periodBudgets.Sum(pb => pb.Value);
        }

        private void yearDateEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Years outside the SQL Server datetime range are rejected and the previous date is
            // put back instead of loading.
            if ((this.yearDateEdit.DateTime >= SqlDateTime.MinValue.Value)
                && (this.yearDateEdit.DateTime <= SqlDateTime.MaxValue.Value))
            {
            LoadBudgetForYear(yearDateEdit.DateTime.Year);

            oldDateValue = yearDateEdit.DateTime;
            }
            else
                this.yearDateEdit.DateTime = oldDateValue;
        }

        private void EmployeeBudgetGridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if ((sender is GridView) && (e.Column == this.colValue))
            {
                this.IsDirty = true;
            }
        }

        private void yearDateEdit_QueryPopUp(object sender, CancelEventArgs e)
        {
            // Cancelling every popup request leaves typing into the yyyy mask as the only way to
            // pick a year.
            e.Cancel = true;
        }

        #endregion

        #region Private Methods
        private void LoadBudgetForYear(int year)
        {
            this._periodBudgets.Clear();

            // Get the financial years for this year
            AccountingConfig config = this.AccountingClientService.GetAccountingConfig();
            // Example: a financial year starting in April with year 2024 yields April 2024 through
            // March 2025. Each period is the first of the month at midnight, and the lookup below
            // needs an exact match on that value.
            DateTime start = new DateTime(year, config.FinancialYearStart.Month, 1, 0, 0, 0, DateTimeKind.Unspecified);

            for (int i = 0; i < 12; i++)
            {
                DateTime period = start.AddMonths(i);
                // Only "Monthly" entries match.
                UIAccountBudget budget = this._budgetsSource.FirstOrDefault(ac => ac.PeriodType == "Monthly" && ac.Period == period);

                if (budget == null)
                {
                    budget = new UIAccountBudget(new AccountBudget()
                    {
                        PeriodType = "Monthly",
                        Period = period
                    });
                    // Null marks a month with no amount, shown blank rather than as zero.
                    budget.Value = null;
                    // Added to the caller's list, so returning to this year finds this entry
                    // instead of creating another.
                    this._budgetsSource.Add(budget);
                }

                this._periodBudgets.Add(budget);
            }

            this.budgetBindingSource.DataSource = this._periodBudgets;
        }
        #endregion

        private void applyButton_Click(object sender, EventArgs e)
        {
            decimal annualAmount;

            // NumberStyles.Any with the current culture also accepts the currency text that the c2
            // display format shows.
            if (decimal.TryParse(this.annualValueTextEdit.Text, NumberStyles.Any, null, out annualAmount))
            {
                // Example: 1000 gives 83.333…; the values are not rounded.
                decimal monthlyAmount = annualAmount / 12;

                this._periodBudgets.ForEach(pb => pb.Value = monthlyAmount);

                this.IsDirty = true;
            }
        }

        #region Component Designer generated code

        private IContainer components;
        private LabelControl labelControl8;
        private TextEdit annualValueTextEdit;
        private LabelControl labelControl5;
        private DevExpress.XtraGrid.GridControl budgetGridControl;
        private BindingSource budgetBindingSource;
        private GridView budgetGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colPeriod;
        private DevExpress.XtraGrid.Columns.GridColumn colValue;
        private RepositoryItemTextEdit valueTextEdit;
        private GridView gridView2;
        private DateEdit yearDateEdit;
        private SimpleButton applyButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Binds the grid to budgetBindingSource, sorts rows by Period ascending, and wires the
        /// year editor, grid and Apply handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.labelControl8 = new LabelControl();
            this.annualValueTextEdit = new TextEdit();
            this.labelControl5 = new LabelControl();
            this.budgetGridControl = new DevExpress.XtraGrid.GridControl();
            this.budgetBindingSource = new BindingSource(this.components);
            this.budgetGridView = new GridView();
            this.colPeriod = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.valueTextEdit = new RepositoryItemTextEdit();
            this.gridView2 = new GridView();
            this.yearDateEdit = new DateEdit();
            this.applyButton = new SimpleButton();
            ((ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((ISupportInitialize)(this.annualValueTextEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.budgetGridControl)).BeginInit();
            ((ISupportInitialize)(this.budgetBindingSource)).BeginInit();
            ((ISupportInitialize)(this.budgetGridView)).BeginInit();
            ((ISupportInitialize)(this.valueTextEdit)).BeginInit();
            ((ISupportInitialize)(this.gridView2)).BeginInit();
            ((ISupportInitialize)(this.yearDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((ISupportInitialize)(this.yearDateEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl8
            // 
            this.labelControl8.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelControl8.Location = new System.Drawing.Point(320, 6);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(74, 13);
            this.labelControl8.TabIndex = 2;
            this.labelControl8.Text = "Annual Budget:";
            // 
            // annualValueTextEdit
            // 
            this.annualValueTextEdit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.annualValueTextEdit.Location = new System.Drawing.Point(400, 3);
            this.annualValueTextEdit.Name = "annualValueTextEdit";
            this.annualValueTextEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.annualValueTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.annualValueTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.annualValueTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.annualValueTextEdit.Properties.EditFormat.FormatString = "n2";
            this.annualValueTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.annualValueTextEdit.Size = new System.Drawing.Size(100, 20);
            this.annualValueTextEdit.TabIndex = 3;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(6, 6);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(122, 13);
            this.labelControl5.TabIndex = 0;
            this.labelControl5.Text = "Financial Year Starting in:";
            // 
            // budgetGridControl
            // 
            this.budgetGridControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.budgetGridControl.DataSource = this.budgetBindingSource;
            this.budgetGridControl.Location = new System.Drawing.Point(6, 29);
            this.budgetGridControl.MainView = this.budgetGridView;
            this.budgetGridControl.Name = "budgetGridControl";
            this.budgetGridControl.RepositoryItems.AddRange(new RepositoryItem[] {
            this.valueTextEdit});
            this.budgetGridControl.ShowOnlyPredefinedDetails = true;
            this.budgetGridControl.Size = new System.Drawing.Size(558, 241);
            this.budgetGridControl.TabIndex = 5;
            this.budgetGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.budgetGridView,
            this.gridView2});
            // 
            // budgetBindingSource
            // 
            this.budgetBindingSource.DataSource = typeof(UIAccountBudget);
            // 
            // budgetGridView
            // 
            this.budgetGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.budgetGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.budgetGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colPeriod,
            this.colValue});
            this.budgetGridView.GridControl = this.budgetGridControl;
            this.budgetGridView.Name = "budgetGridView";
            this.budgetGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.budgetGridView.OptionsView.ShowGroupPanel = false;
            this.budgetGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.budgetGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colPeriod, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.budgetGridView.CellValueChanged += new CellValueChangedEventHandler(this.EmployeeBudgetGridView_CellValueChanged);
            // 
            // colPeriod
            // 
            this.colPeriod.Caption = "Monthly Period";
            this.colPeriod.DisplayFormat.FormatString = "MMMM";
            this.colPeriod.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colPeriod.FieldName = "Period";
            this.colPeriod.Name = "colPeriod";
            this.colPeriod.OptionsColumn.AllowEdit = false;
            this.colPeriod.Visible = true;
            this.colPeriod.VisibleIndex = 0;
            // 
            // colValue
            // 
            this.colValue.AppearanceCell.Options.UseTextOptions = true;
            this.colValue.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colValue.AppearanceHeader.Options.UseTextOptions = true;
            this.colValue.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colValue.ColumnEdit = this.valueTextEdit;
            this.colValue.FieldName = "Value";
            this.colValue.Name = "colValue";
            this.colValue.Visible = true;
            this.colValue.VisibleIndex = 1;
            // 
            // valueTextEdit
            // 
            this.valueTextEdit.AutoHeight = false;
            this.valueTextEdit.DisplayFormat.FormatString = "n2";
            this.valueTextEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.valueTextEdit.EditFormat.FormatString = "n2";
            this.valueTextEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.valueTextEdit.Name = "valueTextEdit";
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.budgetGridControl;
            this.gridView2.Name = "gridView2";
            // 
            // yearDateEdit
            // 
            this.yearDateEdit.EditValue = null;
            this.yearDateEdit.Location = new System.Drawing.Point(134, 3);
            this.yearDateEdit.Name = "yearDateEdit";
            this.yearDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.yearDateEdit.Properties.CalendarTimeProperties.CloseUpKey = new DevExpress.Utils.KeyShortcut(Keys.F4);
            this.yearDateEdit.Properties.CalendarTimeProperties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Default;
            this.yearDateEdit.Properties.DisplayFormat.FormatString = "yyyy";
            this.yearDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.yearDateEdit.Properties.Mask.EditMask = "yyyy";
            this.yearDateEdit.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.yearDateEdit.Properties.ShowToday = false;
            this.yearDateEdit.Size = new System.Drawing.Size(93, 20);
            this.yearDateEdit.TabIndex = 1;
            this.yearDateEdit.QueryPopUp += new CancelEventHandler(this.yearDateEdit_QueryPopUp);
            this.yearDateEdit.EditValueChanged += new EventHandler(this.yearDateEdit_EditValueChanged);
            // 
            // applyButton
            // 
            this.applyButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.applyButton.Location = new System.Drawing.Point(506, 3);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(58, 20);
            this.applyButton.TabIndex = 4;
            this.applyButton.Text = "Apply";
            this.applyButton.Click += new EventHandler(this.applyButton_Click);
            // 
            // BudgetEditView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.labelControl8);
            this.Controls.Add(this.annualValueTextEdit);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.budgetGridControl);
            this.Controls.Add(this.yearDateEdit);
            this.Name = "BudgetEditView";
            this.Size = new System.Drawing.Size(567, 273);
            ((ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((ISupportInitialize)(this.annualValueTextEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.budgetGridControl)).EndInit();
            ((ISupportInitialize)(this.budgetBindingSource)).EndInit();
            ((ISupportInitialize)(this.budgetGridView)).EndInit();
            ((ISupportInitialize)(this.valueTextEdit)).EndInit();
            ((ISupportInitialize)(this.gridView2)).EndInit();
            ((ISupportInitialize)(this.yearDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((ISupportInitialize)(this.yearDateEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
