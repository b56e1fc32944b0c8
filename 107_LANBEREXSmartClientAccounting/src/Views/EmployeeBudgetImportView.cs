/*
 * Imports employee budget rows from a CSV file and saves them as fee-earner budgets, and can also
 * update the Fees Revenue account budget of a chosen journal. Choosing or validating a file path
 * calls ReadBudgetCsv, which fills _budgetList with one record per matched row and _monthlyFees
 * with fees summed per month and cost centre, then shows the total. On Import, ImportBudgets sends
 * four budget types per row to the accounting service. When the checkbox and a journal are set, it
 * then writes the negated monthly totals into that journal's fees revenue account. OnLoad has to
 * run first because it loads the journals, the budget sets and the cost-centre setting the reader
 * depends on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Aspose.Cells;
using LANBEREX.Accounting.Library;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.XtraEditors.DXErrorProvider;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using LANBEREX.Accounting;
using IxmeVex.Infrastructure.Client.Interface;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

using Journal = LANBEREX.Infrastructure.Domain.Journal;

namespace LANBEREX.SmartClient.Accounting.Views
{
	[SmartPart]
    public class EmployeeBudgetImportView : BaseView
    {
		/// <summary>
		/// Key for monthly fee totals and existing account budgets; two keys are equal when both
		/// period and cost centre match, and two null cost centres count as a match.
		/// </summary>
		struct BudgetKey
		{
			public BudgetKey(DateTime period, long? costCentreId)
			{
				Period = period;
				CostCentreID = costCentreId;
			}

			public DateTime Period { get; set; }
			public long? CostCentreID { get; set; }

			public override bool Equals(object obj)
			{
				if (obj is BudgetKey && ((BudgetKey)obj).Period == Period 
							&& ((BudgetKey)obj).CostCentreID == CostCentreID)
					return true;

				return false;
			}

			public override int GetHashCode()
			{
				// A null cost centre hashes like -1, so a null key and a -1 key share a hash
				// bucket, but Equals still tells them apart.
				return Period.GetHashCode() ^ CostCentreID.GetValueOrDefault(-1).GetHashCode();
			}
		}

		/// <summary>
		/// One parsed CSV row whose fee earner matched an employee; CostCentreID stays null unless
		/// fee-earner cost centres are in use.
		/// </summary>
		private class BudgetData
		{
			public long EmployeeID { get; set; }
			public long? CostCentreID { get; set; }
			public int Month { get; set; }
			public int Year { get; set; }
			public decimal ChargeableAmount { get; set; }
			public decimal Fees { get; set; }
			public decimal ChargeableHours { get; set; }
			public decimal LeaveInDays { get; set; }
		}

		/// <summary>
		/// Zero-based CSV column positions; column 0 is compared against employee numbers, and
		/// column 6 (leave) may be blank.
		/// </summary>
		private class Columns
		{
			public const int FeeEarner = 0;
			public const int Month = 1;
			public const int Year = 2;
			public const int ChargeableAmount = 3;
			public const int Fees = 4;
			public const int ChargeableHours = 5;
			public const int Leave = 6;
		}

		/// <summary>
		/// Both collections are null until a file is read and are replaced on every read;
		/// ImportBudgets does nothing while either is null.
		/// </summary>
		private Dictionary<BudgetKey, decimal> _monthlyFees;
		private List<BudgetData> _budgetList;
		/// <summary>
		/// Set in OnLoad from the accounting config; controls whether rows and fee keys carry the
		/// employee's cost centre.
		/// </summary>
		private bool _useFeeEarnerCc;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.CheckEdit accountBudgetCheckEdit;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.SimpleButton importButton;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private System.Windows.Forms.BindingSource journalBindingSource;
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.LookUpEdit journalComboBox;
		private DevExpress.XtraEditors.LabelControl labelControl5;
		private DevExpress.XtraEditors.LabelControl totalLabelControl;
		private System.Windows.Forms.BindingSource budgetSetBindingSource;
		private DevExpress.XtraEditors.LookUpEdit budgetSetLookUpEdit;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		private DevExpress.XtraEditors.ButtonEdit budgetCsvButtonEdit;

        public EmployeeBudgetImportView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmployeeBudgetImportView));
			this.budgetCsvButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.accountBudgetCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.importButton = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
			this.journalBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.journalComboBox = new DevExpress.XtraEditors.LookUpEdit();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.totalLabelControl = new DevExpress.XtraEditors.LabelControl();
			this.budgetSetBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.budgetSetLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
			this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.budgetCsvButtonEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.accountBudgetCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.journalComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.budgetSetBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.budgetSetLookUpEdit.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// budgetCsvButtonEdit
			// 
			this.budgetCsvButtonEdit.Location = new System.Drawing.Point(25, 212);
			this.budgetCsvButtonEdit.Name = "budgetCsvButtonEdit";
			this.budgetCsvButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.budgetCsvButtonEdit.Size = new System.Drawing.Size(410, 20);
			this.budgetCsvButtonEdit.TabIndex = 0;
			this.budgetCsvButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.budgetCsvButtonEdit_ButtonClick);
			this.budgetCsvButtonEdit.Validating += new System.ComponentModel.CancelEventHandler(this.buttonEdit1_Validating);
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(25, 193);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(85, 13);
			this.labelControl1.TabIndex = 1;
			this.labelControl1.Text = "CSV File Location:";
			// 
			// labelControl2
			// 
			this.labelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl2.Location = new System.Drawing.Point(25, 20);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(410, 158);
			this.labelControl2.TabIndex = 2;
			this.labelControl2.Text = resources.GetString("labelControl2.Text");
			// 
			// accountBudgetCheckEdit
			// 
			this.accountBudgetCheckEdit.Location = new System.Drawing.Point(23, 252);
			this.accountBudgetCheckEdit.Name = "accountBudgetCheckEdit";
			this.accountBudgetCheckEdit.Properties.Caption = "Update Fees Revenue Account Budget based on imported employee budgets";
			this.accountBudgetCheckEdit.Size = new System.Drawing.Size(412, 19);
			this.accountBudgetCheckEdit.TabIndex = 3;
			// 
			// labelControl3
			// 
			this.labelControl3.Location = new System.Drawing.Point(25, 356);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(384, 13);
			this.labelControl3.TabIndex = 2;
			this.labelControl3.Text = "The imported file is assumed to contain the employee budgets for all employees.";
			// 
			// importButton
			// 
			this.importButton.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.importButton.Appearance.Options.UseFont = true;
			this.importButton.Location = new System.Drawing.Point(279, 391);
			this.importButton.Name = "importButton";
			this.importButton.Size = new System.Drawing.Size(75, 23);
			this.importButton.TabIndex = 4;
			this.importButton.Text = "Import";
			this.importButton.Click += new System.EventHandler(this.importButton_Click);
			// 
			// simpleButton2
			// 
			this.simpleButton2.Location = new System.Drawing.Point(360, 391);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.Size = new System.Drawing.Size(75, 23);
			this.simpleButton2.TabIndex = 4;
			this.simpleButton2.Text = "Cancel";
			this.simpleButton2.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// labelControl4
			// 
			this.labelControl4.Location = new System.Drawing.Point(45, 304);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Size = new System.Drawing.Size(39, 13);
			this.labelControl4.TabIndex = 6;
			this.labelControl4.Text = "Journal:";
			// 
			// journalBindingSource
			// 
			this.journalBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
			// 
			// journalComboBox
			// 
			this.journalComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.journalComboBox.Location = new System.Drawing.Point(117, 301);
			this.journalComboBox.Name = "journalComboBox";
			this.journalComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.journalComboBox.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalName", "JournalName", 150, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalTypeName", "JournalTypeName", 50, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default)});
			this.journalComboBox.Properties.DataSource = this.journalBindingSource;
			this.journalComboBox.Properties.DisplayMember = "JournalName";
			this.journalComboBox.Properties.NullText = "";
			this.journalComboBox.Properties.ShowFooter = false;
			this.journalComboBox.Properties.ShowHeader = false;
			this.journalComboBox.Size = new System.Drawing.Size(191, 20);
			this.journalComboBox.TabIndex = 7;
			// 
			// labelControl5
			// 
			this.labelControl5.Location = new System.Drawing.Point(45, 280);
			this.labelControl5.Name = "labelControl5";
			this.labelControl5.Size = new System.Drawing.Size(28, 13);
			this.labelControl5.TabIndex = 8;
			this.labelControl5.Text = "Total:";
			// 
			// totalLabelControl
			// 
			this.totalLabelControl.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.totalLabelControl.Location = new System.Drawing.Point(117, 280);
			this.totalLabelControl.Name = "totalLabelControl";
			this.totalLabelControl.Size = new System.Drawing.Size(5, 13);
			this.totalLabelControl.TabIndex = 9;
			this.totalLabelControl.Text = "-";
			// 
			// budgetSetBindingSource
			// 
			this.budgetSetBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.AccountBudgetSet);
			// 
			// budgetSetLookUpEdit
			// 
			this.budgetSetLookUpEdit.Location = new System.Drawing.Point(117, 327);
			this.budgetSetLookUpEdit.Name = "budgetSetLookUpEdit";
			this.budgetSetLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.budgetSetLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default)});
			this.budgetSetLookUpEdit.Properties.DataSource = this.budgetSetBindingSource;
			this.budgetSetLookUpEdit.Properties.DisplayMember = "DisplayName";
			this.budgetSetLookUpEdit.Properties.NullText = "-";
			this.budgetSetLookUpEdit.Properties.ValueMember = "AccountBudgetSetID";
			this.budgetSetLookUpEdit.Size = new System.Drawing.Size(191, 20);
			this.budgetSetLookUpEdit.TabIndex = 14;
			// 
			// labelControl6
			// 
			this.labelControl6.Location = new System.Drawing.Point(45, 330);
			this.labelControl6.Name = "labelControl6";
			this.labelControl6.Size = new System.Drawing.Size(57, 13);
			this.labelControl6.TabIndex = 13;
			this.labelControl6.Text = "Budget Set:";
			// 
			// EmployeeBudgetImportView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.Controls.Add(this.budgetSetLookUpEdit);
			this.Controls.Add(this.labelControl6);
			this.Controls.Add(this.totalLabelControl);
			this.Controls.Add(this.labelControl5);
			this.Controls.Add(this.journalComboBox);
			this.Controls.Add(this.labelControl4);
			this.Controls.Add(this.simpleButton2);
			this.Controls.Add(this.importButton);
			this.Controls.Add(this.accountBudgetCheckEdit);
			this.Controls.Add(this.labelControl3);
			this.Controls.Add(this.labelControl2);
			this.Controls.Add(this.labelControl1);
			this.Controls.Add(this.budgetCsvButtonEdit);
			this.MaximumSize = new System.Drawing.Size(469, 443);
			this.MinimumSize = new System.Drawing.Size(469, 443);
			this.Name = "EmployeeBudgetImportView";
			this.Size = new System.Drawing.Size(469, 443);
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.budgetCsvButtonEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.accountBudgetCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.journalComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.budgetSetBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.budgetSetLookUpEdit.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        [ServiceDependency]
        public IEntityTranslatorService TranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

		/// <summary>
		/// Journals are translated to Journal objects, and the lookup has no ValueMember, so
		/// EditValue holds the Journal itself, which importButton_Click casts back. The first
		/// journal becomes the default selection.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Set journal combobox
			var journals = AccountingService.FindJournals(JournalType.Office)
					.Select(ja => TranslatorService.Translate<Journal>(ja))
					.ToList();
			this.journalBindingSource.DataSource = journals;

			var budgetSets = AccountingService.FindAccountBudgetSetsByCriteria(new AccountBudgetSetCriteria());
			budgetSetBindingSource.DataSource = budgetSets;

			journalComboBox.EditValue = journals.FirstOrDefault();
			_useFeeEarnerCc = AccountingService.GetAccountingConfig().CostCentre.UseFeeEarnerCostCentres;
		}

		private void budgetCsvButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			OpenFileDialog fileDialog = new OpenFileDialog();
			fileDialog.Filter = "Text File (.csv)|*.csv";
			fileDialog.CheckFileExists = true;
			fileDialog.InitialDirectory = Environment.CurrentDirectory;
			fileDialog.Multiselect = false;

			// Reading right after the file is chosen lets the total show before Import is pressed.
			if (fileDialog.ShowDialog() == DialogResult.OK)
			{
				budgetCsvButtonEdit.Text = fileDialog.FileName;
				ReadBudgetCsv();
			}
		}

		/// <summary>
		/// Re-reads whenever the typed path exists; a blank or missing path leaves earlier data in
		/// place and never cancels validation.
		/// </summary>
		private void buttonEdit1_Validating(object sender, CancelEventArgs e)
		{
			if (string.IsNullOrWhiteSpace(budgetCsvButtonEdit.Text))
				return;

			if (File.Exists(budgetCsvButtonEdit.Text))
			{
				ReadBudgetCsv();
				return;
			}
		}

		/// <summary>
		/// The total label changes only after the read completes; a read that throws leaves the old
		/// text.
		/// </summary>
		private void ReadBudgetCsv()
		{
			ReadBudgetCsv(budgetCsvButtonEdit.Text);

			var total = _monthlyFees.Values.Sum();
			totalLabelControl.Text = total.ToString("c2");
		}

		/// <summary>
		/// Nothing happens if the path doesn't exist. The account budget is updated only when the
		/// checkbox is ticked and a journal is chosen. If ImportBudgets throws, the view stays
		/// open.
		/// </summary>
		private void importButton_Click(object sender, EventArgs e)
		{
			if (!File.Exists(budgetCsvButtonEdit.Text))
				return;

			long? updateJournalId = null;

			if (accountBudgetCheckEdit.Checked && journalComboBox.EditValue != null)
			{
				updateJournalId = ((Journal)journalComboBox.EditValue).JournalID;
			}

			ImportBudgets(updateJournalId);

			this.CloseView();
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			this.CloseView();
		}

		private void ImportBudgets(long? updateJournalId)
		{
			if (_budgetList == null || _monthlyFees == null)
				return;

			Account account = null;

			// The account budget step needs a journal with exactly one FeesRevenue account;
			// otherwise this throws before any employee budget is saved.
			if (updateJournalId.HasValue)
			{
				var journalAggregate = AccountingService.GetJournal(updateJournalId.Value);
				var journal = TranslatorService.Translate<Journal>(journalAggregate);

				TransactionBuilder manager = new TransactionBuilder(null, journal);
				var feeAccounts = journal.JournalAccounts
						.Where(ja => ja.AccountType == (int)AccountType.FeesRevenue)
						.Select(ja => ja.Account)
						.ToArray();

				if (feeAccounts.Length != 1)
				{
					throw new ApplicationException("Cannot automatically update Fees Revenue budgets because there isn't a unique fees revenue GL code.");
				}

				account = feeAccounts[0];
			}

			// Groups rows by employee and builds four monthly aggregates per row, each dated the
			// first of its month: billing target from Fees, chargeable target from
			// ChargeableAmount, chargeable hours, and leave days. For example, an employee with
			// rows for two months gets eight aggregates.
			var accountingEmployeeAggregates = _budgetList
				.GroupBy(b => b.EmployeeID)
				.Select(employee =>
					new AccountingEmployeeAggregate
					{
						EmployeeID = employee.Key,
						Budgets = employee.Select(eb =>
										new EmployeeBudgetAggregate
										{
											EmployeeBudget = new EmployeeBudget
											{
												EmployeeID = employee.Key,
												BudgetType = (short)FeeEarnerBudgetType.BillingTarget
											},
											AccountBudget = new AccountBudget
											{
												PeriodType = "Monthly",
												Period = new DateTime(eb.Year, eb.Month, 1),
												Value = eb.Fees,
											}
										})
										.Union(employee.Select(eb =>
																new EmployeeBudgetAggregate
																{
																	EmployeeBudget = new EmployeeBudget
																	{
																		EmployeeID = employee.Key,
																		BudgetType = (short)FeeEarnerBudgetType.ChargeableTarget
																	},
																	AccountBudget = new AccountBudget
																	{
																		PeriodType = "Monthly",
																		Period = new DateTime(eb.Year, eb.Month, 1),
																		Value = eb.ChargeableAmount,
																	}
																}))
										.Union(employee.Select(eb =>
																new EmployeeBudgetAggregate
																{
																	EmployeeBudget = new EmployeeBudget
																	{
																		EmployeeID = employee.Key,
																		BudgetType = (short)FeeEarnerBudgetType.ChargeableTargetHours
																	},
																	AccountBudget = new AccountBudget
																	{
																		PeriodType = "Monthly",
																		Period = new DateTime(eb.Year, eb.Month, 1),
																		Value = eb.ChargeableHours,
																	}
																}))
										.Union(employee.Select(eb =>
																new EmployeeBudgetAggregate
																{
																	EmployeeBudget = new EmployeeBudget
																	{
																		EmployeeID = employee.Key,
																		BudgetType = (short)FeeEarnerBudgetType.LeaveDays,
																	},
																	AccountBudget = new AccountBudget
																	{
																		PeriodType = "Monthly",
																		Period = new DateTime(eb.Year, eb.Month, 1),
																		Value = eb.LeaveInDays,
																	}
																}))
										.ToList()
					})
				.ToList();

			// Employee budgets are saved before the account budgets, so a failure in the later
			// step leaves these already saved.
			AccountingService.SaveAccountingEmployees(accountingEmployeeAggregates);

			if (account != null)
			{
				// With no set chosen this is null, and only budgets that have no set match below.
				long? budgetSetId = budgetSetLookUpEdit.EditValue as long?;

				// Existing budgets of the chosen set with no division, keyed by period and cost
				// centre; ToDictionary throws if two of them share a key.
				var accountBudgets = account.AccountBudgets
						.Where(ab => ab.AccountBudgetSetID == budgetSetId
									&& ab.DivisionID == null)
						.ToDictionary(ab => new BudgetKey(ab.Period, ab.CostCentreID));

				foreach (var budget in _monthlyFees)
				{
					if (accountBudgets.ContainsKey(budget.Key))
					{
						// The total is stored negated, so fees of 12000 for a month become a
						// budget value of -12000.
						accountBudgets[budget.Key].Value = -budget.Value;
					}
					else
					{
						// New budgets get no set of their own and take one when saved below.
						var ab = new AccountBudget
						{
							Period = budget.Key.Period,
							PeriodType = "Monthly",
							AccountID = account.AccountID,
							CostCentreID = budget.Key.CostCentreID,
							Value = -budget.Value,
						};
						accountBudgets[budget.Key] = ab;
						account.AccountBudgets.Add(ab);
					}
				}

				// The account's whole budget list is sent, including budgets in other sets and
				// divisions. Each row keeps its own set and division; rows without a set take the
				// chosen set, or 1 when none is chosen.
				AccountingService.SaveAccountBudgets(new AccountBudgetAggregate
				{
					AffectedAccountID = account.AccountID,
					AccountBudgets = account.AccountBudgets
								.Select(ab => new AccountBudgetAggregateRow
								{
									DivisionID = ab.DivisionID,
									AccountID = ab.AccountID.Value,
									Period = ab.Period,
									CostCentreID = ab.CostCentreID,
									AccountBudgetSetID = ab.AccountBudgetSetID ?? budgetSetId ?? 1,
									Value = ab.Value,
								})
								.ToArray(),
				});
			}
		}

		/// <summary>
		/// Both collections are reset before parsing, so a read that throws midway leaves the rows
		/// parsed up to that point. Aspose.Cells loads the file as CSV, which must yield exactly
		/// one worksheet.
		/// </summary>
		private void ReadBudgetCsv(string budgetCsv)
		{
			_budgetList = new List<BudgetData>();
			_monthlyFees = new Dictionary<BudgetKey, decimal>();

			var workbook = new Workbook(budgetCsv, new LoadOptions(LoadFormat.CSV));

			if (workbook.Worksheets.Count != 1)
			{
				throw new InvalidDataException("Expecting a CSV file with columns (initials, month, year, chargeable value, fees, "
									 + "time (hrs))");
			}

			// All employees are fetched in one page and looked up by employee number; if a number
			// is shared, the first match is used.
			var employeeNumberMap = WorkItem.Services.Get<IBusinessCoreService>()
				.FindEmployeesByCriteria(new EmployeeSearchCriteria(), new LANBEREX.Infrastructure.Interface.PageInfo(0, int.MaxValue))
				.ToLookup(ea => ea.Employee.EmployeeNumber,
						ea => new { EmployeeID = ea.Employee.EmployeeID, CostCentreID = ea.Employee.CostCentreID });

			var sheet = workbook.Worksheets[0];
			// Reading starts at row 0 and stops at the first row whose first column is blank, so
			// rows after a gap are ignored.
			for (int row = 0; !string.IsNullOrWhiteSpace(sheet.Cells[row, Columns.FeeEarner].StringValue); ++row)
			{
				var feeEarner = sheet.Cells[row, Columns.FeeEarner].StringValue;

				// Rows whose first cell matches no employee number, such as a header row, are
				// skipped without notice.
				if (!employeeNumberMap.Contains(feeEarner))
					continue;

				// Parse throws on a blank or non-numeric value and aborts the read. Leave uses
				// TryParse, so a blank or invalid leave cell becomes 0.
				var chargableAmount = decimal.Parse(sheet.Cells[row, Columns.ChargeableAmount].StringValue);
				var fees = decimal.Parse(sheet.Cells[row, Columns.Fees].StringValue);
				var chargableHours = decimal.Parse(sheet.Cells[row, Columns.ChargeableHours].StringValue);
				decimal leaveDays;
				decimal.TryParse(sheet.Cells[row, Columns.Leave].StringValue, out leaveDays);
				var month = int.Parse(sheet.Cells[row, Columns.Month].StringValue);
				var year = int.Parse(sheet.Cells[row, Columns.Year].StringValue);

				var employeeData = employeeNumberMap[feeEarner].First();
				var budgetData = new BudgetData
				{
					ChargeableAmount = chargableAmount,
					ChargeableHours = chargableHours,
					EmployeeID = employeeData.EmployeeID,
					CostCentreID = _useFeeEarnerCc ? employeeData.CostCentreID : null,
					Fees = fees,
					LeaveInDays = leaveDays,
					Month = month,
					Year = year,
				};
				_budgetList.Add(budgetData);

				// Two employees in cost centre 5 with fees of 1000 and 500 for the same month add
				// up to 1500 under one key. Without fee-earner cost centres, every row for that
				// month shares the null-cost-centre key.
				var key = new BudgetKey(new DateTime(year, month, 1), _useFeeEarnerCc ? employeeData.CostCentreID : null);
				if (_monthlyFees.ContainsKey(key))
				{
					_monthlyFees[key] += fees;
				}
				else
				{
					_monthlyFees[key] = fees;
				}
			}
		}
	}
}
