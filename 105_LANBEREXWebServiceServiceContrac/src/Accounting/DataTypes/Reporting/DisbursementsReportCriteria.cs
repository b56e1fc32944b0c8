/*
 * Holds the filters and layout options a caller sends for a disbursements report. Only members
 * marked DataMember cross the service boundary, and the class does no checking, so any combination
 * of values reaches the code that reads it. Most filters are nullable identifiers, dates or arrays
 * that may be left null. The Boolean switches arrive as false when a message leaves them out,
 * because the serializer leaves unsent members at their defaults.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.BusinessCore.Interface.Constants;
using BL = LANBEREX.BusinessCore.Interface.Constants;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class DisbursementsReportCriteria
    {
        [DataMember]
        public Int64? DivisionID { get; set; }
        [DataMember]
        public Int64? SupplierID { get; set; }
        [DataMember]
        public Int64? ClientID { get; set; }
        [DataMember]
        public Int64? MatterID { get; set; }
        [DataMember]
        public Int64? ResponsiblePersonID { get; set; }
        [DataMember]
        public Int64? ActingPersonID { get; set; }
        [DataMember]
        public DateTime? PeriodStart { get; set; }
        [DataMember]
        public DateTime? PeriodEnd { get; set; }
        /// <summary>
        /// The range's bounds are themselves nullable, so either end may be absent, and the whole
        /// range may also be null. It is a separate property from PeriodStart and PeriodEnd, which
        /// can be set independently.
        /// </summary>
        [DataMember]
        public Range<DateTime?>? PaymentPeriod { get; set; }
        [DataMember]
        public Range<DateTime?>? OriginalDatePeriod { get; set; }
        [DataMember]
        public DateTime? BalancesAsAt { get; set; }
        [DataMember]
        public PaymentStatusType[] PaymentStatuses { get; set; }
        [DataMember]
        public BillingStatusType[] BillingStatuses { get; set; }
        [DataMember]
        public DisbursementType[] DisbursementTypes { get; set; }
        /// <summary>
        /// Elements are nullable, so the array may hold null entries alongside category
        /// identifiers.
        /// </summary>
        [DataMember]
        public Int64?[] DisbursementCategories { get; set; }
        [DataMember]
        public Boolean IncludeOnlyIfPaid { get; set; }
        [DataMember]
        public CategoryAccount[] CategoryAccounts { get; set; }
        [DataMember]
        public CategoryAccount[] NotCategoryAccounts { get; set; }
        [DataMember]
        public Boolean HideMatterDisbursements { get; set; }
        [DataMember]
        public Boolean IncludeItems { get; set; }
        [DataMember]
        public Boolean UseTransactionDivisionID { get; set; }
        [DataMember]
        public Boolean IncludeJournalEntries { get; set; }
        [DataMember]
        public Boolean IncludeBillingStatus { get; set; }
        [DataMember]
        public Boolean? ShowOnlyReceipted { get; set; }
        [DataMember]
        public String Ordering { get; set; }
        [DataMember]
        public DisbursementsReportGroupBy GroupBy { get; set; }
        [DataMember]
        public Boolean ShowListing { get; set; }
        [DataMember]
        public Boolean ShowMonthlyBreakdown { get; set; }

        [DataMember]
        public Boolean? HasDisbursementSet { get; set; }
        [DataMember]
        public Int64? JournalID { get; set; }
    }

    /// <summary>
    /// Pairs an optional category identifier with an optional account identifier, so a list of
    /// these can be sent as inclusion or exclusion criteria; either half may be null.
    /// </summary>
    [DataContract]
    public class CategoryAccount
    {
        [DataMember]
        public Int64? CategoryID { get; set; }

        [DataMember]
        public Int64? AccountID { get; set; }
    }
}
