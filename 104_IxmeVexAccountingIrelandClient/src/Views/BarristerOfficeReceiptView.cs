/*
 * Extends the office receipt view with a PSWT amount field. The constructor moves the existing
 * controls down and adds a label and a numeric editor under the amount row. On save, the entered
 * PSWT creates, updates or removes a PSWT allocation aimed at the selected journal's account of
 * type 10000. The out-of-balance figure adds the PSWT amount to the receipt amount and leaves that
 * allocation out of the allocations total. Printing runs the invoice print action when any ledger
 * entry carries an invoice id, and otherwise prints the usual receipt.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Label = System.Windows.Forms.Label;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using SelbeRa.Accounting.Resources;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface;
using LANBEREX.SmartClient.Accounting.Constants;
using LANBEREX.Accounting.Interface.DataTypes;

namespace IxmeVex.Accounting.Ireland.Client.Views
{
    [SmartPart]
    public class BarristerOfficeReceiptView : OfficeReceiptView
    {
        #region Inner Fields

        TextEdit pswtTextEdit;
        Label pswtLabel;

        /// <summary>
        /// Created on a save with a non-zero PSWT and dropped when the amount returns to zero; null
        /// means no PSWT allocation is in AllocationTargets.
        /// </summary>
        FormattedAllocationTarget pswtAlloc;
        /// <summary>
        /// Looked up on each save while it is still null; it stays null if no journal account has
        /// that type, and the allocation's target is then null.
        /// </summary>
        FormattedAccount pswtAccount;

        /// <summary>
        /// Vertical offset in pixels for the new row; controls under the amount field move by this,
        /// and the table panel and tax checkbox move by ten more.
        /// </summary>
        int ExtraSpace = 26;

        #endregion

        #region Constructor

        public BarristerOfficeReceiptView()
        {
            pswtLabel = new Label();
            pswtTextEdit = new TextEdit();

            // Make some space for the PSWT
            tableLayoutPanel1.Height += ExtraSpace + 10;
            taxInclusiveCheckEdit.Top += ExtraSpace + 10;

            reasonLabelControl.Top += ExtraSpace;
            reasonPopupContainerEdit.Top += ExtraSpace;
            memoLabelControl.Top += ExtraSpace;
            memoPopupContainerEdit.Top += ExtraSpace;

            // Initialize PSWT controls
            pswtLabel.Location = new System.Drawing.Point(amountLabelControl.Left, amountLabelControl.Top + ExtraSpace);
            pswtLabel.Text = "PSWT:";
            pswtLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            pswtLabel.AutoSize = true;
            receiptInfoPanel.Controls.Add(pswtLabel);

            pswtTextEdit.Location = new System.Drawing.Point(amountTextBox.Left, amountTextBox.Top + ExtraSpace);
            pswtTextEdit.Size = amountTextBox.Size;
            pswtTextEdit.Anchor = AnchorStyles.Top | AnchorStyles.Left;

            receiptInfoPanel.Controls.Add(pswtTextEdit);
            // Puts the editor straight after the amount box in the panel's control order.
            receiptInfoPanel.Controls.SetChildIndex(
                pswtTextEdit, receiptInfoPanel.Controls.GetChildIndex(amountTextBox) + 1);

            pswtTextEdit.TabIndex = amountTextBox.TabIndex;

            pswtTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            pswtTextEdit.Properties.Mask.EditMask = "f";
            pswtTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            pswtTextEdit.Properties.EditFormat.FormatString = "d2";
            pswtTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            pswtTextEdit.Properties.DisplayFormat.FormatString = "c2";
            // Starts at zero, so the save and the balance check read a value before anything is
            // typed.
            pswtTextEdit.EditValue = (Double)0;
        }

        #endregion

        #region Overrides

        protected override void PrintReceipt(FormattedTransaction transaction)
        {
            
            // Takes the first non-null invoice id across all journal and ledger entries, so a
            // receipt touching several invoices prints only that one.
            long? invoiceId = transaction.JournalEntries
                .SelectMany(je => je.LedgerEntries)
                .Select(le => le.InvoiceID)
                .FirstOrDefault(id => id.HasValue);

            if (invoiceId.HasValue)
            {
                ActionCatalog.Execute("O:Accounting.PrintInvoice", WorkItem, this, new PrintInvoiceTarget() { InvoiceID = invoiceId.Value });
            }
            else
            {
                base.PrintReceipt(transaction);
            }
        }

        protected override void OnSavingReceipt()
        {
            decimal pswtAmount;
            // Parses the text as currency in the current culture; empty or unparsable text leaves
            // the amount at zero, which removes any existing PSWT allocation below.
            decimal.TryParse(pswtTextEdit.Text, NumberStyles.Currency, null, out pswtAmount);

            // With no journal selected, nothing changes and any existing PSWT allocation is kept.
            if (SelectedJournal == null)
            { return; }

            // Adding PSWT allocation
            if (pswtAccount == null)
            {
                pswtAccount = SelectedJournal.JournalAccounts
                    .Where(ja => ja.AccountType == 10000)
                    .Select(ja => new FormattedAccount(ja.Account))
                    .FirstOrDefault();
            }

            if (pswtAmount != 0)
            {
                if (pswtAlloc == null)
                {
                    pswtAlloc = CreateAllocation();
                    AllocationTargets.Add(pswtAlloc);
                    pswtAlloc.AllocationTargetType = AllocationTargetTypes.PSWT;
                    pswtAlloc.TaxCode = 1;
                    pswtAlloc.Target = pswtAccount;
                }

                // Stored as a negative amount, so a PSWT of 20.00 gives -20.00. Each save
                // overwrites this amount instead of adding to it.
                pswtAlloc.EditAmount = -pswtAmount;
            }
            else if (pswtAlloc != null)
            {
                AllocationTargets.Remove(pswtAlloc);
                pswtAlloc = null;
            }
           
        }

        protected override decimal GetOutOfBalance()
        {

            // Until the constructor has created the editor, the base calculation is used.
            if (pswtTextEdit == null)
            { return base.GetOutOfBalance();}


            decimal pswtAmount;
            decimal.TryParse(pswtTextEdit.Text, NumberStyles.Currency, null, out pswtAmount);

            // Sums the applied amount plus tax of every allocation, rounded to two places.
            decimal allocationsTotal = decimal.Round(
                AllocationTargets.Sum(al => al.AmountApplied + (al.Tax ?? 0)), 2);

            /* To include PSWT in the outofbalane calculation, we need to take
             * it out of the allocations total (since it sets the other allocations
             * as negative values).
             */
            if (pswtAlloc != null)
            {
                allocationsTotal -= pswtAlloc.AmountApplied;
            }

            // With a receipt of 100.00, a PSWT of 20.00, other allocations of 120.00 and the PSWT
            // allocation applying -20.00, the total is 100.00 and becomes 120.00, so the result is
            // 120.00 - 120.00 = 0.
            return decimal.Round(Transaction.Amount + pswtAmount, 2) - allocationsTotal;
        }

        #endregion

        #region Framework Wiring

        /// <summary>
        /// Injected by the composite UI framework; PrintReceipt uses it to run the invoice print
        /// action.
        /// </summary>
        [ServiceDependency]
        public IActionCatalogService ActionCatalog { get; set; }

        #endregion
    }


 

}
