/*
 * Wraps a work-item entry domain object and exposes each of its values as a virtual property that
 * reads from and writes to the wrapped object, adding change notification around every write. Each
 * setter compares the incoming value with the stored one and, only when they differ, raises the
 * changing event, stores the value, then raises the changed event. Setting an equal value does
 * nothing, so listeners see no events. Setters for the object references also copy the referenced
 * object's key into the matching ID property. Scalar values are opted into data-contract
 * serialization, while the references and collections are left out.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
  using LANBEREX.Infrastructure.Domain; 
  using System; 
  using System.ComponentModel; 
  using System.Runtime.Serialization; 
  using System.Xml.Serialization; 

  /// <summary>
  /// With DataContract on the class, the data-contract serializer writes only members marked
  /// DataMember. The XmlIgnore on every property keeps all of them out of XmlSerializer output, so
  /// neither serializer writes the navigation properties further down.
  /// </summary>
  [DataContract]
  public class WorkItemEntryDecorator : Decorator<LANBEREX.Infrastructure.Domain.WorkItemEntry>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
  { 
    /// <summary>
    /// Holds no state of its own. The entry passed here goes to the base, and every property reads
    /// and writes through the inherited Inner.
    /// </summary>
    public WorkItemEntryDecorator(LANBEREX.Infrastructure.Domain.WorkItemEntry inner) : base(inner) 
    { 
    } 
    
    [DataMember]	
    [XmlIgnore]	
    public virtual long EntryID
    {
      // The getter forwards straight to the wrapped entry, so a change made directly on that entry
      // shows up here but raises none of this decorator's events.
      get
      {
        return Inner.EntryID;
      }
      set
      {
        // This guard-then-notify pattern repeats in every setter below. If the value is equal, the
        // setter returns without raising events or writing to the entry.
        if (Inner.EntryID != value)
        {
          // The changing event fires before the assignment, so its handlers can still read the old
          // value through the getter. The changed event fires after the assignment and sees the
          // new value.
          NotifyPropertyChanging("EntryID");
          Inner.EntryID = value;
          NotifyPropertyChanged("EntryID");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual Nullable<long> MatterID
    {
      get
      {
        return Inner.MatterID;
      }
      set
      {
        // Comparing two Nullable<long> values is lifted: null against 5 counts as different and
        // fires both events, while null against null counts as equal and fires nothing.
        if (Inner.MatterID != value)
        {
          NotifyPropertyChanging("MatterID");
          Inner.MatterID = value;
          NotifyPropertyChanged("MatterID");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual short WorkItemTypeID
    {
      get
      {
        return Inner.WorkItemTypeID;
      }
      set
      {
        // Comparing short values is a plain numeric comparison. Any distinct value, including a
        // negative one, is written through.
        if (Inner.WorkItemTypeID != value)
        {
          NotifyPropertyChanging("WorkItemTypeID");
          Inner.WorkItemTypeID = value;
          NotifyPropertyChanged("WorkItemTypeID");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual string Title
    {
      get
      {
        return Inner.Title;
      }
      set
      {
        // String != compares characters rather than references, so assigning a different string
        // instance with the same text raises no events. Replacing null with any string, or any
        // string with null, counts as a change.
        if (Inner.Title != value)
        {
          NotifyPropertyChanging("Title");
          Inner.Title = value;
          NotifyPropertyChanged("Title");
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
    public virtual System.DateTime StartTime
    {
      get
      {
        return Inner.StartTime;
      }
      set
      {
        // DateTime equality compares ticks only and ignores Kind. A UTC value and a local value
        // with the same ticks count as equal, so the new Kind is never stored.
        if (Inner.StartTime != value)
        {
          NotifyPropertyChanging("StartTime");
          Inner.StartTime = value;
          NotifyPropertyChanged("StartTime");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual Nullable<System.DateTime> PostDate
    {
      get
      {
        return Inner.PostDate;
      }
      set
      {
        // When the old or new value is null, the comparison reports a change only if exactly one
        // of the two is null.
        if (Inner.PostDate != value)
        {
          NotifyPropertyChanging("PostDate");
          Inner.PostDate = value;
          NotifyPropertyChanged("PostDate");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual Nullable<int> Units
    {
      get
      {
        return Inner.Units;
      }
      set
      {
        // Clearing Units from 0 to null counts as a change, because null and 0 are not equal under
        // lifted comparison.
        if (Inner.Units != value)
        {
          NotifyPropertyChanging("Units");
          Inner.Units = value;
          NotifyPropertyChanged("Units");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual Nullable<decimal> Rate
    {
      get
      {
        return Inner.Rate;
      }
      set
      {
        // Decimal equality ignores scale. If Rate holds 2.5 and 2.50 is assigned, the values
        // compare equal, nothing fires, and the stored value keeps its original scale.
        if (Inner.Rate != value)
        {
          NotifyPropertyChanging("Rate");
          Inner.Rate = value;
          NotifyPropertyChanged("Rate");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual Nullable<decimal> Tax
    {
      get
      {
        return Inner.Tax;
      }
      set
      {
        if (Inner.Tax != value)
        {
          NotifyPropertyChanging("Tax");
          Inner.Tax = value;
          NotifyPropertyChanged("Tax");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual Nullable<long> TaxCode
    {
      get
      {
        return Inner.TaxCode;
      }
      set
      {
        if (Inner.TaxCode != value)
        {
          NotifyPropertyChanging("TaxCode");
          Inner.TaxCode = value;
          NotifyPropertyChanged("TaxCode");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual short BillingStatus
    {
      get
      {
        return Inner.BillingStatus;
      }
      set
      {
        if (Inner.BillingStatus != value)
        {
          NotifyPropertyChanging("BillingStatus");
          Inner.BillingStatus = value;
          NotifyPropertyChanged("BillingStatus");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual Nullable<decimal> Total
    {
      get
      {
        return Inner.Total;
      }
      set
      {
        // Total is stored exactly as given. Nothing here derives it from Units, Rate or Tax, so
        // the caller keeps those values consistent.
        if (Inner.Total != value)
        {
          NotifyPropertyChanging("Total");
          Inner.Total = value;
          NotifyPropertyChanged("Total");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual Nullable<decimal> AdjustedTotal
    {
      get
      {
        return Inner.AdjustedTotal;
      }
      set
      {
        if (Inner.AdjustedTotal != value)
        {
          NotifyPropertyChanging("AdjustedTotal");
          Inner.AdjustedTotal = value;
          NotifyPropertyChanged("AdjustedTotal");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual long EmployeeID
    {
      get
      {
        return Inner.EmployeeID;
      }
      set
      {
        // Assigning EmployeeID directly leaves the Employee reference as it was, so the two can
        // disagree until Employee is assigned.
        if (Inner.EmployeeID != value)
        {
          NotifyPropertyChanging("EmployeeID");
          Inner.EmployeeID = value;
          NotifyPropertyChanged("EmployeeID");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual string EmployeeDepartment
    {
      get
      {
        return Inner.EmployeeDepartment;
      }
      set
      {
        if (Inner.EmployeeDepartment != value)
        {
          NotifyPropertyChanging("EmployeeDepartment");
          Inner.EmployeeDepartment = value;
          NotifyPropertyChanged("EmployeeDepartment");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual Nullable<long> TaskTypeID
    {
      get
      {
        return Inner.TaskTypeID;
      }
      set
      {
        if (Inner.TaskTypeID != value)
        {
          NotifyPropertyChanging("TaskTypeID");
          Inner.TaskTypeID = value;
          NotifyPropertyChanged("TaskTypeID");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual Nullable<long> DurationTicks
    {
      get
      {
        return Inner.DurationTicks;
      }
      set
      {
        // Stores a raw nullable long. No conversion to or from a duration happens here.
        if (Inner.DurationTicks != value)
        {
          NotifyPropertyChanging("DurationTicks");
          Inner.DurationTicks = value;
          NotifyPropertyChanged("DurationTicks");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual short WorkItemStatus
    {
      get
      {
        return Inner.WorkItemStatus;
      }
      set
      {
        if (Inner.WorkItemStatus != value)
        {
          NotifyPropertyChanging("WorkItemStatus");
          Inner.WorkItemStatus = value;
          NotifyPropertyChanged("WorkItemStatus");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual bool IsDeleted
    {
      get
      {
        return Inner.IsDeleted;
      }
      set
      {
        // A bool can only flip, so every write that passes the guard toggles the value and raises
        // both events.
        if (Inner.IsDeleted != value)
        {
          NotifyPropertyChanging("IsDeleted");
          Inner.IsDeleted = value;
          NotifyPropertyChanged("IsDeleted");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual Guid AuditID
    {
      get
      {
        return Inner.AuditID;
      }
      set
      {
        // Guid equality compares all 128 bits, so only a different identifier raises events.
        if (Inner.AuditID != value)
        {
          NotifyPropertyChanging("AuditID");
          Inner.AuditID = value;
          NotifyPropertyChanged("AuditID");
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
        // Arrays compare by reference. A new array holding the same bytes still counts as a change
        // and replaces the stored array, while editing the stored array in place goes through no
        // setter and raises no event.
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
    public virtual System.DateTime CreatedOn
    {
      get
      {
        return Inner.CreatedOn;
      }
      set
      {
        // Like StartTime, this comparison ignores DateTime.Kind.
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
    public virtual Nullable<long> AccountID
    {
      get
      {
        return Inner.AccountID;
      }
      set
      {
        // There is no matching reference property for AccountID in this class, so it is kept in
        // step only by whoever assigns it.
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
    public virtual Nullable<System.DateTime> StatusUpdatedOn
    {
      get
      {
        return Inner.StatusUpdatedOn;
      }
      set
      {
        if (Inner.StatusUpdatedOn != value)
        {
          NotifyPropertyChanging("StatusUpdatedOn");
          Inner.StatusUpdatedOn = value;
          NotifyPropertyChanged("StatusUpdatedOn");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual string StatusUpdatedBy
    {
      get
      {
        return Inner.StatusUpdatedBy;
      }
      set
      {
        if (Inner.StatusUpdatedBy != value)
        {
          NotifyPropertyChanging("StatusUpdatedBy");
          Inner.StatusUpdatedBy = value;
          NotifyPropertyChanged("StatusUpdatedBy");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual Nullable<int> AdjustedUnits
    {
      get
      {
        return Inner.AdjustedUnits;
      }
      set
      {
        // AdjustedUnits is independent of Units here. Changing one neither reads nor changes the
        // other.
        if (Inner.AdjustedUnits != value)
        {
          NotifyPropertyChanging("AdjustedUnits");
          Inner.AdjustedUnits = value;
          NotifyPropertyChanged("AdjustedUnits");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual bool BillAsItemised
    {
      get
      {
        return Inner.BillAsItemised;
      }
      set
      {
        if (Inner.BillAsItemised != value)
        {
          NotifyPropertyChanging("BillAsItemised");
          Inner.BillAsItemised = value;
          NotifyPropertyChanged("BillAsItemised");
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
        // Follows the same value-equality rule as AuditID.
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
    public virtual Nullable<decimal> AdjustedRate
    {
      get
      {
        return Inner.AdjustedRate;
      }
      set
      {
        if (Inner.AdjustedRate != value)
        {
          NotifyPropertyChanging("AdjustedRate");
          Inner.AdjustedRate = value;
          NotifyPropertyChanged("AdjustedRate");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual Nullable<long> BillingStageID
    {
      get
      {
        return Inner.BillingStageID;
      }
      set
      {
        // A direct write to BillingStageID leaves the BillingStage reference unchanged, and the
        // BillingStage setter below overwrites this value.
        if (Inner.BillingStageID != value)
        {
          NotifyPropertyChanging("BillingStageID");
          Inner.BillingStageID = value;
          NotifyPropertyChanged("BillingStageID");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual Nullable<long> BillingTaskID
    {
      get
      {
        return Inner.BillingTaskID;
      }
      set
      {
        if (Inner.BillingTaskID != value)
        {
          NotifyPropertyChanging("BillingTaskID");
          Inner.BillingTaskID = value;
          NotifyPropertyChanged("BillingTaskID");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual bool IsReversed
    {
      get
      {
        return Inner.IsReversed;
      }
      set
      {
        // Setting this flag does not touch ReversesID, Reverses or ReversedBy. Those links are
        // assigned separately.
        if (Inner.IsReversed != value)
        {
          NotifyPropertyChanging("IsReversed");
          Inner.IsReversed = value;
          NotifyPropertyChanged("IsReversed");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual Nullable<long> ReversesID
    {
      get
      {
        return Inner.ReversesID;
      }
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
    public virtual string UTBMSActivityCode
    {
      get
      {
        return Inner.UTBMSActivityCode;
      }
      set
      {
        // This code only stores and compares the string and does not validate it.
        if (Inner.UTBMSActivityCode != value)
        {
          NotifyPropertyChanging("UTBMSActivityCode");
          Inner.UTBMSActivityCode = value;
          NotifyPropertyChanged("UTBMSActivityCode");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual Nullable<long> BillingGradeID
    {
      get
      {
        return Inner.BillingGradeID;
      }
      set
      {
        if (Inner.BillingGradeID != value)
        {
          NotifyPropertyChanging("BillingGradeID");
          Inner.BillingGradeID = value;
          NotifyPropertyChanged("BillingGradeID");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual Nullable<System.DateTime> TimerStartTime
    {
      get
      {
        return Inner.TimerStartTime;
      }
      set
      {
        if (Inner.TimerStartTime != value)
        {
          NotifyPropertyChanging("TimerStartTime");
          Inner.TimerStartTime = value;
          NotifyPropertyChanged("TimerStartTime");
        }
      }
    }
    
    [DataMember]	
    [XmlIgnore]	
    public virtual Nullable<long> WorkItemTagID
    {
      get
      {
        return Inner.WorkItemTagID;
      }
      set
      {
        if (Inner.WorkItemTagID != value)
        {
          NotifyPropertyChanging("WorkItemTagID");
          Inner.WorkItemTagID = value;
          NotifyPropertyChanged("WorkItemTagID");
        }
      }
    }
    
    /// <summary>
    /// Has no DataMember, so a data-contract round trip carries only BillingStageID and not this
    /// object.
    /// </summary>
    [XmlIgnore]	
    public virtual LANBEREX.Infrastructure.Domain.MatterBillingStage BillingStage
    {
      get
      {
        return Inner.BillingStage;
      }
      set
      {
        if (Inner.BillingStage != value)
        {
          NotifyPropertyChanging("BillingStage");
          Inner.BillingStage = value;
          // Copies the stage's key into BillingStageID, and assigning null clears it to null. Only
          // "BillingStage" is announced, so a listener bound to BillingStageID gets no event for
          // this indirect change.
          Inner.BillingStageID = value == null ? null : value.MatterBillingStageID;
          NotifyPropertyChanged("BillingStage");
        }
      }
    }
    
    [XmlIgnore]	
    public virtual LANBEREX.Infrastructure.Domain.MatterBillingStage BillingTask
    {
      get
      {
        return Inner.BillingTask;
      }
      set
      {
        if (Inner.BillingTask != value)
        {
          NotifyPropertyChanging("BillingTask");
          Inner.BillingTask = value;
          // BillingTask is typed as a billing stage, so its key also comes from
          // MatterBillingStageID. For example, a stage whose MatterBillingStageID is 7 sets
          // BillingTaskID to 7.
          Inner.BillingTaskID = value == null ? null : value.MatterBillingStageID;
          NotifyPropertyChanged("BillingTask");
        }
      }
    }
    
    [XmlIgnore]	
    public virtual LANBEREX.Infrastructure.Domain.Employee Employee
    {
      get
      {
        return Inner.Employee;
      }
      set
      {
        if (Inner.Employee != value)
        {
          NotifyPropertyChanging("Employee");
          Inner.Employee = value;
          // EmployeeID is a non-nullable long, so clearing Employee to null stores 0 instead of
          // null. Assigning an employee whose EmployeeID is 15 stores 15. Neither case raises an
          // event named "EmployeeID".
          Inner.EmployeeID = value == null ? 0L : value.EmployeeID;
          NotifyPropertyChanged("Employee");
        }
      }
    }
    
    [XmlIgnore]	
    public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.InvoiceItem> InvoiceItems
    {
      get
      {
        // Returns the live collection held by the entry. Adding or removing items changes it
        // without passing through the setter below.
        return Inner.InvoiceItems;
      }
      set
      {
        if (Inner.InvoiceItems != value)
        {
          NotifyPropertyChanging("InvoiceItems");
          // Replaces the whole collection. No ID needs to be kept in step for a collection, so
          // only the reference is stored.
          Inner.InvoiceItems = value;
          NotifyPropertyChanged("InvoiceItems");
        }
      }
    }
    
    [XmlIgnore]	
    public virtual LANBEREX.Infrastructure.Domain.Matter Matter
    {
      get
      {
        return Inner.Matter;
      }
      set
      {
        if (Inner.Matter != value)
        {
          NotifyPropertyChanging("Matter");
          Inner.Matter = value;
          // Mirrors the matter's key into MatterID, with null giving null. As with the other
          // references, only "Matter" is announced.
          Inner.MatterID = value == null ? null : value.MatterID;
          NotifyPropertyChanged("Matter");
        }
      }
    }
    
    [XmlIgnore]	
    public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.WorkItemEntry> ReversedBy
    {
      get
      {
        return Inner.ReversedBy;
      }
      set
      {
        if (Inner.ReversedBy != value)
        {
          NotifyPropertyChanging("ReversedBy");
          // Like InvoiceItems, this swaps the whole set and does not update IsReversed or the
          // ReversesID of the entries inside it.
          Inner.ReversedBy = value;
          NotifyPropertyChanged("ReversedBy");
        }
      }
    }
    
    [XmlIgnore]	
    public virtual LANBEREX.Infrastructure.Domain.WorkItemEntry Reverses
    {
      get
      {
        return Inner.Reverses;
      }
      set
      {
        if (Inner.Reverses != value)
        {
          NotifyPropertyChanging("Reverses");
          Inner.Reverses = value;
          // Takes the key from the referenced entry's EntryID. Pointing at an entry whose EntryID
          // is 42 sets ReversesID to 42, and null clears it. IsReversed is left unchanged either
          // way.
          Inner.ReversesID = value == null ? null : value.EntryID;
          NotifyPropertyChanged("Reverses");
        }
      }
    }
    
    [XmlIgnore]	
    public virtual LANBEREX.Infrastructure.Domain.TaskType TaskType
    {
      get
      {
        return Inner.TaskType;
      }
      set
      {
        if (Inner.TaskType != value)
        {
          NotifyPropertyChanging("TaskType");
          Inner.TaskType = value;
          // Mirrors the task type's key into TaskTypeID, with null giving null. Only "TaskType" is
          // announced, and no event is raised for "TaskTypeID".
          Inner.TaskTypeID = value == null ? null : value.TaskTypeID;
          NotifyPropertyChanged("TaskType");
        }
      }
    }
  }
} 
