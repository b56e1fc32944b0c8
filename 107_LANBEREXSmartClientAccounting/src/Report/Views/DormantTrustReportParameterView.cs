using System;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Accounting.Views.Reports;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Report.Views
{
    /// <summary>The dormant trust ledgers report's parameters: the trust journal, the period's end, the days with no activity, the grouping.</summary>
    [SmartPart]
    public class DormantTrustReportParameterView : ReportParametersPanel
    {
        private readonly DateEdit periodEndingDateEdit;
        private readonly TextEdit noActivityDaysTextEdit;
        private readonly CheckEdit zeroBalanceCheckEdit;
        private readonly ComboBoxEdit groupingComboBoxEdit;

        public DormantTrustReportParameterView() : base(true, JournalType.Trust, false, false)
        {
            periodEndingDateEdit = AddRow("Period Ending", new DateEdit { DateTime = DateTime.Today });
            noActivityDaysTextEdit = AddRow("Days Without Activity", new TextEdit { Text = "365" });
            zeroBalanceCheckEdit = AddRow("", new CheckEdit { Text = "Include Zero Balances" });
            groupingComboBoxEdit = AddRow("Group By", new ComboBoxEdit());
            groupingComboBoxEdit.Properties.Items.AddRange(Enum.GetNames(typeof(DormantTrustLedgersReportGrouping)));
            groupingComboBoxEdit.SelectedIndex = (int)DormantTrustLedgersReportGrouping.Matter;
        }

        public TrustLedgersReportCriteria GetCriteria()
        {
            int days;
            return new TrustLedgersReportCriteria
            {
                JournalID = JournalID,
                PeriodEnding = periodEndingDateEdit.DateTime.Date,
                NoActivityDays = int.TryParse(noActivityDaysTextEdit.Text, out days) ? days : null,
                IncludeZeroBalance = zeroBalanceCheckEdit.Checked,
                Grouping = (string)groupingComboBoxEdit.SelectedItem
            };
        }
    }
}
