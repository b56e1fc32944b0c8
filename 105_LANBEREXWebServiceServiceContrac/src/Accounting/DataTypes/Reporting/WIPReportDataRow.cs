/*
 * One row of the WIP report, usually one work entry. It holds matter and client fields, people and
 * department names, dates, status and description. It also carries time, units and rates with
 * their adjusted forms, amounts, tax and billing status, plus optional unbilled WIP, the task
 * code, who created the entry and whether it is deleted. All members are serialized data members
 * with no logic.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class WIPReportDataRow
    {
        /// <summary>
        /// Nullable, so a row need not belong to a matter.
        /// </summary>
        [DataMember]
        public long? MatterID { get; set; }

        [DataMember]
        public string MatterNumber { get; set; }

        [DataMember]
        public string MatterComments { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public string BillingContactName { get; set; }

        [DataMember]
        public string MatterDetails { get; set; }

        [DataMember]
        public string EmployeeName { get; set; }

        [DataMember]
        public string EmployeeDepartmentName { get; set; }

        [DataMember]
        public string ItemType { get; set; }

        [DataMember]
        public DateTime EntryDate { get; set; }

        [DataMember]
        public DateTime LastUpdatedOn { get; set; }

        /// <summary>
        /// A raw short rather than the WorkItemStatusType enum used in the criteria.
        /// </summary>
        [DataMember]
        public short EntryStatus { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Hours use double, while money fields use decimal.
        /// </summary>
        [DataMember]
        public double? DurationHours { get; set; }

        [DataMember]
        public int? Units { get; set; }

        /// <summary>
        /// Units and AdjustedUnits are both nullable. Rate, Amount and their adjusted forms are
        /// not, so they default to 0.
        /// </summary>
        [DataMember]
        public int? AdjustedUnits { get; set; }

        [DataMember]
        public decimal Rate { get; set; }

        [DataMember]
        public decimal AdjustedRate { get; set; }

        [DataMember]
        public bool BillAsItemised { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public decimal AdjustedAmount { get; set; }

        [DataMember]
        public decimal Tax { get; set; }

        [DataMember]
        public string BillingStatus { get; set; }

        [DataMember]
        public string ResponsiblePerson { get; set; }

        /// <summary>
        /// Nullable, so a row can carry no unbilled WIP figure.
        /// </summary>
        [DataMember]
        public decimal? MatterUnbilledWIP { get; set; }

        [DataMember]
        public string ActingPerson { get; set; }

        [DataMember]
        public string TaskTypeCode { get; set; }

        /// <summary>
        /// A long here, whereas TransactionListReportDataRow uses the TaxCode enum.
        /// </summary>
        [DataMember]
        public long TaxCode { get; set; }

        [DataMember]
        public string CreatedByPerson { get; set; }

        [DataMember]
        public DateTime CreatedOnDate { get; set; }

        /// <summary>
        /// Marks deleted entries, which the criteria's IncludeDeletedEntries flag relates to.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
