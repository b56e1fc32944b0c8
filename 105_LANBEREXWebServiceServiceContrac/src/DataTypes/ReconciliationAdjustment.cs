using System;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    /// <summary>
    /// One reconciliation adjustment line. Amount is a magnitude and IsDebit gives the direction,
    /// so a 50.00 debit is Amount 50.00 with IsDebit true.
    /// </summary>
    [DataContract]
    public class ReconciliationAdjustment
    {
        /// <summary>
        /// DivisionID - The division for the adjustment (BANK COMMISSIONS, ATCS, INTEREST)
        /// </summary>
        [DataMember]
        public long DivisionID { get; set; }

        /// <summary>
        /// The type of adjustment.
        /// </summary>
        [DataMember]
        public ReconciliationAdjustmentType AdjustmentType { get; set; }

        /// <summary>
        /// One of Unallocated Receipt or Misc Income Division
        /// </summary>
        [DataMember]
        public long? UnallocatedEntryID { get; set; }

        [DataMember]
        public long? LodgementID { get; set; }

        [DataMember]
        public LodgementUpdate LodgementUpdate { get; set; }

        /// <summary>
        /// For direct deposits, this will be filled if the bank provided it.
        /// </summary>
        [DataMember]
        public long? TargetAccountID { get; set; }

        /// <summary>
        /// Determines if the amount to is debited.
        /// </summary>
        [DataMember]
        public bool IsDebit { get; set; }

        /// <summary>
        /// Magnitude of the entry.
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }

        /// <summary>
        /// Information about the transaction that can provided for later viewing.
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Not nullable, so it defaults to DateTime.MinValue if omitted.
        /// </summary>
        [DataMember]
        public DateTime TransactionDate { get; set; }
    }
}
