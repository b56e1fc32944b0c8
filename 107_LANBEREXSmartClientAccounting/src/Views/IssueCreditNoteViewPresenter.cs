/*
 * Drives a view that issues a credit note against one target: an invoice, a matter, a supplier or
 * a purchase disbursement set. A Load method stores the target in a field and pushes its data and
 * lookups to the view. OnViewReady creates the editable CreditNoteInfo with defaults. Commit reads
 * those fields to post the credit note to the matter, optionally allocate it to the invoice or
 * purchase, broadcast the committed ledger entry and close the view. Commit needs OnViewReady to
 * have run first, because it reads creditNote directly.
 */
using System;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.EventArgs;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.BusinessCore.Interface.DataTypes;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class IssueCreditNoteViewPresenter
        : BaseAccountingPresenter<IIssueCreditNoteView>
    {
        /// <summary>
        /// Targets set by the Load methods; Commit checks them in the order invoice, matter,
        /// supplier, disbursement set, and throws when none is set.
        /// </summary>
        FormattedInvoice targetInvoice;
        FormattedMatter targetMatter;
        FormattedSupplier targetSupplier;
        SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.FormattedDisbursementSet targetDisbursementSet;
        /// <summary>
        /// Created in OnViewReady and handed to the view for editing; Commit reads its date,
        /// description, amount, tax and tax code.
        /// </summary>
        CreditNoteInfo creditNote;

        protected override void OnViewSet()
        {
            base.OnViewSet();
        }

        public override void OnViewReady()
        {
            // Defaults are an issue date of now and the configured taxable code, or 1 when none is
            // configured. The description is prefilled only when LoadInvoice ran before the view
            // became ready.
            creditNote = new CreditNoteInfo(WorkItem);
            creditNote.IssueDate = DateTime.Now;
            creditNote.TaxCode = AccountingConfig.DefaultTaxableCodeID.GetValueOrDefault(1);
            if (targetInvoice != null)
            {
                creditNote.Description = "Credit Note";
            }
            View.OnUpdateLookUps(AccountingClientServices.FindTaxCodeDefinitions());
            View.OnUpdateData(creditNote);
        }

        public override void OnCloseView()
        {
             CloseView();
        }

        public void LoadMatter(long matterId)
        {
            this.targetMatter = new FormattedMatter(this.EntityTranslatorService.Translate<Matter>(this.BusinessCoreService.GetMatterByID(matterId)));
            var matterSummaries = this.AccountingService.GetMatterAccountSummary(this.targetMatter.MatterID, false);
            var summary = new UIMatterAccountSummary(matterSummaries);
            // The view receives the matter plus its office credits and office balance, both
            // negated; missing credits become 0 before negation.
            View.OnUpdateData(targetMatter, -summary.OfficeCredits.GetValueOrDefault(), -summary.OfficeBalance.Value);
        }

        public void LoadInvoice(long invoiceId)
        {
            this.targetInvoice = this.EntityTranslatorService.Translate<FormattedInvoice>(this.AccountingService.GetInvoiceByID(invoiceId));
            View.OnUpdateData(targetInvoice);
        }

        public void LoadSupplier(long supplierId)
        {
            this.targetSupplier = new FormattedSupplier(this.EntityTranslatorService.Translate<Supplier>(this.AccountingService.GetSupplier(supplierId)));

            // Supplier credit notes offer every office journal and every accounting division as
            // lookups.
            var journals = AccountingService.FindJournals(JournalType.Office);
            var divisions = AccountingService.FindAccountingDivisions().Select<AccountingDivisionAggregate, FormattedAccountingDivision>(dv => new FormattedAccountingDivision(this.EntityTranslatorService.Translate<AccountingDivision>(dv))).ToList();
            View.OnUpdateLookUps(journals.Select(jn => new FormattedJournal(this.EntityTranslatorService.Translate<Journal>(jn))).ToList(), divisions);
            View.OnUpdateData(targetSupplier);
        }

        public void LoadDisbursementSet(long disbursementSetId)
        {
            this.targetDisbursementSet = new SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.FormattedDisbursementSet(this.EntityTranslatorService.Translate<DisbursementSet>(this.AccountingService.GetPurchaseByID(disbursementSetId)));
            var journals = AccountingService.FindJournals(JournalType.Office);
            // The first ledger entry whose journal entry has a transaction supplies the journal
            // ID. The lookups below keep only office journals with that ID, so the purchase's own
            // journal is the only choice offered.
            var transaction = targetDisbursementSet.LedgerEntries.Select(le => le.JournalEntry.Transaction).FirstOrDefault(tx => tx != null);
            var divisions = AccountingService.FindAccountingDivisions().Select<AccountingDivisionAggregate, FormattedAccountingDivision>(dv => new FormattedAccountingDivision(this.EntityTranslatorService.Translate<AccountingDivision>(dv))).ToList();
            View.OnUpdateLookUps(journals.Where(jn => jn.Journal.JournalID == transaction.JournalID).Select(jn => new FormattedJournal(this.EntityTranslatorService.Translate<Journal>(jn))).ToList(), divisions);
            View.OnUpdateData(targetDisbursementSet);
        }

        public void Commit()
        {
            // matterId stays 0 for supplier and disbursement-set targets, which later skips both
            // the balance check and the posting to a matter.
            long matterId = 0;
            if (targetInvoice != null) {
                matterId = targetInvoice.MatterID;
            } else if (targetMatter != null) {
                matterId = targetMatter.MatterID;
            } else if (targetSupplier != null) {
                var supplierId = targetSupplier.SupplierID;
            } else if (targetDisbursementSet != null) {
                var supplierId = targetDisbursementSet.SupplierID.Value;
            } else {
                throw new InvalidOperationException("Credit note must be allocated to an invoice or matter");
            }

            // Gross amount including tax, used here only for the balance check.
            var taxable = creditNote.Amount + creditNote.Tax;

            var summaries = this.AccountingService.FindMatterAccountSummaries(new MatterSearchCriteria() { MatterIDs = new long[] { matterId } }, new SummaryAmountType[] { SummaryAmountType.OfficeBalance }, new PageInfo(0, int.MaxValue), false);
            // Warns when the credit would push the matter's office balance into credit and the
            // configuration forbids that. Example: balance 100.00 and taxable 150.00 give -100 +
            // 150 = 50 > 0, so the user is asked, and answering No returns with nothing posted.
            // matterId > 0 is tested first, so the dictionary is not indexed when there is no
            // matter.
            if (matterId > 0 && Math.Round(-summaries.ToDictionary(ms => ms.MatterID, ms => ms.SummaryAmounts[SummaryAmountType.OfficeBalance].Total)[matterId], 2) + Math.Round(taxable, 2) > 0 && AccountingConfig.PreventOfficeCreditBalances)
            {
                if (this.MessageBoxService.Show("This transaction will place the office balance in credit. Are you sure you wish to continue?",
                 "Issue Credit Note", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    return;
            }

            // The credit note is posted to the matter only when a matter ID was resolved;
            // otherwise null goes to the translator.
            TransactionAggregate creditNoteTx = matterId > 0 ? AccountingService.IssueCreditNoteToMatter(creditNote.IssueDate, matterId, creditNote.Description, creditNote.Amount, creditNote.TaxCode, creditNote.Tax) : null;
            FormattedTransaction creditNoteTransaction = new FormattedTransaction(this.EntityTranslatorService.Translate<Transaction>(creditNoteTx));

            FormattedTransaction allocationTransaction = null;
            if (targetInvoice != null)
            {
                // Invoice targets also get the gross amount (amount plus tax) allocated against
                // the invoice, with a null description passed as an empty string.
                var tx = this.AccountingService.ApplyCreditsToInvoice(
                    creditNote.IssueDate, targetInvoice.InvoiceID,
                    false, creditNote.Amount + creditNote.Tax, creditNote.Description ?? string.Empty);
                // The allocation's full details are fetched and translated. The print action then
                // receives the allocation transaction, falling back to the credit note transaction
                // if it is null.
                allocationTransaction = new FormattedTransaction(this.EntityTranslatorService.Translate<Transaction>(this.AccountingService.GetTransactionDetails(tx)));
                this.ActionCatalog.Execute("O:Accounting.PrintTransactionDocument", this.WorkItem, this, new PrintTransactionDocumentTarget() { Transactions = new[] { allocationTransaction ?? creditNoteTransaction } });
            } else if (targetDisbursementSet != null)
            {
                // Disbursement-set targets instead get the gross amount applied as debits against
                // the purchase, and nothing is printed.
                allocationTransaction = new FormattedTransaction(this.EntityTranslatorService.Translate<Transaction>(AccountingService.ApplyDebitsToPurchase(creditNote.IssueDate, targetDisbursementSet.DisbursementSetID, creditNote.Amount + creditNote.Tax, null)));
            }
            // fire event so that others can update (e.g. the timeline results for a matter)
            var lecea = new LedgerEntryCommittedEventArgs(ChangedEventType.Added, creditNoteTransaction.LedgerEntries.Where(le => le != null).Select(le => le.Inner).FirstOrDefault());
            // Global scope lets subscribers outside this work item receive the event before the
            // view closes.
            this.WorkItem.EventTopics["event://LANBEREX.Accounting/LedgerEntryCommitted"].Fire(this, lecea, null, PublicationScope.Global);
            CloseView();
        }
    }
}
