/*
 * Drives the bank-transaction grid and the action pane beside it: each row's posting method (Post,
 * New, Lodgement, Skip) decides which pane group is shown and what it is bound to. Focus changes,
 * committed cell edits and live edits in the posting-method dropdown all route to DrawActionPane.
 * DrawActionPane either shows the side-by-side journal match for the row's account or fills the
 * group for the chosen action. For New postings, NewBankPosting loads the editors from the row's
 * accounting event, and UpdateRow writes them back into that event when the user leaves the row,
 * refusing to leave if validation fails. Delete removes selected rows from _dataList, and also
 * through the presenter unless the data came from a file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Common.Logging;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using CellValueChangedEventArgs = DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs;
using RowAllowEventArgs = DevExpress.XtraGrid.Views.Base.RowAllowEventArgs;
using FocusedRowChangedEventArgs = DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.SmartClient.Accounting
{
    public partial class ImportBankTransactionsView : BaseView, IImportBankTransactionsView
    {
        private void invoiceSelector_ItemSelectionCommitted(Object sender, SelectEventArgs e)
        {
            FormattedInvoice invoice = e.SelectedItem as FormattedInvoice;
            UIBankFeedTransaction selectedTransaction = bankGridView.GetRow(bankGridView.FocusedRowHandle) as UIBankFeedTransaction;
            // Only a New posting uses the invoice editor, so a selection made while the focused
            // row has another posting method is dropped.
            if (selectedTransaction.PostingMethod == BankPostingAction.New)
            {
                postNewTargetAllocationInvoiceButtonEdit.EditValue = invoice;
            }
        }

        #region Initial Setup

        #region Event Handlers

        private void bankGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // When loaded from a file there is nothing stored server-side, so only the
                // selected transaction rows are removed locally.
                if (loadFromFile)
                {
                    // Row objects are collected before DeleteSelectedRows so the filter below can
                    // still compare against them.
                    var deleted = bankGridView.GetSelectedRows().Select(rowHandle => bankGridView.GetRow(rowHandle)).ToList();
                    _dataList = new System.ComponentModel.BindingList<UIBankFeedTransaction>(_dataList.Where(d => !deleted.Contains(d)).ToList());
                    bankGridView.DeleteSelectedRows();
                }
                else
                {
                    List<long> deleteIds = new List<long>();
                    foreach (int rowHandle in bankGridView.GetSelectedRows())
                    {
                        long id;
                        // Rows whose unmatched id cell does not parse as a number are left out of
                        // deleteIds, so they leave the grid but are neither filtered from
                        // _dataList nor sent to the presenter.
                        if (long.TryParse((bankGridView.GetRowCellValue(rowHandle, colUnMatchedId)).ToString(), out id))
                        {
                            deleteIds.Add(id);
                        }
                    }

                    // A transaction with no unmatched id is compared as 0 here.
                    _dataList = new System.ComponentModel.BindingList<UIBankFeedTransaction>(_dataList.Where(d => !deleteIds.Contains(d.Inner.UnmatchedID.GetValueOrDefault())).ToList());
					_presenter.DeleteUnmatchedRows(deleteIds);
					
					bankGridView.DeleteSelectedRows();   
                }

                // Runs after a delete so that the cashbook binding follows the focused transaction.
                RefreshMatchesListForTransaction(bankGridView.GetRow(bankGridView.FocusedRowHandle) as UIBankFeedTransaction);
            }
        }

        /// <summary>
        /// Each call replaces the cashbook data source, so after the loop it holds the last
        /// transaction's matches, and an empty list leaves it as it was; any other data source
        /// clears it through a null transaction.
        /// </summary>
        private void RefreshMatchesList()
        {
            if (bankBindingSource.DataSource is BindingList<UIBankFeedTransaction> list)
            {
                foreach (var transaction in list)
                {
                    RefreshMatchesListForTransaction(transaction);
                }
            }
            else
            {
                RefreshMatchesListForTransaction(null);
            }
        }

        private void bankGridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
			// Handles a committed posting-method change for the edited row; the uncommitted
			// dropdown change is handled by PostingMethodRepositoryItem_EditValueChanged.
			if (e.Column == colPostingMethod)
            {
				int rowHandle = e.RowHandle;
				DrawActionPane((BankPostingAction)e.Value, rowHandle);
			}
		}

        private void bankGridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column == colPostingMethod)
            {
				// Only the focused row's editor gets the handler, since that handler redraws the
				// pane for the focused row.
				if (e.RowHandle == bankGridView.FocusedRowHandle)
				{
					// The handler is removed before it is added, so the shared repository item
					// holds it at most once.
					e.RepositoryItem.EditValueChanged -= PostingMethodRepositoryItem_EditValueChanged;
					e.RepositoryItem.EditValueChanged += PostingMethodRepositoryItem_EditValueChanged;
				}
			}
		}

		private void PostingMethodRepositoryItem_EditValueChanged(object s1, EventArgs e1)
		{
			// The sender is the in-place editor, whose EditValue holds the choice before it is
			// saved to the cell, so the pane follows the dropdown as the user picks.
			if (!(s1 is LookUpEdit lookUpEdit))
			{
				return;
			}

			DrawActionPane((BankPostingAction)lookUpEdit.EditValue);
		}

		private void bankGridView_BeforeLeaveRow(object sender, RowAllowEventArgs e)
		{
			// Returning false keeps focus on the row, so a New posting with invalid fields cannot
			// be left until it is fixed.
			e.Allow = UpdateRow(e.RowHandle);
		}

		private bool UpdateRow(int rowHandle)
		{
			// Rows that are not transactions, are not New, or are in advanced mode always pass.
			bool allow = true;
			if (bankGridView.GetRow(rowHandle) is UIBankFeedTransaction uiTrans)
			{
				if (uiTrans.PostingMethod == BankPostingAction.New)
				{
					if (!uiTrans.PostNewAdvanced)
					{
						allow = ValidatePostNew();
						if (allow)
						{
							// The event is created and stored on the transaction the first time
							// the row is left with valid fields, since NewBankPosting only builds
							// a temporary one for display. Any other event type, such as
							// controlled money, is stored but its fields are not updated.
							if ((uiTrans.NewPosting ?? (uiTrans.NewPosting = GetAccountingEvent(uiTrans))) is TrustPaymentEvent trustPayment)
							{
								trustPayment.Description = postNewReasonTextEdit.Text;
								trustPayment.EventInfo = UpdatePostNewFields(trustPayment.EventInfo);
							}
							else if (uiTrans.NewPosting is TrustReceiptEvent trustReceipt)
							{
								trustReceipt.Description = postNewReasonTextEdit.Text;
								trustReceipt.EventInfo = UpdatePostNewFields(trustReceipt.EventInfo);
							}
							else if (uiTrans.NewPosting is OfficePaymentEvent officePayment)
							{
								officePayment.Description = postNewReasonTextEdit.Text;
								officePayment.EventInfo = UpdatePostNewFields(officePayment.EventInfo);
							}
							else if (uiTrans.NewPosting is OfficeReceiptEvent officeReceipt)
							{
								officeReceipt.Description = postNewReasonTextEdit.Text;
								officeReceipt.EventInfo = UpdatePostNewFields(officeReceipt.EventInfo);
							}
						}
					}
				}
			}

			return allow;
		}

		private PaymentEventData UpdatePostNewFields(PaymentEventData ped)
		{
			// The lookup value goes through its string form, so an enum value or a member-name
			// string yields the same target type.
			var allocationTarget = (AllocationTargetTypes)Enum.Parse(typeof(AllocationTargetTypes), allocationLookUpEdit.EditValue.ToString());
			var payment = EntityTranslatorService.Translate<PaymentData>(paymentInfoView.Payment.Inner);
			ped.OtherParty = postNewPayToButtonEdit.Text;
			ped.PaymentInfo = payment;
			FormattedMatter selectedMatter = null;
			// Only a matter-credit allocation reads the matter; for other targets the division
			// stays unchanged and no matter id is passed on.
			if (allocationTarget == AllocationTargetTypes.MatterCredits)
			{
			    selectedMatter = postNewTargetAllocationMatterButtonEdit.EditValue as FormattedMatter;
			}
			ped.DivisionID = allocationTarget == AllocationTargetTypes.MatterCredits
				? selectedMatter.DivisionID
				: ped.DivisionID;
			// Only the first allocation is written, and it carries the whole event amount: a
			// 250.00 event allocated to an invoice gets one target with AmountApplied 250.00 and
			// that InvoiceID. Any later entries are left untouched.
			if (ped.Allocations.Count > 0)
			{
				ped.Allocations[0] = CreateAllocationTarget(
					allocationTarget, selectedMatter?.MatterID, ped.Amount);
			}
			else
			{
				ped.Allocations.Add(CreateAllocationTarget(
					allocationTarget, selectedMatter?.MatterID, ped.Amount));
			}
			return ped;
		}

		/// <summary>
		/// Mirrors the payment version above for receipt event data.
		/// </summary>
		private ReceiptEventData UpdatePostNewFields(ReceiptEventData red)
		{
			var allocationTarget = (AllocationTargetTypes)Enum.Parse(typeof(AllocationTargetTypes), allocationLookUpEdit.EditValue.ToString());
			var payment = EntityTranslatorService.Translate<PaymentData>(paymentInfoView.Payment.Inner);
			red.OtherParty = postNewPayToButtonEdit.Text;
			red.PaymentInfo = payment;
			FormattedMatter selectedMatter = null;
			if(allocationTarget==AllocationTargetTypes.MatterCredits)
                selectedMatter = postNewTargetAllocationMatterButtonEdit.EditValue as FormattedMatter;
            
            red.DivisionID = allocationTarget == AllocationTargetTypes.MatterCredits
				? selectedMatter.DivisionID
				: red.DivisionID;
			if (red.Allocations.Count > 0)
			{
				red.Allocations[0] = CreateAllocationTarget(
					allocationTarget, selectedMatter?.MatterID, red.Amount);
			}
			else
			{
				red.Allocations.Add(CreateAllocationTarget(
					allocationTarget, selectedMatter?.MatterID, red.Amount));
			}
			return red;
		}

		private AllocationTarget CreateAllocationTarget(
			AllocationTargetTypes att, long? matterId, decimal amount)
		{
			FormattedInvoice invoice = null;
			// The invoice is read straight from the editor, while the matter arrives as an id from
			// the caller.
			if (att == AllocationTargetTypes.Invoice)
				invoice = postNewTargetAllocationInvoiceButtonEdit.EditValue as FormattedInvoice;

			// Each id is set only for its own target type, so a target built here carries no
			// matter or invoice id belonging to another type.
			return new AllocationTarget
			{
				MatterID = att == AllocationTargetTypes.MatterCredits ? matterId : null,
				AllocationTargetType = att,
				AmountApplied = amount,
				InvoiceID = att == AllocationTargetTypes.Invoice ? invoice.InvoiceID : default(long?)
			};
		}

		private void bankGridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			// Redraws from the row's stored posting method, not from any editor value.
			if (bankGridView.GetRow(e.FocusedRowHandle) is UIBankFeedTransaction uiTrans)
			{
				DrawActionPane(uiTrans.PostingMethod, e.FocusedRowHandle);
			}
		}

		private void PostingMethodLookUpEdit_EditValueChanging(object sender, ChangingEventArgs e)
		{
			UIBankFeedTransaction uiTrans = bankGridView.GetRow(bankGridView.FocusedRowHandle) as UIBankFeedTransaction;

			// A skipped row with no account cannot be switched to another method; the change is
			// also cancelled when no transaction is focused.
			if ((BankPostingAction)e.OldValue == BankPostingAction.Skip)
			{
				if(uiTrans?.Account == null)
                	e.Cancel = true;
			}
		}

		#endregion

		#region Private Methods

		private void DrawActionPane(BankPostingAction action, int? rowHandle = null)
		{
			// Errors are cleared before the null check, so every redraw drops old validation
			// marks.
			UIBankFeedTransaction uiTrans = bankGridView.GetRow(rowHandle ?? bankGridView.FocusedRowHandle) as UIBankFeedTransaction;
			ErrorProvider.ClearErrors();
			if (uiTrans == null)
			{
				return;
			}

			// In side-by-side mode the four action groups are not touched; only the journal match
			// group is shown.
			if (_presenter.SideBySideReconciliation == true)
			{
				ShowMatchSideBySideGroup(true);
				
				long? accountId = uiTrans?.Account?.AccountID;
				if (!accountId.HasValue)
				{
					// Without an account, an empty list is bound and the balance reset from it, so
					// no journal entries from a previous row stay visible.
					List<UISelectableJournalEntry> newSideBySideData = new List<UISelectableJournalEntry>();
					resetSideBySideBalance(newSideBySideData);
					matchSideBySideBindingSource.DataSource = newSideBySideData;
					return;
				}	
				
				var entries = uiTrans.GetAccountJournalEntryBindingList(accountId.Value);

				// Rebinding only when the list differs keeps the running balance and grid state
				// when the same row is redrawn.
				if (entries != matchSideBySideBindingSource.DataSource)
				{
					resetSideBySideBalance(entries.ToList());
					matchSideBySideBindingSource.DataSource = entries;	
				}
				
				return;
			}

			ShowMatchSideBySideGroup(false);
			// Exactly one group is visible for the four known actions; any other action hides all
			// four.
			cashbookGridGroupControl.Visible = action == BankPostingAction.Post;
			newPostingGroupControl.Visible = action == BankPostingAction.New;
			lodgementGroupControl.Visible = action == BankPostingAction.Lodgement;
			skipGroupControl.Visible = action == BankPostingAction.Skip;

			if (action == BankPostingAction.Post)
			{
				RefreshMatchesListForTransaction(uiTrans);
			}
			else if (action == BankPostingAction.Skip)
			{
				skipReasonLabelControl.Text = uiTrans.SkipReason;
			}
			else if (action == BankPostingAction.Lodgement)
			{
				// Binding the type when there is no lodgement keeps the editors bound to
				// UILodgement's properties with no item to show.
				lodgementBindingSource.DataSource = (object)uiTrans.Lodgement ?? typeof(UILodgement);
			}
			else if (action == BankPostingAction.New)
			{
				NewBankPosting(uiTrans);
			}
		}

		private void RefreshMatchesListForTransaction(UIBankFeedTransaction transaction)
		{
			var bindingList = transaction?.GetExistingMatchesBindingList();

			// Reassignment is skipped when the same list is already bound, so redrawing the same
			// row does not rebind the cashbook grid.
			if (bindingList != cashbookBindingSource.DataSource)
			{
				cashbookBindingSource.DataSource = bindingList;
			}
		}

        private void NewBankPosting(UIBankFeedTransaction transaction)
        {
            newPostingGroupControl.Visible = true;
            // An event created here is not stored; UpdateRow stores it when the row is left.
            var accountingEvent = transaction.NewPosting ?? GetAccountingEvent(transaction);

            if (accountingEvent is OfficeReceiptEvent || accountingEvent is OfficePaymentEvent)
            {
                // Office events hide the ControlledMoney target and trust events hide Invoice.
                // Items are matched by comparing Description with the enum member name, and other
                // event types leave the list as it was.
                allocationTypeBindingSource.DataSource = EnumUtils.ToBindingList<AllocationTargetTypes, AllocationTargetTypeInfo>()
                    .Where(ati => ati.Description != AllocationTargetTypes.ControlledMoney.ToString()).ToList();
            }
            else if (accountingEvent is TrustReceiptEvent || accountingEvent is TrustPaymentEvent)
            {
                allocationTypeBindingSource.DataSource = EnumUtils.ToBindingList<AllocationTargetTypes, AllocationTargetTypeInfo>()
                    .Where(ati => ati.Description != AllocationTargetTypes.Invoice.ToString()).ToList();
            }

            UIBankFeedAllocationTarget alloc = transaction.NewPostingAllocationTarget;
            IList<AllocationTarget> allocations = null;
            // When nothing is cached, the target is derived from the event: controlled money from
            // its event info, other types from their first allocation. The result is stored back
            // on the transaction, so a target that was found is reused on later redraws.
            if (alloc == null)
            {
                if (accountingEvent is ControlledMoneyTransactionEvent cmtEvent)
                {
                    var cmtEventData = cmtEvent?.EventInfo;
                    alloc = transaction.ConvertToUIAllocationTarget(new BankFeedAllocationTarget() {TargetType = BankFeedAllocationTargetType.ControlledMoney, ControlledMoneyLedgerID = cmtEventData.ControlledMoneyLedgerID, AmountApplied = cmtEventData.Amount, Description = accountingEvent.Description, ReferenceNumber = cmtEventData.ReferenceNumber});
                }
                else if (accountingEvent is OfficeReceiptEvent officeReceipt)
                {
                    allocations = officeReceipt?.EventInfo.Allocations;
                }
                else if (accountingEvent is OfficePaymentEvent officePayment)
                {
                    allocations = officePayment?.EventInfo.Allocations;
                }
                else if (accountingEvent is TrustReceiptEvent trustReceipt)
                {
                    allocations = trustReceipt.EventInfo.Allocations;
                }
                else if (accountingEvent is TrustPaymentEvent trustPayment)
                {
                    allocations = trustPayment.EventInfo.Allocations;
                }

                if (allocations != null)
                {
                    BankFeedAllocationTarget bankFeedTarget = allocations.Select(a => new BankFeedAllocationTarget()
                    {
                        InvoiceID = a.InvoiceID,
                        MatterID = a.MatterID,
                        AmountApplied = a.AmountApplied,
                        TargetType = (BankFeedAllocationTargetType)a.AllocationTargetType,
                        ReferenceNumber = a.ReferenceNumber,
                        Description = a.Description,
                        ControlledMoneyLedgerID = a.ControlledMoneyLedgerID
                    }).FirstOrDefault();

                    if (bankFeedTarget != null)
                    {
                        alloc = transaction.ConvertToUIAllocationTarget(bankFeedTarget);
                    }
                }
                
                transaction.NewPostingAllocationTarget = alloc;
            }

            paymentInfoView.IsReceipt = accountingEvent is OfficeReceiptEvent ||
                                        accountingEvent is TrustReceiptEvent;

            // Advanced postings are edited through the allocation grid, so the single-target
            // editors are disabled.
            if (transaction.PostNewAdvanced)
            {
                postNewBindingSource.DataSource = GetNewPostAllocations(accountingEvent);
                postNewBindingSource.ResetBindings(false);
                SetPostNewFieldsEnabled(false);
            }
            else
            {
                SetPostNewFieldsEnabled(true);
                // A posting not yet stored starts from empty editors and a cash payment type.
                if (transaction.NewPosting == null)
                {
                    postNewPayToButtonEdit.EditValue = null;
                    allocationLookUpEdit.EditValue = null;
                    postNewTargetAllocationMatterButtonEdit.EditValue = null;
                    postNewTargetAllocationInvoiceButtonEdit.EditValue = null;
                    postNewReasonTextEdit.EditValue = null;
                    paymentInfoView.LoadPayment(_presenter.GetPaymentType(PaymentMethodType.CashPayment));
                }
                else
                {
                    if (transaction.NewPosting is TrustPaymentEvent trusPaymentEvent)
                    {
                        SetPostNewFields(trusPaymentEvent.EventInfo, trusPaymentEvent.Description);
                    }
                    else if (transaction.NewPosting is TrustReceiptEvent trusReceiptEvent)
                    {
                        SetPostNewFields(trusReceiptEvent.EventInfo, trusReceiptEvent.Description);
                    }
                    else if (transaction.NewPosting is OfficePaymentEvent officePaymentEvent)
                    {
                        SetPostNewFields(officePaymentEvent.EventInfo, officePaymentEvent.Description);
                    }
                    else if (transaction.NewPosting is OfficeReceiptEvent officeReceiptEvent)
                    {
                        SetPostNewFields(officeReceiptEvent.EventInfo, officeReceiptEvent.Description);
                    }
                    // Validating on load shows errors for stored values right away, before the
                    // user tries to leave the row.
                    ValidatePostNew();
                }
            }

            // As with lodgements, binding the type keeps the allocation editors bound with no item
            // when no target exists.
            allocationBindingSource.DataSource = (object)alloc ?? typeof(UIBankFeedAllocationTarget);
        }
		#endregion
		#endregion
	}
}
