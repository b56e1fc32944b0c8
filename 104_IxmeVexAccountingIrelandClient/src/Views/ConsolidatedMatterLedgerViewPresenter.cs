/*
 * Presents one matter's consolidated ledger, in which office and trust (client) entries appear in
 * a single list with separate and combined running balances. The matter arrives through
 * OnMatterChanged, and LoadData then stores filter criteria and calls ReloadData. ReloadData
 * fetches entries in the background, filters them, wraps each one as a UIMatterLedgerEntry, and on
 * the UI callback pushes the matter and the entries to the view after filling in running totals.
 * The fields matter, criteria, ledgerSummary and ledgerEntries are shared across these methods, so
 * LoadData does nothing until a matter has been received. Committed-entry events and unlink
 * actions reuse the stored criteria to reload.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using IxmeVex.Accounting.Client.Ireland.Reports;
using IxmeVex.Accounting.Ireland.Client.Views.Interest;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using IxmeVex.Accounting.Ireland.Interface.Services;
using IxmeVex.Jalravel.Interface.Services;
using Form = System.Windows.Forms.Form;
using LedgerEntry = LANBEREX.Infrastructure.Domain.LedgerEntry;
using LANBEREX.Accounting.Library;

#endregion

namespace IxmeVex.Accounting.Ireland.Client.Views
{
    #region ConsolidatedMatterLedgerViewConfig

    /// <summary>
    /// Serializable per-view settings with defaults: reversals shown is false, applied credit
    /// hidden is true and historical entries hidden is false. LedgerViewLayout holds the layout as
    /// raw bytes and has no default.
    /// </summary>
    [DataContract]
    internal class ConsolidatedMatterLedgerViewConfig : BaseConfig
    {
        public ConsolidatedMatterLedgerViewConfig()
        {
            ShowReversal = false;
            HideApplyCredit = true;
            HideHistoricalEntries = false;
        }

        [DataMember]
        public bool ShowReversal { get; set; }

        [DataMember]
        public bool HideApplyCredit { get; set; }

        [DataMember]
        public bool HideHistoricalEntries { get; set; }

        [DataMember]
        public byte[] LedgerViewLayout { get; set; }
    }

    #endregion

    #region Presenter

    public class ConsolidatedMatterLedgerViewPresenter : BaseLedgerViewPresenter<IConsolidatedMatterLedgerView>
    {
        /// <summary>
        /// Entries with this EntryType are removed in ReloadData when
        /// criteria.HideHistoricalEntries is set.
        /// </summary>
        private const int BroughtForwardForBalanceEntryType = 32;

        /// <summary>
        /// Set by OnMatterChanged and re-fetched at the end of each reload; while it is null,
        /// LoadData returns without building criteria.
        /// </summary>
        private SummarisedFormattedMatter matter;//Matter Summary
        /// <summary>
        /// Assigned only by LoadData; ReloadData and OnLedgerEntryCommitted return early while it
        /// is null.
        /// </summary>
        private LedgerEntryCriteria criteria; //Criteria for Findining a Ledger
        private LedgerSummary ledgerSummary;//Ledger Summary
        /// <summary>
        /// Built by ReloadData in the order the service returned, which is the order the
        /// running-balance methods accumulate in.
        /// </summary>
        private IList<UIMatterLedgerEntry> ledgerEntries; //Found LedgerEntries
        private FormattedAccountingMatter accountingMatter;
        /// <summary>
        /// Report data rebuilt on each committed-entry event that passes the guard.
        /// </summary>
        private FormattedLedgerReportData ledgerData;

        #region Core Presenter Events

        //Message Callback Activated After The View is Fully Loaded
        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        //Message Callback Activated When the View is Disposed
        public override void OnCloseView()
        {
            base.CloseView();
        }

        #endregion

        #region Presenter Properties

        public bool EnableTaxColumn
        {
            // Goes to the service on every read, with nothing cached here.
            get { return IrishAccountingService.GetModuleConfig().EnableTaxColumn; }
        }

        #endregion

        /// <summary>
        /// Each call replaces the stored criteria, so later reloads triggered by events or unlink
        /// actions reuse these bounds and flags.
        /// </summary>
        public void LoadData(DateTime? entryDateBound1, DateTime? entryDateBound2, bool showReversals, bool hideAppliedCredit,
            bool hideHistoricLedgerEntries)
        {
            if (matter == null)
            {
                return; //Only load above conditions are met
            }

            criteria = new LedgerEntryCriteria
            {
                MatterID = matter.MatterID,
                EntryDateBound1 = entryDateBound1,
                EntryDateBound2 = entryDateBound2,
                ShowReversal = showReversals,
                HideAppliedCreditNote = hideAppliedCredit,
                HideHistoricalEntries = hideHistoricLedgerEntries
            };
            ReloadData();
        }

        private void ReloadData()
        {
            if (criteria == null)
            {
                return;
            }

            //For Not Showing Reversals
            var showingReversals = criteria.ShowReversal;
            // The query always asks for reversals. The caller's choice is restored inside the
            // background work and applied afterwards as a filter that keeps invoice-linked
            // reversals.
            criteria.ShowReversal = true;
            var hideHistoricalEntries = criteria.HideHistoricalEntries;

            LedgerEntriesAggregate aggregate = null;
            ExecuteAsync(s =>
            {
                //Calling Services
                aggregate = AccountingService.FindLedgerEntries(criteria);
                criteria.ShowReversal = showingReversals;

                //Converting back to the UI Group?
                if (!showingReversals)
                {
                    // Keeps non-reversals and any reversal that has an Invoice. For example, a
                    // reversal with no invoice is dropped, while a reversal linked to an invoice
                    // stays.
                    aggregate.LedgerEntries = aggregate.LedgerEntries.Where(le =>
                        !le.LedgerEntry.IsReversal ||
                        (le.LedgerEntry.IsReversal && le.Invoice != null)
                    ).ToArray();
                }

                if (hideHistoricalEntries)
                {
                    aggregate.LedgerEntries = aggregate.LedgerEntries.Where(le =>
                        le.LedgerEntry.EntryType != BroughtForwardForBalanceEntryType
                    ).ToArray();
                }
                //Transfering the Results
                ledgerSummary = aggregate.LedgerSummary;
                // Each service entry is translated to a domain LedgerEntry and tagged with its
                // LedgerType, which drives the office or client columns.
                ledgerEntries = aggregate.LedgerEntries.Select(le => new UIMatterLedgerEntry(le.LedgerType,
                        EntityTranslatorService.Translate<LedgerEntry>(le)))
                    .ToList();
                foreach (var le in ledgerEntries)
                {
                    // Tax is copied from the service entry with the same LedgerEntryID; when IDs
                    // repeat, the first match's Tax is used.
                    le.Tax = aggregate.LedgerEntries.Where(x => x.LedgerEntry.LedgerEntryID == le.LedgerEntryID).FirstOrDefault().Tax;
                    // Drops the time part so entries on the same day show the same date.
                    le.EntryDate = le.EntryDate.Date;
                }

                matter = GetMatterSummary(matter);
            }
                , s =>
                {
                    // On error the view is not updated and keeps showing the previous data.
                    if (s.Error != null)
                    {
                        return;
                    }

                    // The matter goes to the view first, then totals are computed, so the entries
                    // already carry their running totals when handed over.
                    View.OnUpdateData(matter);
                    //Only Calculate Running Balance When the Combined Ledger View Is Configured
                    if (CombinedLedgerViewConfig)
                    {
                        CalculateRunningBalance();
                    }

                    //Calcuate Office and Client Balance
                    CalculateOfficeAndClientRunningBalance();
                    View.OnUpdateData(ledgerEntries);
                }
                );
        }

        #region Subscribed Event Handlers

        /// <summary>
        /// Updates only the matter summary; entries are not loaded until LoadData runs with this
        /// matter set.
        /// </summary>
        [EventSubscription("BusinessCore.MatterEditMatterChanged", ThreadOption.UserInterface)]
        public void OnMatterChanged(object sender, EventArgs<FormattedMatter> e)
        {
            //Get the Matter Financial Summary
            matter = GetMatterSummary(e.Data);
            View.OnUpdateData(matter);
        }

        [EventSubscription("event://LANBEREX.Accounting/LedgerEntryCommitted",
           ThreadOption.UserInterface)]
        public void OnLedgerEntryCommitted(object sender, LANBEREX.Accounting.Interface.EventArgs.LedgerEntryCommittedEventArgs e)
        {
            if (e.Entity == null || e.Entity.Ledger == null || criteria == null)
            {
                return;
            }
            var periodDescription = "All";
            // Builds the text from whichever bounds exist. With only an end bound, it reads "First
            // available record to" followed by that bound's short date; with no bounds it stays
            // "All".
            if (criteria.EntryDateBound1.HasValue || criteria.EntryDateBound2.HasValue)
            {
                periodDescription = $"{(!criteria.EntryDateBound1.HasValue ? "First available record" : criteria.EntryDateBound1.Value.ToShortDateString())} to {(!criteria.EntryDateBound2.HasValue ? "most recent record" : criteria.EntryDateBound2.Value.ToShortDateString())}";
            }

            var c = new FormattedLedger(e.Entity.Ledger);

            // Makes a fresh GetMatterAccountSummary call for the current matter whenever one is
            // set, before the ledger match is checked.
            ledgerData = new FormattedLedgerReportData
            {
                //Setting Up the Table
                Ledger = c,
                PeriodDescription = periodDescription,
                Client = matter != null ? matter.Client : null,
                Matter = matter != null
                   ? new SummarisedFormattedMatter(
                       matter.Inner,
                       new UIMatterAccountSummary(AccountingService.GetMatterAccountSummary(matter.MatterID, false), matter)
                   )
                   : null,
                LedgerSummary = ledgerSummary,
                ShowReversal = criteria.ShowReversal
            };

            //Do Not Process
            if (ledgerData == null || ledgerData.Ledger == null)
            {
                return;
            }

            //Determine match
            if (e.Entity.LedgerID == ledgerData.Ledger.LedgerID)
            {
                ReloadData();
            }
        }

        [EventSubscription("Accounting.MatterEditAccountingMatterChanged", ThreadOption.UserInterface)]
        public void OnAccountingMatterChanged(object sender, EventArgs<FormattedAccountingMatter> e)
        {
            // Kept for SaveProtectedAmount and the interest calculation dialog, which both pass it
            // on unchanged.
            accountingMatter = e.Data;
            View.UpdateView(accountingMatter);
        }

        #endregion

        #region Public Methods

        [ServiceDependency]
        public IStorageService StorageService { get; set; }

        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }
        [ServiceDependency]
        public IIntegrationService IntegrationService { get; set; }

        /// <summary>
        /// Like the other thin wrappers below, this passes the current matter to the base-class
        /// operation; matter stays null until a matter event has arrived.
        /// </summary>
        public void IssueCreditNote()
        {
            IssueCreditNote(matter);
        }

        public void SaveProtectedAmount(decimal? protectedAmount)
        {
            //Send Request to change the Matter's Protected Amount
            SaveProtectedAmount(accountingMatter, protectedAmount);
            // The accounting matter should update with the new protect amount, which will notify the view _indirectly_
        }

        public void Reverse(UIMatterLedgerEntry ledgerEntry)
        {
            // Base operations work on the wrapped domain entry, so the UI decorator is unwrapped
            // first.
            Reverse(ledgerEntry.Inner);
        }

        public void PrintDocument(UIMatterLedgerEntry ledgerEntry)
        {
            PrintDocument(ledgerEntry.Inner);
        }

        public void TransferTrustOffice()
        {
            TransferTrustOffice(matter);
        }

        public void AddTrustPayment()
        {
            AddTrustPayment(matter);
        }

        public void AddTrustReceipt()
        {
            AddTrustReceipt(matter);
        }

        public void AddOfficePayment()
        {
            AddOfficePayment(matter);
        }

        public void AddOfficeReceipt()
        {
            AddOfficeReceipt(matter);
        }

        //Print Ledger
        public void PrintLedger(bool showReversals, bool hideAppliedCredits,
            bool hideHistoricalEntries)
        {
            //Create Report Arguments
            var criteria = new CombinedMatterLedgerCriteria()
            {
                MatterID = matter.MatterID,
                ShowReversal = showReversals,
                HideAppliedCreditNote = hideAppliedCredits,
                HideHistoricalEntires = hideHistoricalEntries
            };
            // The local criteria shadows the field and sets no date bounds, so the printed ledger
            // is not limited to the view's date range. Only the three flags given here are
            // applied, and matter must be set.
            var Ledger = IrishAccountingService.GetCombinedMatterLedger(criteria);
            // The same user setting that enables the combined running balance on screen also
            // selects the debit/credit-combined report layout.
            if (CombinedLedgerViewConfig)
            {
                ConsolidatedLedgerReportCreditDebitCombined report = ReportRegistryService.CreateReport<ConsolidatedLedgerReportCreditDebitCombined>("report://Accounting/Ireland/ConsolidatedLedgerReportCreditDebitCombined");
                report.SetData(Ledger);
                PrintingService.ShowPrintPreview("Ledger - " + matter.DisplayName, report);
            }
            else
            {
                ConsolidatedLedgerReport report = ReportRegistryService.CreateReport<ConsolidatedLedgerReport>("report://Accounting/Ireland/ConsolidatedLedgerReport");
                report.SetData(Ledger);
                PrintingService.ShowPrintPreview("Ledger - " + matter.DisplayName, report);
            }
        }

        public bool CombinedLedgerViewConfig
        {
            get
            {
                // Reads a user-scoped setting on every access.
                var result = ConfigurationService.GetConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.IndividualUser, "config://SelbeRa/Accounting/CombinedLedgerViewConfig", "Global", null);
                if (result == null)
                {
                    return false;
                }
                // When no config is stored the result is false. Otherwise the text is parsed with
                // bool.Parse, which accepts only "true" or "false" ignoring case and throws
                // FormatException for anything else.
                return bool.Parse(result.ConfigData);
            }
        }

        /// <summary>
        /// Calculates Balance For Ledger Table
        /// </summary>
        public void CalculateRunningBalance()
        {
            if (ledgerEntries == null)
            {
                return;
            }

            // Starts from the summary's opening balance, or zero without a summary. For example,
            // opening 100, then a credit of 30 gives 70, then a debit of 50 gives 120. An entry
            // with neither credit nor debit repeats the previous total.
            var balance = ledgerSummary != null ? ledgerSummary.OpeningBalance : 0;
            foreach (var uiLedger in ledgerEntries)
            {
                balance -= uiLedger.Credit ?? 0;
                balance += uiLedger.Debit ?? 0;
                uiLedger.RunningTotal = balance;
            }
        }

        public void CalculateOfficeAndClientRunningBalance()
        {
            if (ledgerEntries == null)
            {
                return;
            }

            // Office and client totals each start from the same OpeningBalance. Office-ledger
            // entries move only the office total and trust-ledger entries move only the client
            // total, because the other side's columns return null and count as zero.
            var officebalance = ledgerSummary != null ? ledgerSummary.OpeningBalance : 0;
            foreach (var uiLedger in ledgerEntries)
            {
                officebalance -= uiLedger.OfficeCredit ?? 0;
                officebalance += uiLedger.OfficeDebit ?? 0;
                uiLedger.OfficeRunningTotal = officebalance;
            }
            var clientbalance = ledgerSummary != null ? ledgerSummary.OpeningBalance : 0;
            foreach (var uiLedger in ledgerEntries)
            {
                clientbalance -= uiLedger.ClientCredit ?? 0;
                clientbalance += uiLedger.ClientDebit ?? 0;
                uiLedger.ClientRunningTotal = clientbalance;
            }
        }

        #endregion

        #region Helper Events

        public void PrintDepositRequest()
        {
        }

        private void PrintStatement(decimal? amount)
        {
        }

        #endregion

        #region Reversal Public Methods
        public void UnlinkReceipt(FormattedLedgerEntry entry)
        {
            // The unlink is stamped with the current local time, and the list is then reloaded
            // with the stored criteria.
            AccountingService.UnlinkInvoiceAllocation(DateTime.Now, entry.LedgerEntryID);
            ReloadData();
        }

        public void UnlinkDisbursementReceipt(FormattedLedgerEntry entry)
        {
            AccountingService.UnlinkDisbursementAllocation(DateTime.Now, entry.LedgerEntryID);
            ReloadData();
        }

        #endregion

        #region Calculate Matter Trust Interest Payable
        public void CalculateMatterTrustInterestPayable()
        {
            // The dialog hosts InterestCalculationView for the current accounting matter with the
            // presenter's services.
            Form iForm = new Form
            {
                Text = "Interest Calculation",
                Icon = System.Drawing.Icon.FromHandle(IconResources.ApplyInterest_16.GetHicon()),
                StartPosition = FormStartPosition.CenterScreen,
                Size = new System.Drawing.Size(950, 850)
            };
            var uc = new InterestCalculationView(accountingMatter, IrishAccountingService, ConfigurationService, AccountingService, EntityTranslatorService, IntegrationService);
            uc.Dock = DockStyle.Fill;
            iForm.Controls.Add(uc);

            // Modal call, so this method returns only after the dialog is closed.
            iForm.ShowDialog();
        }

        #endregion

        public void OpenAttachment(Uri remoteFilePath)
        {
            // Returns quietly when the remote file does not exist.
            if (!StorageService.Exists(remoteFilePath))
            {
                return;
            }

            //Download Remote File
            var fileRGRemoteInfo = StorageService.Download(new TransferRequest { Location = remoteFilePath });

            // Create Local File Path
            string directoryPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // A new GUID-named folder under the temp path for each call keeps repeated opens of
            // files with the same name from colliding.
            Directory.CreateDirectory(directoryPath);
            // Only the file-name part of the remote name is kept, so any directory parts it
            // carries are dropped.
            string filePath = Path.Combine(directoryPath, Path.GetFileName(fileRGRemoteInfo.FileName));

            //Saving To File On Disk
            try
            {
                File.WriteAllBytes(filePath, fileRGRemoteInfo.Data);
            }
            catch (PathTooLongException)
            {
                //A File Name Is Too Long (Take the File Extension And Change It to a Shorter Name)
                filePath = Path.Combine(directoryPath, "attatchment" + Path.GetExtension(fileRGRemoteInfo.FileName));
                // Retries with a short fixed name that keeps the original extension, so the file
                // can still be opened by type.
                File.WriteAllBytes(filePath, fileRGRemoteInfo.Data);
            }

            //Attempt to Launch The File
            if (File.Exists(filePath))
            {
                // Launches only when the file was written.
                Process.Start(filePath);
            }
        }
    }
    #endregion

    #region UIMatterLedgerEntry

    /// <summary>
    /// Wraps a domain LedgerEntry together with the ledger it came from. The amount is shown in
    /// exactly one of four columns (office or client, debit or credit), chosen by LedgerType and
    /// IsDebit, and the presenter fills in running totals and Tax.
    /// </summary>
    public class UIMatterLedgerEntry : LedgerEntryDecorator
    {
        private LedgerType _ledgerType;

        public UIMatterLedgerEntry(LedgerType ledgerType, LedgerEntry entry)
           : base(entry)
        {
            _ledgerType = ledgerType;
        }

        public string TransactionReference
        {
            get
            {
                // Prefers the journal entry's transaction and falls back to the entry's own
                // transaction; the same order is used by the properties below.
                if (Inner.JournalEntry != null && Inner.JournalEntry.Transaction != null)
                {
                    return Inner.JournalEntry.Transaction.ReferenceNumber;
                }

                if (Inner.Transaction != null)
                {
                    return Inner.Transaction.ReferenceNumber;
                }

                return null;
            }
        }

        public string StorageID
        {
            get
            {
                // Taken only from the journal entry's transaction, and an empty string is returned
                // as null.
                if (Inner.JournalEntry != null && Inner.JournalEntry.Transaction != null && string.IsNullOrEmpty(Inner.JournalEntry.Transaction.StorageID) == false)
                {
                    return Inner.JournalEntry.Transaction.StorageID;
                }

                return null;
            }
        }

        public string TransactionType
        {
            get
            {
                if (Inner.JournalEntry != null && Inner.JournalEntry.Transaction != null)
                {
                    // Casts the stored number to the TransactionType enum and returns its name; a
                    // number with no named member comes back as its digits.
                    return ((LANBEREX.Accounting.Interface.Constants.TransactionType)Inner.JournalEntry.Transaction.TransactionType).ToString();
                }

                if (Inner.Transaction != null)
                {
                    return ((LANBEREX.Accounting.Interface.Constants.TransactionType)Inner.Transaction.TransactionType).ToString();
                }

                return null;
            }
        }

        public string OtherEntityDescription
        {
            get
            {
                if (Inner.JournalEntry != null && Inner.JournalEntry.Transaction != null)
                {
                    return Inner.JournalEntry.Transaction.OtherEntityName;
                }

                if (Inner.Transaction != null)
                {
                    return Inner.Transaction.OtherEntityName;
                }

                return null;
            }
        }

        public string PaymentDescription
        {
            get
            {
                if (Inner.JournalEntry != null && Inner.JournalEntry.Transaction != null && Inner.JournalEntry.Transaction.Payment != null)
                {
                    return Inner.JournalEntry.Transaction.Payment.GetShortSummary();
                }

                if (Inner.Transaction != null && Inner.Transaction.Payment != null)
                {
                    return Inner.Transaction.Payment.GetShortSummary();
                }

                return null;
            }
        }

        public decimal? OfficeCredit
        {
            get
            {
                // For example, an Office entry with IsDebit false returns Amount here and null
                // from OfficeDebit, and both client columns return null.
                if (_ledgerType != LedgerType.Office || Inner.IsDebit)
                {
                    return null;
                }

                return Inner.Amount;
            }
        }

        public decimal? OfficeDebit
        {
            get
            {
                if (_ledgerType != LedgerType.Office || !Inner.IsDebit)
                {
                    return null;
                }

                return Inner.Amount;
            }
        }

        public decimal? ClientCredit
        {
            get
            {
                if (_ledgerType != LedgerType.Trust || Inner.IsDebit)
                {
                    return null;
                }

                return Inner.Amount;
            }
        }

        public decimal? ClientDebit
        {
            get
            {
                if (_ledgerType != LedgerType.Trust || !Inner.IsDebit)
                {
                    return null;
                }

                return Inner.Amount;
            }
        }

        public decimal? Credit
        {
            get
            {
                // Null when the entry is neither Office nor Trust, or is a debit. Otherwise the
                // sum is rounded to two places with Math.Round's default to-even rule, so 12.345
                // becomes 12.34.
                if (OfficeCredit == null && ClientCredit == null)
                {
                    return null;
                }

                return Math.Round((OfficeCredit ?? 0.0M) + (ClientCredit ?? 0.0M), 2);
            }
        }

        public decimal? Debit
        {
            get
            {
                if (OfficeDebit == null && ClientDebit == null)
                {
                    return null;
                }

                return Math.Round((OfficeDebit ?? 0.0M) + (ClientDebit ?? 0.0M), 2);
            }
        }

        /// <summary>
        /// Null until the presenter's balance methods set them; RunningTotal is filled only when
        /// the combined ledger setting is on.
        /// </summary>
        private decimal? balance;
        private decimal? officeBalance;
        private decimal? clientBalance;

        public decimal? RunningTotal
        {
            get { return balance; }
            set { balance = value; }
        }

        public decimal? OfficeRunningTotal
        {
            get { return officeBalance; }
            set { officeBalance = value; }
        }

        public decimal? ClientRunningTotal
        {
            get { return clientBalance; }
            set { clientBalance = value; }
        }

        /// <summary>
        /// Copied in ReloadData from the matching service entry, since the translated domain entry
        /// does not carry it here.
        /// </summary>
        public decimal Tax { get; set; }
    }
    #endregion
}
