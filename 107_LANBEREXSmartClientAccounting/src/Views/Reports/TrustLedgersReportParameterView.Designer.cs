using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Constants;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.XtraEditors;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Views.Reports
{
    [SmartPart]
    public class TrustLedgersReportParameterView : ReportParameterView
    {
        private System.ComponentModel.IContainer components;
        private LookUpEdit journalLookUpEdit;
        private System.Windows.Forms.BindingSource journalBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.DateEdit periodEndingDateEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit pageStartCheckEdit;
        private DevExpress.XtraEditors.SpinEdit startPageSpinEdit;
        private DevExpress.XtraEditors.ComboBoxEdit groupingComboBoxEdit;
        private LabelControl labelControl4;
        private LabelControl labelControl2;
        private CheckedComboBoxEdit accountCheckedComboBoxEdit;
        private BindingSource cashAccountBindingSource;

        public TrustLedgersReportParameterView()
        {
            this.InitializeComponent();

            var gInfos = LANBEREX.Infrastructure.Interface.EnumUtils.ToBindingList<TrustTrialReportGrouping, TrustTrialReportGroupingInfo>();
            this.groupingComboBoxEdit.Properties.Items.Clear();
            this.groupingComboBoxEdit.Properties.Items.AddRange(gInfos.ToArray());
            this.groupingComboBoxEdit.EditValue = gInfos.FirstOrDefault(ei => (TrustTrialReportGrouping)ei.InternalValue == TrustTrialReportGrouping.Matter);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.periodEndingDateEdit.EditValue = DateTime.Today;
            var journals = this.AccountingService.FindJournals(JournalType.Trust).Select(jn => new FormattedJournal(this.EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Journal>(jn))).ToList();
            
            if (journals.Count > 0)
            {
                this.journalLookUpEdit.EditValue = journals.Select(jn => jn).First();
            }

            this.journalBindingSource.DataSource = journals;
            this.startPageSpinEdit.DataBindings.Add("Enabled", this.pageStartCheckEdit, "Checked", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
        }

        public override bool ValidateChildren()
        {
            return (this.journalLookUpEdit.EditValue != null &&
                this.periodEndingDateEdit.EditValue != null);
        }

        [ServiceDependency]
        public LANBEREX.Infrastructure.Interface.Services.IEntityTranslatorService EntityTranslatorService { get;set;}

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        public TrustLedgersReportCriteria GetCriteria()
        {
            var journal = this.journalLookUpEdit.EditValue as FormattedJournal;
            var periodEnding = this.periodEndingDateEdit.EditValue as DateTime?;
            var grouping = (TrustTrialReportGroupingInfo)this.groupingComboBoxEdit.SelectedItem;

            long[] accts = null;

            if (this.accountCheckedComboBoxEdit.EditValue != null)
            {
                accts = this.accountCheckedComboBoxEdit.Properties.Items.Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>().Where(ci => ci.CheckState == System.Windows.Forms.CheckState.Checked).Select(ci => (long)ci.Value).ToArray();
            }

            return new TrustLedgersReportCriteria()
            {
                JournalID = journal.JournalID,
                AccountIDs = accts,
                PeriodEnding = periodEnding,
                StartPage = this.pageStartCheckEdit.Checked ? (int?)this.startPageSpinEdit.Value : default(int?),
                Grouping = grouping == null ? TrustTrialReportGrouping.Matter.ToString() : ((TrustTrialReportGrouping)grouping.InternalValue).ToString()
            };
        }

        private void lookUpEdit1_EditValueChanged(object sender, EventArgs e)
        {
            var journal = (FormattedJournal)((DevExpress.XtraEditors.LookUpEdit)sender).EditValue;
            var startPage = journal == null ? null : this.BusinessCoreService.PeekNextNumber("sequence://TrustTrialBalanceReportStartPage/Journal[" + journal.JournalID + "]");
            this.startPageSpinEdit.Value = string.IsNullOrEmpty(startPage) ? 1 : decimal.Parse(startPage);
            this.cashAccountBindingSource.DataSource = journal == null ? null : journal.GetAccounts(AccountType.Cash);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.journalLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.journalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.periodEndingDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.pageStartCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.startPageSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.groupingComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.accountCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.cashAccountBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodEndingDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodEndingDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageStartCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startPageSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cashAccountBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // journalLookUpEdit
            // 
            this.journalLookUpEdit.Location = new System.Drawing.Point(84, 4);
            this.journalLookUpEdit.Name = "journalLookUpEdit";
            this.journalLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.journalLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalName", "JournalName", 68, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalType", "JournalType", 65, DevExpress.Utils.FormatType.Numeric, "", true, DevExpress.Utils.HorzAlignment.Far)});
            this.journalLookUpEdit.Properties.DataSource = this.journalBindingSource;
            this.journalLookUpEdit.Properties.DisplayMember = "JournalName";
            this.journalLookUpEdit.Properties.NullText = "(All Journals)";
            this.journalLookUpEdit.Properties.ShowFooter = false;
            this.journalLookUpEdit.Properties.ShowHeader = false;
            this.journalLookUpEdit.Properties.ShowLines = false;
            this.journalLookUpEdit.Size = new System.Drawing.Size(230, 20);
            this.journalLookUpEdit.TabIndex = 1;
            this.journalLookUpEdit.EditValueChanged += new System.EventHandler(this.lookUpEdit1_EditValueChanged);
            // 
            // journalBindingSource
            // 
            this.journalBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(9, 7);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(39, 13);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = "Journal:";
            // 
            // periodEndingDateEdit
            // 
            this.periodEndingDateEdit.EditValue = null;
            this.periodEndingDateEdit.Location = new System.Drawing.Point(84, 56);
            this.periodEndingDateEdit.Name = "periodEndingDateEdit";
            this.periodEndingDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.periodEndingDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.periodEndingDateEdit.Size = new System.Drawing.Size(100, 20);
            this.periodEndingDateEdit.TabIndex = 3;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(9, 59);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(69, 13);
            this.labelControl1.TabIndex = 2;
            this.labelControl1.Text = "Period Ending:";
            // 
            // pageStartCheckEdit
            // 
            this.pageStartCheckEdit.Location = new System.Drawing.Point(3, 82);
            this.pageStartCheckEdit.Name = "pageStartCheckEdit";
            this.pageStartCheckEdit.Properties.Caption = "Start report from page number:";
            this.pageStartCheckEdit.Size = new System.Drawing.Size(187, 19);
            this.pageStartCheckEdit.TabIndex = 4;
            // 
            // startPageSpinEdit
            // 
            this.startPageSpinEdit.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.startPageSpinEdit.Location = new System.Drawing.Point(196, 81);
            this.startPageSpinEdit.Name = "startPageSpinEdit";
            this.startPageSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.startPageSpinEdit.Properties.IsFloatValue = false;
            this.startPageSpinEdit.Properties.Mask.EditMask = "N00";
            this.startPageSpinEdit.Properties.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.startPageSpinEdit.Size = new System.Drawing.Size(81, 20);
            this.startPageSpinEdit.TabIndex = 21;
            // 
            // groupingComboBoxEdit
            // 
            this.groupingComboBoxEdit.EditValue = "";
            this.groupingComboBoxEdit.Location = new System.Drawing.Point(444, 4);
            this.groupingComboBoxEdit.Name = "groupingComboBoxEdit";
            this.groupingComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.groupingComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.groupingComboBoxEdit.Size = new System.Drawing.Size(157, 20);
            this.groupingComboBoxEdit.TabIndex = 23;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(370, 7);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(48, 13);
            this.labelControl4.TabIndex = 22;
            this.labelControl4.Text = "Group By:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(9, 33);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(43, 13);
            this.labelControl2.TabIndex = 30;
            this.labelControl2.Text = "Account:";
            // 
            // accountCheckedComboBoxEdit
            // 
            this.accountCheckedComboBoxEdit.Location = new System.Drawing.Point(84, 30);
            this.accountCheckedComboBoxEdit.Name = "accountCheckedComboBoxEdit";
            this.accountCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.accountCheckedComboBoxEdit.Properties.DataSource = this.cashAccountBindingSource;
            this.accountCheckedComboBoxEdit.Properties.DisplayMember = "AccountName";
            this.accountCheckedComboBoxEdit.Properties.NullText = "[Show All]";
            this.accountCheckedComboBoxEdit.Properties.NullValuePrompt = "[Show All]";
            this.accountCheckedComboBoxEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.accountCheckedComboBoxEdit.Properties.ValueMember = "AccountID";
            this.accountCheckedComboBoxEdit.Size = new System.Drawing.Size(230, 20);
            this.accountCheckedComboBoxEdit.TabIndex = 29;
            // 
            // cashAccountBindingSource
            // 
            this.cashAccountBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Account);
            // 
            // TrustLedgersReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.accountCheckedComboBoxEdit);
            this.Controls.Add(this.groupingComboBoxEdit);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.startPageSpinEdit);
            this.Controls.Add(this.pageStartCheckEdit);
            this.Controls.Add(this.periodEndingDateEdit);
            this.Controls.Add(this.journalLookUpEdit);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.labelControl3);
            this.MinimumSize = new System.Drawing.Size(604, 121);
            this.Name = "TrustLedgersReportParameterView";
            this.Size = new System.Drawing.Size(604, 121);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodEndingDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodEndingDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageStartCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startPageSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cashAccountBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
