using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    /// <summary>
    /// Designed mainly for the Invoice Collection Screen.
    /// A Journal decorator which allows for selection of item. Similar to BillingSelection.
    /// </summary>
    [DataContract]
    public class SelectionJournalEntry : FormattedJournalEntry
    {
        public SelectionJournalEntry(JournalEntry inner) : base(inner) { }

        private bool isSelected = false;

        /// <summary>
        /// The selection flag is serialised with the entry, so it survives a round trip.
        /// </summary>
        [DataMember]
        public virtual bool IsSelected
        {
            get => isSelected;
            set
            {
                // Notifications are raised even when the value is unchanged, so bound selection
                // columns always refresh.
                NotifyPropertyChanging("IsSelected");
                this.isSelected = value;
                NotifyPropertyChanged("IsSelected");
            }
        }
    }
}
