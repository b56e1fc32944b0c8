/*
 * Holds one matter's balances for editing: invoice and disbursement rows in binding lists, plus
 * unapplied credits, a trust balance and a flag saying the applied balances were processed.
 */
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using System;
using System.ComponentModel;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class MatterBalances
    {
        public MatterBalances(FormattedMatter contextMatter, Func<long, decimal, decimal> taxExpression, Func<long, decimal, decimal> taxComponentExpression)
        {
            Invoices = new BindingList<UITransactionEntry>();
            // Rows added through binding become sale entries allocated to the context matter and
            // carry both tax delegates, which they pass on to their allocation rows.
            Invoices.AddingNew += (s, e) => e.NewObject = new UITransactionEntry(TransactionType.Sale) { AllocationTarget = contextMatter, TaxExpression = taxExpression, TaxComponentExpression = taxComponentExpression };

            Disbursements = new BindingList<UIDisbursementEntry>();
            // New disbursement rows copy only the matter's ID, not the matter object, along with
            // both tax delegates.
            Disbursements.AddingNew += (s, e) => e.NewObject = new UIDisbursementEntry() { MatterID = contextMatter.MatterID, TaxExpression = taxExpression, TaxComponentExpression = taxComponentExpression };
        }

        #region Properties

        public LANBEREX.SmartClient.Accounting.BusinessEntities.UIMatterAccountSummary MatterAccountSummary { get; set; }
        public BindingList<UITransactionEntry> Invoices { get; set; }
        public BindingList<UIDisbursementEntry> Disbursements { get; set; }
        public decimal UnappliedCredits { get; set; }
        public decimal TrustBalance { get; set; }
        /// <summary>
        /// Applied balances has been processed
        /// </summary>
        public bool Processed { get; set; }

        #endregion .
    }
}
