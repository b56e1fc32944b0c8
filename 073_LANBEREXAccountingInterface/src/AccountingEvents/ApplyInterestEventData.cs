/*
 * Payload of an interest run: the criteria that choose what is charged and the per-matter result.
 * The base event serializes the whole object graph into EventData, so every DataMember here is
 * persisted, nested ones included. The same criteria type is also kept in ApplyInterestConfig.
 * None of these classes has a constructor, so the reference and collection members stay null until
 * assigned.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using LANBEREX.Accounting.Interface.Constants;
    using LANBEREX.BusinessCore.Interface.DataTypes;
    using LANBEREX.Infrastructure.Library.DataTypes;

    /// <summary>
    /// Criteria and Result are separate objects, so one may be set while the other is still null.
    /// </summary>
    [DataContract]
    public class ApplyInterestEventData
    {
        [DataMember]
        public ApplyInterestTargetCriteria Criteria { get; set; }

        [DataMember]
        public ApplyInterestResult Result { get; set; }
    }

    [DataContract]
    public class ApplyInterestTargetCriteria
    {
        [DataMember]
        public long DivisionID { get; set; }

        [DataMember]
        public MatterSearchCriteria MatterCriteria { get; set; }

        [DataMember]
        public DateTime ApplyDate { get; set; }

        /// <summary>
        /// Period the interest covers, given as a library Range of dates.
        /// </summary>
        [DataMember]
        public Range<DateTime> InterestPeriod { get; set; }

        [DataMember]
        public decimal InterestRate { get; set; }

        [DataMember]
        public bool ApplyToFees { get; set; }

        [DataMember]
        public bool ApplyToCostRecovery { get; set; }

        [DataMember]
        public bool ApplyToDisbursements { get; set; }

        [DataMember]
        public bool ApplyToInvoiceBalance { get; set; }

        /// <summary>
        /// Age threshold in days for the items that interest is applied to.
        /// </summary>
        [DataMember]
        public int ApplyToItemsOverAgeDays { get; set; }

        [DataMember]
        public bool ApplyToOfficeLedgerBalance { get; set; }

        [DataMember]
        public string Description { get; set; }
    }

    [DataContract]
    public class ApplyInterestResult
    {
        [DataMember]
        public DateTime TransactionDate { get; set; }

        /// <summary>
        /// Null until a list is assigned, because nothing initializes it.
        /// </summary>
        [DataMember]
        public IList<ApplyInterestResultEntry> Entries { get; set; }
    }

    /// <summary>
    /// One row per matter, holding the principal used and the interest charged on it.
    /// </summary>
    [DataContract]
    public class ApplyInterestResultEntry
    {
        [DataMember]
        public long MatterID { get; set; }

        [DataMember]
        public string MatterNumber { get; set; }

        [DataMember]
        public decimal Principal { get; set; }

        [DataMember]
        public decimal Interest { get; set; }
    }
}
