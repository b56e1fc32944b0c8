/*
 * Collects the balance sheet report parameters. OnLoad reads the accounting config, fills the
 * journal, cost centre and division pickers from the accounting service, and then sets both
 * point-in-time combos. GetCriteria turns the current state of the controls into an
 * SFPoReportCriteria. Choosing a point-in-time type computes its date and locks the date editor,
 * while Custom unlocks it. Edits to the first date recompute the comparison date, because the
 * comparison's relative types count back from the first date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts;
using DevExpress.XtraEditors.Controls;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
	[SmartPart]
	public partial class BalanceSheetReportParameterView : ReportParameterView
	{
		public BalanceSheetReportParameterView()
		{
			InitializeComponent();

			// Binding Checked to the panel's Enabled with OnPropertyChanged means ticking the box
			// enables the comparison panel and unticking disables it. The designer's initial
			// Enabled = false starts the box unticked.
			secondPeriodCheckEdit.DataBindings.Add("Checked", secondDateRangePanelControl, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
			// Same pairing for the closing-entries date: the date editor is usable only while its
			// box is ticked.
			excludeClosingCheckEdit.DataBindings.Add("Checked", excludeClosingAfterDateEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
        }

		/// <summary>
		/// Set in OnLoad before either combo gets a value. Both combo handlers read its
		/// FinancialYearStart month for LastYearEnd, so that branch would fail on a null config.
		/// </summary>
		private AccountingConfig config { get; set; }

        protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

            config = AccountingService.GetAccountingConfig();

		    // Only general journals are offered; each service entity is translated to a domain
		    // Journal and wrapped for display.
		    var journals =
                AccountingService.FindJournals(JournalType.General).Select(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Journal>).Select(
                    jn => new FormattedJournal(jn)).ToList();

			// The one-element array puts a null entry first, standing for no cost centre;
			// UpdateLookUp gives it its caption.
			var costCentres =
			    new UICostCentre[1].Concat(
			        AccountingService.FindCostCentres(new CostCentreCriteria())
			                         .Select(cc => new UICostCentre(cc))).ToList();

			// The placeholder with a null ID comes first. Union compares this struct by field
			// values, so a service division with the same ID and name as an earlier entry is
			// listed once.
			var divisions = new List<Division>
			                	{
			                		new Division
			                			{
			                				DivisionID = null,
			                				Name = "[Unspecified]"
			                			}
			                	}.Union(AccountingService.FindAccountingDivisions().Select(a => new Division{DivisionID = a.Division.DivisionID, Name = a.Division.DivisionName})).ToList();

            UpdateLookUp(journals, costCentres, divisions);

			// Both combos receive the same item objects, and the handlers and OnLoad find entries
			// by their InternalValue.
			var points = EnumUtils.ToBindingList<GLReportPointInTimeType, GLReportPointInTimeTypeInfo>();
			firstRangeComboBoxEdit.Properties.Items.Clear();
			firstRangeComboBoxEdit.Properties.Items.AddRange(points.ToArray());
			// Assigning EditValue raises SelectedValueChanged, which fills firstMinDate with last
			// month's end.
			firstRangeComboBoxEdit.EditValue = points.FirstOrDefault(ei => (GLReportPointInTimeType) ei.InternalValue == GLReportPointInTimeType.LastMonthEnd);

			secondRangeComboBoxEdit.Properties.Items.Clear();
			secondRangeComboBoxEdit.Properties.Items.AddRange(points.ToArray());
			// This runs after the first combo is set, because PreviousYear and PreviousMonth here
			// are derived from firstMinDate. Later changes to the first date recompute the
			// comparison date (firstDateEdit_EditValueChanged).
			secondRangeComboBoxEdit.EditValue = points.FirstOrDefault(ei => (GLReportPointInTimeType) ei.InternalValue == GLReportPointInTimeType.LastYearEnd);
		}

		/// <summary>
		/// Binds the three lists and sets the default checks: only the first journal, but every
		/// cost centre and division, placeholders included.
		/// </summary>
		private void UpdateLookUp(IList<FormattedJournal> journals, IList<UICostCentre> costCentres, List<Division> divisions)
		{
			formattedJournalBindingSource.DataSource = journals;
			// GetItems builds the item list from the new data source, so Items[0] exists to be
			// checked.
			journalLookupEdit.Properties.GetItems();
			if (journalLookupEdit.Properties.Items.Count > 0)
			{
		    journalLookupEdit.Properties.Items[0].CheckState = CheckState.Checked;
            }

			costCentreBindingSource.DataSource = costCentres;
            costCentreCheckedComboBoxEdit.CheckAll();
		    if (costCentreCheckedComboBoxEdit.Properties.Items.Count > 0)
		    {
		        // Item 0 is the null placeholder, which has no display text of its own; Refresh
		        // repaints the edit with the new caption.
		        costCentreCheckedComboBoxEdit.Properties.Items[0].Description = "[Unspecified]";
                costCentreCheckedComboBoxEdit.Refresh();
		    }

			divisionBindingSource.DataSource = divisions;
			divisionCheckedComboBoxEdit.CheckAll();
			if (divisionCheckedComboBoxEdit.Properties.Items.Count > 0)
			{
				divisionCheckedComboBoxEdit.Properties.Items[0].Description = "[Unspecified]";
				divisionCheckedComboBoxEdit.Refresh();
			}
		}

        /// <summary>
        /// Supplied by CompositeUI dependency injection; OnLoad calls it, so it must be set before
        /// the view loads.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        public struct Division
		{
			public long? DivisionID { get; set; }
			public string Name { get; set; }
		}

		/// <summary>
		/// Reads every value from the controls at call time, so it reflects whatever the user last
		/// changed.
		/// </summary>
		public LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.SFPoReportCriteria GetCriteria()
		{
			var criteria = new LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.SFPoReportCriteria
			               	{
			               		PointInTime = firstMinDate.DateTime,
			               		JournalIDs =
			               			journalLookupEdit.Properties.Items.Cast<CheckedListBoxItem>().Where(i => i.CheckState == CheckState.Checked).Select(
			               				i => (long) i.Value).ToArray(),
			               		CostCentreIDs =
			               			costCentreCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>().Where(
			               				i => i.CheckState == CheckState.Checked).Select(i => (long?) i.Value).ToArray(),
			               		CostCentresNames =
			               			string.Join(", ", costCentreCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>().Where(
			               				i => i.CheckState == CheckState.Checked).Select(i => i.Description).ToArray()),
                                DivisionIDs = divisionCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>().Where(
                                    a => a.CheckState == CheckState.Checked).Select(a => (long?)a.Value).ToArray(),
                                DivisionsNames =
                                    string.Join(", ", divisionCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>().Where(
                                        a => a.CheckState == CheckState.Checked).Select(a => a.Description).ToArray()),
			               		AccrualBasis = reportMethodComboBoxEdit.SelectedIndex == 0, // 0 = Accrual Basis, 1 = Cash Basis
			               		HideZeroBalanceWithoutBudget = hideZeroBalanceCheckEdit.Checked,
			               		ExcludeClosingEntriesAfter =
			               			excludeClosingCheckEdit.Checked ? excludeClosingAfterDateEdit.DateTime : null,
			               	};

			// The comparison type and date are filled in only when the comparison box is ticked;
			// otherwise they keep their defaults.
			if (secondPeriodCheckEdit.Checked)
			{
				criteria.DataSet2Type =
					(GLReportPointInTimeType) ((GLReportPointInTimeTypeInfo) secondRangeComboBoxEdit.EditValue).InternalValue;
				criteria.ComparisonPointInTime = secondMinDate.DateTime;
			}

			return criteria;
		}

		private void firstRangeComboBoxEdit_SelectedValueChanged(object sender, EventArgs e)
		{
			// Disabling comes first because each date assignment below raises
			// firstDateEdit_EditValueChanged, which would switch the combo to Custom if the editor
			// were enabled.
			firstMinDate.Enabled = false;
			var selectedValue = (GLReportPointInTimeType) ((GLReportPointInTimeTypeInfo) firstRangeComboBoxEdit.EditValue).InternalValue;
			if (selectedValue == GLReportPointInTimeType.LastMonthEnd)
			{
				// The first of the current month minus one day is the last day of the previous
				// month, whatever that month's length.
				firstMinDate.DateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddDays(-1);
			}
			else if (selectedValue == GLReportPointInTimeType.LastYearEnd)
			{
                var financialYearStart = config.FinancialYearStart;
                // The year end is the day before the date DateUtils.FinancialYearStart returns for
                // the configured start month and today.
                var maxDate = DateUtils.FinancialYearStart(financialYearStart.Month,
                                                           DateTime.Today);
				firstMinDate.DateTime = maxDate.AddDays(-1);
			}
			else if (selectedValue == GLReportPointInTimeType.ThisTimeLastMonth)
			{
				// AddMonths clamps to the target month's length, so from the 31st it lands on the
				// last day of a shorter previous month.
				firstMinDate.DateTime = DateTime.Today.AddMonths(-1);
			}
			else if (selectedValue == GLReportPointInTimeType.ThisTimeLastYear)
			{
				firstMinDate.DateTime = DateTime.Today.AddYears(-1);
			}

			// Custom keeps the current date and only unlocks the editor. Any other type not
			// handled above leaves the date unchanged and locked.
			if (selectedValue == GLReportPointInTimeType.Custom)
			{
				firstMinDate.Enabled = true;
			}
		}

		private void secondRangeComboBoxEdit_SelectedValueChanged(object sender, EventArgs e)
		{
			secondMinDate.Enabled = false;
			var selectedValue = (GLReportPointInTimeType) ((GLReportPointInTimeTypeInfo)secondRangeComboBoxEdit.EditValue).InternalValue;

			if (selectedValue == GLReportPointInTimeType.LastMonthEnd)
			{
				secondMinDate.DateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddDays(-1);
			}
			else if (selectedValue == GLReportPointInTimeType.LastYearEnd)
			{
                var financialYearStart = config.FinancialYearStart;
                var maxDate = DateUtils.FinancialYearStart(financialYearStart.Month,
                                                           DateTime.Today);
				secondMinDate.DateTime = maxDate.AddDays(-1);
			}
			else if (selectedValue == GLReportPointInTimeType.ThisTimeLastYear)
			{
				// Unlike the first combo, the relative types here count back from firstMinDate,
				// not from today. For example, ThisTimeLastYear with the first date at last
				// month's end gives that same day one year earlier.
				secondMinDate.DateTime = firstMinDate.DateTime.AddYears(-1);
			}
			else if (selectedValue == GLReportPointInTimeType.ThisTimeLastMonth)
			{
				secondMinDate.DateTime = firstMinDate.DateTime.AddMonths(-1);
			}

			if (selectedValue == GLReportPointInTimeType.Custom)
			{
				secondMinDate.Enabled = true;
			}
		}

		private void firstDateEdit_EditValueChanged(object sender, EventArgs e)
		{
			// The editor is enabled only under Custom, so a user edit keeps the selection on
			// Custom. Assignments from the combo handler run while the editor is disabled and skip
			// this step.
			if (firstMinDate.Enabled)
			{
                firstRangeComboBoxEdit.EditValue =
                    firstRangeComboBoxEdit.Properties.Items.Cast<GLReportPointInTimeTypeInfo>().Where(
                        item => (GLReportPointInTimeType) item.InternalValue == GLReportPointInTimeType.Custom).FirstOrDefault();
			}
			// The second combo is still null when OnLoad sets the first one, and its handler would
			// fail casting a null EditValue. Otherwise this recomputes the comparison date from
			// the new first date.
			if (secondRangeComboBoxEdit.EditValue != null)
			{
				secondRangeComboBoxEdit_SelectedValueChanged(sender, e);
			}
		}

		private void secondDateEdit_EditValueChanged(object sender, EventArgs e)
		{
			// Mirrors the first editor: a user edit in the unlocked comparison date keeps the
			// selection on Custom.
			if (secondMinDate.Enabled)
			{
                secondRangeComboBoxEdit.EditValue =
                    secondRangeComboBoxEdit.Properties.Items.Cast<GLReportPointInTimeTypeInfo>().Where(
                        item => (GLReportPointInTimeType) item.InternalValue == GLReportPointInTimeType.Custom).FirstOrDefault();
			}
		}
    }
}
