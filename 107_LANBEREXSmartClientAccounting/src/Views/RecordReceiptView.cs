/*
 * Edits one receipt journal entry: its transaction fields, payment details, attachments and the
 * allocations that the receipt amount is spread over. Object injection calls the presenter setter
 * first, which builds the payment details view and the entity selector. OnLoad then tells the
 * presenter the view is ready, loads the reason and memo texts into their popups and creates the
 * attachments view. The presenter pushes data in through the two UpdateView overloads, and each
 * one recomputes the out-of-balance figure. That figure also drives validation and the default
 * amount of a new allocation.
 */
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using System;
using BaseView = LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.SmartClient.Accounting.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
	[SmartPart]
	public partial class RecordReceiptView: BaseView, IRecordReceiptView
	{
		/// <summary>
		/// Current entry, null until the first UpdateView call; handlers check it before touching
		/// its transaction.
		/// </summary>
		FormattedJournalEntry journalEntry;
		/// <summary>
		/// Same list that allocationBindingSource shows; null until the allocations overload of
		/// UpdateView runs, so GetOutOfBalance cannot be used before then.
		/// </summary>
		IList<FormattedAllocationTarget> allocations;
		EntitySelector entitySelector;
		FormattedEntity formattedEntity;
		PaymentDetailsView paymentDetailsView;
		private FormattedTransaction _transaction;

		internal AttachmentDetailsView attachmentDetailsView;
		/// <summary>
		/// Empty until OnLoad replaces these lists with the results of the virtual hooks.
		/// </summary>
		private IList<UIAutoText> reasons = new List<UIAutoText>();
		private IList<UIAutoText> memos = new List<UIAutoText>();
		private AutoTextCorrector reasonAutoCorrector;
		private AutoTextCorrector memoAutoCorrector;
		private RecordReceiptViewPresenter _presenter;

		#region Constructors
        public RecordReceiptView()
        {
            this.InitializeComponent();
        }
		#endregion

		#region IAccountingEventView Members

		protected virtual void OnTransactionAccepted(IAccountingEvent e)
		{
			if (this.TransactionAccepted != null)
				this.TransactionAccepted(this, new EventArgs<IAccountingEvent>(e));
		}

		public event TransactionAcceptedEventHandler TransactionAccepted;

		/// <summary>
		/// Besides storing the presenter, the setter puts a PaymentDetailsView limited to receipt
		/// transactions into the payment group, in place of its designer content. It also wraps
		/// entityTextBox in an EntitySelector that resolves only on an explicit selection, not on
		/// lost focus.
		/// </summary>
		[CreateNew]
		public RecordReceiptViewPresenter RecordReceiptViewPresenter
		{
			set {
				_presenter = value;
				paymentDetailsView = _presenter.WorkItem.SmartParts.AddNew<PaymentDetailsView>();
				paymentDetailsView.TransactionTypes = new[] { TransactionType.Receipt };
				paymentDetailsView.Dock = DockStyle.Fill;
				paymentGroupControl.Controls.Clear();
				paymentGroupControl.Controls.Add(paymentDetailsView);
				_presenter.View = this;

				entitySelector = new EntitySelector(entityTextBox);
				entitySelector.ParseOnLostFocus = false;
				entitySelector.ItemSelectionCommitted += entitySelector_ItemSelectionCommitted;
				_presenter.WorkItem.Items.Add(entitySelector);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The presenter is not injected in the designer, so all runtime setup is skipped
			// there.
			if (!this.DesignMode) {
				_presenter.OnViewReady();

				this.reasonAutoCorrector	= new AutoTextCorrector(this.reasonPopupContainerEdit);
				// The base hook returns an empty list; subclasses supply the texts. One list feeds
				// both the auto-corrector and the popup list box.
				this.reasons				= this.OnGetReceiptReason();

                this.reasonAutoCorrector.AutoTexts = this.reasons;
                this.reasonAutoCorrector.MatchChanged += this.autoTextCorrector_MatchChanged;
				this.officeReceiptReasonBindingSource.DataSource = this.reasons;

				this.memoAutoCorrector	= new AutoTextCorrector(this.memoPopupContainerEdit);
				this.memos				= this.OnGetReceiptMemo();

				this.memoAutoCorrector.AutoTexts	= this.memos;
				this.memoAutoCorrector.MatchChanged += this.autoTextCorrector_MatchChanged;
				this.officeReceiptMemoBindingSource.DataSource = this.memos;

				this.attachmentDetailsView = _presenter.WorkItem.SmartParts.AddNew<AttachmentDetailsView>();
				this.attachmentDetailsView.SetStorageLocation("Receipt");
				this.attachmentDetailsView.Dock = DockStyle.Fill;
				this.attachmentsGroupControl.Controls.Add(this.attachmentDetailsView);
			}
		}

		private void autoTextCorrector_MatchChanged(object sender, EventArgs<UIAutoText> e)
		{
		}

		protected virtual IList<UIAutoText> OnGetReceiptReason()
		{
			return new List<UIAutoText>();
		}

		protected virtual IList<UIAutoText> OnGetReceiptMemo()
		{
			return new List<UIAutoText>();
		}

		/// <summary>
		/// The base result is kept, but ErrorProvider is cleared before the checks below set their
		/// own errors. Every check runs, so all failing fields are marked at once. The transaction
		/// checks rely on UpdateView having set journalEntry and _transaction.
		/// </summary>
		public override bool ValidateChildren()
		{
			bool isValid = base.ValidateChildren();
			ErrorProvider.ClearErrors();
			isValid &= paymentDetailsView.ValidateChildren();
			if(string.IsNullOrEmpty(this.entityTextBox.Text))
			{
				ErrorProvider.SetError(this.entityTextBox, Resources.Validation_NoReceiptFromSelected);
				isValid = false;
			}
			if (this.IsOutOfBalance) {
				ErrorProvider.SetError(amountTextBox, Resources.Validation_UnbalancedAllocation);
				isValid = false;
			}
			if (journalEntry.Transaction.Amount == 0)
			{
				ErrorProvider.SetError(amountTextBox, Resources.Validation_ZeroAmountNotAllowed);
				isValid = false;
			}
			if (_transaction.Payment.PaymentMethod == null)
			{
				ErrorProvider.SetError(paymentDetailsView, Resources.Validation_PaymentMethodNotSpecified);
				isValid = false;
			}
			else if (_transaction.Payment.PaymentMethod.PaymentMethodType == (int)PaymentMethodType.CashPayment)
			{
				// Cash check runs only if notes or coins were entered: notes 50 and coins 2.50
				// pass for an amount of 52.50 and fail for 60.
				decimal cashReceived = 0;
				if (_transaction.Payment.CashNotes.HasValue)
					cashReceived += _transaction.Payment.CashNotes.Value;
				if (_transaction.Payment.CashCoins.HasValue)
					cashReceived += _transaction.Payment.CashCoins.Value;
				if ((_transaction.Payment.CashNotes.HasValue
					|| _transaction.Payment.CashCoins.HasValue)
					&& cashReceived != _transaction.Amount)
				{
					ErrorProvider.SetError(amountTextBox, "Notes and coins do not add up to the amount received");
					isValid = false;
				}
			}
			return isValid;
		}

		/// <summary>
		/// A null selection clears only the entity ID and leaves the typed name and address as they
		/// are.
		/// </summary>
		protected virtual void OnEntitySelectionCommitted(FormattedEntity formattedEntity)
		{
			if (journalEntry != null && journalEntry.Transaction != null) {
				if (formattedEntity != null) {
					journalEntry.Transaction.OtherEntityID = formattedEntity.EntityID;
					journalEntry.Transaction.OtherEntityName = formattedEntity.FullName;
					journalEntry.Transaction.OtherEntityAddress = formattedEntity.BillingAddress;
				}
				else
					journalEntry.Transaction.OtherEntityID = null;
			}
		}

		protected FormattedTransaction Transaction {
			get { return journalEntry.Transaction; }
		}

		public virtual FormattedJournalEntry CreateReceipt()
		{
			return _presenter.CreateJournalEntry();
		}

		public virtual FormattedJournalEntry ViewReceipt(long journalEntryId)
		{
			return _presenter.LoadJournalEntry(journalEntryId);
		}

		public virtual IList<FormattedAllocationTarget> AllocationTargets {
			get { return allocations; }
		}

		public virtual bool IsOutOfBalance {
			get { return this.GetOutOfBalance() != 0; }
		}
		#endregion

		#region Properties

		#endregion

		#region IRecordReceiptView Members

		/// <summary>
		/// Both the payment view and the attachments view must already exist; this overload works
		/// from the transaction's Payment and StorageID. CalculateSummary does nothing here until
		/// allocations have also been supplied.
		/// </summary>
		void IRecordReceiptView.UpdateView(FormattedJournalEntry journalEntry, FormattedTransaction transaction)
		{
			this.journalEntry = journalEntry;
			journalEntryBindingSource.DataSource = journalEntry;
			transactionBindingSource.DataSource = _transaction = transaction;

			paymentDetailsView.LoadPayment(transaction.Payment);
			attachmentDetailsView.LoadAttachments(transaction.StorageID);

			OnUpdateView(journalEntry, transaction);
			this.CalculateSummary();
		}

		void IRecordReceiptView.UpdateView(IList<FormattedAllocationTarget> allocations)
		{
			allocationBindingSource.DataSource = this.allocations = allocations;

			OnUpdateView(allocations);
			this.CalculateSummary();
		}

		void IRecordReceiptView.LoadAttachments(string attachments) {
			attachmentDetailsView.LoadAttachments(attachments);
		}
		#endregion

		#region Methods

		protected virtual void OnUpdateView(FormattedJournalEntry journalEntry, FormattedTransaction transaction)
		{

		}

		protected virtual void OnUpdateView(IList<FormattedAllocationTarget> allocations)
		{

		}

		public virtual void SetJournalAccount(long? divisionId, long? journalId, long? cashAccountId)
		{
		}
		#endregion

		#region Event Handlers

		private void allocationGridView_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
		{
		}

		#endregion

		private void allocationGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			CalculateSummary();
		}

		private void allocationGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			CalculateSummary();
		}

		/// <summary>
		/// The selected item is cast straight to FormattedEntity, so the selector must only yield
		/// that type.
		/// </summary>
		private void entitySelector_ItemSelectionCommitted(object sender, Infrastructure.Interface.SelectEventArgs e)
		{
			formattedEntity = (FormattedEntity)e.SelectedItem;
			this.OnEntitySelectionCommitted(formattedEntity);
		}

		/// <summary>
		/// Any keystroke drops the linked entity ID, so an edited name stays unlinked until a new
		/// selection is committed.
		/// </summary>
		private void entityTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (journalEntry != null && journalEntry.Transaction != null)
				journalEntry.Transaction.OtherEntityID = null;
		}

		private void clientTextBox_ButtonClick(object sender, ButtonPressedEventArgs e)
		{

		}

		/// <summary>
		/// The presenter gets the current imbalance after an amount edit and may change values from
		/// it, so the summary is recomputed afterwards.
		/// </summary>
		private void amountTextBox_Validated(object sender, EventArgs e)
		{
			decimal outOfBalance = this.GetOutOfBalance();

			_presenter.TryUpdateZeroAmount(outOfBalance);

			CalculateSummary();
		}

		private void allocationBindingSource_CurrentItemChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// A new allocation line takes the unallocated remainder as its amount: amount 100 with 60
		/// allocated gives 40. An over-allocated (negative) balance leaves the default amount. The
		/// description falls back to the transaction's description.
		/// </summary>
		private void allocationBindingSource_AddingNew(object sender, AddingNewEventArgs e)
		{
			FormattedAllocationTarget allocation = this.CreateAllocation();

			decimal balance = this.GetOutOfBalance();
			if (balance > 0)
				allocation.EditAmount = balance;

			if (journalEntry != null && journalEntry.Transaction != null
				&& string.IsNullOrEmpty(allocation.Description))
				allocation.Description = journalEntry.Transaction.Description;

			e.NewObject = allocation;

			CalculateSummary();
		}

		/// <summary>
		/// Every allocation target gets the inverse of the check box, so all lines switch between
		/// tax-inclusive and tax-exclusive together.
		/// </summary>
		private void taxInclusiveCheckEdit_CheckedChanged(object sender, EventArgs e)
		{
			if (this.AllocationTargets == null)
				return;

			foreach (FormattedAllocationTarget target in this.AllocationTargets)
				target.TaxExclusive = !this.taxInclusiveCheckEdit.Checked;

			CalculateSummary();
		}
		protected virtual FormattedAllocationTarget CreateAllocation()
		{
			return _presenter.CreateAllocation();
		}

		/// <summary>
		/// Leaves the display unchanged until both the entry and the allocations are present,
		/// because GetOutOfBalance dereferences both.
		/// </summary>
		protected void CalculateSummary()
		{
			if (this.allocations == null
				|| this.journalEntry == null)
				return;

			this.txtOutOfBalance.EditValue = this.GetOutOfBalance();
		}

		/// <summary>
		/// A positive result means part of the receipt is unallocated, and a negative one means it
		/// is over-allocated. Any nonzero value makes IsOutOfBalance true.
		/// </summary>
		protected virtual decimal GetOutOfBalance()
		{
			decimal allocationsBalance = decimal.Round(this.allocations.Sum(al => al.AmountApplied + (al.Tax ?? 0)), 2);
			decimal balance = decimal.Round(this.journalEntry.Transaction.Amount, 2) - allocationsBalance;

			return balance;
		}

		private void reasonPopupContainerEdit_Closed(object sender, ClosedEventArgs e)
		{

		}

		private void ReasonPopupContainerEdit_Validated(object sender, EventArgs e)
		{
			// The presenter receives the edited reason text, presumably to fill an empty
			// description elsewhere.
			_presenter.TryUpdateEmptyDescription(((PopupContainerEdit)sender).Text);
		}

        private void reasonPopupContainerEdit_Popup(object sender, EventArgs e)
        {
            // Preselects the first reason whose Description is a case-insensitive prefix of the
            // typed text; with no match, null is assigned.
            var item = this.reasons.FirstOrDefault(at => this.reasonPopupContainerEdit.Text.StartsWith(at.Description, StringComparison.CurrentCultureIgnoreCase));
            this.reasonListBox.SelectedValue = item;
        }

        private void reasonListBox_Click(object sender, EventArgs e)
        {
            // The list shows Name but the editor receives Description; a click with nothing
            // selected leaves the editor and popup as they are.
            var item = (UIAutoText)this.reasonListBox.SelectedValue;

			if (item == null)
				return;

            this.reasonPopupContainerEdit.Text = item.Description;
            this.reasonPopupContainerEdit.ClosePopup();
        }

		private void memoPopupContainerEdit_Closed(object sender, ClosedEventArgs e)
		{

		}



		private void memoPopupContainerEdit_Popup(object sender, EventArgs e)
		{
		}

		private void reasonListBox_MouseMove(object sender, MouseEventArgs e)
		{
			// Shows the long description of the selected item, not the item under the pointer, and
			// blanks the label when nothing is selected.
			var item = (UIAutoText)((ListBoxControl)sender).SelectedItem;
			this.reasonLabel.Text = item?.LongDescription ?? string.Empty;
		}

		private void memoListBox_Click(object sender, EventArgs e)
		{
			// Same pattern as the reason list: Description goes into the memo editor and the popup
			// closes.
			var item = (UIAutoText)this.memoListBox.SelectedValue;

			if (item == null)
				return;

			this.memoPopupContainerEdit.Text = item.Description;
			this.memoPopupContainerEdit.ClosePopup();
		}

		private void memoListBox_MouseMove(object sender, MouseEventArgs e)
		{
			var item = (UIAutoText)((ListBoxControl)sender).SelectedItem;
			this.memoLabel.Text = item?.LongDescription ?? string.Empty;
		}
		protected override void Dispose(bool disposing)
		{
			// The presenter is disposed with the view, and exceptions from disposing the designer
			// components are swallowed.
			if (disposing) {
				if (_presenter != null)
					_presenter.Dispose();
				if (components != null) {
					try {
						components.Dispose();
					} catch {

					}
				}
			}
			base.Dispose(disposing);
		}

	}
}
