/*
 * Presenter for moving ledger amounts between matters: it holds one bindable list of source
 * (debit) matter allocations and one of target (credit) allocations, plus header data such as
 * entry date and description. LoadData fills both lists from a stored transaction, while
 * OnViewReady creates empty lists only where none with rows exist, so loading before the view is
 * ready keeps the loaded rows. Any change to either list recomputes the debit and credit totals
 * and pushes everything to the view. Commit saves the transfer through the accounting service,
 * offers to print it, then closes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using System.ComponentModel;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.Accounting.Interface.Constants;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Accounting.Views
{
	public class MatterTransferViewPresenter : BaseAccountingPresenter<IMatterTransferView>
	{
		#region Fields
		
		/// <summary>
		/// Replaced by OnViewReady, LoadData and Commit; after Commit it holds the saved
		/// transaction that is handed to printing.
		/// </summary>
		FormattedTransaction transaction;
		MatterTransferViewData viewData;
		BindingList<MatterAllocationTarget> sourceMatters;
		BindingList<MatterAllocationTarget> targetMatters;

		/// <summary>
		/// Re-entrancy guard for UpdateView, so list events raised while the view is being
		/// refreshed do not start a nested refresh.
		/// </summary>
		bool _viewUpdating = false;

		#endregion

		#region ServiceDependencies

		[ServiceDependency]
		public IActionCatalogService ActionCatalog { get; set; }

		#endregion

		#region Constructor

		/// <summary>
		/// Intatiate the presenter
		/// </summary>
		public MatterTransferViewPresenter()
			: base()
		{
			// Entry date defaults to the moment the presenter is built until LoadData overwrites
			// it.
			viewData = new MatterTransferViewData();
			viewData.EntryDate = DateTime.Now;
		}
		
		#endregion

		#region View Events Handlers

		/// <summary>
		/// Do stuff on the view when it is set.
		/// </summary>
		protected override void OnViewSet()
		{
			base.OnViewSet();
		}

		/// <summary>
		/// Do stuff to the view when it is ready to be displayed
		/// </summary>
		public override void OnViewReady()
		{
			base.OnViewReady();

			transaction = new FormattedTransaction(new Transaction());

			// Each list created here gets its ListChanged handler so later edits refresh the
			// totals.
			if (sourceMatters == null || sourceMatters.Count == 0)
			{
				sourceMatters = new BindingList<MatterAllocationTarget>(new List<MatterAllocationTarget>());
				sourceMatters.ListChanged += sourceMatters_ListChanged;
			}

			if (targetMatters == null || targetMatters.Count == 0)
			{
				targetMatters = new BindingList<MatterAllocationTarget>(new List<MatterAllocationTarget>());
				targetMatters.ListChanged += targetMatters_ListChanged;
			}

			UpdateView();
		}

        #region Action: Close view
        public void OnViewClose()
        {
            CloseView();
        }
        #endregion

		#endregion

		#region Actions

		public void LoadJournals(JournalType journalType)
		{
			// Journals of the requested type are translated and wrapped for display, then sent to
			// the view together with the recently used matters as lookup sources.
			IList<FormattedJournal> result = 
				(from ja in AccountingService.FindJournals(journalType)
				select EntityTranslatorService.Translate<Journal>(ja))
				.Select(jn => new FormattedJournal(jn)).ToList<FormattedJournal>();

            View.UpdateLookUp(result, 
                    (from ma in SmartClientService.FindRecentlyUsed<MatterSimpleAggregate>()
                    select new FormattedMatter(EntityTranslatorService.Translate<Matter>(ma))).ToList<FormattedMatter>());
		}

		public void LoadData(long transactionId)
		{
			TransactionAggregate ta = AccountingService.GetTransactionDetails(transactionId);
			transaction = new FormattedTransaction(EntityTranslatorService.Translate<Transaction>(ta));
			viewData.EntryDate = transaction.TransactionDate;
			viewData.Description = transaction.Description;

			// One source row per ledger entry across all debit journal entries; Single throws
			// unless each ledger has exactly one office accounting matter. Two debit entries with
			// two ledger entries each give four source rows.
			sourceMatters = new BindingList<MatterAllocationTarget>(
					(from le in transaction.DebitJournalEntries.SelectMany(je => je.LedgerEntries)
					select new MatterAllocationTarget(new FormattedMatter(
						le.Ledger.OfficeAccountingMatters.Single().Matter))).ToList<MatterAllocationTarget>());

			// LoadData does not refresh the view itself; totals are pushed on the next list change
			// or UpdateView call.
			sourceMatters.ListChanged += sourceMatters_ListChanged;

			targetMatters = new BindingList<MatterAllocationTarget>(
					(from le in transaction.CreditJournalEntries.SelectMany(je => je.LedgerEntries)
					 select new MatterAllocationTarget(new FormattedMatter(
						 le.Ledger.OfficeAccountingMatters.Single().Matter))).ToList<MatterAllocationTarget>());

			targetMatters.ListChanged += targetMatters_ListChanged;

		}

		public void Commit()
		{
			// Each allocation list is sent as an array of its inner values, along with the
			// attachment storage id taken from the view.
			var transactionAggregate = AccountingService.SaveInterMatterTransfer(new LedgerTransferAggregate()
			{
				JournalID = viewData.JournalID,
				AccountID = viewData.AccountID,
				EntryDate = viewData.EntryDate,
				Description = viewData.Description,
				SourceMatters = sourceMatters.Select(at => at.Inner).ToArray(),
				TargetMatters = targetMatters.Select(at => at.Inner).ToArray(),
				StorageID = View.GetAttachmentData()
			});


			transaction = new FormattedTransaction(EntityTranslatorService.Translate<Transaction>(transactionAggregate));

            if (MessageBoxService.Show("Would you like to print a copy of the transfer list for filing?", 
                 "Ledger Transfer",
                 MessageBoxButtons.YesNo, 
                 MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
				var printTarget = new PrintLedgerTransferTarget
				{
					Transaction = transaction,
				};
				// Printing runs only when the user answers Yes, using the transaction returned by
				// the save.
				ActionCatalog.Execute("O:Accounting.PrintMatterLedgerTransfer", this.WorkItem, this, printTarget);
			}

			// The view closes whichever answer is given.
			OnViewClose();
		}

		#endregion

		#region Helpers

		void UpdateView()
		{
			if (!_viewUpdating)
			{
				try
				{
					// The flag is set before any work and cleared in finally, so it is reset even
					// when the view update throws.
					_viewUpdating = true;					

					// Totals are sums of AmountApplied; an empty list gives 0, and sources of 100
					// and 50 give TotalDebit 150.
					viewData.TotalDebit = sourceMatters.Sum(tm => tm.AmountApplied);
					viewData.TotalCredit = targetMatters.Sum(tm => tm.AmountApplied);

					View.UpdateView(viewData, sourceMatters, targetMatters);

				}
				catch (Exception ex)
				{
					throw ex;
				}
				finally
				{
					_viewUpdating = false;
				}
			}
		}

		#endregion

		#region Event Handlers
		
		/// <summary>
		/// Any add, remove or item change in either list triggers the same refresh.
		/// </summary>
		void targetMatters_ListChanged(object sender, ListChangedEventArgs e)
		{
			UpdateView();
		}

		void sourceMatters_ListChanged(object sender, ListChangedEventArgs e)
		{
			UpdateView();
		}

		#endregion
	}
}
