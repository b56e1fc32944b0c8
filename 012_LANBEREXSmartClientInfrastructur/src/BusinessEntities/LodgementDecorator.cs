/*
 * Wraps a Lodgement in a change-notifying layer that binding and serialization code can use. Every
 * property reads from and writes straight through to the wrapped Inner object, so this class holds
 * no copy of the values and any other holder of that Lodgement sees each change. Each setter first
 * checks whether the value differs. Only then does it call NotifyPropertyChanging with the
 * property name, store the value, and call NotifyPropertyChanged. The navigation setters near the
 * end also copy the related object's key into the matching ID property in the same step.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// DataContract serialization is opt-in, so only members marked DataMember are written. The
    /// navigation properties and UnallocatedEntries further down lack that mark, which means a
    /// serialized copy carries the foreign-key IDs but not the related objects.
    /// </summary>
    [DataContract]
    public class LodgementDecorator : Decorator<Lodgement>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// The instance given here becomes the Inner that every getter and setter below works on,
        /// so the decorator and the caller share one Lodgement.
        /// </summary>
        public LodgementDecorator(Lodgement inner) : base(inner) {}

        /// <summary>
        /// Every scalar property has this pair of attributes: DataMember includes it in data
        /// contract serialization, and XmlIgnore leaves it out when XmlSerializer writes the
        /// object.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long LodgementID
        {
            get { return Inner.LodgementID;}
            set
            {
                // Assigning the current value returns here without any notification, so observers
                // hear only about real changes. The same guard appears in every setter in this
                // class.
                if (Inner.LodgementID!= value)
                {
                    // The order is the same in every setter: NotifyPropertyChanging runs while
                    // Inner still holds the old value, and NotifyPropertyChanged runs after the
                    // new value is stored.
                    NotifyPropertyChanging("LodgementID");
                    Inner.LodgementID= value;
                    NotifyPropertyChanged("LodgementID");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual long? InvoiceID
        {
            get { return Inner.InvoiceID;}
            set
            {
                // For nullable IDs the comparison is lifted. Null against null counts as equal and
                // is skipped, while null against 5 counts as different, so clearing or setting the
                // ID notifies.
                if (Inner.InvoiceID!= value)
                {
                    NotifyPropertyChanging("InvoiceID");
                    Inner.InvoiceID= value;
                    NotifyPropertyChanged("InvoiceID");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual long? MatterID
        {
            get { return Inner.MatterID;}
            set
            {
                if (Inner.MatterID!= value)
                {
                    // Writing MatterID changes only the key. The Matter navigation property still
                    // holds whatever object it held before, until its own setter is used.
                    NotifyPropertyChanging("MatterID");
                    Inner.MatterID= value;
                    NotifyPropertyChanged("MatterID");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual DateTime ReceivedOn
        {
            get { return Inner.ReceivedOn;}
            set
            {
                // DateTime inequality compares ticks and ignores Kind. Assigning the same instant
                // with a different Kind is treated as no change, so the new Kind is not stored.
                if (Inner.ReceivedOn!= value)
                {
                    NotifyPropertyChanging("ReceivedOn");
                    Inner.ReceivedOn= value;
                    NotifyPropertyChanged("ReceivedOn");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual long? ReceivedByEmployeeID
        {
            get { return Inner.ReceivedByEmployeeID;}
            set
            {
                if (Inner.ReceivedByEmployeeID!= value)
                {
                    NotifyPropertyChanging("ReceivedByEmployeeID");
                    Inner.ReceivedByEmployeeID= value;
                    NotifyPropertyChanged("ReceivedByEmployeeID");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual Guid? AssigneeID
        {
            get { return Inner.AssigneeID;}
            set
            {
                // The Guid comparison is by value: two separately created Guid? values with the
                // same bits are equal, so no notification is raised.
                if (Inner.AssigneeID!= value)
                {
                    NotifyPropertyChanging("AssigneeID");
                    Inner.AssigneeID= value;
                    NotifyPropertyChanged("AssigneeID");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual DateTime? LodgedOn
        {
            get { return Inner.LodgedOn;}
            set
            {
                if (Inner.LodgedOn!= value)
                {
                    NotifyPropertyChanging("LodgedOn");
                    Inner.LodgedOn= value;
                    NotifyPropertyChanged("LodgedOn");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual DateTime? ProcessedOn
        {
            get { return Inner.ProcessedOn;}
            set
            {
                if (Inner.ProcessedOn!= value)
                {
                    NotifyPropertyChanging("ProcessedOn");
                    Inner.ProcessedOn= value;
                    NotifyPropertyChanged("ProcessedOn");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual short Type
        {
            get { return Inner.Type;}
            set
            {
                // Type is stored as a raw short with no range check. Any value, including negative
                // ones, is accepted as long as it differs from the current one.
                if (Inner.Type!= value)
                {
                    NotifyPropertyChanging("Type");
                    Inner.Type= value;
                    NotifyPropertyChanged("Type");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string AllocationMemo
        {
            get { return Inner.AllocationMemo;}
            set
            {
                // String inequality compares contents ordinally, so a different string instance
                // with the same text is skipped. Null and an empty string count as different and
                // trigger notifications.
                if (Inner.AllocationMemo!= value)
                {
                    NotifyPropertyChanging("AllocationMemo");
                    Inner.AllocationMemo= value;
                    NotifyPropertyChanged("AllocationMemo");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual short State
        {
            get { return Inner.State;}
            set
            {
                // State and PreviousState are independent properties here. Setting State does not
                // copy the old value into PreviousState, so a caller that wants that history must
                // set both.
                if (Inner.State!= value)
                {
                    NotifyPropertyChanging("State");
                    Inner.State= value;
                    NotifyPropertyChanged("State");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual short? PreviousState
        {
            get { return Inner.PreviousState;}
            set
            {
                if (Inner.PreviousState!= value)
                {
                    NotifyPropertyChanging("PreviousState");
                    Inner.PreviousState= value;
                    NotifyPropertyChanged("PreviousState");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual long? AccountID
        {
            get { return Inner.AccountID;}
            set
            {
                // Writing AccountID directly does not touch Account. The navigation property keeps
                // the old object even when the two no longer agree.
                if (Inner.AccountID!= value)
                {
                    NotifyPropertyChanging("AccountID");
                    Inner.AccountID= value;
                    NotifyPropertyChanged("AccountID");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual long? JournalID
        {
            get { return Inner.JournalID;}
            set
            {
                if (Inner.JournalID!= value)
                {
                    NotifyPropertyChanging("JournalID");
                    Inner.JournalID= value;
                    NotifyPropertyChanged("JournalID");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string Reason
        {
            get { return Inner.Reason;}
            set
            {
                if (Inner.Reason!= value)
                {
                    NotifyPropertyChanging("Reason");
                    Inner.Reason= value;
                    NotifyPropertyChanged("Reason");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string Memo
        {
            get { return Inner.Memo;}
            set
            {
                if (Inner.Memo!= value)
                {
                    NotifyPropertyChanging("Memo");
                    Inner.Memo= value;
                    NotifyPropertyChanged("Memo");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual decimal Amount
        {
            get { return Inner.Amount;}
            set
            {
                // Decimal equality ignores scale. For example, assigning 1.00m over a stored 1.0m
                // counts as no change, so the stored value keeps its scale of one decimal place.
                if (Inner.Amount!= value)
                {
                    NotifyPropertyChanging("Amount");
                    Inner.Amount= value;
                    NotifyPropertyChanged("Amount");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual long? TransactionID
        {
            get { return Inner.TransactionID;}
            set
            {
                if (Inner.TransactionID!= value)
                {
                    NotifyPropertyChanging("TransactionID");
                    Inner.TransactionID= value;
                    NotifyPropertyChanged("TransactionID");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string OtherEntityName
        {
            get { return Inner.OtherEntityName;}
            set
            {
                if (Inner.OtherEntityName!= value)
                {
                    NotifyPropertyChanging("OtherEntityName");
                    Inner.OtherEntityName= value;
                    NotifyPropertyChanged("OtherEntityName");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string OtherEntityAddress
        {
            get { return Inner.OtherEntityAddress;}
            set
            {
                if (Inner.OtherEntityAddress!= value)
                {
                    NotifyPropertyChanging("OtherEntityAddress");
                    Inner.OtherEntityAddress= value;
                    NotifyPropertyChanged("OtherEntityAddress");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual long? OtherEntityID
        {
            get { return Inner.OtherEntityID;}
            set
            {
                if (Inner.OtherEntityID!= value)
                {
                    NotifyPropertyChanging("OtherEntityID");
                    Inner.OtherEntityID= value;
                    NotifyPropertyChanged("OtherEntityID");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual bool IsProtected
        {
            get { return Inner.IsProtected;}
            set
            {
                if (Inner.IsProtected!= value)
                {
                    NotifyPropertyChanging("IsProtected");
                    Inner.IsProtected= value;
                    NotifyPropertyChanged("IsProtected");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual long? LodgedByEmployeeID
        {
            get { return Inner.LodgedByEmployeeID;}
            set
            {
                if (Inner.LodgedByEmployeeID!= value)
                {
                    NotifyPropertyChanging("LodgedByEmployeeID");
                    Inner.LodgedByEmployeeID= value;
                    NotifyPropertyChanged("LodgedByEmployeeID");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual long PaymentID
        {
            // PaymentID is a non-nullable long, unlike most other IDs here. The Payment setter
            // below stores 0 in it when the payment is cleared.
            get { return Inner.PaymentID;}
            set
            {
                if (Inner.PaymentID!= value)
                {
                    NotifyPropertyChanging("PaymentID");
                    Inner.PaymentID= value;
                    NotifyPropertyChanged("PaymentID");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual long? ProcessedByEmployeeID
        {
            get { return Inner.ProcessedByEmployeeID;}
            set
            {
                if (Inner.ProcessedByEmployeeID!= value)
                {
                    NotifyPropertyChanging("ProcessedByEmployeeID");
                    Inner.ProcessedByEmployeeID= value;
                    NotifyPropertyChanged("ProcessedByEmployeeID");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual byte[] Timestamp
        {
            get { return Inner.Timestamp;}
            set
            {
                // Arrays compare by reference. Assigning a new array with the same bytes notifies,
                // while changing bytes inside the current array bypasses this setter and raises
                // nothing.
                if (Inner.Timestamp!= value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp= value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual DateTime CreatedOn
        {
            get { return Inner.CreatedOn;}
            set
            {
                // None of the setters here update CreatedOn, LastUpdatedOn or their By fields on
                // their own. These audit values change only when assigned directly.
                if (Inner.CreatedOn!= value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn= value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string CreatedBy
        {
            get { return Inner.CreatedBy;}
            set
            {
                if (Inner.CreatedBy!= value)
                {
                    NotifyPropertyChanging("CreatedBy");
                    Inner.CreatedBy= value;
                    NotifyPropertyChanged("CreatedBy");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual DateTime LastUpdatedOn
        {
            get { return Inner.LastUpdatedOn;}
            set
            {
                if (Inner.LastUpdatedOn!= value)
                {
                    NotifyPropertyChanging("LastUpdatedOn");
                    Inner.LastUpdatedOn= value;
                    NotifyPropertyChanged("LastUpdatedOn");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string LastUpdatedBy
        {
            get { return Inner.LastUpdatedBy;}
            set
            {
                if (Inner.LastUpdatedBy!= value)
                {
                    NotifyPropertyChanging("LastUpdatedBy");
                    Inner.LastUpdatedBy= value;
                    NotifyPropertyChanged("LastUpdatedBy");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual Guid UniqueID
        {
            get { return Inner.UniqueID;}
            set
            {
                if (Inner.UniqueID!= value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID= value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string StorageID
        {
            get { return Inner.StorageID;}
            set
            {
                if (Inner.StorageID!= value)
                {
                    NotifyPropertyChanging("StorageID");
                    Inner.StorageID= value;
                    NotifyPropertyChanged("StorageID");
                }
            }
        }

        /// <summary>
        /// Unlike the scalars, these navigation properties carry no DataMember. They travel only
        /// through their ID properties when this object is serialized with DataContract.
        /// </summary>
        [XmlIgnore]
        public virtual Account Account
        {
            get { return Inner.Account; }
            set
            {
                // For a class without an overloaded != operator, this is an identity check.
                // Assigning a different instance that represents the same account still counts as
                // a change.
                if (Inner.Account != value)
                {
                    NotifyPropertyChanging("Account");
                    Inner.Account = value;
                    // The foreign key follows the object. For example, assigning an account whose
                    // AccountID is 42 stores 42 in Inner.AccountID, and assigning null stores
                    // null.
                    Inner.AccountID = value == null ? null : value.AccountID;
                    // Only "Account" is announced. The AccountID change from the previous step is
                    // written to Inner directly, so listeners watching AccountID get no
                    // notification. The same holds for every navigation setter below.
                    NotifyPropertyChanged("Account");
                }
            }
        }

        [XmlIgnore]
        public virtual Journal Journal
        {
            get { return Inner.Journal; }
            set
            {
                if (Inner.Journal != value)
                {
                    NotifyPropertyChanging("Journal");
                    Inner.Journal = value;
                    Inner.JournalID = value == null ? null : value.JournalID;
                    NotifyPropertyChanged("Journal");
                }
            }
        }

        [XmlIgnore]
        public virtual Employee LodgedBy
        {
            get { return Inner.LodgedBy; }
            set
            {
                if (Inner.LodgedBy != value)
                {
                    NotifyPropertyChanging("LodgedBy");
                    Inner.LodgedBy = value;
                    // LodgedBy, ProcessedBy and ReceivedBy all hold an Employee, but each one
                    // writes its own ID property. Setting one never changes the other two.
                    Inner.LodgedByEmployeeID = value == null ? null : value.EmployeeID;
                    NotifyPropertyChanged("LodgedBy");
                }
            }
        }

        [XmlIgnore]
        public virtual Matter Matter
        {
            get { return Inner.Matter; }
            set
            {
                if (Inner.Matter != value)
                {
                    NotifyPropertyChanging("Matter");
                    Inner.Matter = value;
                    Inner.MatterID = value == null ? null : value.MatterID;
                    NotifyPropertyChanged("Matter");
                }
            }
        }

        [XmlIgnore]
        public virtual Entity OtherEntity
        {
            get { return Inner.OtherEntity; }
            set
            {
                if (Inner.OtherEntity != value)
                {
                    NotifyPropertyChanging("OtherEntity");
                    Inner.OtherEntity = value;
                    // The key is taken from EntityID into OtherEntityID. OtherEntityName and
                    // OtherEntityAddress are separate stored strings and are not refreshed from
                    // the assigned entity.
                    Inner.OtherEntityID = value == null ? null : value.EntityID;
                    NotifyPropertyChanged("OtherEntity");
                }
            }
        }

        [XmlIgnore]
        public virtual Payment Payment
        {
            get { return Inner.Payment; }
            set
            {
                if (Inner.Payment != value)
                {
                    NotifyPropertyChanging("Payment");
                    Inner.Payment = value;
                    // PaymentID cannot hold null, so clearing Payment stores 0 as the key. Setting
                    // Payment to an object whose PaymentID is 7 stores 7.
                    Inner.PaymentID = value == null ? 0 : value.PaymentID;
                    NotifyPropertyChanged("Payment");
                }
            }
        }

        [XmlIgnore]
        public virtual Employee ProcessedBy
        {
            get { return Inner.ProcessedBy; }
            set
            {
                if (Inner.ProcessedBy != value)
                {
                    NotifyPropertyChanging("ProcessedBy");
                    Inner.ProcessedBy = value;
                    Inner.ProcessedByEmployeeID = value == null ? null : value.EmployeeID;
                    NotifyPropertyChanged("ProcessedBy");
                }
            }
        }

        [XmlIgnore]
        public virtual Employee ReceivedBy
        {
            get { return Inner.ReceivedBy; }
            set
            {
                if (Inner.ReceivedBy != value)
                {
                    NotifyPropertyChanging("ReceivedBy");
                    Inner.ReceivedBy = value;
                    Inner.ReceivedByEmployeeID = value == null ? null : value.EmployeeID;
                    NotifyPropertyChanged("ReceivedBy");
                }
            }
        }

        [XmlIgnore]
        public virtual Transaction Transaction
        {
            get { return Inner.Transaction; }
            set
            {
                if (Inner.Transaction != value)
                {
                    NotifyPropertyChanging("Transaction");
                    Inner.Transaction = value;
                    Inner.TransactionID = value == null ? null : value.TransactionID;
                    NotifyPropertyChanged("Transaction");
                }
            }
        }

        [XmlIgnore]
        public virtual ObservableSet<UnallocatedEntry> UnallocatedEntries
        {
            get { return Inner.UnallocatedEntries; }
            set
            {
                // This guard compares set references, so it reacts only when a different set
                // object is assigned. Adding or removing items in the current set does not go
                // through this setter and raises nothing from it.
                if (Inner.UnallocatedEntries != value)
                {
                    NotifyPropertyChanging("UnallocatedEntries");
                    // There is no ID to keep in step here: only the set reference on Inner is
                    // replaced, and the previous set is no longer reachable through this property.
                    Inner.UnallocatedEntries = value;
                    NotifyPropertyChanged("UnallocatedEntries");
                }
            }
        }

    }
}
