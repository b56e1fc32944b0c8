using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using LANBEREX.SmartClient.Accounting.Views.Reports;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The Irish cash payments report's parameters: the cash report's (journal, bank account, period) and
    /// what the payments are grouped by.
    /// </summary>
    [SmartPart]
    public class IrishCashReportParameterView : CashReportParameterView
    {
        private readonly ComboBoxEdit groupByComboBoxEdit;

        public IrishCashReportParameterView()
        {
            groupByComboBoxEdit = AddRow("Group By", new ComboBoxEdit());
            groupByComboBoxEdit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            groupByComboBoxEdit.Properties.Items.AddRange(new object[] { "None", "Account Code" });
            groupByComboBoxEdit.SelectedIndex = 0;
        }

        public string GroupBy { get { return groupByComboBoxEdit.Text; } }
    }
}
