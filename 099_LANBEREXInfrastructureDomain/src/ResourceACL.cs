/*
 * ResourceACL is a data-contract entity keyed by ACLGuid that names a resource and links it to
 * many kinds of related records through ObservableSet collections. Initialise, run by the
 * constructor and by the OnDeserializing hook, gives the sets it lists empty instances so callers
 * can add to them without a null check. Of all the collections only ResourceACLEntries is a
 * DataMember; the others that Initialise creates come back from deserialization as the empty sets
 * it made.
 */
#region --- Using ---
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

#endregion

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class ResourceACL : EntityBase
    {
        #region Constructor
        public ResourceACL()
        {
            Initialise();
        }


        #region IDeserializationCallback members

        /// <summary>
        /// The serializer builds the object without calling the constructor; this hook runs first
        /// so the sets exist before members are filled in.
        /// </summary>
        [OnDeserializing()]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
            // Initialise Collections
            Clients = new ObservableSet<Client>();
            Divisions = new ObservableSet<Division>();
            Matters = new ObservableSet<Matter>();
            ApprovalTasks = new ObservableSet<ApprovalTask>();
            ResourceACLEntries = new ObservableSet<ResourceACLEntry>();
            ScheduledJobs = new ObservableSet<ScheduledJob>();
            DashboardLayouts = new ObservableSet<DashboardLayout>();

        }
        #endregion
        #endregion

        #region Properties
        [DataMember]
        public Guid ACLGuid { get; set; }
        [DataMember]
        public string ResourceName { get; set; }
        [DataMember]
        public byte[] Timestamp { get; set; }
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime LastUpdatedOn { get; set; }
        [DataMember]
        public string LastUpdatedBy { get; set; }
        [DataMember]
        public Guid UniqueID { get; set; }

        public virtual ObservableSet<Client> Clients { get; set; }

        public virtual ObservableSet<Division> Divisions { get; set; }

        public virtual ObservableSet<Matter> Matters { get; set; }

        public virtual ObservableSet<ApprovalTask> ApprovalTasks { get; set; }

        /// <summary>
        /// The one collection carried in the data contract; serialized entries replace the empty
        /// set from Initialise.
        /// </summary>
        [DataMember]
        public virtual ObservableSet<ResourceACLEntry> ResourceACLEntries { get; set; }

        public virtual ObservableSet<ScheduledJob> ScheduledJobs { get; set; }

        public virtual ObservableSet<CubeLayout> CubeLayouts { get; set; }

        public virtual ObservableSet<DashboardLayout> DashboardLayouts { get; set; }

        public virtual ObservableSet<Entity> Entities { get; set; }


        #endregion
    }
}
