/*
 * Presents the reconciliation history of one account. LoadHistory stores the journal and account
 * IDs, and the history and journal-entry queries read them, so it must run first. ReloadHistory
 * queries reconciliations for the stored account and pushes them to the view, and an undo calls
 * the service and then reloads. Selecting a reconciliation loads its journal entries on a
 * background task, keeping only the entries for that reconciliation's account. Printing opens the
 * stored document when there is one, or else builds a report from the reconciliation details and
 * shows a print preview.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Accounting.Views
{
	public class ReconcileHistoryViewPresenter : BaseAccountingPresenter<IReconcileHistoryView>
	{
		private long journalId;

		private long accountId;

		/// <summary>
		/// The ID is created once per presenter, so every journal-entry load runs under the same
		/// task key.
		/// </summary>
		private readonly Guid LoadReconciliationTaskID = Guid.NewGuid();

		[ServiceDependency]
		public IStorageService StorageService { get; set; }

		public void LoadHistory(Journal journal, Account account)
		{
			journalId = journal.JournalID;
			accountId = account.AccountID;
			ReloadHistory();
		}

		public void LoadJournalEntries(Reconciliation reconciliation)
		{
			// The background delegate fills this and the completion delegate reads it, so it stays
			// null if the query throws.
			BindingList<FormattedJournalEntry> journalEntries = null;
			ExecuteAsync(LoadReconciliationTaskID.ToString(), delegate
			{
				// Filters on the stored journal and this reconciliation's ID, with a default
				// PageInfo.
				JournalTransactionsAggregate journalTransactionsAggregate = AccountingService.FindTransactions(new TransactionCriteria
				{
					JournalID = journalId,
					ReconciliationID = reconciliation.ReconciliationID
				}, new PageInfo());
				// Each transaction is translated and its entries are flattened, keeping only those
				// whose AccountID equals the reconciliation's account. For example, a transaction
				// with entries for accounts 5 and 9 yields only the account-5 entry when
				// reconciling account 5.
				journalEntries = new BindingList<FormattedJournalEntry>((from je in (from tx in journalTransactionsAggregate.Transactions.Select((TransactionSimpleAggregate tx) => EntityTranslatorService.Translate<Transaction>(tx))
					from je in tx.JournalEntries
					where je.AccountID == reconciliation.AccountID
					select je).Select((JournalEntry je) => new FormattedJournalEntry(je))
				select je).ToList());
			}, delegate(ExecutionState e)
			{
				// On failure the view receives null rather than a partial list.
				if (e.Error != null)
				{
					View.UpdateData((System.Collections.Generic.IList<FormattedJournalEntry>)null);
				}
				else
				{
					View.UpdateData(journalEntries);
				}
			});
		}

		public void UndoReconciliation(FormattedReconciliation reconciliation)
		{
			// After the undo the history is queried again, so the view reflects the service's
			// state.
			AccountingService.UndoReconciliation(reconciliation.ReconciliationID);
			ReloadHistory();
		}

		public void PrintDocuments(FormattedReconciliation reconciliation)
		{
			if (reconciliation == null)
			{
				return;
			}
			// FileStorageID is parsed as an absolute URI, and a stored document takes precedence
			// over generating the report.
			if (!string.IsNullOrWhiteSpace(reconciliation.FileStorageID))
			{
				OpenFile(new Uri(reconciliation.FileStorageID));
				return;
			}
			ReconciliationAggregate reconciliationDetails = AccountingService.GetReconciliationDetails(reconciliation.ReconciliationID);
			FormattedReconciliationAggregate entity = EntityTranslatorService.Translate<FormattedReconciliationAggregate>(reconciliationDetails);
			BankReconciliationReport report = base.ReportRegistryService.CreateReport<BankReconciliationReport>("report://LANBEREX.SmartClient.Accounting/BankReconciliationReport");
			report.SetData(entity);
			PrintingService.ShowPrintPreview("Bank Reconciliation", report);
		}

		private void ReloadHistory()
		{
			ReconciliationCriteria reconciliationCriteria = new ReconciliationCriteria();
			reconciliationCriteria.AccountID = accountId;
			ReconciliationCriteria criteria = reconciliationCriteria;
			Reconciliation[] source = AccountingService.FindReconciliations(criteria);
			BindingList<FormattedReconciliation> data = new BindingList<FormattedReconciliation>((from rc in source.Select((Reconciliation rc) => new FormattedReconciliation(rc))
				select rc).ToList());
			View.UpdateData(data);
		}

		public void OpenFile(Uri remoteFilePath)
		{
			if (StorageService.Exists(remoteFilePath))
			{
				RemoteFileInfo remoteFileInfo = StorageService.Download(new TransferRequest
				{
					Location = remoteFilePath
				});
				// Each download goes into a new GUID-named folder under the temp path, so files
				// with the same name never overwrite each other.
				string downloadFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
				Directory.CreateDirectory(downloadFolder);
				// GetFileName drops any directory part of the name the server returns.
				string localFilePath = Path.Combine(downloadFolder, Path.GetFileName(remoteFileInfo.FileName));
				File.WriteAllBytes(localFilePath, remoteFileInfo.Data);
				if (File.Exists(localFilePath))
				{
					// Opens the file with the default handler registered for its type. If the
					// remote file does not exist, nothing happens.
					Process.Start(localFilePath);
				}
			}
		}
	}
}
