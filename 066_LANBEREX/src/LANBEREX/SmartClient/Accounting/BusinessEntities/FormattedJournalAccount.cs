/*
 * Wraps a JournalAccount and holds formatted wrappers for its journal and its account. Whenever
 * either wrapper is replaced, the setter writes the matching domain object back to the base.
 * PropertyChanged events from the current FormattedAccount are forwarded as this object's own
 * change notification, which is why the Account setter moves the subscription each time.
 * RequiredAccountType and RequiredAccountCategory are only stored here.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

using Account = LANBEREX.Infrastructure.Domain.Account;
using Journal = LANBEREX.Infrastructure.Domain.Journal;
using JournalAccount = LANBEREX.Infrastructure.Domain.JournalAccount;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
	[DataContract]
    public class FormattedJournalAccount : JournalAccountDecorator
    {
        private FormattedJournal formattedJournal;
        private FormattedAccount formattedAccount;
        
        /// <summary>
        /// Wraps a new, empty JournalAccount and, unlike the wrapping constructor, does not set
        /// Editable.
        /// </summary>
        public FormattedJournalAccount() : base(new JournalAccount())
        {
        }

        public FormattedJournalAccount(JournalAccount inner) : base(inner)
        {
            Editable = true;
        }

	    /// <summary>
	    /// Builds wrappers from the inner object's existing Journal and Account through the
	    /// property setters. This keeps base in step and subscribes to the account's changes. A
	    /// null Journal or Account leaves the matching wrapper null.
	    /// </summary>
	    protected override void OnDecorate(JournalAccount inner)
        {
            base.OnDecorate(inner);
            if (inner.Journal != null)
            {
                Journal = new FormattedJournal(inner.Journal);     
            }
            if (inner.Account != null)
            {
                Account = new FormattedAccount(inner.Account);
            }
        }

        public FormattedJournal Journal
        {
            get { return formattedJournal; }
            set
            {
                // Assigning the same wrapper again does nothing.
                if (formattedJournal == value) return;
                formattedJournal = value;
                // Keeps base.Journal pointing at the wrapped domain journal. Assigning null clears
                // both.
                base.Journal = value == null ? null : value.Inner;
            }
        }

        public FormattedAccount Account
        {
            get { return formattedAccount; }
            set
            {
                if (formattedAccount == value) return;
                // Unhooks the outgoing account first so it stops raising change notifications on
                // this object.
                if (formattedAccount != null) formattedAccount.PropertyChanged -= formattedAccount_PropertyChanged;

                formattedAccount = value;
                base.Account = value == null ? null : value.Inner;
                // Only the new, non-null wrapper is subscribed, which keeps at most one account
                // hooked at a time.
                if (formattedAccount != null) formattedAccount.PropertyChanged += formattedAccount_PropertyChanged;
            }
        }
        
		void formattedAccount_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Any property change on the account is reported, whatever the property was.
			NotifyChanged();
		}
		
        public virtual string JournalName
        {
            get
            {
                // Returns null when no journal wrapper has been set.
                if (formattedJournal == null) return null;
                return formattedJournal.JournalName;
            }
        }
        
        public virtual AccountType? RequiredAccountType { get; set; }
         
        public virtual AccountCategoryIDs? RequiredAccountCategory { get; set; }
    }
}
