/*
 * Extends the office ledger view with an invoice number column bound to
 * DisbursementSupplierReference. The constructor adds the column to the inherited grid, and the
 * column starts hidden.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Supplier Ledger View for office ledger
    /// </summary>
    [SmartPart]
    public class SupplierLedgerView : MatterOfficeLedgerView
    {
        /// <summary>
        /// constructor
        /// </summary>
        public SupplierLedgerView() : base()
        {
            // The base constructor runs first, so LedgerGridView is ready. Each view gets its own
            // new column instance.
            var invoiceRefCol = CreateInvoiceNumberColumn();
            LedgerGridView.Columns.Add(invoiceRefCol);
        }

        /// <summary>
        /// Create the invoice number column for supplier ledger
        /// </summary>
        public GridColumn CreateInvoiceNumberColumn()
        {
            return new GridColumn
            {
                Caption = "Invoice Number",
                FieldName = "DisbursementSupplierReference",
                Name = "colInvoiceNumber",
                Visible = false,
                VisibleIndex = -1,
                Width = 211
            };
        }
    }
}
