/*
 * Wraps an InvoiceInstalmentPlan and exposes its fields as change-notifying properties that read
 * and write the wrapped object through Inner. Each setter does nothing when the new value equals
 * the stored one. Otherwise it raises the changing notification, writes Inner, and raises the
 * changed notification, in that order. The scalar fields are data contract members and every
 * property is hidden from XmlSerializer. The Invoice reference is not a data member, and setting
 * it also rewrites the stored InvoiceID.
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
  public class InvoiceInstalmentPlanDecorator
    : Decorator<InvoiceInstalmentPlan>, INotifyPropertyChanging,INotifyPropertyChanged,IEditableObject
  {
    /// <summary>
    /// The properties here keep no state of their own, so two decorators over the same plan see
    /// each other's writes, but only the one written through raises events.
    /// </summary>
    public InvoiceInstalmentPlanDecorator ( InvoiceInstalmentPlan inner )
      : base( inner ) { }

   
    [XmlIgnore]
    [DataMember]
    public virtual long InvoiceInstalmentPlanID
    {
      get { return Inner.InvoiceInstalmentPlanID; }
      set
      {
        // Equality short-circuit: assigning the current ID, say 15 over 15, leaves Inner alone and
        // raises no events.
        if ( !( Inner.InvoiceInstalmentPlanID==value ) )
        {
          this.NotifyPropertyChanging( "InvoiceInstalmentPlanID" );
          Inner.InvoiceInstalmentPlanID = value;
            this.NotifyPropertyChanged( "InvoiceInstalmentPlanID" );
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
    public virtual decimal TotalAmount
    {
      get { return Inner.TotalAmount; }
      set
      {
        // Numeric decimal equality: 300m and 300.00m compare equal, so changing only the scale
        // raises nothing and Inner keeps its old representation.
        if ( !( Inner.TotalAmount==value ) )
        {
          this.NotifyPropertyChanging( "TotalAmount" );
          Inner.TotalAmount = value;
            this.NotifyPropertyChanged( "TotalAmount" );
        }
      }
    }

  
    [XmlIgnore]
    [DataMember]
    public virtual decimal InstalmentAmount
    {
      get { return Inner.InstalmentAmount; }
      set
      {
        // Setters are independent: changing InstalmentAmount does not recompute TotalAmount,
        // FinalPaymentAmount or InstalmentNumber, so callers must set each affected value
        // themselves.
        if ( !( Inner.InstalmentAmount==value ) )
        {
          this.NotifyPropertyChanging( "InstalmentAmount" );
          Inner.InstalmentAmount = value;
            this.NotifyPropertyChanged( "InstalmentAmount" );
        }
      }
    }

  
    [XmlIgnore]
    [DataMember]
    public virtual decimal FinalPaymentAmount
    {
      get { return Inner.FinalPaymentAmount; }
      set
      {
        if ( !( Inner.FinalPaymentAmount==value ) )
        {
          this.NotifyPropertyChanging( "FinalPaymentAmount" );
          Inner.FinalPaymentAmount = value;
            this.NotifyPropertyChanged( "FinalPaymentAmount" );
        }
      }
    }

  
    [XmlIgnore]
    [DataMember]
    public virtual int InstalmentNumber
    {
      get { return Inner.InstalmentNumber; }
      set
      {
        // Any int is accepted here, including zero or a negative count; no range check happens
        // before the write.
        if ( !( Inner.InstalmentNumber==value ) )
        {
          this.NotifyPropertyChanging( "InstalmentNumber" );
          Inner.InstalmentNumber = value;
            this.NotifyPropertyChanged( "InstalmentNumber" );
        }
      }
    }

  
    [XmlIgnore]
    [DataMember]
    public virtual DateTime StartDate
    {
      get { return Inner.StartDate; }
      set
      {
        // DateTime equality compares ticks only, so a StartDate differing from the stored one only
        // in Kind is treated as unchanged and not written.
        if ( !( Inner.StartDate==value ) )
        {
          this.NotifyPropertyChanging( "StartDate" );
          Inner.StartDate = value;
            this.NotifyPropertyChanged( "StartDate" );
        }
      }
    }

  
    [XmlIgnore]
    [DataMember]
    public virtual int DaysBetween
    {
      get { return Inner.DaysBetween; }
      set
      {
        // Like InstalmentNumber, any int passes through unchecked, including zero or negative
        // spacing.
        if ( !( Inner.DaysBetween==value ) )
        {
          this.NotifyPropertyChanging( "DaysBetween" );
          Inner.DaysBetween = value;
            this.NotifyPropertyChanged( "DaysBetween" );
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
        // Arrays compare by reference: a fresh array with identical bytes still triggers both
        // events, and edits made inside the stored array trigger none.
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
        // Strings compare by contents, so an equal string from a different instance is skipped.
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
        // Guid compares by value, so assigning a copy of the current identifier raises nothing.
        if ( !( Inner.UniqueID==value ) )
        {
          this.NotifyPropertyChanging( "UniqueID" );
          Inner.UniqueID = value;
            this.NotifyPropertyChanged( "UniqueID" );
        }
      }
    }

    /// <summary>
    /// Left out of the data contract, so serialized plans carry the invoice link only through
    /// InvoiceID.
    /// </summary>
    [XmlIgnore]
    public virtual Invoice Invoice
    {
      get { return Inner.Invoice; }
      set
      {
        // Reference comparison: another Invoice object with the same InvoiceID still counts as a
        // change.
        if ( !ReferenceEquals( Inner.Invoice, value) )
        {
          this.NotifyPropertyChanging( "Invoice" );
          Inner.Invoice = value;
          // Writes Inner directly, so InvoiceID follows the reference without InvoiceID events; an
          // invoice with InvoiceID 9 stores 9, and null stores 0.
          Inner.InvoiceID = value == null ? 0 : value.InvoiceID;
            this.NotifyPropertyChanged( "Invoice" );
        }
      }
    }
  }

}
