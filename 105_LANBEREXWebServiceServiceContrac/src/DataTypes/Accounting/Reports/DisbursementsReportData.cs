/*
 * Describes the data a disbursements report returns. DisbursementsReportData echoes the applied
 * filters as plain values and holds an array of DisbursementData. Each DisbursementData nests its
 * line items, payments and journal rows, and DisbursementPaymentData and DisbursementItemData give
 * the shape of those entries. Only DataMember properties are serialized, so ItemTotalAmount is
 * recomputed by whoever reads it. DisbursementData creates its three lists both on construction
 * and before deserialization fills it in, so they exist unless a caller or payload sets them to
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;

namespace LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports
{
    [DataContract]
    public class DisbursementsReportData
    {
        /// <summary>
        /// This is an array with no default value, so it stays null until it is assigned or read
        /// from a payload.
        /// </summary>
        [DataMember]
        public DisbursementData[] Purchases { get; set; }

        [DataMember]
        public string DivisionName { get; set; }

        [DataMember]
        public string SupplierName { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public string MatterNumber { get; set; }

        [DataMember]
        public string ResponsiblePerson { get; set; }

        [DataMember]
        public string ActingPerson { get; set; }

        /// <summary>
        /// Both bounds are nullable, so either one can be absent independently of the other.
        /// </summary>
        [DataMember]
        public DateTime? PeriodStart { get; set; }

        [DataMember]
        public DateTime? PeriodEnd { get; set; }

        /// <summary>
        /// The statuses, types and accounts are single strings here. DisbursementItemData holds
        /// typed PaymentStatusType, BillingStatusType and DisbursementType values instead, and
        /// nothing in this class converts between the two forms.
        /// </summary>
        [DataMember]
        public string PaymentStatuses { get; set; }

        [DataMember]
        public string BillingStatuses { get; set; }

        [DataMember]
        public string DisbursementTypes { get; set; }

        [DataMember]
        public string CategoryAccounts { get; set; }

        /// <summary>
        /// This flag has three states, so null is distinct from false. ShowMonthlyBreakdown is a
        /// plain bool and reads as false when it is unset or not sent.
        /// </summary>
        [DataMember]
        public bool? ShowOnlyRecovered { get; set; }

        [DataMember]
        public bool ShowMonthlyBreakdown { get; set; }
    }

    [DataContract]
    public class DisbursementData
    {
        /// <summary>
        /// The constructor and the OnDeserializing hook share Initialize, so the collections exist
        /// whichever way the object is created.
        /// </summary>
        public DisbursementData()
        {
            Initialize();
        }

        /// <summary>
        /// DataContractSerializer creates instances without running constructors. This hook runs
        /// before members are read and is what gives a deserialized object its empty lists. A list
        /// in the payload then replaces the empty one, and a list missing from the payload stays
        /// empty.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialize();
        }

        /// <summary>
        /// Each call assigns fresh lists, so any existing items, payments or journal rows are
        /// discarded.
        /// </summary>
        private void Initialize()
        {
            this.Items = new List<DisbursementItemData>();
            this.Payments = new List<DisbursementPaymentData>();
            this.JournalEntries = new List<ReportJournalEntryRow>();
        }

        [DataMember]
        public long DisbursementSetID { get; set; }

        [DataMember]
        public string TransactionReference { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public string Reference { get; set; }

        [DataMember]
        public DateTime? DueDate { get; set; }

        [DataMember]
        public DateTime OriginalDate { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string SupplierName { get; set; }

        [DataMember]
        public string EnteredBy { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public decimal Tax { get; set; }

        [DataMember]
        public decimal BalanceDue { get; set; }

        /// <summary>
        /// This property is not a DataMember, so it is never sent and is recomputed on every read
        /// as the sum of Amount plus Tax over Items. Items (100, 10) and (50, 5) give 165, and an
        /// empty list gives 0. It needs Items to be non-null. Nothing ties it to this
        /// disbursement's own Amount and Tax.
        /// </summary>
        public decimal ItemTotalAmount
        {
            get
            {
                return Items.Sum(di => di.Amount + di.Tax);
            }
        }

        [DataMember]
        public string PaymentStatus { get; set; }

        [DataMember]
        public List<DisbursementItemData> Items { get; set; }

        [DataMember]
        public List<DisbursementPaymentData> Payments { get; set; }

        [DataMember]
        public List<ReportJournalEntryRow> JournalEntries { get; set; }

        [DataMember]
        public string SupplierRef { get; set; }
    }

    [DataContract]
    public class DisbursementPaymentData
    {
        [DataMember]
        public DateTime TransactionDate { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string ReferenceNumber { get; set; }

        [DataMember]
        public string PaymentSummary { get; set; }

        [DataMember]
        public decimal Amount { get; set; }
    }

    [DataContract]
    public class DisbursementItemData
    {
        [DataMember]
        public long DisbursementID { get; set; }

        [DataMember]
        public DateTime EntryDate { get; set; }

        [DataMember]
        public string MatterNumber { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public string MatterTitle { get; set; }

        [DataMember]
        public string AccountName { get; set; }

        [DataMember]
        public string ReferenceNumber { get; set; }

        [DataMember]
        public string SupplierName { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public decimal Tax { get; set; }

        [DataMember]
        public string TaxCode { get; set; }

        [DataMember]
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// InvoiceStatus and PaymentStatus are nullable, but BillingStatus and DisbursementType are
        /// not. The latter two always carry a value and hold the enum's zero value when they are
        /// not sent.
        /// </summary>
        [DataMember]
        public InvoiceStatusType? InvoiceStatus { get; set; }

        [DataMember]
        public bool HasCollection { get; set; }

        [DataMember]
        public BillingStatusType BillingStatus { get; set; }

        [DataMember]
        public DisbursementType DisbursementType { get; set; }

        [DataMember]
        public PaymentStatusType? PaymentStatus { get; set; }

        [DataMember]
        public string ResponsiblePerson { get; set; }

        [DataMember]
        public string ActingPerson { get; set; }
    }
}
