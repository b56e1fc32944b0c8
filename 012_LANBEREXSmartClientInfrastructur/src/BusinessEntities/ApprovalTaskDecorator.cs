/*
 * Wraps an ApprovalTask entity so bound views can track its edits. Every property reads and writes
 * the wrapped Inner object, and each setter, only when the value really differs, calls
 * NotifyPropertyChanging, writes the entity, then calls NotifyPropertyChanged under the property's
 * name. Scalar fields, including the keys ApprovalJobID, ApprovalStepID, ApproverID and ACLGuid,
 * are data-contract members kept out of XML output. The four object properties at the end are
 * serialized by neither. When set, they also copy the related object's key into the matching key
 * field, whereas setting a key alone leaves the related object unchanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Properties are virtual so a subclass can override any of them. Nothing is stored in this
    /// class itself; the entity given to the constructor holds every value.
    /// </summary>
    [DataContract]
    public class ApprovalTaskDecorator : Decorator<ApprovalTask>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// Constructor for new entity decorator ApprovalTask
        /// </summary>
        public ApprovalTaskDecorator(ApprovalTask inner)
            : base(inner)
        {
        }

        [XmlIgnore]
        [DataMember]
        public virtual Int64 ApprovalTaskID
        {
            get
            {
                return Inner.ApprovalTaskID;
            }
            set
            {
                if (Inner.ApprovalTaskID != value)
                {
                    NotifyPropertyChanging("ApprovalTaskID");
                    Inner.ApprovalTaskID = value;
                    NotifyPropertyChanged("ApprovalTaskID");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual String Name
        {
            get
            {
                return Inner.Name;
            }
            set
            {
                if (Inner.Name != value)
                {
                    NotifyPropertyChanging("Name");
                    Inner.Name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual Int64 ApprovalJobID
        {
            get
            {
                return Inner.ApprovalJobID;
            }
            set
            {
                // This setter writes only the key and announces only ApprovalJobID. The
                // ApprovalJob object is left as it was, so setting the key to 5 does not load or
                // replace the job that key names.
                if (Inner.ApprovalJobID != value)
                {
                    NotifyPropertyChanging("ApprovalJobID");
                    Inner.ApprovalJobID = value;
                    NotifyPropertyChanged("ApprovalJobID");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual Int64? ApprovalStepID
        {
            get
            {
                return Inner.ApprovalStepID;
            }
            set
            {
                // This key is nullable. The lifted != treats null to 3 and 3 to null as changes
                // and null to null as none, and the ApprovalStep setter below stores null here
                // when the step is cleared.
                if (Inner.ApprovalStepID != value)
                {
                    NotifyPropertyChanging("ApprovalStepID");
                    Inner.ApprovalStepID = value;
                    NotifyPropertyChanged("ApprovalStepID");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual DateTime AssignedOn
        {
            get
            {
                return Inner.AssignedOn;
            }
            set
            {
                if (Inner.AssignedOn != value)
                {
                    NotifyPropertyChanging("AssignedOn");
                    Inner.AssignedOn = value;
                    NotifyPropertyChanged("AssignedOn");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual Guid? ACLGuid
        {
            get
            {
                return Inner.ACLGuid;
            }
            set
            {
                // Set on its own, ACLGuid changes only the key. The ACL setter below overwrites it
                // from the assigned ACL object.
                if (Inner.ACLGuid != value)
                {
                    NotifyPropertyChanging("ACLGuid");
                    Inner.ACLGuid = value;
                    NotifyPropertyChanged("ACLGuid");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual String AssigneeDepartment
        {
            get
            {
                return Inner.AssigneeDepartment;
            }
            set
            {
                if (Inner.AssigneeDepartment != value)
                {
                    NotifyPropertyChanging("AssigneeDepartment");
                    Inner.AssigneeDepartment = value;
                    NotifyPropertyChanged("AssigneeDepartment");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual Int64? ApproverID
        {
            get
            {
                return Inner.ApproverID;
            }
            set
            {
                // The Approver setter below copies the approver's EmployeeID into this key,
                // overwriting any value set here.
                if (Inner.ApproverID != value)
                {
                    NotifyPropertyChanging("ApproverID");
                    Inner.ApproverID = value;
                    NotifyPropertyChanged("ApproverID");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual DateTime? DecisionDate
        {
            get
            {
                return Inner.DecisionDate;
            }
            set
            {
                // DecisionDate and RequiredBefore are optional dates. This class does not compare
                // them with each other or with AssignedOn, so it accepts any combination.
                if (Inner.DecisionDate != value)
                {
                    NotifyPropertyChanging("DecisionDate");
                    Inner.DecisionDate = value;
                    NotifyPropertyChanged("DecisionDate");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual DateTime? RequiredBefore
        {
            get
            {
                return Inner.RequiredBefore;
            }
            set
            {
                if (Inner.RequiredBefore != value)
                {
                    NotifyPropertyChanging("RequiredBefore");
                    Inner.RequiredBefore = value;
                    NotifyPropertyChanged("RequiredBefore");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual Int16 Status
        {
            get
            {
                return Inner.Status;
            }
            set
            {
                // Status is a raw Int16 passed through without a range check. Setting it does not
                // touch IsFinalState, so each must be assigned on its own.
                if (Inner.Status != value)
                {
                    NotifyPropertyChanging("Status");
                    Inner.Status = value;
                    NotifyPropertyChanged("Status");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual Boolean IsFinalState
        {
            get
            {
                return Inner.IsFinalState;
            }
            set
            {
                if (Inner.IsFinalState != value)
                {
                    NotifyPropertyChanging("IsFinalState");
                    Inner.IsFinalState = value;
                    NotifyPropertyChanged("IsFinalState");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual Boolean CanReassign
        {
            get
            {
                return Inner.CanReassign;
            }
            set
            {
                if (Inner.CanReassign != value)
                {
                    NotifyPropertyChanging("CanReassign");
                    Inner.CanReassign = value;
                    NotifyPropertyChanged("CanReassign");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual String Memo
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

        [XmlIgnore]
        [DataMember]
        public virtual String RequestedBy
        {
            get
            {
                return Inner.RequestedBy;
            }
            set
            {
                if (Inner.RequestedBy != value)
                {
                    NotifyPropertyChanging("RequestedBy");
                    Inner.RequestedBy = value;
                    NotifyPropertyChanged("RequestedBy");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual Byte[] Timestamp
        {
            get
            {
                return Inner.Timestamp;
            }
            set
            {
                // Byte[] is compared by reference, so any new array counts as a change even when
                // its bytes are equal. The wrapper stores whichever array it is given.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual DateTime CreatedOn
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

        [XmlIgnore]
        [DataMember]
        public virtual String CreatedBy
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

        [XmlIgnore]
        [DataMember]
        public virtual DateTime LastUpdatedOn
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

        [XmlIgnore]
        [DataMember]
        public virtual String LastUpdatedBy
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

        [XmlIgnore]
        [DataMember]
        public virtual Guid UniqueID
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

        /// <summary>
        /// Without DataMember, the ACL object is not serialized. Only its ACLGuid, which this
        /// setter keeps in step, goes into data-contract messages.
        /// </summary>
        [XmlIgnore]
        public virtual ResourceACL ACL
        {
            get
            {
                return Inner.ACL;
            }
            set
            {
                if (Inner.ACL != value)
                {
                    // The changing notice is raised before both the object and its key are
                    // written, and the changed notice after both. Listeners on the changed notice
                    // therefore see ACL and ACLGuid already in step.
                    NotifyPropertyChanging("ACL");
                    Inner.ACL = value;
                    // The key is copied from the new ACL, or cleared to null when the ACL is
                    // removed. This write goes straight to Inner, so no ACLGuid notice is raised,
                    // only the one for ACL.
                    Inner.ACLGuid = value == null ? null : value.ACLGuid;
                    NotifyPropertyChanged("ACL");
                }
            }
        }

        [XmlIgnore]
        public virtual ApprovalJob ApprovalJob
        {
            get
            {
                return Inner.ApprovalJob;
            }
            set
            {
                if (Inner.ApprovalJob != value)
                {
                    NotifyPropertyChanging("ApprovalJob");
                    Inner.ApprovalJob = value;
                    // ApprovalJobID is not nullable, so clearing the job stores 0, while assigning
                    // a job whose ApprovalJobID is 42 stores 42. As with ACL, the key write skips
                    // the ApprovalJobID setter and raises no notice of its own.
                    Inner.ApprovalJobID = value == null ? 0 : value.ApprovalJobID;
                    NotifyPropertyChanged("ApprovalJob");
                }
            }
        }

        [XmlIgnore]
        public virtual ApprovalStep ApprovalStep
        {
            get
            {
                return Inner.ApprovalStep;
            }
            set
            {
                if (Inner.ApprovalStep != value)
                {
                    NotifyPropertyChanging("ApprovalStep");
                    Inner.ApprovalStep = value;
                    // Unlike ApprovalJob, clearing the step stores null rather than 0, because
                    // ApprovalStepID is nullable.
                    Inner.ApprovalStepID = value == null ? null : value.ApprovalStepID;
                    NotifyPropertyChanged("ApprovalStep");
                }
            }
        }

        [XmlIgnore]
        public virtual Employee Approver
        {
            get
            {
                return Inner.Approver;
            }
            set
            {
                if (Inner.Approver != value)
                {
                    NotifyPropertyChanging("Approver");
                    Inner.Approver = value;
                    // Assigning an Employee whose EmployeeID is 12 sets ApproverID to 12, and null
                    // clears it. The number is copied once at assignment, so a later change to
                    // that employee's EmployeeID does not reach ApproverID. Assigning the same
                    // instance again is skipped by the guard, so that does not refresh the key
                    // either.
                    Inner.ApproverID = value == null ? null : value.EmployeeID;
                    NotifyPropertyChanged("Approver");
                }
            }
        }

    }
}
