/*
 * Exposes a MatterBillingStage through bindable properties. Each getter returns the wrapped Inner
 * value. Each setter, only when the value differs, raises a changing notification, writes to
 * Inner, then raises a changed notification. The class declares no fields, so every read and write
 * lands on the wrapped object. Scalar properties carry DataMember and travel with data contract
 * serialization, while the related objects and collections at the end do not. The single-object
 * references (BillingGrade, BillingPlan, Invoice, Matter, ParentStage) also rewrite their foreign
 * key on Inner, whereas the collection properties only swap the whole set.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Every property is marked XmlIgnore, so XmlSerializer writes none of them. Data contract
    /// serialization picks up just the members that also carry DataMember.
    /// </summary>
    [DataContract]
    public class MatterBillingStageDecorator : Decorator<MatterBillingStage>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// The stage handed in goes to the base constructor, and afterwards it is reached only
        /// through Inner.
        /// </summary>
        public MatterBillingStageDecorator(MatterBillingStage inner) : base(inner) 
        {
        }
        [DataMember]
        [XmlIgnore]
		public virtual long MatterBillingStageID { 
			get { 
			   return Inner.MatterBillingStageID;
			}
			// Every setter follows the same three steps in this order. If the value is equal, as
			// when 12 is assigned to a MatterBillingStageID that is already 12, nothing is written
			// and no notification is raised.
			set {
                if (Inner.MatterBillingStageID != value)
                {
                    NotifyPropertyChanging("MatterBillingStageID");
			        Inner.MatterBillingStageID = value;
			        NotifyPropertyChanged("MatterBillingStageID");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual long MatterID { 
			get { 
			   return Inner.MatterID;
			}
			set {
                // Setting MatterID by itself leaves the Matter reference below as it was, so the
                // key and the object can disagree until Matter is assigned.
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
		public virtual long? BillingPlanID { 
			get { 
			   return Inner.BillingPlanID;
			}
			set {
                // Comparison of nullable longs is lifted: null against null is equal, and null
                // against any number, 0 included, is a change.
                if (Inner.BillingPlanID != value)
                {
                    NotifyPropertyChanging("BillingPlanID");
			        Inner.BillingPlanID = value;
			        NotifyPropertyChanged("BillingPlanID");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual long? BillingGradeID { 
			get { 
			   return Inner.BillingGradeID;
			}
			set {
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
		public virtual long? ParentStageID { 
			get { 
			   return Inner.ParentStageID;
			}
			set {
                // Setting ParentStageID alone neither loads nor clears the ParentStage reference.
                if (Inner.ParentStageID != value)
                {
                    NotifyPropertyChanging("ParentStageID");
			        Inner.ParentStageID = value;
			        NotifyPropertyChanged("ParentStageID");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual long OrderIndex { 
			get { 
			   return Inner.OrderIndex;
			}
			set {
                if (Inner.OrderIndex != value)
                {
                    NotifyPropertyChanging("OrderIndex");
			        Inner.OrderIndex = value;
			        NotifyPropertyChanged("OrderIndex");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual string StageName { 
			get { 
			   return Inner.StageName;
			}
			set {
                if (Inner.StageName != value)
                {
                    NotifyPropertyChanging("StageName");
			        Inner.StageName = value;
			        NotifyPropertyChanged("StageName");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual string Description { 
			get { 
			   return Inner.Description;
			}
			set {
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
		public virtual string JobTitle { 
			get { 
			   return Inner.JobTitle;
			}
			set {
                if (Inner.JobTitle != value)
                {
                    NotifyPropertyChanging("JobTitle");
			        Inner.JobTitle = value;
			        NotifyPropertyChanged("JobTitle");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual decimal EstimatedHours { 
			get { 
			   return Inner.EstimatedHours;
			}
			set {
                // Decimal equality ignores trailing zeros, so replacing 2.0 with 2.00 is not a
                // change and raises nothing.
                if (Inner.EstimatedHours != value)
                {
                    NotifyPropertyChanging("EstimatedHours");
			        Inner.EstimatedHours = value;
			        NotifyPropertyChanged("EstimatedHours");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual short? ActivityType { 
			get { 
			   return Inner.ActivityType;
			}
			set {
                if (Inner.ActivityType != value)
                {
                    NotifyPropertyChanging("ActivityType");
			        Inner.ActivityType = value;
			        NotifyPropertyChanged("ActivityType");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual long? DisbursementCategoryID { 
			get { 
			   return Inner.DisbursementCategoryID;
			}
			set {
                if (Inner.DisbursementCategoryID != value)
                {
                    NotifyPropertyChanging("DisbursementCategoryID");
			        Inner.DisbursementCategoryID = value;
			        NotifyPropertyChanged("DisbursementCategoryID");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual decimal? EstimatedDisbursements { 
			get { 
			   return Inner.EstimatedDisbursements;
			}
			set {
                if (Inner.EstimatedDisbursements != value)
                {
                    NotifyPropertyChanging("EstimatedDisbursements");
			        Inner.EstimatedDisbursements = value;
			        NotifyPropertyChanged("EstimatedDisbursements");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual string TemplateID { 
			get { 
			   return Inner.TemplateID;
			}
			set {
                // TemplateID is a string, and != compares its text, so an equal text in a
                // different instance is not a change.
                if (Inner.TemplateID != value)
                {
                    NotifyPropertyChanging("TemplateID");
			        Inner.TemplateID = value;
			        NotifyPropertyChanged("TemplateID");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual bool FeesFixed { 
			get { 
			   return Inner.FeesFixed;
			}
			set {
                if (Inner.FeesFixed != value)
                {
                    NotifyPropertyChanging("FeesFixed");
			        Inner.FeesFixed = value;
			        NotifyPropertyChanged("FeesFixed");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual bool AdjustToValue { 
			get { 
			   return Inner.AdjustToValue;
			}
			set {
                if (Inner.AdjustToValue != value)
                {
                    NotifyPropertyChanging("AdjustToValue");
			        Inner.AdjustToValue = value;
			        NotifyPropertyChanged("AdjustToValue");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual decimal? FeesValue { 
			get { 
			   return Inner.FeesValue;
			}
			set {
                // Nullable decimal comparison is by value, so 100.0 and 100.00 are equal, while
                // clearing to null from any amount is a change.
                if (Inner.FeesValue != value)
                {
                    NotifyPropertyChanging("FeesValue");
			        Inner.FeesValue = value;
			        NotifyPropertyChanged("FeesValue");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual decimal? FeesMinimum { 
			get { 
			   return Inner.FeesMinimum;
			}
			set {
                // Each fee amount is stored on its own; this setter does not compare it with
                // FeesMaximum or FeesValue.
                if (Inner.FeesMinimum != value)
                {
                    NotifyPropertyChanging("FeesMinimum");
			        Inner.FeesMinimum = value;
			        NotifyPropertyChanged("FeesMinimum");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual decimal? FeesMaximum { 
			get { 
			   return Inner.FeesMaximum;
			}
			set {
                if (Inner.FeesMaximum != value)
                {
                    NotifyPropertyChanging("FeesMaximum");
			        Inner.FeesMaximum = value;
			        NotifyPropertyChanged("FeesMaximum");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual string ProgressMemo { 
			get { 
			   return Inner.ProgressMemo;
			}
			set {
                if (Inner.ProgressMemo != value)
                {
                    NotifyPropertyChanging("ProgressMemo");
			        Inner.ProgressMemo = value;
			        NotifyPropertyChanged("ProgressMemo");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual bool ExcludeFromInvoicing { 
			get { 
			   return Inner.ExcludeFromInvoicing;
			}
			set {
                if (Inner.ExcludeFromInvoicing != value)
                {
                    NotifyPropertyChanging("ExcludeFromInvoicing");
			        Inner.ExcludeFromInvoicing = value;
			        NotifyPropertyChanged("ExcludeFromInvoicing");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual long? InvoiceID { 
			get { 
			   return Inner.InvoiceID;
			}
			set {
                if (Inner.InvoiceID != value)
                {
                    NotifyPropertyChanging("InvoiceID");
			        Inner.InvoiceID = value;
			        NotifyPropertyChanged("InvoiceID");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual System.DateTime? CommencedOn { 
			get { 
			   return Inner.CommencedOn;
			}
			set {
                // DateTime equality looks only at ticks, so a value with the same ticks but a
                // different Kind counts as unchanged and raises nothing.
                if (Inner.CommencedOn != value)
                {
                    NotifyPropertyChanging("CommencedOn");
			        Inner.CommencedOn = value;
			        NotifyPropertyChanged("CommencedOn");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual long? CommencedBy { 
			get { 
			   return Inner.CommencedBy;
			}
			set {
                if (Inner.CommencedBy != value)
                {
                    NotifyPropertyChanging("CommencedBy");
			        Inner.CommencedBy = value;
			        NotifyPropertyChanged("CommencedBy");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual System.DateTime? CompletedOn { 
			get { 
			   return Inner.CompletedOn;
			}
			set {
                // Setting CompletedOn does not touch CompletedBy or CommencedOn; each of these
                // four properties changes alone.
                if (Inner.CompletedOn != value)
                {
                    NotifyPropertyChanging("CompletedOn");
			        Inner.CompletedOn = value;
			        NotifyPropertyChanged("CompletedOn");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual long? CompletedBy { 
			get { 
			   return Inner.CompletedBy;
			}
			set {
                if (Inner.CompletedBy != value)
                {
                    NotifyPropertyChanging("CompletedBy");
			        Inner.CompletedBy = value;
			        NotifyPropertyChanged("CompletedBy");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual bool IsDeleted { 
			get { 
			   return Inner.IsDeleted;
			}
			set {
                // Only the flag on Inner changes; the stage is not removed from any set that holds
                // it.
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
		public virtual byte[] Timestamp { 
			get { 
			   return Inner.Timestamp;
			}
			set {
                // On a byte array != compares references, so assigning a new array with identical
                // bytes still raises both notifications.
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
		public virtual System.DateTime CreatedOn { 
			get { 
			   return Inner.CreatedOn;
			}
			set {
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
		public virtual string CreatedBy { 
			get { 
			   return Inner.CreatedBy;
			}
			set {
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
		public virtual System.DateTime LastUpdatedOn { 
			get { 
			   return Inner.LastUpdatedOn;
			}
			set {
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
		public virtual string LastUpdatedBy { 
			get { 
			   return Inner.LastUpdatedBy;
			}
			set {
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
		public virtual System.Guid UniqueID { 
			get { 
			   return Inner.UniqueID;
			}
			set {
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
			        Inner.UniqueID = value;
			        NotifyPropertyChanged("UniqueID");
                }
        	}
		 }
        /// <summary>
        /// There is no DataMember here, so the grade object is not serialized by data contract; the
        /// BillingGradeID key above is.
        /// </summary>
        [XmlIgnore]
		public virtual BillingGrade BillingGrade { 
			get { 
			   return Inner.BillingGrade;
			}
			set {
                if (Inner.BillingGrade != value)
                {
                    NotifyPropertyChanging("BillingGrade");
			        Inner.BillingGrade = value;
			        // BillingGradeID is written straight to Inner, bypassing its own property.
			        // Listeners therefore get a BillingGrade notification but none for
			        // BillingGradeID. A null grade clears the key to null.
			        Inner.BillingGradeID = value == null ? null : value.BillingGradeID;
			        NotifyPropertyChanged("BillingGrade");
                }
        	}
		 }
        [XmlIgnore]
		public virtual BillingPlan BillingPlan { 
			get { 
			   return Inner.BillingPlan;
			}
			set {
                if (Inner.BillingPlan != value)
                {
                    NotifyPropertyChanging("BillingPlan");
			        Inner.BillingPlan = value;
			        // The key syncs the same way as for BillingGrade. For example, a plan whose
			        // BillingPlanID is 5 sets BillingPlanID to 5, and null clears it.
			        Inner.BillingPlanID = value == null ? null : value.BillingPlanID;
			        NotifyPropertyChanged("BillingPlan");
                }
        	}
		 }
        [XmlIgnore]
		public virtual ObservableSet<MatterBillingStage> ChildStages { 
			get { 
			   return Inner.ChildStages;
			}
			set {
                if (Inner.ChildStages != value)
                {
                    NotifyPropertyChanging("ChildStages");
			        Inner.ChildStages = value;
			        NotifyPropertyChanged("ChildStages");
                }
        	}
		 }
        [XmlIgnore]
		public virtual ObservableSet<Disbursement> Disbursements { 
			get { 
			   return Inner.Disbursements;
			}
			set {
                if (Inner.Disbursements != value)
                {
                    NotifyPropertyChanging("Disbursements");
			        Inner.Disbursements = value;
			        NotifyPropertyChanged("Disbursements");
                }
        	}
		 }
        [XmlIgnore]
		public virtual Invoice Invoice { 
			get { 
			   return Inner.Invoice;
			}
			set {
                if (Inner.Invoice != value)
                {
                    NotifyPropertyChanging("Invoice");
			        Inner.Invoice = value;
			        // InvoiceID is nullable, so removing the invoice stores null. By contrast,
			        // MatterID below falls back to 0.
			        Inner.InvoiceID = value == null ? null : value.InvoiceID;
			        NotifyPropertyChanged("Invoice");
                }
        	}
		 }
        [XmlIgnore]
		public virtual ObservableSet<InvoiceItem> InvoiceItems { 
			get { 
			   return Inner.InvoiceItems;
			}
			set {
                if (Inner.InvoiceItems != value)
                {
                    NotifyPropertyChanging("InvoiceItems");
			        Inner.InvoiceItems = value;
			        NotifyPropertyChanged("InvoiceItems");
                }
        	}
		 }
        [XmlIgnore]
		public virtual Matter Matter { 
			get { 
			   return Inner.Matter;
			}
			set {
                if (Inner.Matter != value)
                {
                    NotifyPropertyChanging("Matter");
			        Inner.Matter = value;
			        // MatterID is a non-nullable long, so clearing Matter stores 0 rather than
			        // null. For example, a Matter whose MatterID is 42 sets MatterID to 42.
			        Inner.MatterID = value == null ?  0 : value.MatterID;
			        NotifyPropertyChanged("Matter");
                }
        	}
		 }
        [XmlIgnore]
		public virtual MatterBillingStage ParentStage { 
			get { 
			   return Inner.ParentStage;
			}
			set {
                if (Inner.ParentStage != value)
                {
                    NotifyPropertyChanging("ParentStage");
			        Inner.ParentStage = value;
			        // The parent's own primary key becomes this stage's ParentStageID. For
			        // example, a parent whose MatterBillingStageID is 30 sets ParentStageID to 30,
			        // and null clears it. The parent's ChildStages set is not updated here.
			        Inner.ParentStageID = value == null ? null : value.MatterBillingStageID;
			        NotifyPropertyChanged("ParentStage");
                }
        	}
		 }
        [XmlIgnore]
		public virtual ObservableSet<WorkItemEntry> TaskWorkItemEntries { 
			get { 
			   return Inner.TaskWorkItemEntries;
			}
			set {
                if (Inner.TaskWorkItemEntries != value)
                {
                    NotifyPropertyChanging("TaskWorkItemEntries");
			        Inner.TaskWorkItemEntries = value;
			        NotifyPropertyChanged("TaskWorkItemEntries");
                }
        	}
		 }
        /// <summary>
        /// This set is separate from TaskWorkItemEntries above, though both hold WorkItemEntry, and
        /// replacing one leaves the other as it is.
        /// </summary>
        [XmlIgnore]
		public virtual ObservableSet<WorkItemEntry> WorkItemEntries { 
			get { 
			   return Inner.WorkItemEntries;
			}
			set {
                if (Inner.WorkItemEntries != value)
                {
                    NotifyPropertyChanging("WorkItemEntries");
			        Inner.WorkItemEntries = value;
			        NotifyPropertyChanged("WorkItemEntries");
                }
        	}
		 }

    }

}
