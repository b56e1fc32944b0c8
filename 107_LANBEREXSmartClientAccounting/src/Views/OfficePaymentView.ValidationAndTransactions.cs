/*
 * Validates an office payment form and fills it with data. The work runs through a presenter that
 * creates, loads and looks up payments, and accounting service calls supply the balances that are
 * checked. ValidateChildren runs in two stages: hard errors first, which block saving, then soft
 * warnings, which the user may accept in a single Yes/No prompt. Entity selection, the
 * CreateTransaction overloads and UpdateView all write the shared journalEntry and allocations
 * fields. The payment details panel is then reloaded from them. Event loading disables the save
 * buttons so that an event or scheduled job is not saved as a normal transaction.
 */
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.Accounting.Resources;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using DevExpress.XtraEditors.DXErrorProvider;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class OfficePaymentView : RecordPaymentView, IOfficePaymentView, IRecordPaymentView
    {
        /// <summary>
        /// Returns false on any hard error, such as a missing supplier, a negative amount, an
        /// unbalanced allocation, bad payment details or an incomplete allocation line. Warnings
        /// are only checked once the hard checks pass. The user then declines or accepts them in
        /// one combined prompt.
        /// </summary>
        public override bool ValidateChildren()
        {
            // Errors are cleared first so that marks from an earlier run do not linger on controls
            // that are now valid.
            ErrorProvider.ClearErrors();
            bool validResult = base.ValidateChildren();

            // A set, so several allocation lines with the same problem produce one message line in
            // the summary box.
            HashSet<string> allocationErrors = new HashSet<string>();

            // The result is combined with &= so the journal check cannot undo a failure from the
            // base validation.
            validResult &= ValidateJournal();

            if (string.IsNullOrEmpty(entityTextBox.Text))
            {
                ErrorProvider.SetError(entityTextBox,"A supplier must be selected.");
                validResult = false;
            }

            // A blank or non-decimal edit value counts as zero, so it passes the negative check
            // below.
            decimal amount = (amountTextEdit.EditValue as decimal?).GetValueOrDefault();

            //[BDURI-2115] sub-$0 cannot be allows
            if (amount < 0M)
            {
                ErrorProvider.SetError(amountTextEdit, Properties.Resources.Validation_NegativeAmountNotAllowed);
                validResult = false;
            }

            // Any non-zero remainder means the allocations do not add up to the payment amount.
            if (CalculateTaxAndBalance() != 0M)
            {
                ErrorProvider.SetError(amountTextEdit, Properties.Resources.Validation_UnbalancedAllocation);
                validResult = false;
            }

            //Invalid payment details
            if (!paymentInfoView.ValidateChildren())
            {
                validResult = false;
            }


            // Each line is checked for every rule, not just the first one it fails, so the user
            // sees all the problems at once.
            foreach (FormattedAllocationTarget allocation in AllocationTargets)
            {
                if (allocation.Target == null)
                {
                    allocation.SetPropertyError("Target", "Please set a valid allocation target");
                    allocationErrors.Add("Please set valid allocation targets, or remove the allocation line");
                    validResult = false;
                }
                if (allocation.AmountApplied == 0)
                {
                    allocation.SetPropertyError("AmountApplied", "Please specify a non-zero amount");
                    allocationErrors.Add("Please specify a non-zero amounts, or remove the allocation line");
                    validResult = false;
                }
                // The stage and disbursement category are only required when the presenter says a
                // billing plan applies to this allocation.
                if (_presenter.BillingPlanIsMandatory(allocation))
                {
                    if (allocation.BillingStage == null)
                    {
                        allocation.SetPropertyError("BillingStage", "Please specify a billing stage");
                        allocationErrors.Add("Please specify a billing stage, or remove the allocation line");
                        validResult = false;
                    }
                    if (!allocation.DisbursementCategoryID.HasValue)
                    {
                        allocation.SetPropertyError("DisbursementCategoryID", "Please specify a disbursement category");
                        allocationErrors.Add("Please specify a disbursement category, or remove the allocation line");
                        validResult = false;
                    }
                }
            }

            if (!validResult)
            {
                // The summary box only appears for allocation problems. Other failures are shown
                // only through the error provider.
                if (allocationErrors.Count > 0)
                {
                    MessageBox.Show(
                        string.Join(
                            Environment.NewLine,
                            allocationErrors.ToArray()
                            ),
                        "Office Payment",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation
                        );
                }

                return false;
            }

            // Collects the soft warnings. Each appended line becomes part of the single
            // confirmation prompt.
            StringBuilder _sb = new StringBuilder();

            // At this point every allocation has a non-null Target, because a null one would
            // already have returned false above. The check compares only exact
            // SummarisedFormattedMatter targets, not subclasses, against the selected division.
            if (AllocationTargets.Where((at) => at.Target.GetType() == typeof(SummarisedFormattedMatter)).Any((mt) => ((SummarisedFormattedMatter)mt.Target).DivisionID != (divisionLookUpEdit.EditValue as FormattedAccountingDivision).DivisionID))
            {
                _sb.AppendLine(
                    string.Format("The division of the disbursement(s) you are trying to record does not match the division selected. \n\nWould you still like to proceed?")
                    );
            }

            // The IDs are made distinct so that one summary lookup covers a matter even when it
            // appears on several allocation lines.
            long[] otherMatterIDs = allocations
                .Where((at) => at.AllocationTargetType == AllocationTargetTypes.MatterCredits && at.Target != null)
                .Select((at) => at.Target)
                .Cast<FormattedMatter>()
                .Select((mt) => mt.MatterID).Distinct().ToArray();

            if (otherMatterIDs.Length > 0)
            {
                // A single unpaged request (page size int.MaxValue) fetches the trust balance and
                // lodgement totals for all the matters involved.
                PagedList<MatterAccountSummary> mams =
                    _presenter.AccountingService.FindMatterAccountSummaries(
                        new MatterSearchCriteria { MatterIDs = otherMatterIDs },
                        new[] { SummaryAmountType.TrustBalance, SummaryAmountType.LodgementTotal },
                        new PageInfo(0, int.MaxValue),
                        false
                );

                // Both totals are negated and added to give the funds available. For example, a
                // trust total of -500 and a lodgement total of -100 give 600.
                Dictionary<long, decimal> matterBalances = mams.ToDictionary((ms) => ms.MatterID,
                    (ms) => -ms.SummaryAmounts[SummaryAmountType.TrustBalance].Total +
                            -ms.SummaryAmounts[SummaryAmountType.LodgementTotal].Total
                    );

                bool matterInsufficient = false;

                // Balances are drawn down in line order. With 600 available, a 400 line leaves
                // 200, so a following 300 line on the same matter is flagged.
                foreach (FormattedAllocationTarget at in allocations)
                {
                    if (at.AllocationTargetType == AllocationTargetTypes.MatterCredits)
                    {
                        long mtId = (at.Target as FormattedMatter).MatterID;

                        // A matter with no summary returned is treated as having zero funds, so
                        // any positive amount against it is flagged.
                        decimal matterBalance = matterBalances.ContainsKey(mtId) ? matterBalances[mtId] : 0M;
                       
                        // Both sides are rounded to cents, so differences below a cent cannot
                        // trigger the warning.
                        if(Math.Round(matterBalance, 2) < Math.Round(at.AmountApplied, 2))
                        {
                            at.SetPropertyError("AmountApplied", UIResources.OfficeLedgerInsufficientFundsWarning);
                            matterInsufficient = true;
                        }
                        else
                        {
                            // Only lines that fit are deducted. A flagged line does not reduce the
                            // balance seen by later lines.
                            matterBalances[mtId] = matterBalance - Math.Round(at.AmountApplied, 2);
                        }
                    }
                }

                if (matterInsufficient)
                {
                    _sb.AppendLine(
                        string.Format(UIResources.OfficeLedgerInsufficientFundsQuestion)
                        );
                }
            }

            // The overdraw check runs only for accounts that have WarnOnOverdraw set.
            Account account = bankAccountLookUpEdit.EditValue as Account;

            if (account.WarnOnOverdraw)
            {
                AccountSummary source = _presenter.AccountingService.GetAccount(account.AccountID);
                // When cheque clearance is enabled, only the cleared balance counts. Otherwise the
                // balance is total debits minus total credits.
                decimal availableFunds = _presenter.AccountingConfig.EnableChequeClearanceBehaviour ? source.ClearedBalance : source.TotalDebits - source.TotalCredits;

                if (availableFunds < amount)
                {
                    _sb.AppendLine(string.Format(UIResources.BankAccountInsufficientFundsQuestion, availableFunds, amount));
                }
            }

            // Any date from tomorrow onward counts as a future date. Today's date does not trigger
            // the warning.
            if (dateEdit3.DateTime >= DateTime.Today.AddDays(1))
            {
                string futureDateDialogue = "You are entering this transaction on a future date.";
                _sb.AppendLine(futureDateDialogue);
            }

            // No is the default button, so pressing Enter keeps the form open. Only answering No
            // makes the result false. Yes lets the already passing result through.
            if (_sb.Length != 0 && DialogResult.No == MessageBox.Show(_sb.ToString() + Environment.NewLine + Environment.NewLine + "Are you sure you want to disregard this warning and continue?", UIResources.OfficeReceipt, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2))
            {
                validResult = false;
            }

            return validResult;
        }

        protected IList<UIAutoText> OnGetReason()
        {
            return _presenter.GetAutoTexts(3);
        }

        /// <summary>
        /// Selecting an entity sets the counterparty fields on the transaction, loads the
        /// supplier's line items and decides which payment details to show. The entity's saved bank
        /// details may replace the current details, either directly or after asking the user.
        /// </summary>
        protected virtual void OnEntitySelected(SelectEventArgs e)
        {
            selectedEntity = (FormattedEntity)e.SelectedItem;

            FormattedJournal _journal = journalComboBox.EditValue as FormattedJournal;

            // Clearing the selection clears the other-entity ID and the disbursement supplier
            // context, and leaves the payment panel as it is.
            if (selectedEntity == null)
            {
                journalEntry.Transaction.OtherEntityID = null;
                disbursementSelector.SetContextSupplier(null);
                return;
            }

            journalEntry.Transaction.OtherEntityID = selectedEntity.EntityID;
            journalEntry.Transaction.OtherEntityName = selectedEntity.FullName;
            journalEntry.Transaction.OtherEntityAddress = selectedEntity.BillingAddress;

            // Supplier line items can only be loaded once a journal is chosen, because the journal
            // ID scopes the request.
            if (_journal != null)
            {
                _presenter.LoadSupplierLineItems(selectedEntity, _journal.JournalID);
            }

            // A lookup of payment methods keyed by ID, used below to show the name of the entity's
            // preferred method.
            Dictionary<long, PaymentMethod> paymentMethodLookup = _presenter.AccountingService.FindPaymentMethods().ToDictionary((pm) => pm.PaymentMethodID);

            disbursementSelector.SetContextSupplier(_presenter.contextSupplierId);
            supplier = TryGetSupplierByEntityID(selectedEntity.EntityID);
            FormattedPayment entityPayment = null;
            
            // Entity payment details are only built when the entity has a preferred payment
            // method.
            if (selectedEntity.PreferredPaymentMethod != null)
            {
                entityPayment = new FormattedPayment();
                entityPayment.SetEntityPaymentDetails(selectedEntity.Inner);            
            }

            // An entity that is not a supplier but has a preferred method gets its details applied
            // without a prompt. They are also stored on the transaction.
            if(supplier == null && entityPayment != null)
            {
                paymentInfoView.LoadPayment(entityPayment);
                journalEntry.Transaction.Payment = entityPayment;
                return;
            }

            // For a supplier whose entity has some bank field set, the user chooses whether to
            // replace the details. A Yes only reloads the panel, and the transaction's Payment
            // object is not reassigned here.
            if(entityPayment != null && (selectedEntity.BSBCode != null || selectedEntity.AccountNumber != null || selectedEntity.AccountName != null || selectedEntity.FinancialInstitution != null))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Do you want to override the current payment details with the Bank Details saved to the entity?");
                sb.AppendLine();
                // A method ID of zero means no method, so the method line is left out of the
                // prompt.
                if (entityPayment.PaymentMethodID != 0)
                {
                    sb.AppendLine("Payment Method: " + paymentMethodLookup.Values.FirstOrDefault((pm) => pm.PaymentMethodID == entityPayment.PaymentMethodID).PaymentMethodName);
                }
                sb.AppendLine(entityPayment.BankDetailsSummary);

                if (MessageBox.Show(sb.ToString(), "Bank Details", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    paymentInfoView.LoadPayment(entityPayment);
                }
                return;
            }

            // Otherwise the panel falls back to whatever payment the transaction already holds.
            if (this.journalEntry.Transaction.Payment != null)
            {
                paymentInfoView.LoadPayment(this.journalEntry.Transaction.Payment);
            }
           
        }

        /// <summary>
        /// The local flag records a failure, and the method returns its negation. A missing journal
        /// fails at once. A missing allocation target also fails, and so can a matter whose
        /// division posts to a different office journal.
        /// </summary>
        bool ValidateJournal()
        {
            bool valid = false;
            // Cross-journal posting permission decides whether a matter from another division is a
            // blocking error or only a warning.
            bool canCrossJournalPost = new PostingPermission("P:Accounting.OfficePosting") { CrossJournalPosting = true }.IsGranted();

            FormattedJournal _journal = journalComboBox.EditValue as FormattedJournal;
            if (_journal == null)
            {
                return false;
            }

            foreach (FormattedAllocationTarget allocation in allocationBindingSource)
            {
                if (allocation.Target == null)
                {
                    valid = true;
                    allocation.SetPropertyError("Target", UIResources.InvalidAllocationTarget);
                    continue;
                }

                if (allocation.Target is FormattedMatter)
                {
                    // The matter's division is looked up to compare its office journal with the
                    // journal selected in the combo box.
                    if (_presenter.AccountingClientServices.GetDivisionByID(((FormattedMatter)allocation.Target).DivisionID).OfficeJournalID != _journal.JournalID)
                    {
                        valid = !canCrossJournalPost;
                        ErrorProvider.SetError(journalComboBox, "Matter does not belong to the selected accounting division.", canCrossJournalPost ? ErrorType.Warning : ErrorType.Default);
                    }

                    continue;
                }

                // An account outside the journal's account list sets a warning on the combo box
                // and never changes the flag.
                if (allocation.Target is FormattedAccount)
                {
                    if (!_journal.JournalAccounts.Any((ja) => ja.AccountID == ((FormattedAccount)allocation.Target).AccountID))
                    {
                        // An account outside the journal only shows a warning.
                        ErrorProvider.SetError(journalComboBox, "Account does not belong to the selected journal.", ErrorType.Warning);
                        continue;
                    }
                }

            }
            return !valid;
        
        }

        public override FormattedJournalEntry CreateTransaction(Payment payment = null)
        {
            // The payment argument is passed to the presenter, and the resulting entry becomes the
            // view's current journalEntry.
            journalEntry = _presenter.CreatePayment(payment);
            return journalEntry;
        }

        public override FormattedJournalEntry CreateTransaction(FormattedMatter matter, Payment payment = null)
        {
            // Only the matter reaches the presenter here. The attachment panel is scoped to the
            // matter when one is given.
            journalEntry = _presenter.CreatePayment(matter);

            if(matter != null)
            {
                attachmentDetailsView.SetContext(new AttachmentViewContext(AttachmentContextType.Matter, matter.MatterID));
            }
            return journalEntry;
        }

        public override FormattedJournalEntry CreateTransaction(FormattedMatter matter, FormattedDisbursement disbursement)
        {
            // Forwards with a null payment to the three-argument overload.
            return CreateTransaction(matter, disbursement, null);
        }

        /// <summary>
        /// A payment of the disbursement where one is given, else of the matter.
        /// </summary>
        public override FormattedJournalEntry CreateTransaction(FormattedMatter matter, FormattedDisbursement disbursement, Payment payment)
        {
            return disbursement != null ? CreatePayment(disbursement) : CreateTransaction(matter, payment);
        }

        public override FormattedJournalEntry CreateTransaction(UnallocatedEntry unallocatedEntry)
        {
            // Builds the entry from an unallocated entry and keeps it as the current journalEntry.
            journalEntry = _presenter.CreatePayment(unallocatedEntry);
            return journalEntry;
        }

        #region IOfficePayment Implementation  

        /// <summary>
        /// A disbursement payment is limited to EFT. EFT is set as the default type and as the only
        /// allowed method in the payment panel.
        /// </summary>
        public virtual FormattedJournalEntry CreatePayment(FormattedDisbursement disbursement)
        {
            journalEntry = _presenter.CreatePayment(disbursement);
            paymentInfoView.SetDefaultPaymentType(PaymentMethodType.EFTPayment);
            paymentInfoView.SetValidPaymentMethods(new PaymentMethodType[] { PaymentMethodType.EFTPayment });
            return journalEntry;
        }

        public override FormattedJournalEntry ViewPayment(long journalEntryId)
        {
            // The presenter reloads from the current journalEntry field, and the result replaces
            // it.
            journalEntry = _presenter.LoadPayment(journalEntry);
            return journalEntry;
        }

        /// <summary>
        /// The event's tax-inclusive flag is set on the form before the presenter loads the event
        /// data. When a scheduled job ID is given, the job is fetched and both save buttons are
        /// disabled.
        /// </summary>
        public void LoadEvent(AccountingEvent eventInfo, Guid? scheduledJobId)
        {
            OfficePaymentEvent officeReceiptEvent = new OfficePaymentEvent(eventInfo);
            
            taxInclusiveCheckEdit.Checked = officeReceiptEvent.EventInfo.TaxInclusive;
            _presenter.LoadEventData(officeReceiptEvent);

            if (scheduledJobId != null)
            {
                _scheduledJob = _presenter.GetScheduledJob((Guid)scheduledJobId);
                saveBarButtonItem.Enabled = false;
                saveNewBarButtonItem.Enabled = false;
            }
        }

        public void ModifyEvent(AccountingEvent eventInfo)
        {
            // Used to edit an existing event. Schedule and both save buttons are disabled, which
            // leaves accept as the action button.
            OfficePaymentEvent officePaymentEvent = new OfficePaymentEvent(eventInfo);

            taxInclusiveCheckEdit.Checked = officePaymentEvent.EventInfo.TaxInclusive;
            _presenter.LoadEventData(officePaymentEvent);

            scheduleBarButtonItem.Enabled = false;
            saveBarButtonItem.Enabled = false;
            saveNewBarButtonItem.Enabled = false;

            acceptBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            acceptBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
        }

        #endregion

        /// <summary>
        /// Returns the same list that UpdateView stores, so validation and binding work on the same
        /// objects.
        /// </summary>
        public override IList<FormattedAllocationTarget> AllocationTargets
        {
            get
            {
                return allocations;
            }
        }

        /// <summary>
        /// Rebinds the form to a new entry and allocation list. Default division and journal values
        /// are filled in before the transaction is bound, so the look-up editors show them.
        /// </summary>
        void IRecordPaymentView.UpdateView(FormattedJournalEntry formattedJournalEntry, ItemTrackingList<FormattedAllocationTarget> allocations)
        {
            // The binding source and the field are given the same list, so edits in the grid reach
            // the allocations checked during validation.
            allocationBindingSource.DataSource = this.allocations = allocations;
            journalEntryBindingSource.DataSource = formattedJournalEntry;

            journalEntry = formattedJournalEntry;
           

            // Each update starts with an empty prepayment schedule list.
            scheduleList = new List<PrepaymentSchedule>();
            prepaymentBindingSource.DataSource = scheduleList;

            if (!journalEntry.Transaction.DivisionID.HasValue)
            {
                IList<FormattedAccountingDivision> divisions = divisionBindingSource.Cast<FormattedAccountingDivision>().ToList();
                // With no division set, the first division in the binding source is used. This
                // requires at least one division to be bound.
                journalEntry.Transaction.DivisionID = divisions[0].DivisionID;
            }

            if (journalEntry.Transaction.JournalID == 0)
            {
                // Ordering by IsDefault descending puts a default journal first. Otherwise the
                // binding source's own order decides.
                IList<FormattedJournal> journals = journalBindingSource.OfType<FormattedJournal>().OrderByDescending((jn) => jn.IsDefault).ToList();
                journalEntry.Transaction.JournalID = journals[0].JournalID;
            }

            transactionBindingSource.DataSource = journalEntry.Transaction;
            if (allocations.Count > 0)
            {
                if (allocations.Any((ut) => ut.Target != null && ut.Target is FormattedMatter))
                {
                    // The attachment panel is scoped to the first allocation that targets a
                    // matter.
                    long? mtId = (allocations.FirstOrDefault((ut) => ut.Target is FormattedMatter).Target as FormattedMatter)?.MatterID;
                    if (mtId != null)
                    {
                        long matterId = (long)mtId;
                        attachmentDetailsView.SetContext(new AttachmentViewContext(AttachmentContextType.Matter, matterId));
                    }
                }
            }
            
            // Attachment targets are refreshed after the matter context is set, and the payment
            // panel is loaded last from the new transaction.
            UpdateTargetAttachments();

            paymentInfoView.LoadPayment(formattedJournalEntry.Transaction.Payment);
        }
    }
}
