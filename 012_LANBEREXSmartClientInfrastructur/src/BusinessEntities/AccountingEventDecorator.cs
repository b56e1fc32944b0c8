/*
 * Wraps an AccountingEvent and exposes each of its values through a property that reads straight
 * from Inner. When a write carries a different value, the property calls NotifyPropertyChanging,
 * stores the value in Inner and calls NotifyPropertyChanged with the property's name. The wrapped
 * event remains the only store, so two decorators around the same event see each other's writes.
 * Scalar values are marked for data contract serialization, while the related events and the three
 * sets are not. Setting AdjustsEvent or ParentEvent also copies the chosen event's
 * AccountingEventID into AdjustsEventID or ParentEventID on Inner.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// DataContract makes serialization opt-in, so the data contract serializer writes only the
    /// DataMember properties; XmlIgnore on every property keeps all of them out of XmlSerializer
    /// output.
    /// </summary>
    [DataContract]
    public class AccountingEventDecorator : Decorator<AccountingEvent>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// The event passed here backs every property and nothing is copied out of it. Later
        /// changes made directly on that event show through the getters but raise no notification
        /// from this decorator.
        /// </summary>
        public AccountingEventDecorator(AccountingEvent inner)
            : base(inner)
        {
        }


        
        [DataMember]
        [XmlIgnore]
        public virtual long AccountingEventID
        {
           get
            {
                return Inner.AccountingEventID;
            }
            set
           {
                // Writing the value the event already holds returns without a notification; each
                // setter in this class carries the same guard.
                if (Inner.AccountingEventID != value)
                {
                   // The Changing call comes before the write so its handlers can still read the
                   // old value; Changed follows the write so its handlers read the new one.
                   NotifyPropertyChanging("AccountingEventID");
                   Inner.AccountingEventID = value;
                   NotifyPropertyChanged("AccountingEventID");
               }
            }
        }
        
        /// <summary>
        /// The short value is passed through unchanged, and the decorator puts no range on it; the
        /// same holds for EventStatus.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual short EventType
        {
           get
            {
                return Inner.EventType;
            }
            set
           {
                if (Inner.EventType != value)
                {
                   NotifyPropertyChanging("EventType");
                   Inner.EventType = value;
                   NotifyPropertyChanged("EventType");
               }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string Description
        {
           get
            {
                return Inner.Description;
            }
            set
           {
                // Strings compare by content here, so assigning an equal string from another
                // instance raises nothing, while a change between null and any string does count.
                if (Inner.Description != value)
                {
                   NotifyPropertyChanging("Description");
                   Inner.Description = value;
                   NotifyPropertyChanged("Description");
               }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual long? AdjustsEventID
        {
           get
            {
                return Inner.AdjustsEventID;
            }
            set
           {
                // Both sides are nullable, so null to a value or a value to null counts as a
                // change. The AdjustsEvent setter also writes this ID, without raising its own
                // notification.
                if (Inner.AdjustsEventID != value)
                {
                   NotifyPropertyChanging("AdjustsEventID");
                   Inner.AdjustsEventID = value;
                   NotifyPropertyChanged("AdjustsEventID");
               }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime EventTime
        {
           get
            {
                return Inner.EventTime;
            }
            set
           {
                if (Inner.EventTime != value)
                {
                   NotifyPropertyChanging("EventTime");
                   Inner.EventTime = value;
                   NotifyPropertyChanged("EventTime");
               }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string EventData
        {
           get
            {
                return Inner.EventData;
            }
            set
           {
                // EventData is stored and announced like any other string; the decorator does not
                // parse or check it.
                if (Inner.EventData != value)
                {
                   NotifyPropertyChanging("EventData");
                   Inner.EventData = value;
                   NotifyPropertyChanged("EventData");
               }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual short EventStatus
        {
           get
            {
                return Inner.EventStatus;
            }
            set
           {
                if (Inner.EventStatus != value)
                {
                   NotifyPropertyChanging("EventStatus");
                   Inner.EventStatus = value;
                   NotifyPropertyChanged("EventStatus");
               }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime CreatedOn
        {
           get
            {
                return Inner.CreatedOn;
            }
            set
           {
                if (Inner.CreatedOn != value)
                {
                   NotifyPropertyChanging("CreatedOn");
                   Inner.CreatedOn = value;
                   NotifyPropertyChanged("CreatedOn");
               }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string CreatedBy
        {
           get
            {
                return Inner.CreatedBy;
            }
            set
           {
                if (Inner.CreatedBy != value)
                {
                   NotifyPropertyChanging("CreatedBy");
                   Inner.CreatedBy = value;
                   NotifyPropertyChanged("CreatedBy");
               }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime LastUpdatedOn
        {
           get
            {
                return Inner.LastUpdatedOn;
            }
            set
           {
                if (Inner.LastUpdatedOn != value)
                {
                   NotifyPropertyChanging("LastUpdatedOn");
                   Inner.LastUpdatedOn = value;
                   NotifyPropertyChanged("LastUpdatedOn");
               }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string LastUpdatedBy
        {
           get
            {
                return Inner.LastUpdatedBy;
            }
            set
           {
                if (Inner.LastUpdatedBy != value)
                {
                   NotifyPropertyChanging("LastUpdatedBy");
                   Inner.LastUpdatedBy = value;
                   NotifyPropertyChanged("LastUpdatedBy");
               }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual byte[] Timestamp
        {
           get
            {
                return Inner.Timestamp;
            }
            set
           {
                // Arrays compare by reference, so a new array holding the same bytes still counts
                // as a change and raises both notifications.
                if (Inner.Timestamp != value)
                {
                   NotifyPropertyChanging("Timestamp");
                   Inner.Timestamp = value;
                   NotifyPropertyChanged("Timestamp");
               }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string EventVersion
        {
           get
            {
                return Inner.EventVersion;
            }
            set
           {
                if (Inner.EventVersion != value)
                {
                   NotifyPropertyChanging("EventVersion");
                   Inner.EventVersion = value;
                   NotifyPropertyChanged("EventVersion");
               }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual long? ParentEventID
        {
           get
            {
                return Inner.ParentEventID;
            }
            set
           {
                // Like AdjustsEventID, this ID is also set by the ParentEvent setter, which
                // announces only "ParentEvent".
                if (Inner.ParentEventID != value)
                {
                   NotifyPropertyChanging("ParentEventID");
                   Inner.ParentEventID = value;
                   NotifyPropertyChanged("ParentEventID");
               }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual System.Guid EventGuid
        {
           get
            {
                return Inner.EventGuid;
            }
            set
           {
                if (Inner.EventGuid != value)
                {
                   NotifyPropertyChanging("EventGuid");
                   Inner.EventGuid = value;
                   NotifyPropertyChanged("EventGuid");
               }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string Memo
        {
           get
            {
                return Inner.Memo;
            }
            set
           {
                if (Inner.Memo != value)
                {
                   NotifyPropertyChanging("Memo");
                   Inner.Memo = value;
                   NotifyPropertyChanged("Memo");
               }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual System.Guid UniqueID
        {
           get
            {
                return Inner.UniqueID;
            }
            set
           {
                if (Inner.UniqueID != value)
                {
                   NotifyPropertyChanging("UniqueID");
                   Inner.UniqueID = value;
                   NotifyPropertyChanged("UniqueID");
               }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual bool SetsDates
        {
           get
            {
                return Inner.SetsDates;
            }
            set
           {
                if (Inner.SetsDates != value)
                {
                   NotifyPropertyChanging("SetsDates");
                   Inner.SetsDates = value;
                   NotifyPropertyChanged("SetsDates");
               }
            }
        }
        
        /// <summary>
        /// This set has no DataMember, so data contract serialization skips it. Only replacing the
        /// whole set goes through this setter; adding to or removing from the returned set does not
        /// pass through the decorator.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<AccountingEntry> AccountingEntries
        {
           get
            {
                return Inner.AccountingEntries;
            }
            set
           {
                if (Inner.AccountingEntries != value)
                {
                   NotifyPropertyChanging("AccountingEntries");
                   Inner.AccountingEntries = value;
                   NotifyPropertyChanged("AccountingEntries");
               }
            }
        }
        
        [XmlIgnore]
        public virtual ObservableSet<AccountingEvent> AdjustedBy
        {
           get
            {
                return Inner.AdjustedBy;
            }
            set
           {
                // The set is replaced as a whole, like AccountingEntries; this setter does not
                // touch AdjustsEventID or the AdjustsEvent of the events inside the set.
                if (Inner.AdjustedBy != value)
                {
                   NotifyPropertyChanging("AdjustedBy");
                   Inner.AdjustedBy = value;
                   NotifyPropertyChanged("AdjustedBy");
               }
            }
        }
        
        [XmlIgnore]
        public virtual AccountingEvent AdjustsEvent
        {
           get
            {
                return Inner.AdjustsEvent;
            }
            set
           {
                if (Inner.AdjustsEvent != value)
                {
                   NotifyPropertyChanging("AdjustsEvent");
                   Inner.AdjustsEvent = value;
                   // Assigning an event whose AccountingEventID is 7 stores 7 in AdjustsEventID,
                   // and assigning null stores null. The ID is written on Inner directly, so no
                   // "AdjustsEventID" notification is raised, only "AdjustsEvent".
                   Inner.AdjustsEventID = value == null ? null : value.AccountingEventID;
                   NotifyPropertyChanged("AdjustsEvent");
               }
            }
        }
        
        [XmlIgnore]
        public virtual AccountingEvent ParentEvent
        {
           get
            {
                return Inner.ParentEvent;
            }
            set
           {
                if (Inner.ParentEvent != value)
                {
                   NotifyPropertyChanging("ParentEvent");
                   Inner.ParentEvent = value;
                   // This works the same way as AdjustsEvent: the chosen event's AccountingEventID
                   // becomes ParentEventID, null clears it, and only "ParentEvent" is announced.
                   // The setter does not add this event to the parent's SecondaryEvents.
                   Inner.ParentEventID = value == null ? null : value.AccountingEventID;
                   NotifyPropertyChanged("ParentEvent");
               }
            }
        }
        
        [XmlIgnore]
        public virtual ObservableSet<AccountingEvent> SecondaryEvents
        {
           get
            {
                return Inner.SecondaryEvents;
            }
            set
           {
                // Replacing the set leaves the ParentEvent and ParentEventID of the events inside
                // it as they were; the decorator keeps a reference and its ID in step only for the
                // single-event properties.
                if (Inner.SecondaryEvents != value)
                {
                   NotifyPropertyChanging("SecondaryEvents");
                   Inner.SecondaryEvents = value;
                   NotifyPropertyChanged("SecondaryEvents");
               }
            }
        }}
}
