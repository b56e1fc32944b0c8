/*
 * Collects the invoice allocation report's parameters from two editors that the base view lays
 * out. Choosing a matter in the button editor, with the MatterSelector registered at load,
 * triggers ListInvoices, which refills the check list with that matter's invoices, all ticked.
 * ValidateParameters guards GetCriteria, which turns the matter and the ticked invoices into
 * criteria.
 */
using System;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI.SmartParts;
using SelbeRa.SmartClient.Accounting.Report.Views;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The invoice allocation report's parameters in their plainest form: the matter, then its invoices (all
    /// ticked when the matter is chosen); the matter and at least one invoice are required.
    /// </summary>
    [SmartPart]
    public class InvoiceAllocationReportParameterView : PlainReportParameterView
    {
        private readonly ButtonEdit matterButtonEdit;
        private readonly CheckedListBoxControl invoicesListBox;

        public InvoiceAllocationReportParameterView()
        {
            matterButtonEdit = Add("Matter:", new ButtonEdit { Width = 240 });
            matterButtonEdit.Properties.Buttons.Add(new EditorButton());
            invoicesListBox = Add("Invoices:", new CheckedListBoxControl { Width = 240, Height = 120 });
            // Every change of matter relists the invoices, so ticks the user had changed are reset
            // to all ticked.
            matterButtonEdit.EditValueChanged += (s, e) => ListInvoices();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Skipped while hosted in the designer.
            if (!DesignMode)
                WorkItem.Items.Add(new MatterSelector(matterButtonEdit));
        }

        private FormattedMatter Matter
        {
            // Null whenever the edit value is not a FormattedMatter, such as after it has been
            // cleared.
            get { return matterButtonEdit.EditValue as FormattedMatter; }
        }

        /// <summary>The chosen matter's invoices, each ticked.</summary>
        private void ListInvoices()
        {
            // Cleared first so that the previous matter's invoices never remain; with no matter,
            // the list stays empty.
            invoicesListBox.Items.Clear();
            if (Matter == null)
                return;
            foreach (InvoiceSummary invoice in AccountingService.FindInvoicesByMatter(Matter.MatterID))
                invoicesListBox.Items.Add(new CheckedListBoxItem(invoice, invoice.Invoice.InvoiceNumber, System.Windows.Forms.CheckState.Checked));
        }

        protected override bool ValidateParameters()
        {
            // Checks the matter before the invoices, so at most one error is set per call, and
            // only a matter with at least one ticked invoice returns true.
            if (Matter == null)
                ErrorProvider.SetError(matterButtonEdit, "Please specify a valid matter");
            else if (!invoicesListBox.Items.Cast<CheckedListBoxItem>().Any(i => i.CheckState == System.Windows.Forms.CheckState.Checked))
                ErrorProvider.SetError(invoicesListBox, "Please select at least one invoice");
            else
                return true;
            return false;
        }

        public InvoiceAllocationReportCriteria GetCriteria()
        {
            // Assumes a matter, so call it only after validation has passed. The cast holds
            // because ListInvoices adds only InvoiceSummary values, and ToList copies the ticked
            // ones so the criteria no longer track the list box.
            return new InvoiceAllocationReportCriteria
            {
                MatterID = Matter.MatterID,
                Invoices = invoicesListBox.Items.Cast<CheckedListBoxItem>()
                    .Where(i => i.CheckState == System.Windows.Forms.CheckState.Checked)
                    .Select(i => (InvoiceSummary)i.Value).ToList(),
            };
        }
    }
}
