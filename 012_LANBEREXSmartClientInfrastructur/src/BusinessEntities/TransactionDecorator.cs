/*
 * Wraps a Transaction so that every read and write of its fields and associations goes through
 * Inner. Each write that alters a value is bracketed by NotifyPropertyChanging before it and
 * NotifyPropertyChanged after it, so bound views and edit tracking can follow changes. Scalar
 * properties are data-contract members but are skipped by XmlSerializer, and association
 * properties are skipped by both serializers. Each setter first compares the incoming value with
 * the one on Inner and does nothing when they match, so a repeated assignment raises no
 * notifications. Setters for single related objects also copy that object's key into the matching
 * ID field on Inner.
 */
using System;
using System.ComponentModel;
using LANBEREX.Infrastructure.Domain;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
  /// <summary>
  /// Data contracts are opt-in, so DataContractSerializer writes only the members marked
  /// DataMember. The association properties below lack that attribute and are left out of this
  /// serialization.
  /// </summary>
  [DataContract]
  public class TransactionDecorator : Decorator<Transaction>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
  {
    /// <summary>
    /// Passes the wrapped Transaction to the base type. Every property below reads and writes
    /// through Inner, so Inner holds the state and this class declares no fields of its own.
    /// </summary>
    public TransactionDecorator(Transaction inner) : base(inner) { }

    /// <summary>
    /// DataMember puts the value in the data contract, while XmlIgnore keeps XmlSerializer from
    /// writing it. Every scalar property below carries the same pair of attributes.
    /// </summary>
    [DataMember]
    [XmlIgnore]
    public virtual long TransactionID
    {
      get { return Inner.TransactionID; }
      // Every setter follows this pattern: compare with the current value on Inner, and only when
      // they differ call NotifyPropertyChanging, write the value, then call NotifyPropertyChanged.
      // The property name is passed as a literal, so it must be updated if the property is
      // renamed.
      set
      {
        if (Inner.TransactionID != value)
        {
          // The changing call runs while Inner still holds the old value, so a handler that reads
          // TransactionID at that point sees the previous number. The changed call comes after the
          // write, so its handlers see the new one.
          NotifyPropertyChanging("TransactionID");
          Inner.TransactionID = value;
          NotifyPropertyChanged("TransactionID");
        }
      }
    }

    [DataMember]
    [XmlIgnore]
    public virtual long JournalID
    {
      get { return Inner.JournalID; }
      set
      {
        if (Inner.JournalID != value)
        {
          NotifyPropertyChanging("JournalID");
          Inner.JournalID = value;
          NotifyPropertyChanged("JournalID");
        }
      }
    }

    [DataMember]
    [XmlIgnore]
    public virtual string ReferenceNumber
    {
      get { return Inner.ReferenceNumber; }
      set
      {
        // String != compares contents, so assigning a different string instance with the same
        // characters writes nothing and raises nothing. Null and an empty string count as
        // different.
        if (Inner.ReferenceNumber != value)
        {
          NotifyPropertyChanging("ReferenceNumber");
          Inner.ReferenceNumber = value;
          NotifyPropertyChanged("ReferenceNumber");
        }
      }
    }

    [DataMember]
    [XmlIgnore]
    public virtual decimal Amount
    {
      get { return Inner.Amount; }
      set
      {
        // Decimal comparison ignores scale. With Amount at 1.0m, assigning 1.00m compares equal,
        // so the stored value keeps its original scale and no notification fires.
        if (Inner.Amount != value)
        {
          NotifyPropertyChanging("Amount");
          Inner.Amount = value;
          NotifyPropertyChanged("Amount");
        }
      }
    }

    [DataMember]
    [XmlIgnore]
    public virtual bool IsReversal
    {
      get { return Inner.IsReversal; }
      set
      {
        if (Inner.IsReversal != value)
        {
          NotifyPropertyChanging("IsReversal");
          Inner.IsReversal = value;
          NotifyPropertyChanged("IsReversal");
        }
      }
    }

    [DataMember]
    [XmlIgnore]
    public virtual short TransactionType
    {
      get { return Inner.TransactionType; }
      set
      {
        if (Inner.TransactionType != value)
        {
          NotifyPropertyChanging("TransactionType");
          Inner.TransactionType = value;
          NotifyPropertyChanged("TransactionType");
        }
      }
    }

    [DataMember]
    [XmlIgnore]
    public virtual DateTime TransactionDate
    {
      get { return Inner.TransactionDate; }
      set
      {
        // DateTime equality compares ticks only. A value that differs only in Kind, such as Local
        // versus Utc with the same ticks, is treated as unchanged and is not stored.
        if (Inner.TransactionDate != value)
        {
          NotifyPropertyChanging("TransactionDate");
          Inner.TransactionDate = value;
          NotifyPropertyChanged("TransactionDate");
        }
      }
    }

    [DataMember]
    [XmlIgnore]
    public virtual DateTime OriginalDate
    {
      get { return Inner.OriginalDate; }
      set
      {
        if (Inner.OriginalDate != value)
        {
          NotifyPropertyChanging("OriginalDate");
          Inner.OriginalDate = value;
          NotifyPropertyChanged("OriginalDate");
        }
      }
    }

    [DataMember]
    [XmlIgnore]
    public virtual long? OtherEntityID
    {
      get { return Inner.OtherEntityID; }
      set
      {
        // Comparison on long? is lifted: null against null is equal, and null against any number
        // differs. So clearing an ID that is already null raises nothing, while going from null to
        // 0 is a change.
        if (Inner.OtherEntityID != value)
        {
          NotifyPropertyChanging("OtherEntityID");
          Inner.OtherEntityID = value;
          NotifyPropertyChanged("OtherEntityID");
        }
      }
    }

    [DataMember]
    [XmlIgnore]
    public virtual string OtherEntityName
    {
      get { return Inner.OtherEntityName; }
      set
      {
        if (Inner.OtherEntityName != value)
        {
          NotifyPropertyChanging("OtherEntityName");
          Inner.OtherEntityName = value;
          NotifyPropertyChanged("OtherEntityName");
        }
      }
    }

    [DataMember]
    [XmlIgnore]
    public virtual string OtherEntityAddress
    {
      get { return Inner.OtherEntityAddress; }
      set
      {
        if (Inner.OtherEntityAddress != value)
        {
          NotifyPropertyChanging("OtherEntityAddress");
          Inner.OtherEntityAddress = value;
          NotifyPropertyChanged("OtherEntityAddress");
        }
      }
    }

    [DataMember]
    [XmlIgnore]
    public virtual string Description
    {
      get { return Inner.Description; }
      set
      {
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
    public virtual string AuthorisedBy
    {
      get { return Inner.AuthorisedBy; }
      set
      {
        if (Inner.AuthorisedBy != value)
        {
          NotifyPropertyChanging("AuthorisedBy");
          Inner.AuthorisedBy = value;
          NotifyPropertyChanged("AuthorisedBy");
        }
      }
    }

    [DataMember]
    [XmlIgnore]
    public virtual DateTime CreatedOn
    {
      get { return Inner.CreatedOn; }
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
      get { return Inner.CreatedBy; }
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
    public virtual DateTime LastUpdatedOn
    {
      get { return Inner.LastUpdatedOn; }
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
      get { return Inner.LastUpdatedBy; }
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
      get { return Inner.Timestamp; }
      set
      {
        // Arrays are compared by reference. Assigning a new array with the same bytes still counts
        // as a change and raises both notifications, while altering bytes inside the current array
        // never passes through this setter.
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
    public virtual string Memo
    {
      get { return Inner.Memo; }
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
    public virtual long? DivisionID
    {
      get { return Inner.DivisionID; }
      set
      {
        if (Inner.DivisionID != value)
        {
          NotifyPropertyChanging("DivisionID");
          Inner.DivisionID = value;
          NotifyPropertyChanged("DivisionID");
        }
      }
    }

    [DataMember]
    [XmlIgnore]
    public virtual long? AccountID
    {
      get { return Inner.AccountID; }
      set
      {
        if (Inner.AccountID != value)
        {
          NotifyPropertyChanging("AccountID");
          Inner.AccountID = value;
          NotifyPropertyChanged("AccountID");
        }
      }
    }

    [DataMember]
    [XmlIgnore]
    public virtual long? ReversesID
    {
      get { return Inner.ReversesID; }
      set
      {
        if (Inner.ReversesID != value)
        {
          NotifyPropertyChanging("ReversesID");
          Inner.ReversesID = value;
          NotifyPropertyChanged("ReversesID");
        }
      }
    }

    [DataMember]
    [XmlIgnore]
    public virtual long? PaymentID
    {
      get { return Inner.PaymentID; }
      set
      {
        if (Inner.PaymentID != value)
        {
          NotifyPropertyChanging("PaymentID");
          Inner.PaymentID = value;
          NotifyPropertyChanged("PaymentID");
        }
      }
    }

    [DataMember]
    [XmlIgnore]
    public virtual Guid UniqueID
    {
      get { return Inner.UniqueID; }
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
    public virtual string LabelIDs
    {
      get { return Inner.LabelIDs; }
      set
      {
        if (Inner.LabelIDs != value)
        {
          NotifyPropertyChanging("LabelIDs");
          Inner.LabelIDs = value;
          NotifyPropertyChanged("LabelIDs");
        }
      }
    }

    [DataMember]
    [XmlIgnore]
    public virtual string StorageID
    {
      get { return Inner.StorageID; }
      set
      {
        if (Inner.StorageID != value)
        {
          NotifyPropertyChanging("StorageID");
          Inner.StorageID = value;
          NotifyPropertyChanged("StorageID");
        }
      }
    }

    [DataMember]
    [XmlIgnore]
    public virtual long CrossJournalID
    {
      get { return Inner.CrossJournalID; }
      set
      {
        if (Inner.CrossJournalID != value)
        {
          // Unlike JournalID, no association setter in this class writes this value, so it changes
          // only through this property or directly on Inner.
          NotifyPropertyChanging("CrossJournalID");
          Inner.CrossJournalID = value;
          NotifyPropertyChanged("CrossJournalID");
        }
      }
    }

    #region Associations

    /// <summary>
    /// Association properties carry only XmlIgnore and no DataMember, so neither serializer writes
    /// them. Collection setters compare with ReferenceEquals, so replacing a set with a different
    /// instance that holds the same items still notifies. Adding items to the existing set does not
    /// pass through these setters.
    /// </summary>
    [XmlIgnore]
    public virtual ObservableSet<AccountingEntry> AccountingEntries
    {
      get { return Inner.AccountingEntries; }
      set
      {
        if (!ReferenceEquals(Inner.AccountingEntries, value))
        {
          NotifyPropertyChanging("AccountingEntries");
          Inner.AccountingEntries = value;
          NotifyPropertyChanged("AccountingEntries");
        }
      }
    }

    [XmlIgnore]
    public virtual ObservableSet<ChequeRequisition> ChequeRequisitions
    {
      get { return Inner.ChequeRequisitions; }
      set
      {
        if (!ReferenceEquals(Inner.ChequeRequisitions, value))
        {
          NotifyPropertyChanging("ChequeRequisitions");
          Inner.ChequeRequisitions = value;
          NotifyPropertyChanged("ChequeRequisitions");
        }
      }
    }

    [XmlIgnore]
    public virtual ObservableSet<DepositSlip> DepositSlips
    {
      get { return Inner.DepositSlips; }
      set
      {
        if (!ReferenceEquals(Inner.DepositSlips, value))
        {
          NotifyPropertyChanging("DepositSlips");
          Inner.DepositSlips = value;
          NotifyPropertyChanged("DepositSlips");
        }
      }
    }

    [XmlIgnore]
    public virtual ObservableSet<DisbursementSet> DisbursementSets
    {
      get { return Inner.DisbursementSets; }
      set
      {
        if (!ReferenceEquals(Inner.DisbursementSets, value))
        {
          NotifyPropertyChanging("DisbursementSets");
          Inner.DisbursementSets = value;
          NotifyPropertyChanged("DisbursementSets");
        }
      }
    }

    [XmlIgnore]
    public virtual ObservableSet<Invoice> Invoices
    {
      get { return Inner.Invoices; }
      set
      {
        if (!ReferenceEquals(Inner.Invoices, value))
        {
          NotifyPropertyChanging("Invoices");
          Inner.Invoices = value;
          NotifyPropertyChanged("Invoices");
        }
      }
    }

    [XmlIgnore]
    public virtual Journal Journal
    {
      get { return Inner.Journal; }
      set
      {
        if (!ReferenceEquals(Inner.Journal, value))
        {
          NotifyPropertyChanging("Journal");
          Inner.Journal = value;
          // Keeps the foreign key in step with the object: a null Journal sets JournalID to 0,
          // otherwise it copies value.JournalID. This write goes to Inner directly, so the only
          // name passed to the notifications is Journal, not JournalID.
          Inner.JournalID = value == null ? 0 : value.JournalID;
          NotifyPropertyChanged("Journal");
        }
      }
    }

    [XmlIgnore]
    public virtual ObservableSet<JournalEntry> JournalEntries
    {
      get { return Inner.JournalEntries; }
      set
      {
        if (!ReferenceEquals(Inner.JournalEntries, value))
        {
          NotifyPropertyChanging("JournalEntries");
          Inner.JournalEntries = value;
          NotifyPropertyChanged("JournalEntries");
        }
      }
    }

    [XmlIgnore]
    public virtual ObservableSet<LedgerEntry> LedgerEntries
    {
      get { return Inner.LedgerEntries; }
      set
      {
        if (!ReferenceEquals(Inner.LedgerEntries, value))
        {
          NotifyPropertyChanging("LedgerEntries");
          Inner.LedgerEntries = value;
          NotifyPropertyChanged("LedgerEntries");
        }
      }
    }

    [XmlIgnore]
    public virtual ObservableSet<Lodgement> Lodgements
    {
      get { return Inner.Lodgements; }
      set
      {
        if (!ReferenceEquals(Inner.Lodgements, value))
        {
          NotifyPropertyChanging("Lodgements");
          Inner.Lodgements = value;
          NotifyPropertyChanged("Lodgements");
        }
      }
    }

    [XmlIgnore]
    public virtual Entity OtherEntity
    {
      get { return Inner.OtherEntity; }
      set
      {
        if (!ReferenceEquals(Inner.OtherEntity, value))
        {
          NotifyPropertyChanging("OtherEntity");
          Inner.OtherEntity = value;
          // OtherEntityID is nullable, so clearing OtherEntity sets the ID to null rather than 0.
          // Assigning an entity whose EntityID is 7 sets it to 7.
          Inner.OtherEntityID = value == null ? null : new long?(value.EntityID);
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
        if (!ReferenceEquals(Inner.Payment, value))
        {
          NotifyPropertyChanging("Payment");
          Inner.Payment = value;
          // Works like the OtherEntity setter: null maps to null, and otherwise PaymentID is taken
          // from the assigned Payment.
          Inner.PaymentID = value == null ? null : new long?(value.PaymentID);
          NotifyPropertyChanged("Payment");
        }
      }
    }

    /// <summary>
    /// This set holds Transaction objects rather than decorators. It is replaced only when a
    /// different set instance is assigned.
    /// </summary>
    [XmlIgnore]
    public virtual ObservableSet<Transaction> ReversedBy
    {
      get { return Inner.ReversedBy; }
      set
      {
        if (!ReferenceEquals(Inner.ReversedBy, value))
        {
          NotifyPropertyChanging("ReversedBy");
          Inner.ReversedBy = value;
          NotifyPropertyChanged("ReversedBy");
        }
      }
    }

    [XmlIgnore]
    public virtual Transaction Reverses
    {
      get { return Inner.Reverses; }
      set
      {
        if (!ReferenceEquals(Inner.Reverses, value))
        {
          NotifyPropertyChanging("Reverses");
          Inner.Reverses = value;
          // Links the reversal key. Assigning a transaction whose TransactionID is 42 sets
          // ReversesID to 42, and assigning null sets it to null. The key is read at assignment
          // time, so a later change to that transaction's ID is not copied here.
          Inner.ReversesID = value == null ? null : new long?(value.TransactionID);
          NotifyPropertyChanged("Reverses");
        }
      }
    }

    [XmlIgnore]
    public virtual ObservableSet<TransactionLabel> TransactionLabels
    {
      get { return Inner.TransactionLabels; }
      set
      {
        if (!ReferenceEquals(Inner.TransactionLabels, value))
        {
          NotifyPropertyChanging("TransactionLabels");
          Inner.TransactionLabels = value;
          NotifyPropertyChanged("TransactionLabels");
        }
      }
    }

    [XmlIgnore]
    public virtual ObservableSet<UnallocatedEntry> UnallocatedEntries
    {
      get { return Inner.UnallocatedEntries; }
      set
      {
        if (!ReferenceEquals(Inner.UnallocatedEntries, value))
        {
          NotifyPropertyChanging("UnallocatedEntries");
          Inner.UnallocatedEntries = value;
          NotifyPropertyChanged("UnallocatedEntries");
        }
      }
    }

    #endregion

  }
}
