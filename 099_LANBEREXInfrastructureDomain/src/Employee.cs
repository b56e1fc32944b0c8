/*
 * Holds an employee record: scalar settings such as rates and targets, audit columns, and
 * navigation collections to the records tied to the employee. Only the scalar properties are data
 * members, so a serialized Employee carries none of its related collections. SetEmployeeProperty
 * writes a value into EmployeePropertyValues, adding an entry for a property ID not yet present.
 * The constructor and deserialization both run Initialise, which creates most of the collections.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class Employee : EntityBase, IFiresValidationEvent
    {
        /// <summary>
        /// Finds the first value with this property ID, or creates and adds one, then writes value
        /// through its PropertyValue. With duplicate IDs, only the first is updated. PropertyValue
        /// must be non-null on both found and newly created entries, because the assignment
        /// dereferences it.
        /// </summary>
        public void SetEmployeeProperty(long propertyId, object value)
        {
            var ep = EmployeePropertyValues.FirstOrDefault(p => p.PropertyID == propertyId);
            if (ep == null)
            {
                ep = new EmployeePropertyValue
                {
                    PropertyID = propertyId
                };
                EmployeePropertyValues.Add(ep);
            }
            ep.PropertyValue.Value = value;
        }

        #region Constructor

        public Employee() 
        {
            // Initialise runs before any other use, so the collections it creates are never null
            // on a new Employee.
            Initialise();
        }

        /// <summary>
        /// This method is executed when deserialising
        /// </summary>
        /// <param name="sc"></param>
        [OnDeserializing()]
        private void OnDeserializing(StreamingContext sc)
        {
            // DataContractSerializer skips constructors. None of the collections is a data member,
            // so without this they would all be null after deserialization.
            Initialise();
        }

        /// <summary>
        /// Initialise the object
        /// </summary>
        private void Initialise()
        {
            // Creates 22 empty collections. LodgedLodgements, ProcessedLodgements,
            // ReceivedLodgements and ReleasedChequeRequisitions are not created here, so they stay
            // null on a new or deserialized Employee until assigned.
            this.RequestedChequeRequisitions = new ObservableSet<ChequeRequisition>();
            this.ApprovedChequeRequisitions = new ObservableSet<ChequeRequisition>();
            this.IssuedChequeRequisitions = new ObservableSet<ChequeRequisition>();
            this.Documents = new ObservableSet<PaperDocument>();
            this.EmployeeBudgets = new ObservableSet<EmployeeBudget>();
            this.EmployeeClients = new ObservableSet<EmployeeClient>();
            this.EmployeeMatters = new ObservableSet<EmployeeMatter>();
            this.EmployeePropertyValues = new ObservableSet<EmployeePropertyValue>();
            this.Events = new ObservableSet<Event>();
            this.InvoiceItems = new ObservableSet<InvoiceItem>();
            this.JournalAccounts = new ObservableSet<JournalAccount>();
            this.RateDefinitions = new ObservableSet<RateDefinition>();
            this.SafeCustodyHistories = new ObservableSet<SafeCustodyHistory>();
            this.Tasks = new ObservableSet<Task>();
            this.Tasks1 = new ObservableSet<Task>();
            this.WorkItemEntries = new ObservableSet<WorkItemEntry>();
            this.EmployeeBillingGrades = new ObservableSet<EmployeeBillingGrade>();
            this.WorkItemTags = new ObservableSet<WorkItemTag>();
            this.ApprovalTasksApproved = new ObservableSet<ApprovalTask>();
            this.ApprovalJobs = new ObservableSet<ApprovalJob>();
            this.Invoices = new ObservableSet<Invoice>();
            this.ApprovedInvoices = new ObservableSet<Invoice>();
        }

        #endregion

        #region Properties

        [DataMember]
        public long EmployeeID { get; set; }

        /// <summary>
        /// EntityID pairs with the Entity navigation property below.
        /// </summary>
        [DataMember]
        public long EntityID { get; set; }

        [DataMember]
        public decimal DefaultRate { get; set; }

        [DataMember]
        public bool IsSystem { get; set; }

        [DataMember]
        public bool Inactive { get; set; }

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

        /// <summary>
        /// IsDeleted and Inactive are separate flags; nothing in this class reads either.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }

        [DataMember]
        public string JobTitle { get; set; }

        [DataMember]
        public string EmployeeNumber { get; set; }

        /// <summary>
        /// Each target comes in daily, per-day and weekly forms, and the per-day forms are strings.
        /// This class neither reads nor checks any of them.
        /// </summary>
        [DataMember]
        public int? DailyTargetUnits { get; set; }

        [DataMember]
        public string PerDayTargetUnits { get; set; }

        [DataMember]
        public int? WeeklyTargetUnits { get; set; }

        [DataMember]
        public decimal? DailyTargetAmount { get; set; }

        [DataMember]
        public string PerDayTargetAmount { get; set; }

        [DataMember]
        public decimal? WeeklyTargetAmount { get; set; }

        [DataMember]
        public int? DailyNonChargeableTargetUnits { get; set; }

        [DataMember]
        public string PerDayNonChargeableTargetUnits { get; set; }

        [DataMember]
        public int? WeeklyNonChargeableTargetUnits { get; set; }

        [DataMember]
        public decimal? DailyNonChargeableTargetAmount { get; set; }

        [DataMember]
        public string PerDayNonChargeableTargetAmount { get; set; }

        [DataMember]
        public decimal? WeeklyNonChargeableTargetAmount { get; set; }

        [DataMember]
        public string ExternalID { get; set; }

        [DataMember]
        public string DepartmentName { get; set; }

        /// <summary>
        /// CostCentreID pairs with CostCentre; no navigation property is declared for RateSetID.
        /// </summary>
        [DataMember]
        public long? CostCentreID { get; set; }

        [DataMember]
        public long? RateSetID { get; set; }

        [DataMember]
        public Guid UniqueID { get; set; }

        [DataMember]
        public string StorageID { get; set; }

        [DataMember]
        public bool CreditController { get; set; }

        [DataMember]
        public bool ReallocateFees { get; set; }

        [DataMember]
        public string LedesJobTitleCode { get; set; }

        /// <summary>
        /// From here on, the members are navigation properties with no DataMember attribute, so
        /// none of them is serialized.
        /// </summary>
        public virtual ObservableSet<ChequeRequisition> RequestedChequeRequisitions { get; set; }

        public virtual ObservableSet<ChequeRequisition> ApprovedChequeRequisitions { get; set; }

        public virtual ObservableSet<ChequeRequisition> IssuedChequeRequisitions { get; set; }

        public virtual CostCentre CostCentre { get; set; }

        public virtual ObservableSet<PaperDocument> Documents { get; set; }

        public virtual ObservableSet<EmployeeBudget> EmployeeBudgets { get; set; }

        public virtual ObservableSet<EmployeeClient> EmployeeClients { get; set; }

        public virtual ObservableSet<EmployeeMatter> EmployeeMatters { get; set; }

        public virtual ObservableSet<Invoice> Invoices { get; set; }

        public virtual ObservableSet<Invoice> ApprovedInvoices { get; set; }

        public virtual ObservableSet<EmployeePropertyValue> EmployeePropertyValues { get; set; }

        public virtual Entity Entity { get; set; }

        public virtual ObservableSet<Event> Events { get; set; }

        public virtual ObservableSet<InvoiceItem> InvoiceItems { get; set; }

        public virtual ObservableSet<JournalAccount> JournalAccounts { get; set; }

        public virtual ObservableSet<RateDefinition> RateDefinitions { get; set; }

        public virtual ObservableSet<SafeCustodyHistory> SafeCustodyHistories { get; set; }

        /// <summary>
        /// Tasks and Tasks1 are two separate collections of Task.
        /// </summary>
        public virtual ObservableSet<Task> Tasks { get; set; }

        public virtual ObservableSet<Task> Tasks1 { get; set; }

        public virtual ObservableSet<WorkItemEntry> WorkItemEntries { get; set; }

        public virtual ObservableSet<Lodgement> LodgedLodgements { get; set; }

        public virtual ObservableSet<Lodgement> ProcessedLodgements { get; set; }

        public virtual ObservableSet<Lodgement> ReceivedLodgements { get; set; }

        public virtual ObservableSet<ChequeRequisition> ReleasedChequeRequisitions { get; set; }

        public virtual ObservableSet<EmployeeBillingGrade> EmployeeBillingGrades { get; set; }

        public virtual ObservableSet<WorkItemTag> WorkItemTags { get; set; }

        public virtual ObservableSet<ApprovalTask> ApprovalTasksApproved { get; set; }

        public virtual ObservableSet<ApprovalJob> ApprovalJobs { get; set; }

        #endregion
    }
}
