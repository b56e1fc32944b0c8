/*
 * Presenter for applying a credit note to an invoice, to unpaid purchases or to a disbursement.
 * The Load methods fetch the chosen target from the accounting service, translate it into a
 * formatted entity and push it to the view, along with either the matter account summary or the
 * credit note balance. ApplyCredit posts the amount against the first non-null target, in the
 * order invoice, purchase, disbursement. It then translates the resulting transaction and fires a
 * global ledger-entry-committed event before returning it. LoadPurchase and ApplyCredit run their
 * service calls through Task.Run, while LoadInvoice and LoadDisbursement call the service on the
 * caller's thread.
 */
using System;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using System.Threading.Tasks;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using LANBEREX.Infrastructure.Interface.Exceptions;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.Accounting.Library.Expressions;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Domain;
using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Library.Services;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Task = System.Threading.Tasks.Task;

namespace LANBEREX.SmartClient.Accounting.Views
{
	public class ApplyCreditNoteViewPresenter : BaseAccountingPresenter<IApplyCreditNoteView>
	{
		#region Protected Methods

		protected override void OnViewSet()
		{
			base.OnViewSet();
		}

		#endregion

		#region Public Methods

		public override void OnViewReady()
		{
			
		}

		public void LoadInvoice(long invoiceId)
		{
			var invoiceAggregate = AccountingService.GetInvoiceByID(invoiceId);
			var format = EntityTranslatorService.Translate<FormattedInvoice>(invoiceAggregate);
			// The summary is stored on the formatted invoice and also passed separately, so the
			// view receives the same object both ways.
			format.MatterAccountSummary = GetMatterSummary(format.Matter).MatterAccountSummary;
			View.OnUpdateData(format, format.MatterAccountSummary);
		}

		public async Task LoadPurchase(IList<long> disbursementSetIds, decimal creditNoteBalance)
		{
			
			// PagedEnumerable pulls pages from FindPurchasesByCriteria. ToList inside Task.Run
			// forces every page fetch onto a background thread, and the criteria restrict results
			// to the given set IDs with Unpaid status. Translation to FormattedDisbursementSet
			// happens after the await.
			var disbursementSets = (await Task.Run(() => new PagedEnumerable<DisbursementSetSummary>(page => 
					AccountingService.FindPurchasesByCriteria(new LANBEREX.WebService.ServiceContracts.DataTypes.DisbursementSearchCriteria
					{
						DisbursementSetIDs = disbursementSetIds,
						PaymentStatus = new[] {PaymentStatusType.Unpaid},
					}, page)).ToList()))
				.Select((p => EntityTranslatorService.Translate<FormattedDisbursementSet>(p)))
				.ToList();

			View.OnUpdateData(disbursementSets, creditNoteBalance);
		}

		public void LoadDisbursement(long disbursementId)
		{
			// The tax expressions are built once from the tax code definitions and attached to the
			// formatted disbursement.
			var taxDefinitions = AccountingService.FindTaxCodeDefinitions();
			var taxExp = AccountingExpressions.Tax(taxDefinitions);
			var taxComponentExp = AccountingExpressions.TaxComponent(taxDefinitions);
			var disbursementAggregate = AccountingService.GetDisbursementByID(disbursementId);
			var disbursement = new FormattedDisbursement(EntityTranslatorService.Translate<Disbursement>(disbursementAggregate))
			{
				TaxExpression = taxExp,
				TaxComponentExpression = taxComponentExp
			};
			var summary = GetMatterSummary(disbursement.Matter).MatterAccountSummary;
			View.OnUpdateData(disbursement, summary);
		}

		/// <summary>
		/// If invoice, purchase and disbursement are all null, txAggregate stays a new empty
		/// TransactionAggregate, which is still translated and announced.
		/// </summary>
		public async Task<Transaction> ApplyCredit(FormattedInvoice invoice, FormattedDisbursementSet purchase, FormattedDisbursement disbursement, DateTime applyDate,
			decimal applyAmount, bool fromCreditFunds, string memo)
		{
			var txAggregate = new TransactionAggregate();

			if (invoice != null)
			{
				// The invoice path returns only a transaction ID, so the details are fetched in
				// the same background task and assigned to the captured txAggregate.
				await Task.Run(() =>
				{
					var transactionId = AccountingService.ApplyCreditsToInvoice(applyDate, invoice.InvoiceID, fromCreditFunds, applyAmount, memo);
					txAggregate = AccountingService.GetTransactionDetails(transactionId);
				});
			}

			else if (purchase != null)
			{
				// The purchase call returns the transaction aggregate directly and takes neither
				// fromCreditFunds nor a separate details lookup.
				var transaction = await Task.Run(() => AccountingService.ApplyDebitsToPurchase(applyDate, purchase.DisbursementSetID, applyAmount, memo));
				txAggregate = transaction;
			}
			else if (disbursement != null)
			{
				await Task.Run(() =>
				{
					var transactionId = AccountingService.ApplyCreditsToDisbursement(applyDate, disbursement.DisbursementID, fromCreditFunds, applyAmount);
					txAggregate = AccountingService.GetTransactionDetails(transactionId);
				});
			}

			var tx = EntityTranslatorService.Translate<Transaction>(txAggregate);
			
			// The event carries the first non-null ledger entry across all journal entries, or
			// null if there is none, tagged as Added.
			var entryCommitted = new LANBEREX.Accounting.Interface.EventArgs.LedgerEntryCommittedEventArgs(LANBEREX.Infrastructure.Interface.EventArgs.ChangedEventType.Added,
				tx.JournalEntries.SelectMany(je => je.LedgerEntries).FirstOrDefault(le => le != null));

			// Global publication scope lets subscribers outside this WorkItem see the commit. The
			// event fires before the transaction is returned.
			WorkItem.EventTopics["event://LANBEREX.Accounting/LedgerEntryCommitted"].Fire(this, entryCommitted, null, PublicationScope.Global);

			return tx;
		}

		#endregion
		
		
	}
}
