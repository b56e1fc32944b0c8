/*
 * Defines two work item contracts: a per-day summary of chargeable and non-chargeable units and
 * amounts, and the filters used to search work item entries. The day summary adds two derived
 * totals. Because those totals are not data members, they are never sent; each side recomputes
 * them from the serialized fields.
 */
using LANBEREX.Accounting.Interface.Constants;
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class WorkItemEntryDayData
    {
        [DataMember]
        public bool HasEntries { get; set; }

        [DataMember]
        public int NonChargeableUnits { get; set; }

        [DataMember]
        public int TimedNonChargeableUnits { get; set; }

        [DataMember]
        public decimal NonChargeableAmount { get; set; }

        [DataMember]
        public int ChargeableUnits { get; set; }

        [DataMember]
        public int TimedChargeableUnits { get; set; }

        [DataMember]
        public decimal ChargeableAmount { get; set; }

        /// <summary>
        /// A decimal multiplier sent with the day's figures; nothing in this class applies it.
        /// </summary>
        [DataMember]
        public decimal LeaveMultiplier { get; set; }

        /// <summary>
        /// The total counts chargeable and non-chargeable units only; the timed counts are left
        /// out. For example, 6 chargeable and 2 non-chargeable units give 8.
        /// </summary>
        public int TotalUnits
        {
            get
            {
                return ChargeableUnits + NonChargeableUnits;
            }
        }

        /// <summary>
        /// Sums only the two amounts, for example 150.00 chargeable plus 30.00 non-chargeable gives
        /// 180.00. LeaveMultiplier is not applied.
        /// </summary>
        public decimal TotalAmount
        {
            get
            {
                return ChargeableAmount + NonChargeableAmount;
            }
        }
    }

    [DataContract]
    public class WorkItemEntrySearchCriteria
    {
        [DataMember]
        public DateTime? AsAtDate { get; set; }

        [DataMember]
        public long? EmployeeID { get; set; }

        [DataMember]
        public long? MatterID { get; set; }

        [DataMember]
        public long[] TaskTypes { get; set; }

        /// <summary>
        /// Each date filter is a pair of nullable bounds, and the names do not fix which one is the
        /// earlier.
        /// </summary>
        [DataMember]
        public DateTime? EntryDateBound1 { get; set; }

        [DataMember]
        public DateTime? EntryDateBound2 { get; set; }

        [DataMember]
        public DateTime? CreatedDateBound1 { get; set; }

        [DataMember]
        public DateTime? CreatedDateBound2 { get; set; }

        [DataMember]
        public DateTime? LastUpdatedDateBound1 { get; set; }

        [DataMember]
        public DateTime? LastUpdatedDateBound2 { get; set; }

        [DataMember]
        public WorkItemStatusType? WorkItemStatus { get; set; }

        /// <summary>
        /// An array, so several billing statuses can be requested together, while WorkItemStatus
        /// above accepts only one.
        /// </summary>
        [DataMember]
        public BillingStatusType[] BillingStatus { get; set; }

        [DataMember]
        public bool FileNotesOnly { get; set; }

        [DataMember]
        public bool ShowDeleted { get; set; }

        [DataMember]
        public long? WorkItemEntryID { get; set; }

        [DataMember]
        public bool ApplySecurityACL { get; set; }
    }
}
