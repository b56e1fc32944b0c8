/*
 * Wraps a bank feed transaction record in bindable view models for grid UI. UIBankFeedTransaction
 * passes most fields through to the wrapped record and holds the user's posting choice. It builds
 * binding lists of allocation targets and journal entries through converter delegates, which
 * callers must assign before those list getters run. Lists and the lodgement wrapper are built
 * lazily and cached, and replacing LodgementUpdate drops the cached lodgement and raises
 * notifications for both properties. UISelectableJournalEntry adds a notifying selection flag, and
 * UIBankFeedAllocationTarget exposes the wrapped target's fields and resolves a matter from
 * whatever the target is.
 */
using AutoMapper;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using IxmeVex.Infrastructure.Interface.Security;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace LANBEREX.SmartClient.Accounting
{
    /// <summary>
    /// UI model of a bank feed transaction
    /// </summary>
    public class UIBankFeedTransaction : Decorator<BankFeedTransactionData>
    {
        /// <summary>
        /// Handed to each UILodgement that the Lodgement getter creates.
        /// </summary>
        private readonly WorkItem _workItem;

        private BankPostingAction _postingMethod;

        private string _skipReason;

        /// <summary>
        /// Once assigned it is never rebuilt, so it reflects NewPostingCandidates as they were at
        /// the first call.
        /// </summary>
        private BindingList<UIBankFeedAllocationTarget> _newPostingCandidates;

        private BindingList<UISelectableJournalEntry> _existingMatchesBindingList;

        /// <summary>
        /// Replaced on every GetAccountJournalEntryBindingList call and not read anywhere else
        /// here.
        /// </summary>
        private BindingList<UISelectableJournalEntry> _existingAccountJournalEntryBindingList;

        /// <summary>
        /// Cached wrapper of LodgementUpdate.Lodgement, cleared whenever LodgementUpdate is
        /// replaced so the next read rebuilds it.
        /// </summary>
        private UILodgement _lodgement;

        private LodgementUpdate _lodgementUpdate;

        public UIBankFeedTransaction(
            BankFeedTransactionData inner, WorkItem workItem) : base(inner)
        {
            _workItem = workItem;
        }

        public Guid BankTransactionID => Inner.BankTransactionID;
        public string BankTransactionType => Inner.BankTransactionType;
        public string AccountNumber => Inner.AccountNumber;
        public string BankCode => Inner.BankCode;
        /// <summary>
        /// Journal and Account live on this wrapper only, not on the wrapped record.
        /// </summary>
        public FormattedJournal Journal { get; set; }
        public FormattedAccount Account { get; set; }
        /// <summary>
        /// Setters write straight through to the wrapped record, so edits made through the UI
        /// change Inner.
        /// </summary>
        public DateTime Date { get => Inner.Date; set => Inner.Date = value; }
        public TransactionType Type { get => Inner.Type; set => Inner.Type = value; }
        public string OtherEntityName => Inner.OtherEntityName;
        public string Description { get => Inner.Description; set => Inner.Description = value; }
        public decimal Amount { get => Inner.Amount; set => Inner.Amount = value; }
        public bool IsMatched { get => Inner.IsMatched; set => Inner.IsMatched = value; }
        public PaymentMethodType PaymentMethodType => Inner.PaymentMethodType;
        public string Reference => Inner.Reference;
        public string PaymentReference => Inner.PaymentReference;
        public int ClearsInDays => Inner.ClearsInDays;
        public long[] LabelIds => Inner.LabelIds;
        public long? AllocationAccountID => Inner.AllocationAccountID;

        public bool PostNewAdvanced { get; set; } = false;
        public BankPostingAction PostingMethod
        {
            get => _postingMethod;
            set
            {
                _postingMethod = value;
                // Notifies bound controls of the change; SkipReason and PostNewAdvanced raise no
                // notification.
                NotifyPropertyChanged(nameof(PostingMethod));
            }
        }

        public string SkipReason { get => _skipReason; set => _skipReason = value; }

        public IList<BankFeedAllocationTarget> NewPostingCandidates { get; set; }

        public BindingList<UIBankFeedAllocationTarget> GetNewPostingCandidatesBindingList()
        {
            // The list is built on first call and cached. Later changes to NewPostingCandidates do
            // not alter it.
            if (_newPostingCandidates == null)
            {
                // With no candidates the list stays empty.
                if (NewPostingCandidates != null)
                {
                    // ConvertToUIAllocationTarget must be assigned before this runs when
                    // candidates exist; it is invoked once per candidate, so three candidates give
                    // three calls and a three-item list.
                    _newPostingCandidates = new BindingList<UIBankFeedAllocationTarget>(
                        NewPostingCandidates.Select(c => ConvertToUIAllocationTarget(c)).ToList());
                }
                else
                {
                    _newPostingCandidates = new BindingList<UIBankFeedAllocationTarget>();
                }
                
            }
            return _newPostingCandidates;
        }

        public Converter<BankFeedAllocationTarget, UIBankFeedAllocationTarget> ConvertToUIAllocationTarget { get; set; }

        public LANBEREX.Accounting.Interface.AccountingEvents.IAccountingEvent NewPosting { get; set; }
        public UIBankFeedAllocationTarget NewPostingAllocationTarget { get; set; }

        public IList<long> ExistingMatches { get; set; }

        /// <summary>
        /// Unlike the other list getters this rebuilds on every call, so each call runs the
        /// converter again and returns a new list.
        /// </summary>
        public BindingList<UISelectableJournalEntry> GetAccountJournalEntryBindingList(long accountId)
        {
            if (ConvertToUIJournalEntry == null)
            {
                throw new InvalidOperationException("Convert ConvertToUIJournalEntry not set");
            }

            // The converter receives a one-element list, so account 42 is passed as [42].
            _existingAccountJournalEntryBindingList = new BindingList<UISelectableJournalEntry>(
                ConvertToUIJournalEntry(new List<long> { accountId })
                );
            return _existingAccountJournalEntryBindingList;
        }

        public BindingList<UISelectableJournalEntry> GetExistingMatchesBindingList()
        {
            // Cached after the first call, so later changes to ExistingMatches are not picked up.
            if (_existingMatchesBindingList == null)
            {
                if (ExistingMatches == null)
                {
                    // The converter is not required here; the exception below is thrown only when
                    // matches exist and no converter is set.
                    _existingMatchesBindingList = new BindingList<UISelectableJournalEntry>();
                }
                else
                {
                    if (ConvertToUIJournalEntry == null)
                    {
                        throw new InvalidOperationException("Convert ConvertToUIJournalEntry not set");
                    }
                    _existingMatchesBindingList = new BindingList<UISelectableJournalEntry>(
                        ConvertToUIJournalEntry(ExistingMatches));
                }                
            }

            return _existingMatchesBindingList;
        }

        /// <summary>
        /// Maps a list of IDs to selectable entries; used by both journal entry getters, which
        /// throw if it is unset when needed.
        /// </summary>
        public Converter<IList<long>, IList<UISelectableJournalEntry>> ConvertToUIJournalEntry { get; set; }

        /// <summary>
        /// Journal entry matched with this transaction
        /// </summary>
        public long? MatchedJournalEntryID { get; set; }

        public LodgementUpdate LodgementUpdate
        {
            get => _lodgementUpdate;
            set
            {
                // Compared by reference: assigning the same instance does nothing, while a
                // different instance with equal contents still resets the cache and notifies.
                if (!ReferenceEquals(_lodgementUpdate, value))
                {
                    NotifyPropertyChanging(nameof(LodgementUpdate));
                    _lodgementUpdate = value;
                    // Forces the Lodgement getter to wrap the new update's lodgement on its next
                    // read instead of returning the old wrapper.
                    _lodgement = null;
                    NotifyPropertyChanged(nameof(LodgementUpdate));
                    // Lodgement has no setter, so its change is announced here for bindings that
                    // depend on it.
                    NotifyPropertyChanged(nameof(Lodgement));
                }
            }
        }
        public UILodgement Lodgement
        {
            get
            {
                // Returns null without touching the cache when there is no update or the update
                // carries no lodgement.
                if (LodgementUpdate?.Lodgement == null)
                {
                    return null;
                }

                if (_lodgement == null)
                {
                    // Built once per LodgementUpdate instance, so repeated reads give bound
                    // controls the same object.
                    _lodgement = new UILodgement(LodgementUpdate.Lodgement, _workItem);
                }

                return _lodgement;
            }
        }
    }


    /// <summary>
    /// Selectable journal entry for use in grid UI
    /// </summary>
    public class UISelectableJournalEntry : FormattedJournalEntry
    {
        private bool _isSelected;        
        private string _confidence;
        private string _paymentRef;

        public UISelectableJournalEntry(JournalEntry inner) : base(inner)
        {
        }

        public UISelectableJournalEntry(FormattedJournalEntry inner) : base(inner)
        {
            
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                NotifyPropertyChanged(nameof(IsSelected));
            }
        }
        public string Confidence { get => _confidence; set => _confidence = value; }
        public string PaymentRef { get => _paymentRef; set => _paymentRef = value; }
    }

    /// <summary>
    /// UI model of allocation
    /// </summary>
    public class UIBankFeedAllocationTarget : FormattedAllocationTarget
    {
        private BankFeedAllocationTarget _inner;

        public UIBankFeedAllocationTarget(
            BankFeedAllocationTarget inner) : base(inner)
        {
            // Kept so the properties below can read and write fields that the base type does not
            // expose.
            _inner = inner;
        }

        public long DivisionID { get => _inner.DivisionID; set => _inner.DivisionID = value; }        
        public long? ControlledMoneyLedgerID { get => _inner.ControlledMoneyLedgerID; set => _inner.ControlledMoneyLedgerID = value; }
        public BankFeedAllocationTargetType TargetType => _inner.TargetType;

        public FormattedMatter TargetMatter
        {
            get
            {
                // Checks run in order: no target, invoice, matter, then account.
                if (Target == null)
                {
                    return null;
                }
                else if (Target is FormattedInvoice invoice)
                {
                    return invoice.Matter;
                }
                else if (Target is FormattedMatter matter)
                {
                    return matter;
                }
                else if (Target is FormattedAccount account)
                {
                    // Only the first controlled money ledger is used, and a new FormattedMatter is
                    // created on each read, so repeated reads return distinct instances.
                    var ledger = account.ControlledMoneyLedgers?.FirstOrDefault();
                    return ledger == null ? null : new FormattedMatter(ledger.AccountingMatter.Matter);
                }

                // Any other target type resolves to no matter.
                return null;            
            }
        }

        /// <summary>
        /// Null whenever TargetMatter resolves to null.
        /// </summary>
        public string TargetMatterTitle => TargetMatter?.Details;

        /// <summary>
        /// Stored here independently and not read from or written to the wrapped target.
        /// </summary>
        public long? AllocationAccountID { get; set; }
    }
}
