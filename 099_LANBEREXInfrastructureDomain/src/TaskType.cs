/*
 * A serializable task type record. Its scalar columns are data members, while its rate
 * definitions, tasks, fee scale links, work item entries and tax code are navigation properties
 * that serialization leaves out. Both the constructor and the deserializing callback run
 * Initialise, so the four collections are never null on a new or deserialized instance. The tax
 * code reference stays null until something sets it.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// A type of work (task) with its billing status, tax code and LEDES (UTBMS) codes.
    /// </summary>
    [DataContract]
    public class TaskType : EntityBase
    {
        public TaskType()
        {
            Initialise();
        }

        /// <summary>
        /// DataContractSerializer builds objects without running their constructors, so this
        /// callback is what gives a deserialized instance its empty sets.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
            // These sets are not data members, so after deserialization they are always empty
            // rather than holding what the sender had.
            RateDefinitions = new ObservableSet<RateDefinition>();
            Tasks = new ObservableSet<Task>();
            TaskTypeFeeScales = new ObservableSet<TaskTypeFeeScale>();
            WorkItemEntries = new ObservableSet<WorkItemEntry>();
        }

        [DataMember]
        public long TaskTypeID { get; set; }

        [DataMember]
        public string TaskTypeName { get; set; }

        [DataMember]
        public string Shortcut { get; set; }

        [DataMember]
        public bool IsSystem { get; set; }

        [DataMember]
        public string Description { get; set; }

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
        public short? BillingStatus { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        [DataMember]
        public string TaskTypeCode { get; set; }

        /// <summary>
        /// Nullable, so a task type may have no tax code; TaxCodeDefinition is the navigation that
        /// pairs with it by name.
        /// </summary>
        [DataMember]
        public long? TaxCodeDefinitionID { get; set; }

        [DataMember]
        public short? ItemType { get; set; }

        [DataMember]
        public string Narration { get; set; }

        [DataMember]
        public Guid UniqueID { get; set; }

        [DataMember]
        public string UTBMSTaskCode { get; set; }

        [DataMember]
        public string UTBMSActivityCode { get; set; }

        [DataMember]
        public string UTBMSExpenseCode { get; set; }

        public virtual ObservableSet<RateDefinition> RateDefinitions { get; set; }

        public virtual ObservableSet<Task> Tasks { get; set; }

        public virtual ObservableSet<TaskTypeFeeScale> TaskTypeFeeScales { get; set; }

        public virtual TaxCodeDefinition TaxCodeDefinition { get; set; }

        public virtual ObservableSet<WorkItemEntry> WorkItemEntries { get; set; }
    }
}
