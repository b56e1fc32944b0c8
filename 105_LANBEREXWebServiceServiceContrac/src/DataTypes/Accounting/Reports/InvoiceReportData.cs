/*
 * Carries the invoice report across the service boundary. InvoiceReportCriteria holds the filters
 * a caller sends. InvoiceReportData returns the matching InvoiceReportRow list along with the
 * chosen filters rendered as names and text. Each row splits its totals into per-category amounts.
 * InvoiceReportGroupingInfo only inherits EnumInfo. Nothing here filters or sums anything; the
 * types only define what is serialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.BusinessCore.Interface.Constants;

namespace LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports
{
    [DataContract]
    public class InvoiceReportCriteria
    {
        [DataMember]
        public long? DivisionID { get; set; }

        /// <summary>
        /// Invoice dates and invoice numbers each take an optional lower and upper bound. The
        /// numbers are strings, so how they are ordered depends on whatever compares them, not on
        /// this class.
        /// </summary>
        [DataMember]
        public DateTime? MinInvoiceDate { get; set; }

        [DataMember]
        public DateTime? MaxInvoiceDate { get; set; }

        /// <summary>
        /// SnapshotTime is separate from the invoice date range, and InvoiceReportData has a member
        /// of the same name for it.
        /// </summary>
        [DataMember]
        public DateTime? SnapshotTime { get; set; }

        [DataMember]
        public string MinInvoiceNumber { get; set; }

        [DataMember]
        public string MaxInvoiceNumber { get; set; }

        /// <summary>
        /// The statuses arrive here as a typed array. InvoiceReportData reports statuses as the
        /// single string InvoiceStatuses.
        /// </summary>
        [DataMember]
        public InvoiceStatusType[] InvoiceStatuses { get; set; }

        [DataMember]
        public long? MatterID { get; set; }

        [DataMember]
        public long? ClientID { get; set; }

        [DataMember]
        public long? ResponsiblePersonID { get; set; }

        [DataMember]
        public long? ActingPersonID { get; set; }

        [DataMember]
        public long? ClientPartnerID { get; set; }

        [DataMember]
        public string MinMatterNumber { get; set; }

        [DataMember]
        public string MaxMatterNumber { get; set; }

        [DataMember]
        public bool ShowBreakdown { get; set; }

        [DataMember]
        public string MatterCategory { get; set; }

        /// <summary>
        /// The included and excluded label sets each have their own nullable
        /// SelectionCombinationOperator, so the two sets can be combined differently. Each operator
        /// is null when it is not sent.
        /// </summary>
        [DataMember]
        public long[] IncludedMatterLabelIds { get; set; }

        [DataMember]
        public SelectionCombinationOperator? IncludedMatterLabelsOperator { get; set; }

        [DataMember]
        public long[] ExcludedMatterLabelIds { get; set; }

        [DataMember]
        public SelectionCombinationOperator? ExcludedMatterLabelsOperator { get; set; }

        [DataMember]
        public long? BillingContactID { get; set; }

        /// <summary>
        /// These are plain bools, so an omitted value reads as false.
        /// </summary>
        [DataMember]
        public bool ExcludeCreditNotes { get; set; }

        [DataMember]
        public bool ExcludeBalanceCalc { get; set; }
    }

    /// <summary>
    /// This class adds no members or behaviour to EnumInfo and has no DataContract attribute,
    /// unlike the other types in this file.
    /// </summary>
    public class InvoiceReportGroupingInfo : LANBEREX.Infrastructure.Interface.EnumInfo
    {
        public InvoiceReportGroupingInfo()
        {
        }
    }

    [DataContract]
    public class InvoiceReportData
    {
        [DataMember]
        public List<InvoiceReportRow> Invoices { get; set; }

        [DataMember]
        public DateTime? InvoiceDateStart { get; set; }

        [DataMember]
        public DateTime? InvoiceDateEnd { get; set; }

        [DataMember]
        public DateTime? SnapshotTime { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public string BillingContactName { get; set; }

        [DataMember]
        public string MatterName { get; set; }

        [DataMember]
        public string DivisionName { get; set; }

        [DataMember]
        public string ResponsiblePersonName { get; set; }

        [DataMember]
        public string ActingPersonName { get; set; }

        [DataMember]
        public string ClientPartnerName { get; set; }

        [DataMember]
        public string MatterCategory { get; set; }

        [DataMember]
        public string MatterNumbers { get; set; }

        [DataMember]
        public string InvoiceStatuses { get; set; }
    }

    [DataContract]
    public class InvoiceReportRow
    {
        [DataMember]
        public long InvoiceID { get; set; }

        [DataMember]
        public long MatterID { get; set; }

        [DataMember]
        public string MatterNumber { get; set; }

        [DataMember]
        public string MatterCategory { get; set; }

        [DataMember]
        public string MatterTitle { get; set; }

        /// <summary>
        /// DataContractSerializer writes this dictionary as a list of key/value entries. It is null
        /// unless it is set.
        /// </summary>
        [DataMember]
        public Dictionary<string, string> MatterProperties { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public string BillingContactName { get; set; }

        [DataMember]
        public string ResponsiblePerson { get; set; }

        [DataMember]
        public DateTime InvoiceDate { get; set; }

        [DataMember]
        public string InvoiceNumber { get; set; }

        [DataMember]
        public decimal InvoiceTotal { get; set; }

        [DataMember]
        public decimal AmountPaid { get; set; }

        [DataMember]
        public decimal Adjustments { get; set; }

        /// <summary>
        /// Fifteen breakdown amounts start here: five categories (fees, disbursements, cost
        /// recovery, other and discounts), each with GST, Tax and FRE columns. Nothing in this
        /// class relates them to InvoiceTotal, AmountPaid or Adjustments.
        /// </summary>
        [DataMember]
        public decimal FeesGST { get; set; }

        [DataMember]
        public decimal FeesTax { get; set; }

        [DataMember]
        public decimal FeesFRE { get; set; }

        [DataMember]
        public decimal DisbursementGST { get; set; }

        [DataMember]
        public decimal DisbursementTax { get; set; }

        [DataMember]
        public decimal DisbursementFRE { get; set; }

        [DataMember]
        public decimal CostRecoveryGST { get; set; }

        [DataMember]
        public decimal CostRecoveryTax { get; set; }

        [DataMember]
        public decimal CostRecoveryFRE { get; set; }

        [DataMember]
        public decimal OtherGST { get; set; }

        [DataMember]
        public decimal OtherTax { get; set; }

        [DataMember]
        public decimal OtherFRE { get; set; }

        [DataMember]
        public decimal DiscountGST { get; set; }

        [DataMember]
        public decimal DiscountTax { get; set; }

        [DataMember]
        public decimal DiscountFRE { get; set; }
    }
}
