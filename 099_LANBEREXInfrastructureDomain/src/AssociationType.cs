/*
 * Serializable data contract for an association type, holding its forward and reverse names,
 * category, audit fields and five related sets. The same Initialise runs from the constructor and
 * from the OnDeserializing hook, so an instance built either way starts with five empty, non-null
 * sets. This hook is needed because DataContractSerializer creates objects without calling their
 * constructor.
 */
using System;
using System.Runtime.Serialization;

#region Legal.Infrastructure.Domain

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class AssociationType : EntityBase
    {
        public AssociationType()
        {
            // A new instance gets its five sets here, so callers can add to them at once without
            // null checks.
            Initialise();
        }

        /// <summary>
        /// Called by WCF Deserialiser when an object is created from data being read from serialised data.
        /// </summary>
        /// <param name="sc">The StreamingContext of the operation.</param>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            // This runs before any data member is read, so the sets exist even when the incoming
            // data leaves some of them out.
            Initialise();
        }

        /// <summary>
        /// Called from constructor and WCF Deserialisation OnDeserializing method to initialise collection properties and anything else that needs to be set up.
        /// </summary>
        private void Initialise()
        {
            // Each set starts empty; a set present in serialized data replaces the empty one
            // through its setter.
            ClientAssociates = new ObservableSet<ClientAssociate>();
            EmployeeClients = new ObservableSet<EmployeeClient>();
            EmployeeMatters = new ObservableSet<EmployeeMatter>();
            EntityAssociations = new ObservableSet<EntityAssociation>();
            MatterAssociates = new ObservableSet<MatterAssociate>();
        }

        #region Properties (17) 

        [DataMember]
        public long AssociationTypeID
        { get; set; }

        [DataMember]
        public string ForwardName
        { get; set; }

        [DataMember]
        public string ReverseName
        { get; set; }

        [DataMember]
        public string Category
        { get; set; }

        [DataMember]
        public string Description
        { get; set; }

        [DataMember]
        public bool IsInternal
        { get; set; }

        [DataMember]
        public DateTime CreatedOn
        { get; set; }

        [DataMember]
        public string CreatedBy
        { get; set; }

        [DataMember]
        public DateTime LastUpdatedOn
        { get; set; }

        [DataMember]
        public string LastUpdatedBy
        { get; set; }

        [DataMember]
        public byte[] Timestamp
        { get; set; }

        [DataMember]
        public Guid UniqueID
        { get; set; }

        [DataMember]
        public virtual ObservableSet<ClientAssociate> ClientAssociates
        { get; set; }

        [DataMember]
        public virtual ObservableSet<EmployeeClient> EmployeeClients
        { get; set; }

        [DataMember]
        public virtual ObservableSet<EmployeeMatter> EmployeeMatters
        { get; set; }

        [DataMember]
        public virtual ObservableSet<EntityAssociation> EntityAssociations
        { get; set; }

        [DataMember]
        public virtual ObservableSet<MatterAssociate> MatterAssociates
        { get; set; }

        #endregion Properties 
    }
}

#endregion Legal.Common.Domain
