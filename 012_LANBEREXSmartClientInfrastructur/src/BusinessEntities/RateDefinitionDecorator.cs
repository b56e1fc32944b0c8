/*
 * Exposes a RateDefinition domain entity for client binding. Each property reads from Inner. When
 * given a different value, it calls NotifyPropertyChanging, writes Inner and calls
 * NotifyPropertyChanged under the property's name. The scalar columns are data-contract members
 * kept out of XML serialization; these include the nullable keys to matter, employee, client, task
 * type, billing grade and rate set. The six navigation setters replace a related entity and copy
 * its key into the matching nullable ID in the same step, so they are the way to change both
 * together; assigning an ID alone leaves the related reference untouched.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// DataMember marks the scalar columns that cross a DataContractSerializer boundary; the
    /// related-entity members further down carry only XmlIgnore and are left out of the contract.
    /// </summary>
    [DataContract()]
    public class RateDefinitionDecorator : Decorator<RateDefinition>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject  
    {
        /// <summary>
        /// Wraps the given entity without copying its values, and every getter and setter goes
        /// through this.Inner. Two decorators around the same RateDefinition therefore see each
        /// other's writes, but only the decorator that made a write raises its notifications.
        /// </summary>
        public RateDefinitionDecorator(RateDefinition inner) : base(inner){ }

        /// <summary>
        /// RateTypeID is the one non-nullable key here and has no navigation member in this class,
        /// so this property is the only way to set it through the decorator.
        /// </summary>
        [DataMember()]
        [XmlIgnore()]
		public virtual System.Int64 RateTypeID
        {
            get { return this.Inner.RateTypeID; }
            set
            {
                if (Inner.RateTypeID != value)
                {
                    NotifyPropertyChanging("RateTypeID");
                    Inner.RateTypeID = value;
                    NotifyPropertyChanged("RateTypeID");
                }
            }
        }

        /// <summary>
        /// Nullable key: the lifted != treats null to null as no change, and null to 5 or 5 to null
        /// as a change. Setting it does not update Matter.
        /// </summary>
        [DataMember()]
        [XmlIgnore()]
		public virtual Nullable<System.Int64> MatterID
        {
            get { return this.Inner.MatterID; }
            set
            {
                if (Inner.MatterID != value)
                {
                    NotifyPropertyChanging("MatterID");
                    Inner.MatterID = value;
                    NotifyPropertyChanged("MatterID");
                }
            }
        }

        [DataMember()]
        [XmlIgnore()]
		public virtual Nullable<System.Int64> EmployeeID
        {
            get { return this.Inner.EmployeeID; }
            set
            {
                if (Inner.EmployeeID != value)
                {
                    NotifyPropertyChanging("EmployeeID");
                    Inner.EmployeeID = value;
                    NotifyPropertyChanged("EmployeeID");
                }
            }
        }

        [DataMember()]
        [XmlIgnore()]
		public virtual Nullable<System.Int64> ClientID
        {
            get { return this.Inner.ClientID; }
            set
            {
                if (Inner.ClientID != value)
                {
                    NotifyPropertyChanging("ClientID");
                    Inner.ClientID = value;
                    NotifyPropertyChanged("ClientID");
                }
            }
        }

        /// <summary>
        /// Decimal equality is numeric, so assigning 1.00 over a stored 1.0 counts as unchanged. No
        /// notification fires and the stored scale stays 1.0.
        /// </summary>
        [DataMember()]
        [XmlIgnore()]
		public virtual System.Decimal Amount
        {
            get { return this.Inner.Amount; }
            set
            {
                if (Inner.Amount != value)
                {
                    NotifyPropertyChanging("Amount");
                    Inner.Amount = value;
                    NotifyPropertyChanged("Amount");
                }
            }
        }

        /// <summary>
        /// The check compares array references, so a new array with identical bytes is treated as a
        /// change. Mutating the stored array in place never passes through this setter.
        /// </summary>
        [DataMember()]
        [XmlIgnore()]
		public virtual System.Byte[] Timestamp
        {
            get { return this.Inner.Timestamp; }
            set
            {
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        /// <summary>
        /// DateTime equality compares ticks and ignores Kind, so the same clock time with another
        /// Kind is seen as unchanged and the stored Kind is kept.
        /// </summary>
        [DataMember()]
        [XmlIgnore()]
		public virtual System.DateTime CreatedOn
        {
            get { return this.Inner.CreatedOn; }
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

        [DataMember()]
        [XmlIgnore()]
		public virtual System.String CreatedBy
        {
            get { return this.Inner.CreatedBy; }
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

        [DataMember()]
        [XmlIgnore()]
		public virtual System.DateTime LastUpdatedOn
        {
            get { return this.Inner.LastUpdatedOn; }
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

        [DataMember()]
        [XmlIgnore()]
		public virtual System.String LastUpdatedBy
        {
            get { return this.Inner.LastUpdatedBy; }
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

        /// <summary>
        /// This setter touches only this definition's flag; no other RateDefinition is changed when
        /// IsDefault is set.
        /// </summary>
        [DataMember()]
        [XmlIgnore()]
		public virtual System.Boolean IsDefault
        {
            get { return this.Inner.IsDefault; }
            set
            {
                if (Inner.IsDefault != value)
                {
                    NotifyPropertyChanging("IsDefault");
                    Inner.IsDefault = value;
                    NotifyPropertyChanged("IsDefault");
                }
            }
        }

        [DataMember()]
        [XmlIgnore()]
		public virtual Nullable<System.Int64> TaskTypeID
        {
            get { return this.Inner.TaskTypeID; }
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

        [DataMember()]
        [XmlIgnore()]
		public virtual Nullable<System.Int64> BillingGradeID
        {
            get { return this.Inner.BillingGradeID; }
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

        [DataMember()]
        [XmlIgnore()]
		public virtual System.String RateName
        {
            get { return this.Inner.RateName; }
            set
            {
                if (Inner.RateName != value)
                {
                    NotifyPropertyChanging("RateName");
                    Inner.RateName = value;
                    NotifyPropertyChanged("RateName");
                }
            }
        }

        [DataMember()]
        [XmlIgnore()]
		public virtual System.String JobTitle
        {
            get { return this.Inner.JobTitle; }
            set
            {
                if (Inner.JobTitle != value)
                {
                    NotifyPropertyChanging("JobTitle");
                    Inner.JobTitle = value;
                    NotifyPropertyChanged("JobTitle");
                }
            }
        }

        /// <summary>
        /// EffectiveFrom and EffectiveTo are independent nullable dates. Neither setter compares
        /// its value with the other, so any pair of values can be stored, and null to null is no
        /// change.
        /// </summary>
        [DataMember()]
        [XmlIgnore()]
		public virtual Nullable<System.DateTime> EffectiveFrom
        {
            get { return this.Inner.EffectiveFrom; }
            set
            {
                if (Inner.EffectiveFrom != value)
                {
                    NotifyPropertyChanging("EffectiveFrom");
                    Inner.EffectiveFrom = value;
                    NotifyPropertyChanged("EffectiveFrom");
                }
            }
        }

        [DataMember()]
        [XmlIgnore()]
		public virtual Nullable<System.DateTime> EffectiveTo
        {
            get { return this.Inner.EffectiveTo; }
            set
            {
                if (Inner.EffectiveTo != value)
                {
                    NotifyPropertyChanging("EffectiveTo");
                    Inner.EffectiveTo = value;
                    NotifyPropertyChanged("EffectiveTo");
                }
            }
        }

        [DataMember()]
        [XmlIgnore()]
		public virtual System.String Memo
        {
            get { return this.Inner.Memo; }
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

        [DataMember()]
        [XmlIgnore()]
		public virtual System.String MatterCategory
        {
            get { return this.Inner.MatterCategory; }
            set
            {
                if (Inner.MatterCategory != value)
                {
                    NotifyPropertyChanging("MatterCategory");
                    Inner.MatterCategory = value;
                    NotifyPropertyChanged("MatterCategory");
                }
            }
        }

        [DataMember()]
        [XmlIgnore()]
		public virtual System.Boolean BillAsItemised
        {
            get { return this.Inner.BillAsItemised; }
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

        /// <summary>
        /// Changing RateSetID here leaves the RateSet reference unchanged; the RateSet navigation
        /// setter further down is the path that updates both.
        /// </summary>
        [DataMember()]
        [XmlIgnore()]
		public virtual Nullable<System.Int64> RateSetID
        {
            get { return this.Inner.RateSetID; }
            set
            {
                if (Inner.RateSetID != value)
                {
                    NotifyPropertyChanging("RateSetID");
                    Inner.RateSetID = value;
                    NotifyPropertyChanged("RateSetID");
                }
            }
        }

        [DataMember()]
        [XmlIgnore()]
		public virtual System.Guid UniqueID
        {
            get { return this.Inner.UniqueID; }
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
		
        /// <summary>
        /// Each navigation setter below runs the same four steps: Changing notification, store the
        /// reference, copy its key into the nullable ID (null when the reference is null), then
        /// Changed notification. For example, a BillingGrade whose BillingGradeID is 3 sets
        /// BillingGradeID to 3, and assigning null sets BillingGradeID to null.
        /// </summary>
        [XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.BillingGrade BillingGrade
        {
            get
            {
                return this.Inner.BillingGrade;
            }
            set
            {
                if (Inner.BillingGrade != value)
                {
                    NotifyPropertyChanging("BillingGrade");
                    Inner.BillingGrade = value;
                    // The key is written on Inner, bypassing the BillingGradeID setter, so no
                    // BillingGradeID notification accompanies this change.
                    Inner.BillingGradeID = value == null ? null : value.BillingGradeID;
                    NotifyPropertyChanged("BillingGrade");
                }
            }
        }
        
        /// <summary>
        /// Same key sync for the client: a Client whose ClientID is 7 makes ClientID 7, and null
        /// clears it.
        /// </summary>
        [XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.Client Client
        {
            get
            {
                return this.Inner.Client;
            }
            set
            {
                if (Inner.Client != value)
                {
                    NotifyPropertyChanging("Client");
                    Inner.Client = value;
                    Inner.ClientID = value == null ? null : value.ClientID;
                    NotifyPropertyChanged("Client");
                }
            }
        }
        
        /// <summary>
        /// Replacing the employee also rewrites EmployeeID, but listeners see only Employee change
        /// notifications, not EmployeeID ones.
        /// </summary>
        [XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.Employee Employee
        {
            get
            {
                return this.Inner.Employee;
            }
            set
            {
                if (Inner.Employee != value)
                {
                    NotifyPropertyChanging("Employee");
                    Inner.Employee = value;
                    Inner.EmployeeID = value == null ? null : value.EmployeeID;
                    NotifyPropertyChanged("Employee");
                }
            }
        }
        
        /// <summary>
        /// Assigning a Matter overwrites any MatterID set earlier through the scalar property,
        /// including setting it to null when the Matter is null.
        /// </summary>
        [XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.Matter Matter
        {
            get
            {
                return this.Inner.Matter;
            }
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
        
        /// <summary>
        /// Assigning a RateSet copies its RateSetID here. This setter does not add this definition
        /// to that set's RateDefinitions collection or remove it from the previous one.
        /// </summary>
        [XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.RateSet RateSet
        {
            get
            {
                return this.Inner.RateSet;
            }
            set
            {
                if (Inner.RateSet != value)
                {
                    NotifyPropertyChanging("RateSet");
                    Inner.RateSet = value;
                    Inner.RateSetID = value == null ? null : value.RateSetID;
                    NotifyPropertyChanged("RateSet");
                }
            }
        }
        
        /// <summary>
        /// Clearing TaskType to null also clears TaskTypeID, so a task type key set on its own is
        /// lost when the reference is reset.
        /// </summary>
        [XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.TaskType TaskType
        {
            get
            {
                return this.Inner.TaskType;
            }
            set
            {
                if (Inner.TaskType != value)
                {
                    NotifyPropertyChanging("TaskType");
                    Inner.TaskType = value;
                    Inner.TaskTypeID = value == null ? null : value.TaskTypeID;
                    NotifyPropertyChanged("TaskType");
                }
            }
        }
    }
}
