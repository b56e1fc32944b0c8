/*
 * Wraps an InvoiceAllocation so that every property read goes straight to the wrapped object, and
 * every write first checks for a change before it reaches that object. Each setter compares the
 * incoming value with the one stored on Inner. Only when they differ does it raise the changing
 * notification, write Inner, then raise the changed notification, so handlers of the first still
 * read the old value through the getter. The scalar properties are data contract members while
 * Invoice and LedgerEntry are not, so data contract serialization carries those relations only as
 * IDs. XmlIgnore keeps every property out of XmlSerializer output.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

using System.Runtime.Serialization;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{

  [DataContract]
  public class InvoiceAllocationDecorator
    : Decorator<InvoiceAllocation>, INotifyPropertyChanging,INotifyPropertyChanged,IEditableObject
  {
    /// <summary>
    /// The wrapped allocation goes to the base decorator, and all properties below read and write
    /// it through Inner, so code that changes that object directly raises none of these
    /// notifications.
    /// </summary>
    public InvoiceAllocationDecorator ( InvoiceAllocation inner )
      : base( inner ) { }

   
    [XmlIgnore]
    [DataMember]
    public virtual long AllocationID
    {
      get { return Inner.AllocationID; }
      set
      {
        // Equal values return early with no events: setting AllocationID from 42 to 42 raises
        // nothing and leaves Inner untouched.
        if ( !( Inner.AllocationID==value ) )
        {
          this.NotifyPropertyChanging( "AllocationID" );
          Inner.AllocationID = value;
            this.NotifyPropertyChanged( "AllocationID" );
        }
      }
    }

  
    [XmlIgnore]
    [DataMember]
    public virtual long LedgerEntryID
    {
      get { return Inner.LedgerEntryID; }
      set
      {
        if ( !( Inner.LedgerEntryID==value ) )
        {
          this.NotifyPropertyChanging( "LedgerEntryID" );
          Inner.LedgerEntryID = value;
            this.NotifyPropertyChanged( "LedgerEntryID" );
        }
      }
    }

  
    [XmlIgnore]
    [DataMember]
    public virtual long InvoiceID
    {
      get { return Inner.InvoiceID; }
      set
      {
        if ( !( Inner.InvoiceID==value ) )
        {
          this.NotifyPropertyChanging( "InvoiceID" );
          Inner.InvoiceID = value;
            this.NotifyPropertyChanged( "InvoiceID" );
        }
      }
    }

  
    [XmlIgnore]
    [DataMember]
    public virtual short AllocationType
    {
      get { return Inner.AllocationType; }
      set
      {
        if ( !( Inner.AllocationType==value ) )
        {
          this.NotifyPropertyChanging( "AllocationType" );
          Inner.AllocationType = value;
            this.NotifyPropertyChanged( "AllocationType" );
        }
      }
    }

  
    [XmlIgnore]
    [DataMember]
    public virtual short ItemType
    {
      get { return Inner.ItemType; }
      set
      {
        if ( !( Inner.ItemType==value ) )
        {
          this.NotifyPropertyChanging( "ItemType" );
          Inner.ItemType = value;
            this.NotifyPropertyChanged( "ItemType" );
        }
      }
    }

  
    [XmlIgnore]
    [DataMember]
    public virtual long? AccountID
    {
      get { return Inner.AccountID; }
      set
      {
        // Lifted nullable comparison: null over null counts as unchanged, while null over 0, or 0
        // over null, counts as a change and raises both events.
        if ( !( Inner.AccountID==value ) )
        {
          this.NotifyPropertyChanging( "AccountID" );
          Inner.AccountID = value;
            this.NotifyPropertyChanged( "AccountID" );
        }
      }
    }

  
    [XmlIgnore]
    [DataMember]
    public virtual decimal Amount
    {
      get { return Inner.Amount; }
      set
      {
        // Decimal equality ignores scale, so replacing 10.5m with 10.50m is treated as no change
        // and Inner keeps the 10.5m representation.
        if ( !( Inner.Amount==value ) )
        {
          this.NotifyPropertyChanging( "Amount" );
          Inner.Amount = value;
            this.NotifyPropertyChanged( "Amount" );
        }
      }
    }

  
    [XmlIgnore]
    [DataMember]
    public virtual decimal Tax
    {
      get { return Inner.Tax; }
      set
      {
        if ( !( Inner.Tax==value ) )
        {
          this.NotifyPropertyChanging( "Tax" );
          Inner.Tax = value;
            this.NotifyPropertyChanged( "Tax" );
        }
      }
    }

  
    [XmlIgnore]
    [DataMember]
    public virtual long TaxCode
    {
      get { return Inner.TaxCode; }
      set
      {
        if ( !( Inner.TaxCode==value ) )
        {
          this.NotifyPropertyChanging( "TaxCode" );
          Inner.TaxCode = value;
            this.NotifyPropertyChanged( "TaxCode" );
        }
      }
    }

  
    [XmlIgnore]
    [DataMember]
    public virtual byte[] Timestamp
    {
      get { return Inner.Timestamp; }
      set
      {
        // Arrays compare by reference, not contents: a new array holding the same bytes is still
        // written and raises both events, while changing the stored array in place raises none.
        if ( !( Inner.Timestamp==value ) )
        {
          this.NotifyPropertyChanging( "Timestamp" );
          Inner.Timestamp = value;
            this.NotifyPropertyChanged( "Timestamp" );
        }
      }
    }

  
    [XmlIgnore]
    [DataMember]
    public virtual DateTime CreatedOn
    {
      get { return Inner.CreatedOn; }
      set
      {
        // DateTime equality compares ticks only, so a value that differs from the stored one only
        // in Kind, such as Utc against Local at the same ticks, is not written.
        if ( !( Inner.CreatedOn==value ) )
        {
          this.NotifyPropertyChanging( "CreatedOn" );
          Inner.CreatedOn = value;
            this.NotifyPropertyChanged( "CreatedOn" );
        }
      }
    }

  
    [XmlIgnore]
    [DataMember]
    public virtual string CreatedBy
    {
      get { return Inner.CreatedBy; }
      set
      {
        // String equality compares contents, so an equal string from another instance is skipped
        // without events.
        if ( !( Inner.CreatedBy==value ) )
        {
          this.NotifyPropertyChanging( "CreatedBy" );
          Inner.CreatedBy = value;
            this.NotifyPropertyChanged( "CreatedBy" );
        }
      }
    }

  
    [XmlIgnore]
    [DataMember]
    public virtual DateTime LastUpdatedOn
    {
      get { return Inner.LastUpdatedOn; }
      set
      {
        if ( !( Inner.LastUpdatedOn==value ) )
        {
          this.NotifyPropertyChanging( "LastUpdatedOn" );
          Inner.LastUpdatedOn = value;
            this.NotifyPropertyChanged( "LastUpdatedOn" );
        }
      }
    }

  
    [XmlIgnore]
    [DataMember]
    public virtual string LastUpdatedBy
    {
      get { return Inner.LastUpdatedBy; }
      set
      {
        if ( !( Inner.LastUpdatedBy==value ) )
        {
          this.NotifyPropertyChanging( "LastUpdatedBy" );
          Inner.LastUpdatedBy = value;
            this.NotifyPropertyChanged( "LastUpdatedBy" );
        }
      }
    }

  
    [XmlIgnore]
    [DataMember]
    public virtual Guid UniqueID
    {
      get { return Inner.UniqueID; }
      set
      {
        if ( !( Inner.UniqueID==value ) )
        {
          this.NotifyPropertyChanging( "UniqueID" );
          Inner.UniqueID = value;
            this.NotifyPropertyChanged( "UniqueID" );
        }
      }
    }

  
    /// <summary>
    /// Not a DataMember, so data contract serialization carries this relation only through
    /// InvoiceID.
    /// </summary>
    [XmlIgnore]
    public virtual Invoice Invoice
    {
      get { return Inner.Invoice; }
      set
      {
        // Reference comparison: a different Invoice instance with the same InvoiceID still counts
        // as a change and is stored.
        if ( !ReferenceEquals( Inner.Invoice, value) )
        {
          this.NotifyPropertyChanging( "Invoice" );
          Inner.Invoice = value;
          // Keeps the key in step with the reference by writing Inner directly, so no InvoiceID
          // events are raised; an invoice whose InvoiceID is 7 sets it to 7, and null sets it to
          // 0. Setting InvoiceID alone does not change this reference.
          Inner.InvoiceID = value == null ? 0 : value.InvoiceID;
            this.NotifyPropertyChanged( "Invoice" );
        }
      }
    }

    [XmlIgnore]
    public virtual LedgerEntry LedgerEntry
    {
      get { return Inner.LedgerEntry; }
      set
      {
        if ( !ReferenceEquals( Inner.LedgerEntry, value) )
        {
          this.NotifyPropertyChanging( "LedgerEntry" );
          Inner.LedgerEntry = value;
          // Same pairing as Invoice: the LedgerEntryID on Inner follows the assigned entry, or
          // becomes 0 for null, without raising LedgerEntryID events.
          Inner.LedgerEntryID = value == null ? 0 : value.LedgerEntryID;
            this.NotifyPropertyChanged( "LedgerEntry" );
        }
      }
    }
  }

}
