using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.Infrastructure.Library.DataTypes;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views.Reports
{
    /// <summary>
    /// The matter details and pre-bill reports' options, asked in a window of their own: the
    /// sections to show, billable entries only, the billing period; OK runs the report.
    /// </summary>
    [SmartPart]
    public class MatterAccountingReportParameterView : ReportParametersPanel
    {
        private readonly CheckEdit feesCheckEdit, disbursementsCheckEdit, officeLedgerCheckEdit, trustLedgerCheckEdit,
            controlledMoniesCheckEdit, billableOnlyCheckEdit, billingPeriodCheckEdit;

        public MatterAccountingReportParameterView() : base(false, null, false, true)
        {
            feesCheckEdit = AddRow("", new CheckEdit { Text = "Fees", Checked = true });
            disbursementsCheckEdit = AddRow("", new CheckEdit { Text = "Disbursements", Checked = true });
            officeLedgerCheckEdit = AddRow("", new CheckEdit { Text = "Office Ledger", Checked = true });
            trustLedgerCheckEdit = AddRow("", new CheckEdit { Text = "Trust Ledger", Checked = true });
            controlledMoniesCheckEdit = AddRow("", new CheckEdit { Text = "Controlled Monies", Checked = true });
            billableOnlyCheckEdit = AddRow("", new CheckEdit { Text = "Billable Entries Only" });
            billingPeriodCheckEdit = AddRow("", new CheckEdit { Text = "Billing Period (From, To)" });
            var okButton = AddRow("", new SimpleButton { Text = "OK" });
            var cancelButton = AddRow("", new SimpleButton { Text = "Cancel" });
            okButton.Click += (s, e) => Close(DialogResult.OK);
            cancelButton.Click += (s, e) => Close(DialogResult.Cancel);
        }

        /// <summary>How the window was closed: OK runs the report.</summary>
        public DialogResult DialogResult { get; private set; }

        private void Close(DialogResult result)
        {
            DialogResult = result;
            var form = FindForm();
            if (form != null)
                form.Close();
        }

        /// <summary>Writes the chosen options into the report's target.</summary>
        public void CollectParameters(PrintMatterSummaryTarget target)
        {
            target.ShowFees = feesCheckEdit.Checked;
            target.ShowDisbursements = disbursementsCheckEdit.Checked;
            target.ShowOfficeLedger = officeLedgerCheckEdit.Checked;
            target.ShowTrustLedger = trustLedgerCheckEdit.Checked;
            target.ShowControlledMonies = controlledMoniesCheckEdit.Checked;
            target.ShowBillableOnly = billableOnlyCheckEdit.Checked;
            target.BillingPeriod = billingPeriodCheckEdit.Checked
                ? new Range<DateTime>(FromDateEdit.DateTime.Date, ToDateEdit.DateTime.Date)
                : null;
        }
    }
}
