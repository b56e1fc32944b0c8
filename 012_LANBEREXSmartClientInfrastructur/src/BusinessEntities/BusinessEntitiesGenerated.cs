/*
 * Wraps the domain Client and ClientAssociate objects in decorators that expose each of their
 * fields as a property, so the rest of the client can bind to them and be told of edits. Every
 * getter reads straight from the wrapped object held in Inner by the Decorator base class. Every
 * setter first checks that the value really differs, then calls NotifyPropertyChanging, writes
 * through to Inner, and calls NotifyPropertyChanged. Setters for a single related object also copy
 * that object's key into the matching foreign-key field of Inner, so the reference and the ID stay
 * in step. Scalar properties are data members for data contract serialization, related objects and
 * collections are not, and both kinds are hidden from XmlSerializer.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    #region Generated Decorator Classes

    #region Client

    /// <summary>
    /// Decorates a domain Client. The data contract covers only the scalar properties marked
    /// DataMember, so an instance sent through a DataContractSerializer carries IDs such as
    /// BillingPlanID but not the BillingPlan object or any of the child sets.
    /// </summary>
    [DataContract]
    public class ClientDecorator : Decorator<LANBEREX.Infrastructure.Domain.Client>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// The properties below hold no values of their own: each reads and writes the client
        /// passed here through Inner. Changes made directly on that client show up in the getters,
        /// but these setters raise no notification for them.
        /// </summary>
        public ClientDecorator(LANBEREX.Infrastructure.Domain.Client inner) : base(inner) { }
        // Scalar properties
        [DataMember, XmlIgnore]
        public virtual long ClientID { get { return Inner.ClientID; } set { if (Inner.ClientID != value) { NotifyPropertyChanging("ClientID"); Inner.ClientID = value; NotifyPropertyChanged("ClientID"); } } }
        /// <summary>
        /// Each scalar setter follows one pattern. An assignment equal to the current value does
        /// nothing. Otherwise NotifyPropertyChanging runs while the getter still returns the old
        /// value, Inner is updated, and then NotifyPropertyChanged runs with the new value in
        /// place. For example, setting EntityID to 7 when it is already 7 raises nothing.
        /// </summary>
        [DataMember, XmlIgnore]
        public virtual long EntityID { get { return Inner.EntityID; } set { if (Inner.EntityID != value) { NotifyPropertyChanging("EntityID"); Inner.EntityID = value; NotifyPropertyChanged("EntityID"); } } }
        /// <summary>
        /// Strings compare by content with !=, so assigning a different string instance with the
        /// same text raises no notification. Switching between null and an empty string does count
        /// as a change.
        /// </summary>
        [DataMember, XmlIgnore]
        public virtual string Notes { get { return Inner.Notes; } set { if (Inner.Notes != value) { NotifyPropertyChanging("Notes"); Inner.Notes = value; NotifyPropertyChanged("Notes"); } } }
        /// <summary>
        /// Nullable comparison is lifted: null against 5 counts as a change, but null against null
        /// does not. Setting this ID does not touch any associated object.
        /// </summary>
        [DataMember, XmlIgnore]
        public virtual long? PrimaryAssociateID { get { return Inner.PrimaryAssociateID; } set { if (Inner.PrimaryAssociateID != value) { NotifyPropertyChanging("PrimaryAssociateID"); Inner.PrimaryAssociateID = value; NotifyPropertyChanged("PrimaryAssociateID"); } } }
        /// <summary>
        /// For a byte array, != compares references, not contents, so assigning a newly built array
        /// with the same bytes still raises both notifications.
        /// </summary>
        [DataMember, XmlIgnore]
        public virtual byte[] Timestamp { get { return Inner.Timestamp; } set { if (Inner.Timestamp != value) { NotifyPropertyChanging("Timestamp"); Inner.Timestamp = value; NotifyPropertyChanged("Timestamp"); } } }
        /// <summary>
        /// DateTime equality compares ticks only, so a value that differs solely in Kind is treated
        /// as unchanged and is not written.
        /// </summary>
        [DataMember, XmlIgnore]
        public virtual System.DateTime CreatedOn { get { return Inner.CreatedOn; } set { if (Inner.CreatedOn != value) { NotifyPropertyChanging("CreatedOn"); Inner.CreatedOn = value; NotifyPropertyChanged("CreatedOn"); } } }
        [DataMember, XmlIgnore]
        public virtual string CreatedBy { get { return Inner.CreatedBy; } set { if (Inner.CreatedBy != value) { NotifyPropertyChanging("CreatedBy"); Inner.CreatedBy = value; NotifyPropertyChanged("CreatedBy"); } } }
        [DataMember, XmlIgnore]
        public virtual System.DateTime LastUpdatedOn { get { return Inner.LastUpdatedOn; } set { if (Inner.LastUpdatedOn != value) { NotifyPropertyChanging("LastUpdatedOn"); Inner.LastUpdatedOn = value; NotifyPropertyChanged("LastUpdatedOn"); } } }
        [DataMember, XmlIgnore]
        public virtual string LastUpdatedBy { get { return Inner.LastUpdatedBy; } set { if (Inner.LastUpdatedBy != value) { NotifyPropertyChanging("LastUpdatedBy"); Inner.LastUpdatedBy = value; NotifyPropertyChanged("LastUpdatedBy"); } } }
        [DataMember, XmlIgnore]
        public virtual bool IsDeleted { get { return Inner.IsDeleted; } set { if (Inner.IsDeleted != value) { NotifyPropertyChanging("IsDeleted"); Inner.IsDeleted = value; NotifyPropertyChanged("IsDeleted"); } } }
        [DataMember, XmlIgnore]
        public virtual string ClientNumber { get { return Inner.ClientNumber; } set { if (Inner.ClientNumber != value) { NotifyPropertyChanging("ClientNumber"); Inner.ClientNumber = value; NotifyPropertyChanged("ClientNumber"); } } }
        [DataMember, XmlIgnore]
        public virtual Guid? ACLGuid { get { return Inner.ACLGuid; } set { if (Inner.ACLGuid != value) { NotifyPropertyChanging("ACLGuid"); Inner.ACLGuid = value; NotifyPropertyChanged("ACLGuid"); } } }
        /// <summary>
        /// Writing ParentClientID here leaves the Parent reference as it was. Only the Parent
        /// setter keeps the two in step, and only in the direction from Parent to key.
        /// </summary>
        [DataMember, XmlIgnore]
        public virtual long? ParentClientID { get { return Inner.ParentClientID; } set { if (Inner.ParentClientID != value) { NotifyPropertyChanging("ParentClientID"); Inner.ParentClientID = value; NotifyPropertyChanged("ParentClientID"); } } }
        [DataMember, XmlIgnore]
        public virtual long? DivisionID { get { return Inner.DivisionID; } set { if (Inner.DivisionID != value) { NotifyPropertyChanging("DivisionID"); Inner.DivisionID = value; NotifyPropertyChanged("DivisionID"); } } }
        [DataMember, XmlIgnore]
        public virtual string ExternalID { get { return Inner.ExternalID; } set { if (Inner.ExternalID != value) { NotifyPropertyChanging("ExternalID"); Inner.ExternalID = value; NotifyPropertyChanged("ExternalID"); } } }
        [DataMember, XmlIgnore]
        public virtual int? DefaultPaymentTerm { get { return Inner.DefaultPaymentTerm; } set { if (Inner.DefaultPaymentTerm != value) { NotifyPropertyChanging("DefaultPaymentTerm"); Inner.DefaultPaymentTerm = value; NotifyPropertyChanged("DefaultPaymentTerm"); } } }
        [DataMember, XmlIgnore]
        public virtual long? CostCentreID { get { return Inner.CostCentreID; } set { if (Inner.CostCentreID != value) { NotifyPropertyChanging("CostCentreID"); Inner.CostCentreID = value; NotifyPropertyChanged("CostCentreID"); } } }
        [DataMember, XmlIgnore]
        public virtual long? DebtorPlanID { get { return Inner.DebtorPlanID; } set { if (Inner.DebtorPlanID != value) { NotifyPropertyChanging("DebtorPlanID"); Inner.DebtorPlanID = value; NotifyPropertyChanged("DebtorPlanID"); } } }
        /// <summary>
        /// BillingPlanID works the same way: this setter updates the ID alone and leaves
        /// BillingPlan unchanged, so callers that change the plan by ID must handle the object
        /// reference themselves.
        /// </summary>
        [DataMember, XmlIgnore]
        public virtual long? BillingPlanID { get { return Inner.BillingPlanID; } set { if (Inner.BillingPlanID != value) { NotifyPropertyChanging("BillingPlanID"); Inner.BillingPlanID = value; NotifyPropertyChanged("BillingPlanID"); } } }
        [DataMember, XmlIgnore]
        public virtual long? RateSetID { get { return Inner.RateSetID; } set { if (Inner.RateSetID != value) { NotifyPropertyChanging("RateSetID"); Inner.RateSetID = value; NotifyPropertyChanged("RateSetID"); } } }
        [DataMember, XmlIgnore]
        public virtual long? BillingRateSetID { get { return Inner.BillingRateSetID; } set { if (Inner.BillingRateSetID != value) { NotifyPropertyChanging("BillingRateSetID"); Inner.BillingRateSetID = value; NotifyPropertyChanged("BillingRateSetID"); } } }
        [DataMember, XmlIgnore]
        public virtual Guid? InvoiceTemplateID { get { return Inner.InvoiceTemplateID; } set { if (Inner.InvoiceTemplateID != value) { NotifyPropertyChanging("InvoiceTemplateID"); Inner.InvoiceTemplateID = value; NotifyPropertyChanged("InvoiceTemplateID"); } } }
        [DataMember, XmlIgnore]
        public virtual System.Guid UniqueID { get { return Inner.UniqueID; } set { if (Inner.UniqueID != value) { NotifyPropertyChanging("UniqueID"); Inner.UniqueID = value; NotifyPropertyChanged("UniqueID"); } } }
        [DataMember, XmlIgnore]
        public virtual string LabelIDs { get { return Inner.LabelIDs; } set { if (Inner.LabelIDs != value) { NotifyPropertyChanging("LabelIDs"); Inner.LabelIDs = value; NotifyPropertyChanged("LabelIDs"); } } }
        [DataMember, XmlIgnore]
        public virtual string LedesClientCode { get { return Inner.LedesClientCode; } set { if (Inner.LedesClientCode != value) { NotifyPropertyChanging("LedesClientCode"); Inner.LedesClientCode = value; NotifyPropertyChanged("LedesClientCode"); } } }
        [DataMember, XmlIgnore]
        public virtual string BillingEntityContact { get { return Inner.BillingEntityContact; } set { if (Inner.BillingEntityContact != value) { NotifyPropertyChanging("BillingEntityContact"); Inner.BillingEntityContact = value; NotifyPropertyChanged("BillingEntityContact"); } } }
        [DataMember, XmlIgnore]
        public virtual long? ClientPartnerID { get { return Inner.ClientPartnerID; } set { if (Inner.ClientPartnerID != value) { NotifyPropertyChanging("ClientPartnerID"); Inner.ClientPartnerID = value; NotifyPropertyChanged("ClientPartnerID"); } } }
        [DataMember, XmlIgnore]
        public virtual long? AutoBillingScheduleID { get { return Inner.AutoBillingScheduleID; } set { if (Inner.AutoBillingScheduleID != value) { NotifyPropertyChanging("AutoBillingScheduleID"); Inner.AutoBillingScheduleID = value; NotifyPropertyChanged("AutoBillingScheduleID"); } } }

        // Association properties
        
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ResourceACL ACL
        {
            // Association getters return the domain object from Inner itself, not a decorator, so
            // edits made through the returned object raise no notifications here.
            get { return Inner.ACL; }
            set
            {
                // Guards against reassigning the same related object. This uses whatever equality
                // != gives for ResourceACL, which is reference identity unless the type overloads
                // it.
                if (Inner.ACL != value)
                {
                    // Changing is raised before either the reference or its key is written, so
                    // handlers still see both old values. Changed follows only after both have
                    // been written.
                    NotifyPropertyChanging("ACL");
                    Inner.ACL = value;
                    // Keeps the foreign key in step with the reference: assigning an ACL copies
                    // its ACLGuid into Inner.ACLGuid, and assigning null clears it to an empty
                    // Guid?. The key is written on Inner directly, so a notification is raised
                    // only under the name ACL, never under ACLGuid.
                    Inner.ACLGuid = value == null ? new Guid?() : value.ACLGuid;
                    NotifyPropertyChanged("ACL");
                }
            }
        }
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.BillingPlan BillingPlan
        {
            get { return Inner.BillingPlan; }
            set
            {
                if (Inner.BillingPlan != value)
                {
                    NotifyPropertyChanging("BillingPlan");
                    Inner.BillingPlan = value;
                    // Same key sync for BillingPlan: a plan whose BillingPlanID is 12 sets
                    // Inner.BillingPlanID to 12, and null sets it to null. Listeners bound to
                    // BillingPlanID are not told of this change.
                    Inner.BillingPlanID = value == null ? new long?() : value.BillingPlanID;
                    NotifyPropertyChanged("BillingPlan");
                }
            }
        }
        /// <summary>
        /// Collection setters swap the whole ObservableSet reference and sync no key. Adding or
        /// removing items goes through the set itself and never passes through this setter.
        /// </summary>
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Client> Children
        {
            get { return Inner.Children; }
            set
            {
                if (Inner.Children != value)
                {
                    NotifyPropertyChanging("Children");
                    // The old set is simply replaced; nothing here moves its items across or
                    // detaches them from this client.
                    Inner.Children = value;
                    NotifyPropertyChanged("Children");
                }
            }
        }
        /// <summary>
        /// The set returned here holds plain ClientAssociate domain objects, not
        /// ClientAssociateDecorator instances, so its items raise no notifications through this
        /// file's decorators.
        /// </summary>
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.ClientAssociate> ClientAssociates
        {
            get { return Inner.ClientAssociates; }
            set
            {
                if (Inner.ClientAssociates != value)
                {
                    NotifyPropertyChanging("ClientAssociates");
                    Inner.ClientAssociates = value;
                    NotifyPropertyChanged("ClientAssociates");
                }
            }
        }
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.ClientLabel> ClientLabels
        {
            get { return Inner.ClientLabels; }
            set
            {
                if (Inner.ClientLabels != value)
                {
                    NotifyPropertyChanging("ClientLabels");
                    Inner.ClientLabels = value;
                    NotifyPropertyChanged("ClientLabels");
                }
            }
        }
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.ClientPropertyValue> ClientPropertyValues
        {
            get { return Inner.ClientPropertyValues; }
            set
            {
                if (Inner.ClientPropertyValues != value)
                {
                    NotifyPropertyChanging("ClientPropertyValues");
                    Inner.ClientPropertyValues = value;
                    NotifyPropertyChanged("ClientPropertyValues");
                }
            }
        }
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.CostCentre CostCentre
        {
            get { return Inner.CostCentre; }
            set
            {
                if (Inner.CostCentre != value)
                {
                    NotifyPropertyChanging("CostCentre");
                    Inner.CostCentre = value;
                    // The key is read from CostCenterID on the CostCentre object and stored in
                    // CostCentreID on the client; the two names are spelled differently on each
                    // side.
                    Inner.CostCentreID = value == null ? new long?() : value.CostCenterID;
                    NotifyPropertyChanged("CostCentre");
                }
            }
        }
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.DebtorPlan DebtorPlan
        {
            get { return Inner.DebtorPlan; }
            set
            {
                if (Inner.DebtorPlan != value)
                {
                    NotifyPropertyChanging("DebtorPlan");
                    Inner.DebtorPlan = value;
                    Inner.DebtorPlanID = value == null ? new long?() : value.DebtorPlanID;
                    NotifyPropertyChanged("DebtorPlan");
                }
            }
        }
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.Division Division
        {
            get { return Inner.Division; }
            set
            {
                if (Inner.Division != value)
                {
                    NotifyPropertyChanging("Division");
                    Inner.Division = value;
                    Inner.DivisionID = value == null ? new long?() : value.DivisionID;
                    NotifyPropertyChanged("Division");
                }
            }
        }
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.DocumentPacket> DocumentPackets
        {
            get { return Inner.DocumentPackets; }
            set
            {
                if (Inner.DocumentPackets != value)
                {
                    NotifyPropertyChanging("DocumentPackets");
                    Inner.DocumentPackets = value;
                    NotifyPropertyChanged("DocumentPackets");
                }
            }
        }
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Document> Documents
        {
            get { return Inner.Documents; }
            set
            {
                if (Inner.Documents != value)
                {
                    NotifyPropertyChanging("Documents");
                    Inner.Documents = value;
                    NotifyPropertyChanged("Documents");
                }
            }
        }
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.EmployeeClient> EmployeeClients
        {
            get { return Inner.EmployeeClients; }
            set
            {
                if (Inner.EmployeeClients != value)
                {
                    NotifyPropertyChanging("EmployeeClients");
                    Inner.EmployeeClients = value;
                    NotifyPropertyChanged("EmployeeClients");
                }
            }
        }
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.Entity Entity
        {
            get { return Inner.Entity; }
            set
            {
                if (Inner.Entity != value)
                {
                    NotifyPropertyChanging("Entity");
                    Inner.Entity = value;
                    // Entity is a required link with a non-nullable key, so clearing it cannot
                    // store null. Assigning null sets EntityID to default(long), which is 0, while
                    // an entity whose EntityID is 42 sets it to 42.
                    Inner.EntityID = value == null ? default(long) : value.EntityID;
                    NotifyPropertyChanged("Entity");
                }
            }
        }
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Matter> Matters
        {
            get { return Inner.Matters; }
            set
            {
                if (Inner.Matters != value)
                {
                    NotifyPropertyChanging("Matters");
                    Inner.Matters = value;
                    NotifyPropertyChanged("Matters");
                }
            }
        }
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.Client Parent
        {
            get { return Inner.Parent; }
            set
            {
                if (Inner.Parent != value)
                {
                    NotifyPropertyChanging("Parent");
                    Inner.Parent = value;
                    // The parent's own ClientID becomes this client's ParentClientID; for example,
                    // a parent with ClientID 100 gives 100, and null clears it. The parent's
                    // Children set is not updated here.
                    Inner.ParentClientID = value == null ? new long?() : value.ClientID;
                    NotifyPropertyChanged("Parent");
                }
            }
        }
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.RateDefinition> RateDefinitions
        {
            get { return Inner.RateDefinitions; }
            set
            {
                if (Inner.RateDefinitions != value)
                {
                    NotifyPropertyChanging("RateDefinitions");
                    Inner.RateDefinitions = value;
                    NotifyPropertyChanged("RateDefinitions");
                }
            }
        }
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Task> Tasks
        {
            get { return Inner.Tasks; }
            set
            {
                if (Inner.Tasks != value)
                {
                    NotifyPropertyChanging("Tasks");
                    Inner.Tasks = value;
                    NotifyPropertyChanged("Tasks");
                }
            }
        }
    }

    #endregion


    #region ClientAssociate

    /// <summary>
    /// Decorates a ClientAssociate, which carries keys for a client, an entity and an optional
    /// association type. It uses the same notify-then-write pattern and the same key syncing as the
    /// client decorator.
    /// </summary>
    [DataContract]
    public class ClientAssociateDecorator : Decorator<LANBEREX.Infrastructure.Domain.ClientAssociate>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// As with the client decorator, every property below works on the object passed here
        /// through Inner.
        /// </summary>
        public ClientAssociateDecorator(LANBEREX.Infrastructure.Domain.ClientAssociate inner) : base(inner) { }
        // Scalar properties
        [DataMember, XmlIgnore]
        public virtual long ClientAssociateID { get { return Inner.ClientAssociateID; } set { if (Inner.ClientAssociateID != value) { NotifyPropertyChanging("ClientAssociateID"); Inner.ClientAssociateID = value; NotifyPropertyChanged("ClientAssociateID"); } } }
        /// <summary>
        /// Setting ClientID alone leaves the Client reference as it was; only the Client setter
        /// updates both.
        /// </summary>
        [DataMember, XmlIgnore]
        public virtual long ClientID { get { return Inner.ClientID; } set { if (Inner.ClientID != value) { NotifyPropertyChanging("ClientID"); Inner.ClientID = value; NotifyPropertyChanged("ClientID"); } } }
        [DataMember, XmlIgnore]
        public virtual long? AssociationTypeID { get { return Inner.AssociationTypeID; } set { if (Inner.AssociationTypeID != value) { NotifyPropertyChanging("AssociationTypeID"); Inner.AssociationTypeID = value; NotifyPropertyChanged("AssociationTypeID"); } } }
        [DataMember, XmlIgnore]
        public virtual string AssociationName { get { return Inner.AssociationName; } set { if (Inner.AssociationName != value) { NotifyPropertyChanging("AssociationName"); Inner.AssociationName = value; NotifyPropertyChanged("AssociationName"); } } }
        [DataMember, XmlIgnore]
        public virtual long EntityID { get { return Inner.EntityID; } set { if (Inner.EntityID != value) { NotifyPropertyChanging("EntityID"); Inner.EntityID = value; NotifyPropertyChanged("EntityID"); } } }
        [DataMember, XmlIgnore]
        public virtual string Description { get { return Inner.Description; } set { if (Inner.Description != value) { NotifyPropertyChanging("Description"); Inner.Description = value; NotifyPropertyChanged("Description"); } } }
        [DataMember, XmlIgnore]
        public virtual System.DateTime CreatedOn { get { return Inner.CreatedOn; } set { if (Inner.CreatedOn != value) { NotifyPropertyChanging("CreatedOn"); Inner.CreatedOn = value; NotifyPropertyChanged("CreatedOn"); } } }
        [DataMember, XmlIgnore]
        public virtual string CreatedBy { get { return Inner.CreatedBy; } set { if (Inner.CreatedBy != value) { NotifyPropertyChanging("CreatedBy"); Inner.CreatedBy = value; NotifyPropertyChanged("CreatedBy"); } } }
        [DataMember, XmlIgnore]
        public virtual System.DateTime LastUpdatedOn { get { return Inner.LastUpdatedOn; } set { if (Inner.LastUpdatedOn != value) { NotifyPropertyChanging("LastUpdatedOn"); Inner.LastUpdatedOn = value; NotifyPropertyChanged("LastUpdatedOn"); } } }
        [DataMember, XmlIgnore]
        public virtual string LastUpdatedBy { get { return Inner.LastUpdatedBy; } set { if (Inner.LastUpdatedBy != value) { NotifyPropertyChanging("LastUpdatedBy"); Inner.LastUpdatedBy = value; NotifyPropertyChanged("LastUpdatedBy"); } } }
        [DataMember, XmlIgnore]
        public virtual byte[] Timestamp { get { return Inner.Timestamp; } set { if (Inner.Timestamp != value) { NotifyPropertyChanging("Timestamp"); Inner.Timestamp = value; NotifyPropertyChanged("Timestamp"); } } }
        [DataMember, XmlIgnore]
        public virtual System.Guid UniqueID { get { return Inner.UniqueID; } set { if (Inner.UniqueID != value) { NotifyPropertyChanging("UniqueID"); Inner.UniqueID = value; NotifyPropertyChanged("UniqueID"); } } }

        // Association properties
        
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.AssociationType AssociationType
        {
            get { return Inner.AssociationType; }
            set
            {
                if (Inner.AssociationType != value)
                {
                    NotifyPropertyChanging("AssociationType");
                    Inner.AssociationType = value;
                    // AssociationTypeID is nullable, so assigning a null AssociationType stores a
                    // null key rather than 0.
                    Inner.AssociationTypeID = value == null ? new long?() : value.AssociationTypeID;
                    NotifyPropertyChanged("AssociationType");
                }
            }
        }
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.Client Client
        {
            get { return Inner.Client; }
            set
            {
                if (Inner.Client != value)
                {
                    NotifyPropertyChanging("Client");
                    Inner.Client = value;
                    // Client is required here, so a null client writes 0 into ClientID. After
                    // clearing it, the associate reports ClientID 0 while Client is null.
                    Inner.ClientID = value == null ? default(long) : value.ClientID;
                    NotifyPropertyChanged("Client");
                }
            }
        }
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.Entity Entity
        {
            get { return Inner.Entity; }
            set
            {
                if (Inner.Entity != value)
                {
                    NotifyPropertyChanging("Entity");
                    Inner.Entity = value;
                    // Entity follows the same rule: an entity with EntityID 9 stores 9, and null
                    // stores 0. The change is announced only as Entity, not as EntityID.
                    Inner.EntityID = value == null ? default(long) : value.EntityID;
                    NotifyPropertyChanged("Entity");
                }
            }
        }
    }

    #endregion

    #endregion
}
