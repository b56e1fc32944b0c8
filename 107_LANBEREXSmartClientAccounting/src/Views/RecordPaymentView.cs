using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using SelbeRa.SmartClient.Accounting.Interface.Events;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The base of the payment screens (office and trust): their ribbon, the left panel beside
    /// the payment, the allocations' binding, the payment transaction each one records, its
    /// allocations and its journal account, and the events it raises when the transaction is
    /// committed, or accepted as an accounting event to be run later.
    /// </summary>
    public abstract class RecordPaymentView : BaseView
    {
        protected RibbonControl ribbonControl;
        protected PanelControl leftPanelControl;
        protected BindingSource allocationBindingSource;

        protected RecordPaymentView()
        {
            ribbonControl = new RibbonControl { Dock = DockStyle.Top };
            leftPanelControl = new PanelControl { Dock = DockStyle.Left };
            allocationBindingSource = new BindingSource { DataSource = typeof(FormattedAllocationTarget) };
            Controls.Add(leftPanelControl);
            Controls.Add(ribbonControl);
        }

        public event UITransactionCommittedEventHandler TransactionCommitted;

        public event TransactionAcceptedEventHandler TransactionAccepted;

        public abstract FormattedJournalEntry CreateTransaction(Payment payment = null);

        public abstract FormattedJournalEntry CreateTransaction(FormattedMatter matter, Payment payment = null);

        public abstract FormattedJournalEntry CreateTransaction(FormattedMatter matter, FormattedDisbursement disbursement);

        public abstract FormattedJournalEntry CreateTransaction(FormattedMatter matter, FormattedDisbursement disbursement, Payment payment);

        public abstract FormattedJournalEntry CreateTransaction(UnallocatedEntry unallocatedEntry);

        public abstract FormattedJournalEntry ViewPayment(long journalEntryId);

        public abstract IList<FormattedAllocationTarget> AllocationTargets { get; }

        public abstract FormattedAllocationTarget NewAllocation();

        public abstract void SetJournalAccount(long? divisionId, long? journalId, long? accountId);

        /// <summary>
        /// The division's journal, with no account chosen; a screen that picks the journal's
        /// account by its type does so itself.
        /// </summary>
        public virtual void SetJournalAccount(long? divisionId, long? journalId, AccountType? accountType)
        {
            SetJournalAccount(divisionId, journalId, (long?)null);
        }

        /// <summary>The allocations were changed in place: the screen shows them again.</summary>
        public virtual void UpdateView(IList<FormattedAllocationTarget> allocations)
        {
            allocationBindingSource.ResetBindings(false);
        }

        protected virtual void OnTransactionCommitted(UITransactionCommittedEventArgs e)
        {
            TransactionCommitted?.Invoke(this, e);
        }

        protected virtual void OnTransactionAccepted(IAccountingEvent accountingEvent)
        {
            TransactionAccepted?.Invoke(this, new EventArgs<IAccountingEvent>(accountingEvent));
        }
    }
}
