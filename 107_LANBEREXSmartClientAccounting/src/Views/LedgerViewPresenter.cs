/*
 * Loads, shows and prints the ledger of the current matter or supplier, and starts ledger actions
 * on it. Event broker handlers store the current matter, accounting matter and supplier in fields
 * and pass them to the view. LoadData turns the filter arguments into a LedgerEntryCriteria, and
 * ReloadData uses it to fetch entries off the UI thread, format them into report data and push
 * them to the view. The mode from SetContextMode (office, trust or supplier) picks the journal
 * IDs, the cash accounts, the report type and the print title. Entry actions unwrap each
 * FormattedLedgerEntry to its Inner entity and pass it to the base presenter.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Threading.Tasks;

	using Microsoft.Practices.CompositeUI;
	using Microsoft.Practices.CompositeUI.EventBroker;

	using LANBEREX.Accounting.Interface;
	using LANBEREX.Accounting.Interface.Constants;
	using LANBEREX.Accounting.Interface.EventArgs;
	using LANBEREX.Accounting.Library;
	using LANBEREX.Infrastructure.Domain;
	using LANBEREX.Infrastructure.Interface.Configuration;
	using LANBEREX.Infrastructure.Interface.EventArgs;
	using LANBEREX.Infrastructure.Interface.Services;
	using LANBEREX.SmartClient.Accounting.BusinessEntities;
	using LANBEREX.SmartClient.Accounting.Reports;
	using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
	using LANBEREX.SmartClient.Infrastructure.Interface;
	using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
	using LANBEREX.WebService.ServiceContracts.DataTypes;

	using SelbeRa.Accounting.Resources;
	using Task = System.Threading.Tasks.Task;

	public class LedgerViewPresenter : BaseLedgerViewPresenter<IMatterOfficeLedgerView>
	{
        private FormattedMatter matter;
		private FormattedAccountingMatter accountingMatter;
		private FormattedSupplier supplier;
		/// <summary>
		/// Report data from the last reload, or a placeholder built by OnLedgerEntryCommitted. The
		/// commit handler uses its ledger ID to decide whether to reload, and PrintStatement prints
		/// from it.
		/// </summary>
		private FormattedLedgerReportData ledgerData;
		/// <summary>
		/// Written only by SetContextMode, which OnSupplierChanged calls with Supplier.
		/// GetCashAccounts, PrintStatement, PrintDepositRequest and the credit note methods branch
		/// on it.
		/// </summary>
		private LedgerType contextMode;
		private DateTime? entryDateBound1;
		private DateTime? entryDateBound2;
		/// <summary>
		/// Null until the first LoadData that has a matter or supplier. ReloadData and
		/// OnLedgerEntryCommitted return at once while it is null.
		/// </summary>
		private LedgerEntryCriteria criteria;
		/// <summary>
		/// Maps account IDs to display names for the report's AccountNames. It is replaced only
		/// when LoadData gets a non-null map, so a null argument clears the criteria's AccountIDs
		/// but keeps the old names.
		/// </summary>
		private Dictionary<long, string> _accounts;

        /// <summary>
        /// Defaults to 0 and is set only by SetContextMode in Office or Trust mode. Supplier mode
        /// leaves the last values in place.
        /// </summary>
        public long TrustJournalID { get; private set; }
        
        public long OfficeJournalID { get; private set; }

        public override void OnViewReady()
		{
			base.OnViewReady();
		}

		public override void OnCloseView()
		{
			base.CloseView();
		}

		public void SetContextMode(LedgerType contextMode)
		{
			this.contextMode = contextMode;
            if (contextMode == LedgerType.Office || contextMode == LedgerType.Trust)
            {
                // Uses the first division whose DivisionID equals the matter's, so this.matter
                // must be set before Office or Trust is passed. Both journal IDs come from that
                // one division, whichever of the two modes was asked for.
                var accountingDivision = this.EntityTranslatorService.Translate<AccountingDivision>(this.AccountingService.FindAccountingDivisions().FirstOrDefault(ad => ad.AccountingDivision.DivisionID == this.matter.DivisionID));
                this.TrustJournalID = accountingDivision.TrustJournalID;
                this.OfficeJournalID = accountingDivision.OfficeJournalID;
            }
		}

		#region · Event Subscription Methods ·

		[EventSubscription(LANBEREX.SmartClient.BusinessCore.Interface.Constants.EventTopicNames.MatterEditMatterChanged, ThreadOption = ThreadOption.UserInterface)]
		public void OnMatterChanged(object sender, EventArgs<FormattedMatter> e)
		{
			this.matter = e.Data;
			this.View.UpdateView(this.matter);
		}

		[EventSubscription(LANBEREX.SmartClient.Accounting.Constants.EventTopicNames.MatterEditAccountingMatterChanged, ThreadOption = ThreadOption.UserInterface)]
		public void OnAccountingMatterChanged(object sender, EventArgs<FormattedAccountingMatter> e)
		{
			this.accountingMatter = e.Data;
			this.View.UpdateView(this.accountingMatter);
		}

		[EventSubscription(LANBEREX.SmartClient.Accounting.Constants.EventTopicNames.SupplierEditSupplierChanged, ThreadOption = ThreadOption.UserInterface)]
		public void OnSupplierChanged(object sender, EventArgs<FormattedSupplier> e)
		{
			this.supplier = e.Data;
			// The mode switches to Supplier before the view is updated, and the journal IDs from
			// any earlier matter context are kept.
			this.SetContextMode(LedgerType.Supplier);
			this.View.UpdateView(this.supplier);
		}

		[EventSubscription("event://LANBEREX.Accounting/LedgerEntryCommitted", ThreadOption = ThreadOption.UserInterface)]
		public void OnLedgerEntryCommitted(object sender, LedgerEntryCommittedEventArgs e)
		{
			// Nothing is reloaded before the first LoadData, or for a commit event that carries no
			// ledger.
			if (this.criteria == null || e.Entity == null || e.Entity.Ledger == null)
			{
				return;
			}

			// The period text is built the same way as in ReloadData. With only a start bound it
			// reads "<start date> to most recent record". With only an end bound it reads "First
			// available record to <end date>".
			var periodDescription = "All";
			if (this.criteria.EntryDateBound1.HasValue || this.criteria.EntryDateBound2.HasValue)
			{
				periodDescription = string.Format(
					"{0} to {1}",
					this.criteria.EntryDateBound1.HasValue ? this.criteria.EntryDateBound1.Value.ToShortDateString() : "First available record",
					this.criteria.EntryDateBound2.HasValue ? this.criteria.EntryDateBound2.Value.ToShortDateString() : "most recent record");
			}

			// Only commits to the ledger now shown go on. Any other ledger ID, or no loaded ledger
			// yet, ends the handler here.
			if (this.ledgerData == null || this.ledgerData.Ledger == null || e.Entity.LedgerID != this.ledgerData.Ledger.LedgerID)
			{
				return;
			}

			var ledger = new FormattedLedger(e.Entity.Ledger);
			// ledgerData is rebuilt from the event's ledger only once the IDs match. This report
			// data (with no entries) replaces the last loaded one until the reload completes.
			this.ledgerData = new FormattedLedgerReportData
			{
				Ledger = ledger,
				PeriodDescription = periodDescription,
				Client = this.matter?.Client,
				Matter = this.matter != null ? new SummarisedFormattedMatter(this.matter.Inner, new UIMatterAccountSummary(this.AccountingService.GetMatterAccountSummary(this.matter.MatterID, false), this.matter)) : null,
				ShowReversal = this.criteria.ShowReversal
			};

			if (this.ledgerData == null || this.ledgerData.Ledger == null)
			{
				return;
			}

			// Fetches fresh entries, which replace the placeholder report data built above.
			if (e.Entity.LedgerID == this.ledgerData.Ledger.LedgerID)
			{
				this.ReloadData();
			}
		}

		#endregion

		#region · Public Methods ·

		/// <summary>
		/// Returns without touching the criteria when neither a matter nor a supplier is known.
		/// When both are known, both IDs go into the criteria.
		/// </summary>
		public async Task LoadData(
			DateTime? entryDateBound1,
			DateTime? entryDateBound2,
			LedgerEntryType? entryTypes,
			bool showReversals,
			Dictionary<long, string> accounts)
		{
			if (this.matter == null && this.supplier == null)
			{
				return;
			}

			this.entryDateBound1 = entryDateBound1;
			this.entryDateBound2 = entryDateBound2;
			// The mode from SetContextMode goes into the criteria, so SetContextMode should run
			// first. If it has not run, contextMode keeps its default value.
			this.criteria = new LedgerEntryCriteria
			{
				MatterID = this.matter?.MatterID,
				SupplierID = this.supplier?.SupplierID,
				LedgerType = this.contextMode,
				EntryDateBound1 = entryDateBound1,
				EntryDateBound2 = entryDateBound2,
				LedgerEntryTypes = entryTypes,
				ShowReversal = showReversals,
				AccountIDs = accounts?.Keys.ToArray()
			};
			if (accounts != null)
			{
				this._accounts = accounts;
			}
			await this.ReloadData();
		}

		public void AddOfficeReceipt()
		{
			this.AddOfficeReceipt(this.matter);
		}

		public void AddTrustReceipt()
		{
			this.AddTrustReceipt(this.matter);
		}

		public void AddOfficePayment()
		{
			this.AddOfficePayment(this.matter);
		}

		public void AddTrustPayment()
		{
			this.AddTrustPayment(this.matter);
		}

		/// <summary>
		/// Rebuilds ledgerData and refreshes the view from the stored criteria. The service calls
		/// run through Task.Run, and each await resumes in the caller's context before the view is
		/// touched.
		/// </summary>
		private async Task ReloadData()
		{
			if (this.criteria == null)
			{
				return;
			}

			try
			{
                var entriesAggregate = await Task.Run(() => this.AccountingService.FindLedgerEntries(this.criteria));
                var reconsiliationDates = new Dictionary<long, DateTime>();
				if (entriesAggregate.ReconciliationDates != null && entriesAggregate.ReconciliationDates.Length > 0)
				{
                    // Maps each transaction ID to its reconciliation date so entries can be
                    // matched in the loop below. ToDictionary throws ArgumentException if two
                    // records share a TransactionID.
                    reconsiliationDates = entriesAggregate.ReconciliationDates.ToDictionary(rec => rec.TransactionID, rec => rec.ReconciliationDate);
				}

				var formattedLedger = new FormattedLedger(entriesAggregate.LedgerSummary.Ledger);
				var ledgerSummary = entriesAggregate.LedgerSummary;
				var formattedEntries = new List<FormattedLedgerEntry>();
                foreach (var entry in entriesAggregate.LedgerEntries)
                {
                    var formattedLedgerEntry = new FormattedLedgerEntry(this.EntityTranslatorService.Translate<LedgerEntry>(entry));
                    
                    // Entries with no journal entry, or with a transaction missing from the map,
                    // keep their default ReconciliationDate.
                    if (reconsiliationDates != null && entry.JournalEntry != null && reconsiliationDates.ContainsKey(entry.JournalEntry.TransactionID))
                    {
                        formattedLedgerEntry.ReconciliationDate = reconsiliationDates[entry.JournalEntry.TransactionID];
                    }
                    // Drops the time of day, so an entry posted at 14:30 shows as midnight of the
                    // same day.
                    formattedLedgerEntry.EntryDate = formattedLedgerEntry.EntryDate.Date;
                    formattedEntries.Add(formattedLedgerEntry);
                }

                var periodDescription = "All";
				if (this.criteria.EntryDateBound1.HasValue || this.criteria.EntryDateBound2.HasValue)
				{
					periodDescription = string.Format(
						"{0} to {1}",
						this.criteria.EntryDateBound1.HasValue ? this.criteria.EntryDateBound1.Value.ToShortDateString() : "First available record",
						this.criteria.EntryDateBound2.HasValue ? this.criteria.EntryDateBound2.Value.ToShortDateString() : "most recent record");
				}

				// GetMatterAccountSummary runs here on the current thread, not through Task.Run
				// like the entry fetch.
				this.ledgerData = new FormattedLedgerReportData
				{
					Ledger = formattedLedger,
					LedgerEntries = new System.ComponentModel.BindingList<FormattedLedgerEntry>(formattedEntries),
					PeriodDescription = periodDescription,
					Client = this.matter?.Client,
					Matter = this.matter != null ? new SummarisedFormattedMatter(this.matter.Inner, new UIMatterAccountSummary(this.AccountingService.GetMatterAccountSummary(this.matter.MatterID, false), this.matter)) : null,
					Supplier = this.supplier != null ? this.supplier : null,
					AccountNames = this._accounts == null ? null : string.Join(", ", this._accounts.Values.OrderBy(ac => ac)),
					LedgerSummary = ledgerSummary,
					ShowReversal = this.criteria.ShowReversal
				};
                this.View.UpdateView(this.ledgerData.LedgerEntries, this.ledgerData.LedgerSummary);
				if (this.matter != null)
				{
                    // The accounting matter is fetched again after every reload. It overwrites the
                    // one received through OnAccountingMatterChanged.
                    var akMatter = await Task.Run(() => this.AccountingService.GetAccountingMatter(this.matter.MatterID));
                    this.accountingMatter = new FormattedAccountingMatter(akMatter);
					this.View.UpdateView(this.accountingMatter);
				}
			}
			catch
			{
				// The view is cleared before the exception goes back to the caller, so it never
				// shows entries from an earlier load next to a failure.
				this.View.UpdateView(null, null);
				throw;
			}
		}

		public void Reverse(FormattedLedgerEntry entry)
		{
            // The base presenter works on the Inner entity, not on the formatted wrapper.
            base.Reverse(entry.Inner);
		}

		public void Delete(FormattedLedgerEntry entry)
		{
            base.Delete(entry.Inner);
		}

		public void TransferTrustOffice()
		{
            TransferTrustOffice(this.matter);
		}

		public void OpenTransaction(FormattedLedgerEntry entry)
		{
            base.OpenTransaction(entry.Inner);
		}

		public void PrintDocument(FormattedLedgerEntry entry)
		{
            base.PrintDocument(entry.Inner);
		}

		private void PrintDocument(long transactionId)
		{
			this.ActionCatalog.Execute(
				"O:Accounting.PrintTransactionDocument",
				this.WorkItem,
				this,
				new PrintTransactionDocumentTarget { TransactionIDs = new[] { transactionId } });
		}

		public void PrintLedger()
		{
			this.PrintStatement(null);
		}

		/// <summary>
		/// Prints only in Trust mode, and only when the anticipated deposit is set and above zero.
		/// this.accountingMatter must be set before this is called.
		/// </summary>
		public void PrintDepositRequest()
		{
			if (this.contextMode != LedgerType.Trust)
				return;
	
			if (this.accountingMatter.AnticipatedTrustDeposit != null)
			{
				if (this.accountingMatter.AnticipatedTrustDeposit.Value > 0)
				{
					//save the amount first
					this.AccountingService.SaveAccountingMatter(this.accountingMatter.Inner);
					// The amount is saved to the service first, then passed on, so the statement
					// carries a deposit request for it.
					this.PrintStatement(this.accountingMatter.AnticipatedTrustDeposit);
				}
			}
		}

		/// <summary>
		/// Prints the current ledgerData. A null amount means a plain statement, and a value means
		/// a trust deposit request.
		/// </summary>
		private void PrintStatement(decimal? amount)
		{
			if (this.ledgerData == null)
			{
				// Starts a reload when nothing is loaded yet. The method returns if ledgerData is
				// still null at the check below.
				this.ReloadData();

				if (this.ledgerData == null)
				{
					return;
				}
			}

			var context = new Infrastructure.Interface.BusinessEntities.ReportContext();
			Account trustCashAccount = null;

            // ledgerData is shared with later prints, so a plain trust print sets
            // TrustDepositRequest back to null. An earlier deposit request therefore does not show
            // up again.
            if (this.contextMode == LedgerType.Trust)
            {
                // Takes the first cash account of the trust journal, or null if there are none.
                trustCashAccount = this.GetCashAccounts().FirstOrDefault();
                if (amount == null)
                {
                    this.ledgerData.TrustDepositRequest = null;
                }
                else
                {
                    this.ledgerData.TrustDepositRequest = new TrustDepositRequestData
                    {
                        Amount = (decimal)amount,
                        TrustCashAccount = trustCashAccount,
                        DivisionConfig = AccountingConfig.Divisions.FirstOrDefault(dv => dv.DivisionID == this.matter.DivisionID),
                    };
                    // Report state for the deposit request: the trust ledger ID and a payment slip
                    // for the full amount, with nothing paid yet.
                    context.State["TrustLedgerID"] = this.ledgerData.Ledger.LedgerID;
                    context.State["PaymentSignatureReportData"] = new PaymentSignatureReportData
                    {
                        TotalAmount = (decimal)amount,
                        Balance = (decimal)amount,
                        AmountPaid = 0m,
                        IssuedDate = DateTime.Now,
                        DueDate = null,
                        Name = this.matter.ClientName,
                        ReferenceNumber = this.matter.MatterNumber,
                    };

                }
            }

            // The title follows the mode. Any other mode uses the ledger's own title.
            string printTitle;
            if (this.contextMode == LedgerType.Trust)
			{
				printTitle = UIResources.TrustAccountLedger;
			}
			else if (this.contextMode == LedgerType.Office)
			{
				printTitle = UIResources.OfficeAccountLedger;
			}
			else if (this.contextMode == LedgerType.Supplier)
			{
				printTitle = UIResources.SupplierAccountLedger;
			}
			else
			{
				printTitle = this.ledgerData.Ledger.Title;
			}

			if (this.matter != null)
			{
				context.State["DivisionID"] = this.matter.DivisionID;
			}

			this.ledgerData.ReportTitle = printTitle;
			if (this.contextMode == LedgerType.Trust)
			{
				// Trust statements go to the preview as a distributable item, not as a bare
				// report. They need this.matter, whose number, ID and client ID go into the
				// distribution arguments.
				var trustLedger = this.ReportRegistryService.CreateReport<TrustLedgerStatement>("report://Accounting/TrustLedgerStatement", context);
				trustLedger.SetData(this.ledgerData);
				var item = new Infrastructure.Interface.BusinessEntities.GenericDistributableItem
				{
					Distributable = trustLedger,
				};
				// Produces a title like "<MatterNumber>-<TrustStatement text>-yyyy-MM-dd" from
				// today's date.
				item.DistributionArgs[LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle] = $"{this.matter.MatterNumber}-{UIResources.TrustStatement}-{DateTime.Today:yyyy-MM-dd}";
				item.DistributionArgs[LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.MatterID] = this.matter.MatterID;
				item.DistributionArgs[LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ClientID] = this.matter.ClientID;
				item.DistributionArgs[LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ShowNotification] = true;
				item.DistributionArgs[LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType] = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.TrustStatement";
				item.DistributionArgs[LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemTypeName] = "Statement";
				item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.Function"] = SMTPConfig.Functions.Statement;

				this.PrintingService.ShowPrintPreview(printTitle, item);

				return;
			}

			// Office, supplier and other modes use the generic ledger report.
			var report = this.ReportRegistryService.CreateReport<LedgerReport>("report://Accounting/LedgerReport", context);
			report.SetData(this.ledgerData);
			this.PrintingService.ShowPrintPreview(printTitle, report);
		}

		/// <summary>
		/// Returns null outside Office and Trust mode. Otherwise it reads the cash accounts from
		/// the journal whose ID SetContextMode stored, which is 0 if that never ran.
		/// </summary>
		public Account[] GetCashAccounts()
		{
			long? journalID = null;
			if (this.contextMode == LedgerType.Office)
			{
				journalID = this.OfficeJournalID;
			}
			else if (this.contextMode == LedgerType.Trust)
			{
				journalID = this.TrustJournalID;
			}
			else
			{
				return null;
			}

			var journal = this.EntityTranslatorService.Translate<Journal>(this.AccountingService.GetJournal(journalID.Value));
			return journal.GetAccounts(AccountType.Cash);
		}

		/// <summary>
		/// Does nothing unless the mode is Office and a matter is loaded.
		/// </summary>
		public void IssueCreditNote()
		{
			if (this.contextMode == LedgerType.Office && this.matter != null)
			{
				this.IssueCreditNote(this.matter);
			}
		}

		/// <summary>
		/// Does nothing unless the mode is Supplier and a supplier is loaded.
		/// </summary>
		public void RecordCreditNote()
		{
			if (this.contextMode == LedgerType.Supplier && this.supplier != null)
			{
				this.RecordCreditNote(this.supplier);
			}
		}

		/// <summary>
		/// Uses the accounting matter from the last event or reload. The overload it calls receives
		/// null if neither has happened.
		/// </summary>
		public void SaveProtectedAmount(decimal? protectedAmount)
		{
            this.SaveProtectedAmount(this.accountingMatter, protectedAmount);
		}

		public void UnlinkReceipt(FormattedLedgerEntry entry)
		{
            // Unlinks the receipt's invoice allocation with the current time, then reloads so the
            // view shows the change.
            this.AccountingService.UnlinkInvoiceAllocation(DateTime.Now, entry.LedgerEntryID);
            this.ReloadData();
		}

		[ServiceDependency]
		public IStorageService StorageService { get; set; }

		/// <summary>
		/// Returns quietly when the remote file does not exist. Otherwise it downloads the file
		/// into a new temporary folder and opens it.
		/// </summary>
		public void OpenAttachment(Uri remoteFilePath)
		{
			if (!this.StorageService.Exists(remoteFilePath))
				return;

			var request = new LANBEREX.Infrastructure.Interface.Services.TransferRequest
			{
				Location = remoteFilePath,
			};

			var fileInfo = this.StorageService.Download(request);

			// A new GUID-named folder for each call, so two attachments with the same file name do
			// not overwrite each other.
			var tempPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

			Directory.CreateDirectory(tempPath);

			// Path.GetFileName keeps only the last path segment of the name from storage.
			var fileName = Path.GetFileName(fileInfo.FileName);

			var pathToFile = Path.Combine(tempPath, fileName);

            try
            {
                // try to write the file with the original name first
                File.WriteAllBytes(pathToFile, fileInfo.Data);
            }
            catch(PathTooLongException)
            {
                // if the filename + path exceeds the max size, save the file simply as attatchement with its original extension
                pathToFile = Path.Combine(tempPath, "attatchment" + Path.GetExtension(fileName));
                File.WriteAllBytes(pathToFile, fileInfo.Data);
            }

			// Process.Start on a file path opens it with the program the shell has registered for
			// its extension.
			if (File.Exists(pathToFile))
			{
				System.Diagnostics.Process.Start(pathToFile);
			}
		}

		public void UnlinkDisbursementReceipt(FormattedLedgerEntry entry)
		{
			// Same pattern as UnlinkReceipt, but for disbursement allocations.
			this.AccountingService.UnlinkDisbursementAllocation(DateTime.Now, entry.LedgerEntryID);
			this.ReloadData();
		}

		#endregion
	}
}
