/*
 * Holds one client record, with scalar columns, links to related records, and helpers that edit
 * three keyed child collections. SetClientProperty, AssociateEmployee and AssociateEntity each
 * look up the first row whose type id matches. They then add, update or remove that row, so
 * repeated calls with one key act on the same row. Both the constructor and the deserialization
 * hook call Initialise, so the collections exist before use. Audit text and the access-control
 * name are built from ClientID, and the audit text also uses the linked Entity.
 */
namespace LANBEREX.Infrastructure.Domain
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Data.Entity.Spatial;
	using System.Linq;
	using System.Runtime.Serialization;
	using LANBEREX.Infrastructure.Interface;
	


    /// <summary>
    /// Summary description for Client.
    /// </summary>
    [DataContractAttribute]
    public class Client : EntityBase, IAuditable, IAccessControlledResource, IFiresValidationEvent
    {
        #region Public Methods

        /// <summary>
        /// Upserts a property value keyed by propertyId: it reuses the first matching row or
        /// appends a new one, then writes the value through that row's PropertyValue.Value.
        /// </summary>
        public void SetClientProperty (long propertyId, Object value) {
        
            // If several rows share this PropertyID, only the first is updated and the rest are
            // left as they are.
            ClientPropertyValue md = ClientPropertyValues.FirstOrDefault (mp => mp.PropertyID == propertyId);
            if (md == null) {
                // The new row carries only the PropertyID; the value is assigned below, through
                // the same path used for an existing row.
                md = new ClientPropertyValue {PropertyID = propertyId};
                ClientPropertyValues.Add (md);
            }
            md.PropertyValue.Value = value;
        }

        /// <summary>
        /// Returns the Entity linked through the first ClientAssociate whose AssociationTypeID
        /// matches, or the type's default when no row matches.
        /// </summary>
        public Entity GetAssociate (long associationTypeId) {
            return ClientAssociates.Where (ma => ma.AssociationTypeID == associationTypeId).Select (ma => ma.Entity).FirstOrDefault ();
        }

        /// <summary>
        /// Same lookup as GetAssociate, over EmployeeClients: the Employee of the first row with
        /// this association type, or the default when none matches.
        /// </summary>
        public Employee GetEmployee(long associationTypeId)
        {
            return EmployeeClients.Where(em => em.AssociationTypeID == associationTypeId).Select(em => em.Employee).FirstOrDefault();
        }

        /// <summary>
        /// Keeps one EmployeeClient per association type in step with employeeId. Trace: with no
        /// row and 5, a row for 5 is added; with a row for 5 and 7, it becomes 7; with a row for 5
        /// and null, it is removed; with a row for 5 and 5, or with no row and null, nothing
        /// changes.
        /// </summary>
        public void AssociateEmployee(long associationTypeId, long? employeeId)
        {
            EmployeeClient me = EmployeeClients.FirstOrDefault(em => em.AssociationTypeID == associationTypeId);

            if (me == null && (employeeId.HasValue))
            {
                // The cast is safe because HasValue was checked in the condition above.
                me = new EmployeeClient { AssociationTypeID = associationTypeId, EmployeeID = (long)employeeId };
                EmployeeClients.Add(me);
            }
            else if (me != null){
                // This is a lifted comparison of long with long?, so a null employeeId never
                // equals a stored id, and the null case falls through to the removal branch.
                if (me.EmployeeID != employeeId) {
                    if (employeeId == null) {
                        EmployeeClients.Remove (me);
                    }
                    else {
                        me.EmployeeID = (long)employeeId;
                    }
                }
            }
        }


        /// <summary>
        /// Mirrors AssociateEmployee for ClientAssociates: null removes the row for this type, a
        /// new id updates it, and an id with no existing row adds one.
        /// </summary>
        public void AssociateEntity(long associationTypeId, long? entityId)
        {


            ClientAssociate ma = ClientAssociates.FirstOrDefault(m => m.AssociationTypeID == associationTypeId);

            if (ma == null && (entityId.HasValue))
            {
                ma = new ClientAssociate { AssociationTypeID = associationTypeId, EntityID = (long)entityId };
                ClientAssociates.Add(ma);
            }
            else if (ma != null){
                // Equal ids leave the row untouched, so calling again with the same value makes no
                // change to the collection.
                if (ma.EntityID != entityId) {
                    if (entityId == null) {
                        ClientAssociates.Remove (ma);
                    }
                    else {
                        ma.EntityID = (long)entityId;
                    }
                }
            }
        }
        #endregion
        #region IAccessControlledResource

        #region IAuditable
        /// <summary>
        /// Produces e.g. "Client[42] " followed by the linked Entity's own audit text. Entity must
        /// be set and must implement IAuditable, or this call throws.
        /// </summary>
        String IAuditable.GetAuditData () {
            return "Client[" + ClientID + "] " + ((IAuditable)Entity).GetAuditData ();
        }
        #endregion
        String IAccessControlledResource.ResourceName {
            // A ClientID of 0 marks an unsaved client, giving "Client (New)"; a saved one gives
            // e.g. "Client (42)".
            get { return "Client (" + (ClientID == 0 ? "New" : ClientID.ToString ()) + ")"; }
        }
        #endregion

        #region Construction

		/// <summary>
		/// Constructs a Client object
		/// </summary>
		public Client() {
			// Every collection is created here, so the helper methods above can call
			// FirstOrDefault, Add and Remove on a new object without null checks.
			Initialise();
		}

		#region [ Deserialisation ] 

        /// <summary>
        /// The data-contract serializer builds objects without running the constructor, so this
        /// hook recreates the collections before members are read. Serialized collections
        /// (ClientAssociates, ClientPropertyValues, EmployeeClients) are then replaced by the
        /// incoming data, while the others stay empty.
        /// </summary>
        [OnDeserializing]
		private void OnDeserializing(StreamingContext sc) {
			Initialise();
		}
		#endregion // Deserialisation
		/// <summary>
		/// Replaces every collection with a new empty set; calling it on a populated object would
		/// discard the existing contents.
		/// </summary>
		private void Initialise() {
			Children = new ObservableSet<Client>();
			ClientAssociates = new ObservableSet<ClientAssociate>();
			ClientPropertyValues = new ObservableSet<ClientPropertyValue>();
			ClientLabels = new ObservableSet<ClientLabel>();
			DocumentPackets = new ObservableSet<DocumentPacket>();
			Documents = new ObservableSet<Document>();
			EmployeeClients = new ObservableSet<EmployeeClient>();
			Matters = new ObservableSet<Matter>();
			RateDefinitions = new ObservableSet<RateDefinition>();
			Tasks = new ObservableSet<Task>();
		}
		#endregion // Construction

		#region [ Properties ]

			#region ClientID	
			/// <summary>
			/// ClientID Summary
			/// </summary>
			[DataMemberAttribute()]
			public long ClientID { get; set; }
			#endregion // ClientID

			#region EntityID	
			/// <summary>
			/// EntityID Summary
			/// </summary>
			[DataMemberAttribute()]
			public long EntityID { get; set; }
			#endregion // EntityID

			#region Notes	
			/// <summary>
			/// Notes Summary
			/// </summary>
			[DataMemberAttribute()]
			public String Notes { get; set; }
			#endregion // Notes

			#region PrimaryAssociateID	
			/// <summary>
			/// PrimaryAssociateID Summary
			/// </summary>
			[DataMemberAttribute()]
			public long? PrimaryAssociateID { get; set; }
			#endregion // PrimaryAssociateID

			#region Timestamp	
			/// <summary>
			/// Timestamp Summary
			/// </summary>
			[DataMemberAttribute()]
			public Byte[] Timestamp { get; set; }
			#endregion // Timestamp

			#region CreatedOn	
			/// <summary>
			/// CreatedOn Summary
			/// </summary>
			[DataMemberAttribute()]
			public DateTime CreatedOn { get; set; }
			#endregion // CreatedOn

			#region CreatedBy	
			/// <summary>
			/// CreatedBy Summary
			/// </summary>
			[DataMemberAttribute()]
			public String CreatedBy { get; set; }
			#endregion // CreatedBy

			#region LastUpdatedOn	
			/// <summary>
			/// LastUpdatedOn Summary
			/// </summary>
			[DataMemberAttribute()]
			public DateTime LastUpdatedOn { get; set; }
			#endregion // LastUpdatedOn

			#region LastUpdatedBy	
			/// <summary>
			/// LastUpdatedBy Summary
			/// </summary>
			[DataMemberAttribute()]
			public String LastUpdatedBy { get; set; }
			#endregion // LastUpdatedBy

			#region IsDeleted	
			/// <summary>
			/// IsDeleted Summary
			/// </summary>
			[DataMemberAttribute()]
			public bool IsDeleted { get; set; }
			#endregion // IsDeleted

			#region ClientNumber	
			/// <summary>
			/// ClientNumber Summary
			/// </summary>
			[DataMemberAttribute()]
			public String ClientNumber { get; set; }
			#endregion // ClientNumber

			#region ACLGuid	
			/// <summary>
			/// ACLGuid Summary
			/// </summary>
			[DataMemberAttribute()]
			public Guid? ACLGuid { get; set; }
			#endregion // ACLGuid

			#region ParentClientID	
			/// <summary>
			/// ParentClientID Summary
			/// </summary>
			[DataMemberAttribute()]
			public long? ParentClientID { get; set; }
			#endregion // ParentClientID

			#region DivisionID	
			/// <summary>
			/// DivisionID Summary
			/// </summary>
			[DataMemberAttribute()]
			public long? DivisionID { get; set; }
			#endregion // DivisionID

			#region ExternalID	
			/// <summary>
			/// ExternalID Summary
			/// </summary>
			[DataMemberAttribute()]
			public String ExternalID { get; set; }
			#endregion // ExternalID

			#region DefaultPaymentTerm	
			/// <summary>
			/// DefaultPaymentTerm Summary
			/// </summary>
			[DataMemberAttribute()]
			public int? DefaultPaymentTerm { get; set; }
			#endregion // DefaultPaymentTerm

			#region CostCentreID	
			/// <summary>
			/// CostCentreID Summary
			/// </summary>
			[DataMemberAttribute()]
			public long? CostCentreID { get; set; }
			#endregion // CostCentreID

			#region DebtorPlanID	
			/// <summary>
			/// DebtorPlanID Summary
			/// </summary>
			[DataMemberAttribute()]
			public long? DebtorPlanID { get; set; }
			#endregion // DebtorPlanID

			#region BillingPlanID	
			/// <summary>
			/// BillingPlanID Summary
			/// </summary>
			[DataMemberAttribute()]
			public long? BillingPlanID { get; set; }
			#endregion // BillingPlanID

			#region RateSetID	
			/// <summary>
			/// RateSetID Summary
			/// </summary>
			[DataMemberAttribute()]
			public long? RateSetID { get; set; }
			#endregion // RateSetID

			#region BillingRateSetID	
			/// <summary>
			/// BillingRateSetID Summary
			/// </summary>
			[DataMemberAttribute()]
			public long? BillingRateSetID { get; set; }
			#endregion // BillingRateSetID

			#region InvoiceTemplateID	
			/// <summary>
			/// InvoiceTemplateID Summary
			/// </summary>
			[DataMemberAttribute()]
			public Guid? InvoiceTemplateID { get; set; }
			#endregion // InvoiceTemplateID

			#region UniqueID	
			/// <summary>
			/// UniqueID Summary
			/// </summary>
			[DataMemberAttribute()]
			public Guid UniqueID { get; set; }
			#endregion // UniqueID

			#region LabelIDs	
			/// <summary>
			/// LabelIDs Summary
			/// </summary>
			[DataMemberAttribute()]
			public String LabelIDs { get; set; }
			#endregion // LabelIDs

			#region LedesClientCode	
			/// <summary>
			/// LedesClientCode Summary
			/// </summary>
			[DataMemberAttribute()]
			public String LedesClientCode { get; set; }
			#endregion // LedesClientCode

			#region BillingEntityContact	
			/// <summary>
			/// BillingEntityContact Summary
			/// </summary>
			[DataMemberAttribute()]
			public String BillingEntityContact { get; set; }
			#endregion // BillingEntityContact

			#region ClientPartnerID	
			/// <summary>
			/// ClientPartnerID Summary
			/// </summary>
			[DataMemberAttribute()]
			public long? ClientPartnerID { get; set; }
			#endregion // ClientPartnerID

			#region AutoBillingScheduleID	
			/// <summary>
			/// AutoBillingScheduleID Summary
			/// </summary>
			[DataMemberAttribute()]
			public long? AutoBillingScheduleID { get; set; }
			#endregion // AutoBillingScheduleID

		#region Complex Properties

			#region ACL	
			/// <summary>
			/// Gets or sets the ACL
			/// </summary>
			public virtual ResourceACL ACL  { get; set; }
			#endregion //  ACL
			#region Children
   			
			/// <summary>
			/// Not a data member, so it is not serialized; after deserialization it is the empty
			/// set created by Initialise.
			/// </summary>
			public virtual ObservableSet<Client>  Children { get; set; }
			#endregion // Collections

			#region Parent
   			
     		public virtual Client  Parent { get; set; }

			#endregion// Complex
			#region Collections

			#region ClientAssociates
   			/// <summary>
   			/// Serialized, so associations set through AssociateEntity travel with the object.
   			/// </summary>
   			[DataMemberAttribute()]
			public virtual ObservableSet<ClientAssociate>  ClientAssociates { get; set; }
			#endregion // Collections
			#region ClientPropertyValues
   			/// <summary>
   			/// Serialized, carrying the values written by SetClientProperty.
   			/// </summary>
   			[DataMemberAttribute()]
			public virtual ObservableSet<ClientPropertyValue>  ClientPropertyValues { get; set; }
			#endregion // Collections
			#region ClientLabels
   			
			/// <summary>
			/// Not serialized; a deserialized client has this set empty.
			/// </summary>
			public virtual ObservableSet<ClientLabel>  ClientLabels { get; set; }
			#endregion // Collections
			#region CostCentre
   			
     		public virtual CostCentre  CostCentre { get; set; }

			#endregion// Complex
			#region DebtorPlan
   			
     		public virtual DebtorPlan  DebtorPlan { get; set; }

			#endregion// Complex
			#region BillingPlan
   			
     		public virtual BillingPlan  BillingPlan { get; set; }

			#endregion// Complex
			#region Division
   			
     		public virtual Division  Division { get; set; }

			#endregion// Complex
			#region DocumentPackets
   			
			public virtual ObservableSet<DocumentPacket>  DocumentPackets { get; set; }
			#endregion // Collections
			#region Documents
   			
			public virtual ObservableSet<Document>  Documents { get; set; }
			#endregion // Collections
			#region EmployeeClients
   			/// <summary>
   			/// Serialized, carrying the rows maintained by AssociateEmployee and read by
   			/// GetEmployee.
   			/// </summary>
   			[DataMemberAttribute()]
			public virtual ObservableSet<EmployeeClient>  EmployeeClients { get; set; }
			#endregion // Collections
			#region Entity
   			
     		/// <summary>
     		/// Read by IAuditable.GetAuditData, which requires it to be set.
     		/// </summary>
     		public virtual Entity  Entity { get; set; }

			#endregion// Complex
			#region Matters
   			
			public virtual ObservableSet<Matter>  Matters { get; set; }
			#endregion // Collections
			#region RateDefinitions
   			
			public virtual ObservableSet<RateDefinition>  RateDefinitions { get; set; }
			#endregion // Collections
			#region Tasks
   			
			/// <summary>
			/// Like Matters and RateDefinitions, this set is not serialized, so it is empty after
			/// deserialization.
			/// </summary>
			public virtual ObservableSet<Task>  Tasks { get; set; }
			#endregion // Collections
			#endregion


		#endregion // Complex Properties

		#endregion // Properties


	}//Client
} // LANBEREX.Infrastructure.Domain
