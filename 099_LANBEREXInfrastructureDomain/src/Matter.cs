/*
 * Represents a matter as a data-contract entity. It holds scalar columns, cached display fields
 * and lazily loaded navigation sets, plus helpers that read and edit its child records. Employee
 * and entity links live in EmployeeMatters and MatterAssociates. The Get* helpers return the first
 * link of an association type, and the Associate* helpers add, retarget or remove that one link.
 * Custom property values live in MatterPropertyValues and are found or created by property ID.
 * Initialise creates the sets these helpers use, both on construction and before deserialization,
 * so the helpers need no null checks on them.
 */
#pragma warning disable 1591

namespace LANBEREX.Infrastructure.Domain
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Linq;
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Interface;
	
	/// <summary>
	/// Only members marked DataMember are serialized. ACL, Client, Division, AccountingMatters,
	/// BillingStages and Lodgements are left out of the contract.
	/// </summary>
	[DataContract]
    public class Matter : EntityBase, IAuditable, IAccessControlledResource, IFiresValidationEvent
    {
        [DataMember]
        public long MatterID { get; set; }
        [DataMember]
        public long ClientID { get; set; }
        [DataMember]
        public string MatterNumber { get; set; }
        [DataMember]
        public short Status { get; set; }
        [DataMember]
        public string Details { get; set; }
        [DataMember]
        public long DivisionID { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public byte[] Timestamp { get; set; }
        [DataMember]
        public System.DateTime CreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public System.DateTime LastUpdatedOn { get; set; }
        [DataMember]
        public string LastUpdatedBy { get; set; }
        [DataMember]
        public string ClientRef { get; set; }
        [DataMember]
        public string ExternalID { get; set; }
        [DataMember]
        public Nullable<System.Guid> ACLGuid { get; set; }
        [DataMember]
        public System.Guid UniqueID { get; set; }
        [DataMember]
        public string LabelIDs { get; set; }
        /// <summary>
        /// The MPV_ and EM_ fields are plain stored values. Nothing in this class fills them from
        /// MatterPropertyValues or EmployeeMatters, so they can differ from the live child records.
        /// </summary>
        [DataMember]
        public Nullable<bool> MPV_NonBillable { get; set; }
        [DataMember]
        public Nullable<System.DateTime> MPV_InstructionDate { get; set; }
        [DataMember]
        public Nullable<System.DateTime> MPV_CompletionDate { get; set; }
        [DataMember]
        public string MPV_MatterCategories { get; set; }
        [DataMember]
        public Nullable<long> EM_ResponsiblePersonID { get; set; }
        [DataMember]
        public string EM_ResponsiblePersonSortName { get; set; }
        [DataMember]
        public string EM_ResponsiblePersonDepartment { get; set; }
        [DataMember]
        public string EM_ResponsiblePersonInitials { get; set; }
        [DataMember]
        public string EM_ResponsiblePersonEmployeeNumber { get; set; }
        [DataMember]
        public Nullable<long> EM_ActingPersonID { get; set; }
        [DataMember]
        public string EM_ActingPersonSortName { get; set; }
        [DataMember]
        public string EM_ActingPersonDepartment { get; set; }
        [DataMember]
        public string EM_ActingPersonInitials { get; set; }
        [DataMember]
        public string EM_ActingPersonEmployeeNumber { get; set; }
        [DataMember]
        public Nullable<long> EM_AssistingPersonID { get; set; }
        [DataMember]
        public string EM_AssistingPersonSortName { get; set; }
        [DataMember]
        public string EM_AssistingPersonDepartment { get; set; }
        [DataMember]
        public string EM_AssistingPersonInitials { get; set; }
        [DataMember]
        public string EM_AssistingPersonEmployeeNumber { get; set; }
        public Employee ResponsiblePerson
        {
            // Returns the employee of the first EmployeeMatter with association type 13, or null
            // when there is none. It gives the same result as GetEmployee(13).
            get { return EmployeeMatters.Where(em => em.AssociationTypeID == 13).Select(em => em.Employee).FirstOrDefault(); }
        }
        public Employee ActingPerson
        {
            // Same lookup as ResponsiblePerson but for association type 15, and null when no such
            // link exists.
            get { return EmployeeMatters.Where(em => em.AssociationTypeID == 15).Select(em => em.Employee).FirstOrDefault(); }
        }

        /// <summary>
        /// Filters EmployeeMatters by association type and takes the first link's Employee. If
        /// several links share the type, which one wins depends on the set's enumeration order.
        /// </summary>
        public Employee GetEmployee(long associationTypeId) {
            return EmployeeMatters.Where(em => em.AssociationTypeID == associationTypeId).Select(em => em.Employee).FirstOrDefault();
        }

        /// <summary>
        /// Returns the Entity of the first MatterAssociate with the given association type, or
        /// null. Associates added by name through the string overload of AssociateEntity have no
        /// type, so they are not found here.
        /// </summary>
        public Entity GetAssociate(long associationTypeId) {
            return MatterAssociates.Where(ma => ma.AssociationTypeID == associationTypeId).Select(ma => ma.Entity).FirstOrDefault();
        }

        public MatterPropertyValue GetMatterProperty(long propertyId) {
            // Returns null when the matter has no value for this property yet. Use
            // SetMatterProperty to create one.
            return MatterPropertyValues.FirstOrDefault(mp => mp.PropertyID == propertyId);
        }

        /// <summary>
        /// Upserts a property value. An existing record for the property is reused; otherwise a new
        /// one with only PropertyID set is added to MatterPropertyValues.
        /// </summary>
        public void SetMatterProperty(long propertyId, object value) {
            var mpv = MatterPropertyValues.FirstOrDefault(mp => mp.PropertyID == propertyId);
            if(mpv == null) {
                mpv = new MatterPropertyValue { PropertyID = propertyId };
                MatterPropertyValues.Add(mpv);
            }
            // A new MatterPropertyValue already has an empty SqlVariant from its constructor, so
            // this assignment works for both reused and new records.
            mpv.PropertyValue.Value = value;
        }

        /// <summary>
        /// Keeps at most one employee link per association type through four cases: no link plus an
        /// ID adds a link; a link plus a different ID retargets it; a link plus null removes it;
        /// otherwise nothing changes. Example: a link of type 13 to employee 7, called with (13,
        /// 9), becomes employee 9; called with (13, null), it is removed.
        /// </summary>
        public void AssociateEmployee(long associationTypeId, long? employeeId) {
            var mm = EmployeeMatters.FirstOrDefault(em => em.AssociationTypeID == associationTypeId);
            if(mm == null && employeeId.HasValue) {
                mm = new EmployeeMatter {
                    AssociationTypeID = associationTypeId,
                    EmployeeID = employeeId.Value
                };
                EmployeeMatters.Add(mm); return;
            }
            // An equal EmployeeID falls through with no change, so repeated calls with the same ID
            // are harmless.
            if(mm != null && mm.EmployeeID != employeeId) {
                if(!employeeId.HasValue) {
                    EmployeeMatters.Remove(mm);
                    return;
                }
                mm.EmployeeID = employeeId.Value;
            }
        }

        /// <summary>
        /// Same add, retarget or remove rules as AssociateEmployee, applied to MatterAssociates
        /// keyed by association type.
        /// </summary>
        public void AssociateEntity(long associationTypeId, long? entityId) {
            var ma = MatterAssociates.FirstOrDefault(m => m.AssociationTypeID == associationTypeId);
            if(ma == null && entityId.HasValue) {
                ma = new MatterAssociate { AssociationTypeID = associationTypeId, EntityID = entityId.Value };
                MatterAssociates.Add(ma); return;
            }
            if (ma != null && ma.EntityID != entityId) {
                if (!entityId.HasValue) {
                    MatterAssociates.Remove(ma);
                    return;
                }
                ma.EntityID = entityId.Value;
            }
        }

        public void AssociateEntity(string associationType, long? entityId) {
            // Matches only untyped associates whose AssociationName equals the given name,
            // ignoring case, and whose EntityID equals entityId. A found record therefore already
            // has this entity and is left as is. When nothing matches and entityId has a value, a
            // new named associate is added, so one name can link several entities.
            var ma = MatterAssociates.FirstOrDefault(m => m.AssociationTypeID == null && string.Compare(m.AssociationName, associationType, true) == 0 && entityId == m.EntityID);
            if (ma == null && entityId.HasValue)
            {
                ma = new MatterAssociate { AssociationName = associationType, EntityID = entityId.Value };
                MatterAssociates.Add(ma);
                return;
            }
            if (ma != null && ma.EntityID != entityId)
            {
                if (!entityId.HasValue)
                {
                    MatterAssociates.Remove(ma);
                    return;
                }
            }
        }

        /// <summary>
        /// Builds the audit line from the matter and its client. Client and Client.Entity must be
        /// loaded, because both are dereferenced without a null check.
        /// </summary>
        string IAuditable.GetAuditData() {
            return string.Format("Matter[{0}] {1}: {2} // Client[{3}] {4}", 
                                    MatterID, 
                                    MatterNumber,
                                    Details,
                                    this.Client.ClientID,
                                    this.Client.Entity.FullName);
        }

        string IAccessControlledResource.ResourceName
        {
            // Falls back to "-" when MatterNumber is null, so the name is never "Matter " with
            // nothing after it.
            get { return string.Format("Matter {0}", MatterNumber ?? "-"); }
        }

        public override string ToString() {
            return string.Format("Matter[{0}]", MatterID);
        }

        /// <summary>
        /// The suppression covers Initialise assigning virtual navigation properties from the
        /// constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public Matter() {
            this.Initialise();
        }

        /// <summary>
        /// Data contract deserialization does not run constructors, so this hook creates the child
        /// sets before member data is applied. Sets present in the payload then replace them.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc) {
            this.Initialise();
        }

        void Initialise() {
            this.AccountingMatters = new ObservableSet<AccountingMatter>();
            this.BillingStages = new ObservableSet<MatterBillingStage>();
            this.Disbursements = new ObservableSet<Disbursement>();
            this.DocumentPackets = new ObservableSet<DocumentPacket>();
            this.Documents = new ObservableSet<Document>();
            this.EmployeeMatters = new ObservableSet<EmployeeMatter>();
            this.Invoices = new ObservableSet<Invoice>();
            this.MatterAssociates = new ObservableSet<MatterAssociate>();
            this.MatterBudgets = new ObservableSet<MatterBudget>();
            this.MatterNotifications = new ObservableSet<MatterNotification>();
            this.MatterPropertyValues = new ObservableSet<MatterPropertyValue>();
            this.MatterWorkflows = new ObservableSet<MatterWorkflow>();
            this.RateDefinitions = new ObservableSet<RateDefinition>();
            this.Tasks = new ObservableSet<Task>();
            this.TransitEntries = new ObservableSet<TransitEntry>();
            this.WorkItemEntries = new ObservableSet<WorkItemEntry>();
            this.Lodgements = new ObservableSet<Lodgement>();
        }
		
        // Navigation properties
        public virtual ObservableSet<AccountingMatter> AccountingMatters { get; set; }
        public virtual ResourceACL ACL { get; set; }
        public virtual Client Client { get; set; }
        public virtual ObservableSet<Disbursement> Disbursements { get; set; }
        public virtual Division Division { get; set; }
        [DataMember]
        public virtual ObservableSet<DocumentPacket> DocumentPackets { get; set; }
        [DataMember]
        public virtual ObservableSet<Document> Documents { get; set; }
        [DataMember]
        public virtual ObservableSet<EmployeeMatter> EmployeeMatters { get; set; }
        [DataMember]
        public virtual ObservableSet<Invoice> Invoices { get; set; }
        [DataMember]
        public virtual ObservableSet<MatterAssociate> MatterAssociates { get; set; }
        [DataMember]
        public virtual ObservableSet<MatterBudget> MatterBudgets { get; set; }
        [DataMember]
        public virtual ObservableSet<MatterNotification> MatterNotifications { get; set; }
        [DataMember]
        public virtual ObservableSet<MatterPropertyValue> MatterPropertyValues { get; set; }
        [DataMember]
        public virtual ObservableSet<MatterLabel> MatterLabels { get; set; }
        [DataMember]
        public virtual ObservableSet<MatterWorkflow> MatterWorkflows { get; set; }
        [DataMember]
        public virtual ObservableSet<RateDefinition> RateDefinitions { get; set; }
        [DataMember]
        public virtual ObservableSet<Task> Tasks { get; set; }
        [DataMember]
        public virtual ObservableSet<TransitEntry> TransitEntries { get; set; }
        [DataMember]
        public virtual ObservableSet<WorkItemEntry> WorkItemEntries { get; set; }
        public virtual ObservableSet<MatterBillingStage> BillingStages { get; set; }
		public virtual ObservableSet<Lodgement> Lodgements { get; set; }
    }
}
