/*
 * Builds the parameter panel for a trust audit report, where the user picks a trust journal, one
 * of its cash accounts, a bank reconciliation for that account, an audit period and paging
 * options. Selection cascades through the EditValueChanged handlers: OnLoad picks the first
 * journal, that handler loads the journal's cash accounts and picks the first, the account handler
 * loads its reconciliations newest first and picks the latest, and the reconciliation handler sets
 * the two period dates. Each cascade step runs only when the selected value actually changes.
 * GetCriteria reads the final control state into a TrustAuditCriteria.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Controllers;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.SmartClient.Accounting.Views.Reports
{
  /// <summary>
  /// Attributed as a CompositeUI smart part, so the five ServiceDependency properties are injected
  /// by the container; OnLoad relies on them being set before it runs.
  /// </summary>
  [SmartPart]
  public class TrustAuditReportParameterView : ReportParameterView
  {
    private IList<FormattedReconciliation> reconciliations;
    private IContainer components;
    private DevExpress.XtraEditors.LabelControl labelControl3;
    private BindingSource journalBindingSource;
    private BindingSource cashAccountBindingSource;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private DevExpress.XtraEditors.LookUpEdit bankAccountLookUpEdit;
    private DevExpress.XtraEditors.LookUpEdit journalComboBox;
    private DevExpress.XtraEditors.LabelControl labelControl2;
    private DevExpress.XtraEditors.LookUpEdit bankRecsLookUpEdit;
    private DevExpress.XtraEditors.LabelControl labelControl4;
    private BindingSource bankRecBindingSource;
    private DevExpress.XtraEditors.LabelControl labelControl5;
    private DevExpress.XtraEditors.LabelControl labelControl6;
    private DevExpress.XtraEditors.DateEdit dateEdit2;
    private DevExpress.XtraEditors.DateEdit dateEdit1;
    private DevExpress.XtraEditors.CheckEdit pageStartCheckEdit;
    private DevExpress.XtraEditors.SpinEdit startPageSpinEdit;
    private DevExpress.XtraEditors.LabelControl labelControl7;
    private DevExpress.XtraEditors.LabelControl labelControl8;
    private DevExpress.XtraEditors.SpinEdit noActivityDaysSpinEdit;

    public TrustAuditReportParameterView() => this.InitializeComponent();

    [ServiceDependency]
    public IEntityTranslatorService EntityTranslatorService { get; set; }

    [ServiceDependency]
    public IAccountingService AccountingService { get; set; }

    [ServiceDependency]
    public IBusinessCoreService BusinessCoreService { get; set; }

    [ServiceDependency]
    public IActionCatalogService ActionCatalog { get; set; }

    [ServiceDependency]
    public IPrintingService PrintingService { get; set; }

    protected override void OnLoad(EventArgs e)
    {
      // Only Trust journals are listed; each service aggregate is translated to a Journal and
      // wrapped for display.
      IList<FormattedJournal> list = this.AccountingService.FindJournals(new JournalType?(JournalType.Trust)).Select<JournalAggregate, FormattedJournal>(jn => new FormattedJournal(this.EntityTranslatorService.Translate<Journal>(jn))).ToList<FormattedJournal>();
      this.journalBindingSource.DataSource = list;
      // Setting the first journal starts the cascade described above; with no journals this is
      // null.
      this.journalComboBox.EditValue = list.FirstOrDefault<FormattedJournal>();
      // OnPropertyChanged enables or disables the spin edit the moment the check box toggles, not
      // when it loses focus.
      this.startPageSpinEdit.DataBindings.Add("Enabled", this.pageStartCheckEdit, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);
      string dependingOn = list.Count == 0 ? null : this.BusinessCoreService.PeekNextNumber(string.Format("sequence://TrustAuditReportStartPage/Journal[{0}]", list.FirstOrDefault<FormattedJournal>().JournalID));
      this.startPageSpinEdit.Value = string.IsNullOrEmpty(dependingOn) ? Decimal.One : Decimal.Parse(dependingOn);
    }

    private void journalComboBox_EditValueChanged(object sender, EventArgs e)
    {
      FormattedJournal editValue = (FormattedJournal) this.journalComboBox.EditValue;
      // Only Cash accounts are offered; a null journal clears the account list.
      this.cashAccountBindingSource.DataSource = (object) editValue?.GetAccounts(new AccountType?(AccountType.Cash));
      this.bankAccountLookUpEdit.EditValue = this.cashAccountBindingSource.Cast<Account>().FirstOrDefault<Account>();
      // Recomputes the start page for the newly chosen journal in the same way OnLoad does.
      string str = editValue == null ? null : this.BusinessCoreService.PeekNextNumber(string.Format("sequence://TrustAuditReportStartPage/Journal[{0}]", editValue.JournalID));
      this.startPageSpinEdit.Value = string.IsNullOrEmpty(str) ? Decimal.One : Decimal.Parse(str);
    }

    private void bankAccountLookUpEdit_EditValueChanged(object sender, EventArgs e)
    {
      Account editValue = (Account) this.bankAccountLookUpEdit.EditValue;
      if (editValue == null)
      {
        this.bankRecBindingSource.DataSource = editValue;
      }
      else
      {
        // Sorting newest first makes the first row the latest reconciliation, which becomes the
        // default selection below.
        List<Reconciliation> list = AccountingService.FindReconciliations(new ReconciliationCriteria()
        {
          AccountID = new long?(editValue.AccountID)
        }).OrderByDescending<Reconciliation, DateTime>(rc => rc.ReconciliationDate).ToList<Reconciliation>();
        bankRecBindingSource.DataSource = editValue != null ? (object) list : null;
        bankRecsLookUpEdit.EditValue = list.FirstOrDefault<Reconciliation>();
      }
    }

    private void bankRecsLookUpEdit_EditValueChanged(object sender, EventArgs e)
    {
      Reconciliation editValue = (Reconciliation) this.bankRecsLookUpEdit.EditValue;
      if (editValue == null)
      {
        // With no reconciliation the period ends today, e.g. today 15 Mar gives 16 Feb to 15 Mar.
        this.dateEdit1.DateTime = DateTime.Today.AddMonths(-1).AddDays(1.0);
        this.dateEdit2.DateTime = DateTime.Today;
      }
      else
      {
        // The period is the month ending on the reconciliation date. For 31 May, AddMonths(-1)
        // clamps to 30 Apr, and adding one day gives 1 May to 31 May.
        this.dateEdit1.DateTime = editValue.ReconciliationDate.AddMonths(-1).AddDays(1.0);
        this.dateEdit2.DateTime = editValue.ReconciliationDate;
      }
    }

    /// <summary>
    /// Throws if no reconciliation is selected. The journal cast assumes a journal is chosen.
    /// StartPage is sent only when the check box is ticked, and the spin values are truncated to
    /// int.
    /// </summary>
    public TrustAuditCriteria GetCriteria()
    {
      Reconciliation editValue = this.bankRecsLookUpEdit.EditValue as Reconciliation;
      if (editValue == null)
        throw new ApplicationException("No bank reconciliation selected");
      return new TrustAuditCriteria()
      {
        ReconciliationID = editValue.ReconciliationID,
        AuditPeriod = new Range<DateTime>(this.dateEdit1.DateTime, this.dateEdit2.DateTime),
        StartPage = this.pageStartCheckEdit.Checked ? new int?((int) this.startPageSpinEdit.Value) : new int?(),
        JournalID = ((FormattedJournal) this.journalComboBox.EditValue).JournalID,
        NoActivityDays = new int?((int) this.noActivityDaysSpinEdit.Value)
      };
    }

    protected override void Dispose(bool disposing)
    {
      // components owns the three binding sources created in InitializeComponent.
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Each binding source starts with a type as its DataSource so the lookups know the item
    /// columns before data arrives. This method also wires the three cascade handlers and sets the
    /// defaults: start page 1, no-activity days 90, and both spins capped at 999999.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (TrustAuditReportParameterView));
      this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
      this.journalBindingSource = new BindingSource(this.components);
      this.cashAccountBindingSource = new BindingSource(this.components);
      this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
      this.bankAccountLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
      this.journalComboBox = new DevExpress.XtraEditors.LookUpEdit();
      this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
      this.bankRecsLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
      this.bankRecBindingSource = new BindingSource(this.components);
      this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
      this.dateEdit2 = new DevExpress.XtraEditors.DateEdit();
      this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
      this.pageStartCheckEdit = new DevExpress.XtraEditors.CheckEdit();
      this.startPageSpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
      this.noActivityDaysSpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.ValidationProvider.BeginInit();
      this.ErrorProvider.BeginInit();
      ((ISupportInitialize)this.journalBindingSource).BeginInit();
      ((ISupportInitialize)this.cashAccountBindingSource).BeginInit();
      this.bankAccountLookUpEdit.Properties.BeginInit();
      this.journalComboBox.Properties.BeginInit();
      this.bankRecsLookUpEdit.Properties.BeginInit();
      ((ISupportInitialize)this.bankRecBindingSource).BeginInit();
      this.dateEdit2.Properties.CalendarTimeProperties.BeginInit();
      this.dateEdit2.Properties.BeginInit();
      this.dateEdit1.Properties.CalendarTimeProperties.BeginInit();
      this.dateEdit1.Properties.BeginInit();
      this.pageStartCheckEdit.Properties.BeginInit();
      this.startPageSpinEdit.Properties.BeginInit();
      this.noActivityDaysSpinEdit.Properties.BeginInit();
      this.SuspendLayout();
      this.labelControl3.Location = new System.Drawing.Point(3, 72);
      this.labelControl3.Name = "labelControl3";
      this.labelControl3.Size = new System.Drawing.Size(70, 13);
      this.labelControl3.TabIndex = 5;
      this.labelControl3.Text = "Cash Account:";
      this.journalBindingSource.DataSource = typeof(FormattedJournal);
      this.cashAccountBindingSource.DataSource = typeof(Account);
      this.labelControl1.Location = new System.Drawing.Point(3, 46);
      this.labelControl1.Name = "labelControl1";
      this.labelControl1.Size = new System.Drawing.Size(39, 13);
      this.labelControl1.TabIndex = 4;
      this.labelControl1.Text = "Journal:";
      this.bankAccountLookUpEdit.Location = new System.Drawing.Point(80, 69);
      this.bankAccountLookUpEdit.Name = "bankAccountLookUpEdit";
      this.bankAccountLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[1]
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
      this.bankAccountLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[1]
      {
        new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AccountName", "Account Name", 72, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)
      });
      this.bankAccountLookUpEdit.Properties.DataSource = this.cashAccountBindingSource;
      this.bankAccountLookUpEdit.Properties.DisplayMember = "AccountName";
      this.bankAccountLookUpEdit.Properties.NullText = "";
      this.bankAccountLookUpEdit.Properties.ShowFooter = false;
      this.bankAccountLookUpEdit.Properties.ShowHeader = false;
      this.bankAccountLookUpEdit.Size = new System.Drawing.Size(200, 20);
      this.bankAccountLookUpEdit.TabIndex = 2;
      this.bankAccountLookUpEdit.EditValueChanged += new EventHandler(this.bankAccountLookUpEdit_EditValueChanged);
      this.journalComboBox.Location = new System.Drawing.Point(80, 43);
      this.journalComboBox.Name = "journalComboBox";
      this.journalComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[1]
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
      this.journalComboBox.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[2]
      {
        new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalName", "JournalName", 150, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
        new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalTypeName", "JournalTypeName", 50, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)
      });
      this.journalComboBox.Properties.DataSource = this.journalBindingSource;
      this.journalComboBox.Properties.DisplayMember = "JournalName";
      this.journalComboBox.Properties.NullText = "";
      this.journalComboBox.Properties.ShowFooter = false;
      this.journalComboBox.Properties.ShowHeader = false;
      this.journalComboBox.Size = new System.Drawing.Size(200, 20);
      this.journalComboBox.TabIndex = 3;
      this.journalComboBox.EditValueChanged += new EventHandler(this.journalComboBox_EditValueChanged);
      this.labelControl2.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
      this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
      this.labelControl2.Location = new System.Drawing.Point(3, 6);
      this.labelControl2.Name = "labelControl2";
      this.labelControl2.Size = new System.Drawing.Size(704, 26);
      this.labelControl2.TabIndex = 7;
      this.labelControl2.Text = componentResourceManager.GetString("labelControl2.Text");
      this.bankRecsLookUpEdit.Location = new System.Drawing.Point(467, 43);
      this.bankRecsLookUpEdit.Name = "bankRecsLookUpEdit";
      this.bankRecsLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[1]
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
      this.bankRecsLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[2]
      {
        new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ReconciliationDate", "Reconciled On", 101, DevExpress.Utils.FormatType.DateTime, "d/MM/yyyy", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
        new DevExpress.XtraEditors.Controls.LookUpColumnInfo("LastUpdatedBy", "Prepared By", 89, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)
      });
      this.bankRecsLookUpEdit.Properties.DataSource = this.bankRecBindingSource;
      this.bankRecsLookUpEdit.Properties.DisplayFormat.FormatString = "d";
      this.bankRecsLookUpEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
      this.bankRecsLookUpEdit.Properties.DisplayMember = "ReconciliationDate";
      this.bankRecsLookUpEdit.Properties.EditFormat.FormatString = "d";
      this.bankRecsLookUpEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
      this.bankRecsLookUpEdit.Properties.NullText = "[Select a Bank Reconciliation]";
      this.bankRecsLookUpEdit.Size = new System.Drawing.Size(196, 20);
      this.bankRecsLookUpEdit.TabIndex = 8;
      this.bankRecsLookUpEdit.EditValueChanged += new EventHandler(this.bankRecsLookUpEdit_EditValueChanged);
      this.bankRecBindingSource.DataSource = typeof(Reconciliation);
      this.labelControl4.Location = new System.Drawing.Point(308, 46);
      this.labelControl4.Name = "labelControl4";
      this.labelControl4.Size = new System.Drawing.Size(100, 13);
      this.labelControl4.TabIndex = 4;
      this.labelControl4.Text = "Bank Reconciliations:";
      this.labelControl5.Location = new System.Drawing.Point(562, 72);
      this.labelControl5.Name = "labelControl5";
      this.labelControl5.Size = new System.Drawing.Size(10, 13);
      this.labelControl5.TabIndex = 11;
      this.labelControl5.Text = "to";
      this.labelControl6.Location = new System.Drawing.Point(308, 72);
      this.labelControl6.Name = "labelControl6";
      this.labelControl6.Size = new System.Drawing.Size(89, 13);
      this.labelControl6.TabIndex = 12;
      this.labelControl6.Text = "Audit Period From:";
      this.dateEdit2.EditValue = null;
      this.dateEdit2.Location = new System.Drawing.Point(582, 69);
      this.dateEdit2.Name = "dateEdit2";
      this.dateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[1]
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
      this.dateEdit2.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[1]
      {
        new DevExpress.XtraEditors.Controls.EditorButton()
      });
      this.dateEdit2.Size = new System.Drawing.Size(81, 20);
      this.dateEdit2.TabIndex = 9;
      this.dateEdit1.EditValue = null;
      this.dateEdit1.Location = new System.Drawing.Point(467, 69);
      this.dateEdit1.Name = "dateEdit1";
      this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[1]
      {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
      });
      this.dateEdit1.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[1]
      {
        new DevExpress.XtraEditors.Controls.EditorButton()
      });
      this.dateEdit1.Size = new System.Drawing.Size(85, 20);
      this.dateEdit1.TabIndex = 10;
      this.pageStartCheckEdit.Location = new System.Drawing.Point(2, 97);
      this.pageStartCheckEdit.Name = "pageStartCheckEdit";
      this.pageStartCheckEdit.Properties.Caption = "Start report from page number:";
      this.pageStartCheckEdit.Size = new System.Drawing.Size(187, 20);
      this.pageStartCheckEdit.TabIndex = 19;
      this.startPageSpinEdit.EditValue = new Decimal(new int[4]
      {
        1,
        0,
        0,
        0
      });
      this.startPageSpinEdit.Location = new System.Drawing.Point(199, 96);
      this.startPageSpinEdit.Name = "startPageSpinEdit";
      this.startPageSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[1]
      {
        new DevExpress.XtraEditors.Controls.EditorButton()
      });
      this.startPageSpinEdit.Properties.IsFloatValue = false;
      this.startPageSpinEdit.Properties.Mask.EditMask = "N00";
      this.startPageSpinEdit.Properties.MaxValue = new Decimal(new int[4]
      {
        999999,
        0,
        0,
        0
      });
      this.startPageSpinEdit.Size = new System.Drawing.Size(81, 20);
      this.startPageSpinEdit.TabIndex = 21;
      this.labelControl7.Location = new System.Drawing.Point(308, 99);
      this.labelControl7.Name = "labelControl7";
      this.labelControl7.Size = new System.Drawing.Size(125, 13);
      this.labelControl7.TabIndex = 12;
      this.labelControl7.Text = "Show ledgers inactive for:";
      this.labelControl8.Location = new System.Drawing.Point(558, 99);
      this.labelControl8.Name = "labelControl8";
      this.labelControl8.Size = new System.Drawing.Size(63, 13);
      this.labelControl8.TabIndex = 12;
      this.labelControl8.Text = "days or more";
      this.noActivityDaysSpinEdit.EditValue = new Decimal(new int[4]
      {
        90,
        0,
        0,
        0
      });
      this.noActivityDaysSpinEdit.Location = new System.Drawing.Point(467, 96);
      this.noActivityDaysSpinEdit.Name = "noActivityDaysSpinEdit";
      this.noActivityDaysSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[1]
      {
        new DevExpress.XtraEditors.Controls.EditorButton()
      });
      this.noActivityDaysSpinEdit.Properties.IsFloatValue = false;
      this.noActivityDaysSpinEdit.Properties.MaskSettings.Set("mask", "N00");
      this.noActivityDaysSpinEdit.Properties.MaxValue = new Decimal(new int[4]
      {
        999999,
        0,
        0,
        0
      });
      this.noActivityDaysSpinEdit.Size = new System.Drawing.Size(85, 20);
      this.noActivityDaysSpinEdit.TabIndex = 21;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.Controls.Add(this.noActivityDaysSpinEdit);
      this.Controls.Add(this.startPageSpinEdit);
      this.Controls.Add(this.pageStartCheckEdit);
      this.Controls.Add(this.labelControl5);
      this.Controls.Add(this.labelControl8);
      this.Controls.Add(this.labelControl7);
      this.Controls.Add(this.labelControl6);
      this.Controls.Add(this.dateEdit2);
      this.Controls.Add(this.dateEdit1);
      this.Controls.Add(this.bankRecsLookUpEdit);
      this.Controls.Add(this.labelControl2);
      this.Controls.Add(this.labelControl3);
      this.Controls.Add(this.labelControl4);
      this.Controls.Add(this.labelControl1);
      this.Controls.Add(this.bankAccountLookUpEdit);
      this.Controls.Add(this.journalComboBox);
      this.MinimumSize = new System.Drawing.Size(688, 135);
      this.Name = nameof (TrustAuditReportParameterView);
      this.Size = new System.Drawing.Size(710, 135);
      this.ValidationProvider.EndInit();
      this.ErrorProvider.EndInit();
      ((ISupportInitialize)this.journalBindingSource).EndInit();
      ((ISupportInitialize)this.cashAccountBindingSource).EndInit();
      this.bankAccountLookUpEdit.Properties.EndInit();
      this.journalComboBox.Properties.EndInit();
      this.bankRecsLookUpEdit.Properties.EndInit();
      ((ISupportInitialize)this.bankRecBindingSource).EndInit();
      this.dateEdit2.Properties.CalendarTimeProperties.EndInit();
      this.dateEdit2.Properties.EndInit();
      this.dateEdit1.Properties.CalendarTimeProperties.EndInit();
      this.dateEdit1.Properties.EndInit();
      this.pageStartCheckEdit.Properties.EndInit();
      this.startPageSpinEdit.Properties.EndInit();
      this.noActivityDaysSpinEdit.Properties.EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
