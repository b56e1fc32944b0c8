/*
 * Wraps a TransactionLabel, which refers to one Label and one Transaction, and routes every read
 * and write through Inner. Each write that alters a value is bracketed by NotifyPropertyChanging
 * before it and NotifyPropertyChanged after it. Scalar properties are data-contract members
 * skipped by XmlSerializer. The two association properties are skipped by both serializers, and
 * when set they copy the related object's key into LabelID or TransactionID.
 */
using System;
using System.ComponentModel;
using LANBEREX.Infrastructure.Domain;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
  /// <summary>
  /// Only DataMember properties enter the data contract, so Label and Transaction are not
  /// serialized with this object.
  /// </summary>
  [DataContract]
  public class TransactionLabelDecorator : Decorator<TransactionLabel>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
  {
    /// <summary>
    /// All state lives in the wrapped TransactionLabel, and this class adds no fields.
    /// </summary>
    public TransactionLabelDecorator(TransactionLabel inner) : base(inner) { }

    [DataMember]
    [XmlIgnore]
    public virtual long TransactionLabelID
    {
      get { return Inner.TransactionLabelID; }
      set
      {
        // Setters skip equal values, so assigning the current ID raises nothing. Otherwise the
        // changing notification comes before the write and the changed notification after it.
        if (Inner.TransactionLabelID != value)
        {
          NotifyPropertyChanging("TransactionLabelID");
          Inner.TransactionLabelID = value;
          NotifyPropertyChanged("TransactionLabelID");
        }
      }
    }

    [DataMember]
    [XmlIgnore]
    public virtual long LabelID
    {
      get { return Inner.LabelID; }
      set
      {
        if (Inner.LabelID != value)
        {
          NotifyPropertyChanging("LabelID");
          Inner.LabelID = value;
          NotifyPropertyChanged("LabelID");
        }
      }
    }

    [DataMember]
    [XmlIgnore]
    public virtual long TransactionID
    {
      get { return Inner.TransactionID; }
      set
      {
        if (Inner.TransactionID != value)
        {
          NotifyPropertyChanging("TransactionID");
          Inner.TransactionID = value;
          NotifyPropertyChanged("TransactionID");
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
        // Arrays are compared by reference. A fresh array with identical bytes still notifies,
        // while editing bytes in place does not pass through this setter.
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

    #region Associations

    [XmlIgnore]
    public virtual Label Label
    {
      get { return Inner.Label; }
      set
      {
        // ReferenceEquals means that a different Label instance with the same LabelID still counts
        // as a change.
        if (!ReferenceEquals(Inner.Label, value))
        {
          NotifyPropertyChanging("Label");
          Inner.Label = value;
          // LabelID is not nullable, so a null Label sets it to 0, and a Label whose LabelID is 5
          // sets it to 5. Only the name Label is passed to the notifications for both writes.
          Inner.LabelID = value == null ? 0 : value.LabelID;
          NotifyPropertyChanged("Label");
        }
      }
    }

    [XmlIgnore]
    public virtual Transaction Transaction
    {
      get { return Inner.Transaction; }
      set
      {
        if (!ReferenceEquals(Inner.Transaction, value))
        {
          NotifyPropertyChanging("Transaction");
          Inner.Transaction = value;
          // Works like the Label setter: null gives a TransactionID of 0, and otherwise it takes
          // the assigned transaction's TransactionID as read at this moment. Later changes to that
          // ID are not copied here.
          Inner.TransactionID = value == null ? 0 : value.TransactionID;
          NotifyPropertyChanged("Transaction");
        }
      }
    }

    #endregion

  }
}
