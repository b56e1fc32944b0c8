/*
 * Backs the journal configuration screen. LoadData fetches the journal list and lookups, and
 * LoadJournal builds a per-journal working set of account nodes, role mappings and number
 * sequences, cached in journalDataSets. The edit methods change those cached sets in place, some
 * through modal dialogs, and SaveJournal turns a set back into journal-account aggregates, saves
 * it through the accounting service and reloads it. OnViewReady must run LoadData first, because
 * journals and the lookup lists stay null until then. A journal must be loaded through
 * LoadJournal, or created by AddJournal, before any method that indexes journalDataSets is called
 * for it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.ComponentModel;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Exceptions;
using static LANBEREX.Accounting.Library.JournalBuilder;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Exceptions;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Accounting.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Task = System.Threading.Tasks.Task;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Presenter whose state is a cache of per-journal working sets keyed by FormattedJournal, plus
    /// category and tax-code lookups shared by every open journal.
    /// </summary>
    public class JournalConfigViewPresenter : BaseAccountingPresenter<IJournalConfigView>
    {
        /// <summary>
        /// a collection of UIJournals
        /// </summary>
        private IList<FormattedJournal> journals;

        /// <summary>
        /// current account category
        /// </summary>
        private IList<AccountCategory> _accountCategories;

        /// <summary>
        /// current tax code
        /// </summary>
        private IList<TaxCodeDefinition> _taxCodeDefinitions;

        /// <summary>
        /// A collection of UIJournalData
        /// </summary>
        private IDictionary<FormattedJournal, JournalData> journalDataSets;

        /// <summary>
        /// In order to cancel out changes to Journal
        /// </summary>
        private IDictionary<FormattedJournal, JournalData> originalJournalDataSets;

        /// <summary>
        /// Set to whichever working set LoadJournal last pushed to the view.
        /// </summary>
        private JournalData _currentJournal;

        /// <summary>
        /// Only the two caches are created here. The journal list and lookups are filled later by
        /// LoadData.
        /// </summary>
        public JournalConfigViewPresenter()
        {
            // Start up by creating new journalData sets
            journalDataSets = new Dictionary<FormattedJournal, JournalData>();
            originalJournalDataSets = new Dictionary<FormattedJournal, JournalData>();
        }

        /// <summary>
        /// The base setup runs before LoadData, so the view is ready to receive UpdateLookUp and
        /// UpdateData.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
            LoadData();
        }

        /// <summary>
        /// Load data, depends on data from web service, make sure all <see cref="IAccountingService"/> are called after login.
        /// </summary>
        public void LoadData()
        {
            // Lookups are refreshed before the journal list is pushed, so the view has categories
            // and type lists when the rows arrive.
            UpdateTypesAndCategories();
            // Each service record is translated to a Journal and then wrapped for display.
            // Wrapping the result in a BindingList lets later Add and Remove calls notify bound
            // controls.
            journals = new BindingList<FormattedJournal>(
                AccountingService.FindJournals()
                    .Select(ja => EntityTranslatorService.Translate<Journal>(ja))
                    .Select(jn => new FormattedJournal(jn))
                    .ToList());
            View.UpdateData(journals);
        }

        /// <summary>
        /// Rebuilds the category and tax-code lookups from the service and pushes the account-type,
        /// journal-type and category lists to the view.
        /// </summary>
        private void UpdateTypesAndCategories()
        {
            // The result is copied into a List so that later Add calls append to a mutable
            // collection whatever type the service returned.
            _accountCategories = new List<AccountCategory>(AccountingService.FindAccountCategories());

            _taxCodeDefinitions = AccountingService.FindTaxCodeDefinitions();

            View.UpdateLookUp(EnumUtils.ToBindingList<AccountType, AccountTypeInfo>(),
                              EnumUtils.ToBindingList<JournalType, JournalTypeInfo>(),
                              _accountCategories);
        }

        /// <summary>
        /// Load journal, depends on data from web service, make sure all <see cref="IAccountingService"/> are called after login.
        /// </summary>
        /// <returns>return a <see cref="JournalData"/></returns>
        public async Task<JournalData> LoadJournal(FormattedJournal journal, bool reload = false)
        {
             // Lookups are refreshed on every call, so FindAccounts below sees the current
             // category list.
             UpdateTypesAndCategories();

            JournalData data;
            // A cached working set is reused unless reload is true. SaveJournal passes true to
            // force a fresh fetch from the service.
            if (!journalDataSets.ContainsKey(journal) || reload)
            {
                var translatorSvc = EntityTranslatorService;
                // The journal fetch runs on a thread-pool thread. Code after the await resumes on
                // the captured context.
                var aggregate = await Task.Run(() => AccountingService.GetJournal(journal.JournalID));
                var existingJn = translatorSvc.Translate<Journal>(aggregate);
                // The parameter is replaced with a new wrapper. The cache keys stored below are
                // this new instance, not the one the caller passed in.
                journal = new FormattedJournal(existingJn);
                // Each account's Journal back-reference is set to the fetched journal before it is
                // wrapped.
                var accountSet = existingJn.JournalAccounts.Select(ja =>
                {
                    ja.Journal = existingJn;
                    return new FormattedJournalAccount(ja);
                }).ToArray();

                // Builds the node list from the journal's accounts plus every category in the
                // refreshed _accountCategories.
                var accounts = FindAccounts(accountSet);
                // Each of the seven sequences is fetched by name, one synchronous call after
                // another, on the resumed context rather than inside Task.Run.
                var receiptSeq = BusinessCoreService.GetNumberSequenceByName(journal.ReceiptSequenceName);
                var paymentSeq = BusinessCoreService.GetNumberSequenceByName(journal.PaymentSequenceName);
                var ledgerTransferSeq = BusinessCoreService.GetNumberSequenceByName(journal.LedgerTransferSequenceName);
                var transactionSeq = BusinessCoreService.GetNumberSequenceByName(journal.TransactionSequenceName);
                var depositSeq = BusinessCoreService.GetNumberSequenceByName(journal.DepositSequenceName);
                var cmaReceiptSeq = BusinessCoreService.GetNumberSequenceByName(journal.CMAReceiptSequenceName);
                var cmaPaymentSeq = BusinessCoreService.GetNumberSequenceByName(journal.CMAPaymentSequenceName);

                // The JournalData constructor derives AccountTypeMapping from this journal's
                // accounts, so Accounts and the sequences are attached afterwards.
                data = new JournalData(journal)
                {
                    Accounts = accounts,
                    ReceiptSequence = new FormattedNumberSequence(receiptSeq),
                    PaymentSequence = new FormattedNumberSequence(paymentSeq),
                    LedgerTransferSequence = new FormattedNumberSequence(ledgerTransferSeq),
                    TransactionSequence = new FormattedNumberSequence(transactionSeq),
                    DepositSequence = new FormattedNumberSequence(depositSeq),
                    CMAReceiptSequence = new FormattedNumberSequence(cmaReceiptSeq),
                    CMAPaymentSequence = new FormattedNumberSequence(cmaPaymentSeq)
                };
                // The working set and a snapshot taken from the same journal are stored under the
                // same key. The snapshot's role mapping reflects the accounts as loaded.
                journalDataSets[journal] = data;
                // save journal in case user cancels
                originalJournalDataSets[journal] = new JournalData(data.Journal);
            }
            else
            {
                // Cached path: no service calls are made, and any unsaved edits in the cached set
                // are kept.
                data = journalDataSets[journal];
            }

            // Cache hits and fresh loads both end here, so the view always shows the set being
            // returned.
            _currentJournal = data;
            View.UpdateData(data.Accounts, data.AccountTypeMapping, data.ReceiptSequence, data.PaymentSequence, data.LedgerTransferSequence, data.TransactionSequence, data.DepositSequence, data.CMAReceiptSequence, data.CMAPaymentSequence);
            return data; // LoadJournal
        }

        /// <summary>
        /// Called when loading journal, add account categories that was not assined to any GL accounts
        /// </summary>
        /// <param name="accountSet"></param>
        /// <returns></returns>
        private BindingList<AccountListNode> FindAccounts(IList<FormattedJournalAccount> accountSet)
        {
            // Nodes whose AccountID is 0 are kept as given, while nodes with a non-zero ID are
            // grouped by ID and only the first of each group is kept. For example, IDs [5, 5, 7]
            // produce nodes for the first 5 and the 7.
            var accounts = accountSet.Where(ja => ja.AccountID == 0).Union(accountSet.Where(ja => ja.AccountID != 0).ToLookup(ja =>
                   ja.AccountID).Select(l => l.First())).Select(ja =>
                   new AccountListNode(ja)).ToList();

            // One node per known category, whether or not any account uses it, so the view can
            // show empty categories.
            var accountCategories = _accountCategories.Select(ac =>
                                                                new AccountListNode(ac)).ToList();

            // return a complete set, that includes all the accounts assigned to the journal plus those without any linked account
            return new BindingList<AccountListNode>(accounts.Union(accountCategories).ToList());
        }

        /// <summary>
        /// Add a journal
        /// </summary>
        /// <returns><see cref="FormattedJournal"/></returns>
        public FormattedJournal AddJournal()
        {
            // The blank Journal is wrapped so the edit dialog changes jn through uiJournal.
            var jn = new Journal();
            var uiJournal = new FormattedJournal(jn);

            // The dialog's DialogResult is read right after Show, which relies on the modal
            // workspace returning only once the window is closed.
            var journalEditView = WorkItem.SmartParts.AddNew<JournalEditView>();
            journalEditView.LoadData(uiJournal);
            var info = new WindowSmartPartInfo { Title = "Create Journal", Modal = true };
            WorkItem.Workspaces["ModalWindows"].Show(journalEditView, info);
            
            // The template resource is parsed before the result is checked. The first Journal
            // element is the office default and the last is the standard template, so with a
            // single Journal element both refer to the same template.
            var defaultStandard = XDocument.Parse(Resources.StandardJournal);
            var systemDefault = defaultStandard.Root.Elements("Journal").First();
            var standardTemplate = defaultStandard.Root.Elements("Journal").Last();
            if (journalEditView.DialogResult == DialogResult.OK)
            {
                // LastCustomCategoryID is one past the highest known ID. For example, IDs {1, 5,
                // 12} give 13. Max throws when _accountCategories is empty, so at least one
                // category must already be loaded.
                var context = new JournalBuilderContext
                {
                    AccountCategories = _accountCategories.ToDictionary(ac => ac.AccountCategoryID),
                    AccountList = new Dictionary<string, Account>(),
                    LastCustomCategoryID = _accountCategories.Max(ac => ac.AccountCategoryID) + 1,
                    TaxCodeDefinitions = _taxCodeDefinitions.ToDictionary(tc => tc.CodeName, tc => tc.TaxCodeDefinitionID)
                };

                // Office journals are built from the first template, and every other journal type
                // from the last.
                JournalUtils.MakeJournal(jn, jn.JournalType == (short)JournalType.Office ? systemDefault : standardTemplate, context);

                // Categories that MakeJournal added to the context dictionary but that are not yet
                // in _accountCategories are appended, so later dialogs can offer them.
                context.AccountCategories.Values.Where(ac => !_accountCategories.Contains(ac)).ForEach(ac => _accountCategories.Add(ac));

                // The built accounts go through the same node construction as a loaded journal, so
                // new categories also appear as nodes.
                var accounts = FindAccounts(jn.JournalAccounts.Select(ja => new FormattedJournalAccount(ja)).ToList());

                // Pointing each account back at uiJournal lets DeleteAccount find this working set
                // through journalAccount.Journal.
                accounts.Where(al => al.JournalAccount != null).ForEach(node => node.JournalAccount.Journal = uiJournal);

                // Each sequence name gets a fresh GUID, and the chained assignment writes it to
                // both the new NumberSequence and the journal's matching name property. The two
                // controlled-money sequences share a format but get different GUIDs.
                var data = new JournalData(uiJournal)
                {
                    Accounts = accounts,
                    ReceiptSequence =
                        new FormattedNumberSequence(new NumberSequence
                        {
                            SequenceName =
                                uiJournal.ReceiptSequenceName = "sequence://SelbeRa/Accounting/ReceiptNumber/" + Guid.NewGuid()
                        }),
                    PaymentSequence =
                        new FormattedNumberSequence(new NumberSequence
                        {
                            SequenceName =
                                uiJournal.PaymentSequenceName = "sequence://SelbeRa/Accounting/PaymentNumber/" + Guid.NewGuid()
                        }),
                    LedgerTransferSequence =
                        new FormattedNumberSequence(new NumberSequence
                        {
                            SequenceName =
                                uiJournal.LedgerTransferSequenceName= "sequence://SelbeRa/Accounting/LedgerTransfer/" + Guid.NewGuid()
                        }),
                    TransactionSequence =
                        new FormattedNumberSequence(new NumberSequence
                        {
                            SequenceName =
                                uiJournal.TransactionSequenceName= "sequence://SelbeRa/Accounting/TransactionNumber/" + Guid.NewGuid()
                        }),
                    DepositSequence =
                        new FormattedNumberSequence(new NumberSequence
                        {
                            SequenceName =
                                uiJournal.DepositSequenceName = string.Format("sequence://SelbeRa/Accounting/DepositNumber/{0}", Guid.NewGuid())
                        }),
                    CMAReceiptSequence =
                         new FormattedNumberSequence(new NumberSequence
                         {
                             SequenceName =
                                 uiJournal.CMAReceiptSequenceName= string.Format("sequence://SelbeRa/Accounting/ControlledMoney/Journal[{0}]", Guid.NewGuid())
                         }),
                    CMAPaymentSequence =
                         new FormattedNumberSequence(new NumberSequence
                         {
                             SequenceName =
                                 uiJournal.CMAPaymentSequenceName= string.Format("sequence://SelbeRa/Accounting/ControlledMoney/Journal[{0}]", Guid.NewGuid())
                         })
                };
                // No snapshot is stored, so SaveJournal builds its comparison set from the journal
                // itself.
                journalDataSets[uiJournal] = data;
                // The journal keeps JournalID 0 until SaveJournal assigns the ID returned by the
                // service.
                journals.Add(uiJournal);

                View.UpdateData(data.Accounts, data.AccountTypeMapping, data.ReceiptSequence, data.PaymentSequence, data.LedgerTransferSequence, data.TransactionSequence, data.DepositSequence, data.CMAReceiptSequence, data.CMAPaymentSequence);
                return uiJournal; // AddJournal
            }
            // Null tells the caller that the dialog was cancelled and nothing was added.
            return null; // AddJournal
        }

        /// <summary>
        /// Delete a journal
        /// </summary>
        /// <param name="journal"></param>
        public void RemoveJournal(FormattedJournal journal)
        {
            // Button2 makes No the default answer.
            var res = ShowMessageDialog("Are you sure you want to delete the selected journal?",
                                        "Delete Journal", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);
            
            // Any answer other than Yes leaves everything unchanged.
            if (res != DialogResult.Yes) { return; }

            // An unsaved journal exists only in the local list, so no service call is made.
            if (journal.JournalID == 0) { journals.Remove(journal); return; }

            try
            {
                // The first attempt is not forced, so the service can refuse a journal that cannot
                // be deleted.
                AccountingService.DeleteJournal(journal.JournalID, false);
            }
            catch (FaultException<AccountingFault> e)
            {
                // Only a refusal with this error code leads to the offer of a forced deletion.
                if (e.Detail.ErrorCode == AccountingErrorCode.CannotDeleteJournal)
                {
                    res = ShowMessageDialog(
                        e.Detail.Message + Environment.NewLine + Environment.NewLine + "Do you want to attempt to forcefully mark it as deleted?",
                        "Delete Journal", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);
                    // Declining rethrows the original fault with its stack intact, so the journal
                    // stays in the list.
                    if (res != DialogResult.Yes) { throw; }

                    // Call the service to forcefully mark the journal as deleted
                    AccountingService.DeleteJournal(journal.JournalID, true);
                }
            }

            // The list entry is removed only after a deletion call has returned.
            journals.Remove(journal);
        }

        /// <summary>
        /// Saves every opened journal, reports success and then refetches the journal list.
        /// </summary>
        public void Commit()
        {
            // Get a collection of all journals opened/edited and save them
            foreach (var journal in journalDataSets.Keys.ToList())
            {
                SaveJournal(journal);
            }

            // Show message notifying the user that the journals and automatically relavant accounts have been updated
            ShowMessageDialog("Journals and accounts have been successfully updated.", "Manage Journals",
                              MessageBoxButtons.OK);

            // Reload data from the service to ensure the freshest data is displayed
            LoadData();
        }

        /// <summary>
        /// Saves the journal with its accounts and changed number sequences, then reloads it
        /// </summary>
        /// <param name="journal"></param>
        public async Task SaveJournal(FormattedJournal journal)
        {
            // Throws KeyNotFoundException if the journal was never loaded or created.
            var dataSet = journalDataSets[journal];

            // A journal created by AddJournal has no snapshot, so a fresh JournalData is built
            // from the journal and its role mapping is computed from the journal's current
            // accounts.
            var orginialDataSet = originalJournalDataSets.ContainsKey(journal)
                                      ? originalJournalDataSets[journal]
                                      : new JournalData(journal);

            // All service calls run on a thread-pool thread. That thread also removes the journal
            // from the cache and sets its ID before the reload below.
            await Task.Run(() =>
            {
                // Every category node is sent for saving, including unchanged ones, with no
                // deletions.
                AccountingService.SaveAccountCategory(dataSet.Accounts.Where(acc => acc.Category != null).Select(al => al.Category).ToArray(), null);

                // Each node that holds a journal account becomes one or more aggregates. A node
                // with an account ID of 0 never matches a role, so it always takes the no-role
                // path.
                var journalAccounts = dataSet.Accounts.Where(ja => ja.JournalAccount != null).SelectMany(ja =>
                {
                    // Roles this account held when the journal was loaded, and, on the next line,
                    // the roles it holds now.
                    var mappings = orginialDataSet.AccountTypeMapping.Where(m => ja.Account.AccountID != 0 && m.AssignedAccount != null && m.AssignedAccount.AccountID == ja.Account.AccountID).ToArray();
                    var journalTypes = dataSet.AccountTypeMapping.Where(m => ja.Account.AccountID != 0 && m.AssignedAccount != null && m.AssignedAccount.AccountID == ja.Account.AccountID).ToArray();
                    // When the account holds no role now, it is saved as a standard account or
                    // kept as is.
                    if (journalTypes.Length == 0)
                    {
                        // Because && binds tighter than ||, a new Standard row is made either when
                        // the account held a role before and its journal account is unsaved, or
                        // when the journal account points at a different account than the node.
                        // For example, JournalAccount.AccountID 4 with Account.AccountID 9 gives a
                        // Standard row for account 9.
                        if (mappings.Length != 0 && ja.JournalAccount.AccountID == 0 || ja.JournalAccount.AccountID != ja.Account.AccountID)
                        {
                            return new[]
                            {
                                new JournalAccountAggregate
                                {
                                    JournalAccount =
                                        new JournalAccount
                                        {
                                            AccountID = ja.Account.AccountID, AccountType = (short)AccountType.Standard,
                                        }, Account = ja.Account.Inner
                                }
                            };
                        }
                        // Otherwise the existing journal account is sent unchanged.
                        return new[]
                        {
                            new JournalAccountAggregate
                            {
                                JournalAccount = ja.JournalAccount.Inner, Account = ja.Account.Inner
                            }
                        };
                    }
                    // One row is sent per role the account now holds. For example, an account
                    // mapped to both Cash and ClientFunds gives two rows, each with that role's
                    // type, and each keeps the node's IsControl flag.
                    return journalTypes.Select(
                        r => new JournalAccountAggregate
                        {
                            JournalAccount = new JournalAccount
                            {
                                AccountID = ja.Account.AccountID,
                                AccountType = (short)r.Inner.Type,
                                IsControl = ja.JournalAccount?.IsControl ?? false
                            },
                            Account = ja.Account.Inner
                        });
                }).ToArray();
                // The service returns the journal's ID, which is new for a journal that was not
                // saved before.
                var journalId = AccountingService.SaveJournal(journal.Inner, journalAccounts); // SaveJournal

                // Only sequences recorded through AddToChangedNumberSequences are saved, and the
                // record is then cleared.
                foreach (var changedNumberSequence in dataSet.ChangedNumberSequences.Values)
                {
                    BusinessCoreService.SaveNumberSequence(changedNumberSequence);
                }
                dataSet.ChangedNumberSequences.Clear();

                // Dropping the cached set and storing the returned ID lets the reload below fetch
                // the saved journal by ID.
                journalDataSets.Remove(journal);
                journal.JournalID = journalId;
            });
            // The forced reload rebuilds both the working set and the snapshot from the service.
            await LoadJournal(journal, true);
        }

        /// <summary>
        /// Journals never opened in this session pass unchecked. Each warning still shows even
        /// after an earlier No, and the result is false if the user answers No to any of them.
        /// </summary>
        public bool ValidateJournal(FormattedJournal journal)
        {
            if (!journalDataSets.ContainsKey(journal)) { return true; }

            bool goodToGo = true;
            // Errors from earlier validations are cleared before the checks run.
            journal.ClearErrors(); // erase all error messages

            // Check accounts have GL/ledger codes
            if (journal.JournalType == (short)JournalType.Office)
            {
                // Office journals only: collects the names of nodes that have an account but no
                // usable GL code.
                var accountsWithoutCode = journalDataSets[journal].Accounts.Where(al => al.Account != null).Where(
                    acc => string.IsNullOrWhiteSpace(acc.AccountCode)).Select(acc => acc.Account.AccountName).ToList();

                if (accountsWithoutCode.Count != 0)
                {
                    var res =
                        ShowMessageDialog(string.Format("The journal {0} contains accounts with no GL Code, which will affect accuracy of reports. The account are: {1}. \n\nWould you still like to proceed?", journal.JournalName,
                                                        string.Join(", ", accountsWithoutCode)), "Save Journal",
                                          MessageBoxIcon.Warning, MessageBoxButtons.YesNo,
                                          MessageBoxDefaultButton.Button2);
                    // Only an explicit No blocks saving. Closing the box any other way counts as
                    // proceeding.
                    if (res == DialogResult.No)
                    {
                        goodToGo = false;
                    }
                }
            }

            // Check if accouunts have been assigned the same GL Code
            var duplicateCodes = journalDataSets[journal].Accounts.Where(al => !string.IsNullOrWhiteSpace(al.AccountCode)).Select(ac => ac.AccountCode).GroupBy(ac => ac).Where(gp => gp.Count() > 1).Select(group => group.Key).ToList();

            // Blank codes are skipped and each repeated code is listed once. For example, codes
            // "100", "200" and "100" report "100".
            if (duplicateCodes.Count != 0)
            {
                var res = ShowMessageDialog(string.Format("The journal {0} contains accounts with the same GL Code. The duplicated account codes are: {1}. \n\nWould you still like to proceed?", journal.JournalName, string.Join(", ", duplicateCodes)), "Save Journal", MessageBoxIcon.Warning, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);
                if (res == DialogResult.No)
                {
                    goodToGo = false;
                }
            }

            // Check roles and give a warning
            if (journal.JournalID != 0)
            {
                // Roles with no assigned account are checked only for journals already saved,
                // since JournalID is 0 before the first save.
                var missingRoles = journalDataSets[journal].AccountTypeMapping.Where(mp => mp.AssignedAccount == null).Select(mp => mp.AccountTypeName).ToArray();

                if (missingRoles.Length != 0)
                {
                    var res = ShowMessageDialog(string.Format("The journal {0} has unmapped account roles {1}.\n\nWould you still like to proceed?", journal.JournalName, string.Join(", ", missingRoles)), "Save Journal", MessageBoxIcon.Warning, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);

                    if (res == DialogResult.No) { goodToGo = false; }
                }

                // For each role, other accounts that carry that role's type, with no employee or
                // division, are demoted to Standard so that only the mapped account keeps the
                // role. This changes the data even when the result is false.
                foreach (var mapping in journalDataSets[journal].AccountTypeMapping)
                {
                    foreach (var ja in journalDataSets[journal].Accounts.Where(ja => ja.Account != null && ja.JournalAccount.EmployeeID == null && ja.JournalAccount.AccountingDivisionID == null && ja.JournalAccount.AccountType == (short)mapping.AccountType && ja.JournalAccount.AccountID != mapping.AssignedAccount?.AccountID))
                    {
                        ja.JournalAccount.AccountType = (short) AccountType.Standard;
                    }
                }
                
            }
            return goodToGo;
        }


        /// <summary>
        /// Keyed by sequence ID, so repeated edits to one sequence keep only the latest, and
        /// SaveJournal saves each ID once.
        /// </summary>
        internal void AddToChangedNumberSequences(FormattedJournal journal, FormattedNumberSequence seq)
        {
            journalDataSets[journal].ChangedNumberSequences[seq.Inner.NumberSequenceID] = seq.Inner;
        }

        #region Account, Category
        /// <summary>
        /// Office journals get 20 fixed accounts and Trust journals get 6. Any other type gets an
        /// empty list.
        /// </summary>
        private IList<AccountListNode> GetRequiredAccounts(JournalType journalType)
        {
            if (journalType == JournalType.Office)
            {
                return new[]
                    {
                        MakeAccount(AccountType.Cash, AccountCategoryIDs.AssetCash, "Office Cash Account"),
                        MakeAccount(AccountType.UnbankedFunds, AccountCategoryIDs.AssetCurrent, "Office Unbanked Funds"),
                        MakeAccount(AccountType.AccountsReceivable, AccountCategoryIDs.AssetCurrent, "Accounts Receivable"),
                        MakeAccount(AccountType.WriteOff, AccountCategoryIDs.AssetCurrent, "Debtors Adjustment"),
                        MakeAccount(AccountType.AnticipatedDisbursement, AccountCategoryIDs.AssetCurrent, "Anticipated Disbursements"),
                        MakeAccount(AccountType.Disbursements, AccountCategoryIDs.Expense, "Disbursements"),
                        MakeAccount(AccountType.DisbursementsRecovered, AccountCategoryIDs.AssetCurrent, "Disbursements Recovery"),
                        MakeAccount(AccountType.AnticipatedDisbursementRecovered, AccountCategoryIDs.AssetCurrent, "Anticipated Disbursements Recovery"),
                        MakeAccount(AccountType.AccountsPayable, AccountCategoryIDs.LiabilityCurrent, "Accounts Payable"),
                        MakeAccount(AccountType.ClientFunds, AccountCategoryIDs.LiabilityCurrent, "Office Client Funds"),
                        MakeAccount(AccountType.TaxCollected, AccountCategoryIDs.LiabilityCurrent, "Tax Collected"),
                        MakeAccount(AccountType.TaxPaid, AccountCategoryIDs.LiabilityCurrent, "Tax Paid"),
                        MakeAccount(AccountType.FeesRevenue, AccountCategoryIDs.Revenue, "Fees Revenue"),
                        MakeAccount(AccountType.CostRecovered, AccountCategoryIDs.Revenue, "Cost Recovery"),
                        MakeAccount(AccountType.DiscountTaken, AccountCategoryIDs.Revenue, "Discounts Taken"),
                        MakeAccount(AccountType.OtherRevenue, AccountCategoryIDs.Revenue, "Other Office Revenue"),
                        MakeAccount(AccountType.DiscountGiven, AccountCategoryIDs.Expense, "Discounts Given"),
                        MakeAccount(AccountType.WriteOffFees, AccountCategoryIDs.Expense, "Fees Written-Off"),
                        MakeAccount(AccountType.WriteOffDisbursements, AccountCategoryIDs.Expense, "Disbursements Write-Off"),
                        MakeAccount(AccountType.OtherExpense, AccountCategoryIDs.Expense, "Other Office Expenses")
                    }; // GetRequiredAccounts - Operating  
            }
            if (journalType == JournalType.Trust)
            {
                return new[]
                    {
                        MakeAccount(AccountType.Cash, AccountCategoryIDs.AssetCash, "Trust Cash Account"),
                        MakeAccount(AccountType.UnbankedFunds, AccountCategoryIDs.AssetCurrent, "Trust Unbanked Funds"),
                        MakeAccount(AccountType.StatutoryDeposit, AccountCategoryIDs.LiabilityCurrent, "Statutory Deposit Account"),
                        MakeAccount(AccountType.ClientFunds, AccountCategoryIDs.LiabilityCurrent, "Trust Client Funds"),
                        MakeAccount(AccountType.RevenueUnallocated, AccountCategoryIDs.Revenue, "Unallocated Receipts"),
                        MakeAccount(AccountType.ExpenseUnallocated, AccountCategoryIDs.Expense, "Unallocated Payments")
                    }; // GetRequiredAccounts - Trust  
            }

            return new List<AccountListNode>(); // GetRequiredAccounts - default case (if no journal type match)
        }

        /// <summary>
        /// Wraps a new journal account whose account carries the given category and name in a node.
        /// </summary>
        private AccountListNode MakeAccount(AccountType accountType,
                                            AccountCategoryIDs accountCategory, string accountName)
        {
            var acc = new FormattedJournalAccount
            {
                Account = new FormattedAccount
                {
                    AccountCategoryID = (short)accountCategory,
                    AccountName = accountName
                }
            };
            return new AccountListNode(acc);
        } // MakeAccount

        /// <summary>
        /// The placeholder ID -1 marks the category as unsaved, which DeleteCategory checks.
        /// parentCategory must not be null because its ID is read right away.
        /// </summary>
        public AccountCategory CreateCategory(AccountCategory parentCategory)
        {
            var ac = new AccountCategory
            {
                AccountCategoryID = -1,
                ParentCategory = parentCategory,
                ParentCategoryID = parentCategory.AccountCategoryID
            };

            var accountCategoryEditView = WorkItem.SmartParts.AddNew<AccountCategoryEditView>();
            accountCategoryEditView.LoadData(ac);
            var info = new WindowSmartPartInfo { Title = "Create Account Category", Modal = true };
            WorkItem.Workspaces["ModalWindows"].Show(accountCategoryEditView, info);
            if (accountCategoryEditView.DialogResult == DialogResult.OK)
            {
                // The category is saved at once on OK, not at Commit. Single throws unless the
                // service returns exactly one category.
                var categories = AccountingService.SaveAccountCategory(new[] { ac }, null);
                ac = categories.Single();

                _accountCategories.Add(ac);

                // A node is added to every loaded journal so the new category shows in each one.
                foreach (var data in journalDataSets.Values)
                {
                    data.Accounts.Add(new AccountListNode(ac));
                }
                return ac; // CreateCategory
            }
            return null;
        } // CreateCategory

        /// <summary>
        /// The account is only added to the working set and is saved with the journal at Commit.
        /// The journal must already be in journalDataSets.
        /// </summary>
        public void CreateAccount(FormattedJournal journal, AccountCategory parentCategory)
        {
            var ja = new FormattedJournalAccount
            {
                Journal = journal,
                Account = new FormattedAccount { AccountCategory = parentCategory },
                AccountType = (short)AccountType.Standard
            };

            var accountEditView = WorkItem.SmartParts.AddNew<AccountEditView>();
            accountEditView.LoadData(ja, _accountCategories, _taxCodeDefinitions);
            var info = new WindowSmartPartInfo { Title = "Create Account", Modal = true };
            WorkItem.Workspaces["ModalWindows"].Show(accountEditView, info);
            if (accountEditView.DialogResult == DialogResult.OK)
            {
                journalDataSets[journal].Accounts.Add(new AccountListNode(ja));
            }
        } // CreateAccount

        /// <summary>
        /// Edits the account in place. A cancelled dialog calls CancelEdit to undo the changes.
        /// </summary>
        public void EditAccount(FormattedJournalAccount journalAccount)
        {
            var accountEditView = WorkItem.SmartParts.AddNew<AccountEditView>();
            accountEditView.LoadData(journalAccount, _accountCategories, _taxCodeDefinitions);
            var info = new WindowSmartPartInfo { Title = "Edit Account", Modal = true };
            WorkItem.Workspaces["ModalWindows"].Show(accountEditView, info);
            if (accountEditView.DialogResult != DialogResult.OK)
            {
                accountEditView.CancelEdit();
            }
        } // EditAccount

        /// <summary>
        /// No service call is made here. Changes are sent when SaveJournal saves the category
        /// nodes.
        /// </summary>
        public void EditCategory(AccountCategory category)
        {
            var accountCategoryEditView = WorkItem.SmartParts.AddNew<AccountCategoryEditView>();
            accountCategoryEditView.LoadData(category);
            var info = new WindowSmartPartInfo { Title = "Edit Account Category", Modal = true };
            WorkItem.Workspaces["ModalWindows"].Show(accountCategoryEditView, info);
        } //EditCategory

        /// <summary>
        /// A category with ID -1 was never saved, so only the local nodes are removed.
        /// </summary>
        public async Task DeleteCategory(AccountCategory category)
        {
            if (category.AccountCategoryID != -1)
            {
                await Task.Run(() =>
                {
                    AccountingService.SaveAccountCategory(null, new[] { category.AccountCategoryID });
                });
            }

            foreach (var data in journalDataSets.Values)
            {
                // SingleOrDefault throws if one set holds more than one node for this category.
                var node = data.Accounts.SingleOrDefault(node2 => node2.Category == category);
                data.Accounts.Remove(node);
            }
        } // DeleteCategory

        /// <summary>
        /// A journal account that was already saved has its account deleted through the service at
        /// once, by AccountID, not at Commit.
        /// </summary>
        public void DeleteAccount(FormattedJournalAccount journalAccount)
        {
            if (journalAccount.JournalAccountID != 0)
            {
                AccountingService.SaveAccounts(null, new[] { journalAccount.AccountID });
            }

            // The working set is found through the account's Journal back-reference, which
            // CreateAccount, LoadJournal and AddJournal all set.
            var data = journalDataSets[journalAccount.Journal];
           var node = data.Accounts.SingleOrDefault(node2 => node2.JournalAccount == journalAccount);
            data.Accounts.Remove(node);
        } // DeleteAccount 
        #endregion Account, Category

        #region ClosingEntry
        /// <summary>
        /// The icon is created from a handle and disposed once the modal Show has returned.
        /// </summary>
        public void PostClosingEntry(FormattedJournal selected)
        {
            // Get accounting period ending date
            var icon =
                Icon.FromHandle(
                    IconResources.TransactionList_16.GetHicon());

            var view = WorkItem.SmartParts.AddNew<PostClosingEntryView>();
            WorkItem.Workspaces["ModalWindows"].Show(view, new WindowSmartPartInfo { Title = "Post Closing Entry", Modal = true, Icon = icon });
            icon.Dispose();

            if (view.DialogResult == DialogResult.OK)
            {
                // The basis is matched against the string "CashBasis". Any other value means
                // accrual.
                var closingDate = view.ClosingDate;
                var isCashBasis = view.AccountingBasis == "CashBasis";

                // The report covers only the day after closing, so each account's OpeningBalance
                // is the balance brought into that day.
                var accountsSummary = AccountingService.GetGeneralLedgerSummary(new LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.GeneralLedgerReportCriteria
                {
                    JournalIDs = new[] { selected.JournalID },
                    StartDate = closingDate.AddDays(1),
                    EndDate = closingDate.AddDays(1),
                    IsCashBasis = isCashBasis
                });

                // DR each revenues
                // CR each expenditures
                var members = accountsSummary.Where(
                    sm =>
                        sm.PrimaryCategory == AccountCategoryIDs.Revenue ||
                        sm.PrimaryCategory == AccountCategoryIDs.Expense).Select(s =>
                            new { Account = s.Account, Balance = s.OpeningBalance }).Select(s => new FormattedAllocationTarget
                                {
                                    AllocationTargetType = AllocationTargetTypes.Account,
                                    Target = new FormattedAccount(s.Account),
                                    EditAmount = Math.Round(-s.Balance, 2, MidpointRounding.AwayFromZero)
                                }).ToArray();

                // The transaction is recorded through an action run in a new child work item of
                // the parent.
                var workItem = WorkItem.Parent.WorkItems.AddNew<WorkItem>();
                ActionCatalog.Execute("O:Accounting.RecordTransaction", workItem, this, new RecordTransactionActionTarget
                {
                    JournalID = selected.JournalID,
                    EntryDate = closingDate,
                    Description = "Closing all revenue and expense accounts",
                    PaymentMethodType = PaymentMethodType.Journal,
                    IsInternal = true,
                    TransactionType = TransactionType.ClientCharge,
                    Allocations = members
                }); // PostClosingEntry
            }
        }
        #endregion
        #region Import Budgets

        /// <summary>
        /// Delegates budget import to a named action in a new child work item, passing only the
        /// journal ID.
        /// </summary>
        public void ImportAccountBudgets(FormattedJournal selected)
        {
            var workItem = WorkItem.Parent.WorkItems.AddNew<WorkItem>();
            ActionCatalog.Execute("O:Accounting.ImportAccountBudgets", workItem, this, new AccountBudgetsTarget { JournalID = selected.JournalID });
        }
        #endregion

        #region Nested type: JournalData

        /// <summary>
        /// Used to track changes to journals and journal accounts.
        /// JournalData tracks one <see cref="FormattedJournal"/>, there could one or more JournalDatas per presenter
        /// </summary>
        public class JournalData
        {
            /// <summary>
            /// Set through Accounts, which moves the AddingNew handler from the old list to the new
            /// one.
            /// </summary>
            private BindingList<AccountListNode> accounts;
            /// <summary>
            /// Kept in a field so the same delegate can be detached when Accounts is replaced.
            /// </summary>
            private AddingNewEventHandler addingNewEventHandler;

            private FormattedJournal journal;

            /// <summary>
            /// Builds the role mapping from the journal as it stands at construction, which is why
            /// LoadJournal's snapshot reflects the accounts as loaded.
            /// </summary>
            public JournalData(FormattedJournal journal)
            {
                this.journal = journal;

                // Supplies a new FormattedJournalAccount with a blank Account when the bound list
                // asks for a new item.
                addingNewEventHandler = (s, e) => e.NewObject = new FormattedJournalAccount
                {
                    Account = new FormattedAccount(new Account())
                };

                ChangedNumberSequences = new Dictionary<long, NumberSequence>();

                // Account Mapping
                AccountTypeMapping =
                    new BindingList<UIAccountTypeMap>(
                        JournalUtils.GetAccountTypeMapping(((JournalType)journal.JournalType), journal.Inner)
                            .Select(m => new UIAccountTypeMap(inner: m,
                                assignedAccount: journal.JournalAccounts.Where(ja => ja.AccountType == (short)m.Type && ja.EmployeeID == null && ja.AccountingDivisionID == null).Select(ja => new FormattedJournalAccount(ja)).FirstOrDefault())).ToList());
            }

            public FormattedJournal Journal
            {
                get { return journal; }
            }

            public BindingList<AccountListNode> Accounts
            {
                get { return accounts; }
                // Assigning the same list again returns early, so the handler is never attached
                // twice.
                set
                {
                    if (accounts == value) { return; }
                    if (accounts != null)
                    {
                        accounts.AddingNew -= addingNewEventHandler;
                    }
                    accounts = value;
                    if (accounts != null)
                    {
                        accounts.AddingNew += addingNewEventHandler;
                    }
                }
            }

            public FormattedNumberSequence ReceiptSequence { get; set; }
            public FormattedNumberSequence PaymentSequence { get; set; }
            public FormattedNumberSequence LedgerTransferSequence { get; set; }
            public FormattedNumberSequence TransactionSequence { get; set; }
            public FormattedNumberSequence DepositSequence { get; set; }
            public FormattedNumberSequence CMAReceiptSequence { get; set; }
            public FormattedNumberSequence CMAPaymentSequence { get; set; }

            /// <summary>
            /// Sequence edits recorded by AddToChangedNumberSequences and flushed and cleared by
            /// SaveJournal.
            /// </summary>
            internal Dictionary<long, NumberSequence> ChangedNumberSequences;

            /// <summary>
            /// Built only in the constructor, with one entry per role of the journal type.
            /// </summary>
            public BindingList<UIAccountTypeMap> AccountTypeMapping { get; private set; }
        }
        #endregion
    }
}
