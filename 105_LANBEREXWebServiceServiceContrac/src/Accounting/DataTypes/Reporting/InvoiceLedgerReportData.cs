/*
 * Shapes the result of an invoice ledger report: a header with the period and the names tied to
 * the chosen filters, then a list of rows. Each row joins invoice, matter, client and people
 * details with a transaction's date, type and reference. It also holds the ledger amount and
 * description, a component breakdown, and payment method and other-party text fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain.DataTypes;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class InvoiceLedgerReportData
    {
        [DataMember]
        public DateTime PeriodStart { get; set; }

        [DataMember]
        public DateTime PeriodEnd { get; set; }

        [DataMember]
        public String ClientName { get; set; }

        /// <summary>
        /// Matter numbers and categories arrive here as single strings, while
        /// InvoiceLedgerReportCriteria carries a minimum and maximum matter number and a category
        /// array.
        /// </summary>
        [DataMember]
        public String MatterNumbers { get; set; }

        [DataMember]
        public String DivisionName { get; set; }

        [DataMember]
        public String ResponsiblePersonName { get; set; }

        [DataMember]
        public String ActingPersonName { get; set; }

        [DataMember]
        public String MatterCategories { get; set; }

        [DataMember]
        public Boolean ExcludeReversals { get; set; }

        [DataMember]
        public IList<InvoiceLedgerReportRow> Rows { get; set; }
    }


    [DataContract]
    public class InvoiceLedgerReportRow
    {
        [DataMember]
        public Int64 InvoiceID { get; set; }

        [DataMember]
        public Int64 MatterID { get; set; }

        [DataMember]
        public String MatterNumber { get; set; }

        [DataMember]
        public String MatterCategory { get; set; }

        [DataMember]
        public String MatterTitle { get; set; }

        /// <summary>
        /// Free-form name and value pairs; because keys are strings in a dictionary, one row cannot
        /// hold the same property name twice.
        /// </summary>
        [DataMember]
        public IDictionary<string, string> MatterProperties { get; set; }

        [DataMember]
        public Int64 ClientID { get; set; }

        [DataMember]
        public String ClientName { get; set; }

        /// <summary>
        /// Person identifiers are nullable here while matter and client identifiers are not. A
        /// row's matter and client identifiers therefore always hold a value, but it may have no
        /// responsible or acting person.
        /// </summary>
        [DataMember]
        public Int64? ResponsiblePersonID { get; set; }

        [DataMember]
        public String ResponsiblePersonName { get; set; }

        [DataMember]
        public Int64? ActingPersonID { get; set; }

        [DataMember]
        public String ActingPersonName { get; set; }

        [DataMember]
        public String BillingContactName { get; set; }

        [DataMember]
        public DateTime TransactionDate { get; set; }

        [DataMember]
        public TransactionType TransactionType { get; set; }

        [DataMember]
        public String TransactionReference { get; set; }

        [DataMember]
        public DateTime InvoiceDate { get; set; }

        [DataMember]
        public String InvoiceNumber { get; set; }

        [DataMember]
        public Decimal InvoiceTotal { get; set; }

        [DataMember]
        public Decimal InvoiceBalance { get; set; }

        [DataMember]
        public Boolean IsReversal { get; set; }

        /// <summary>
        /// Breaks the row down by invoice item type, with at most one Amount per type since the
        /// type is the dictionary key.
        /// </summary>
        [DataMember]
        public IDictionary<InvoiceItemType, Amount> Components { get; set; }
        [DataMember]
        public Decimal LedgerAmount { get; set; }

        [DataMember]
        public String LedgerDescription { get; set; }


        [DataMember]
        public String PaymentMethodName { get; set; }

        [DataMember]
        public String PaymentMethodDetails { get; set; }

        [DataMember]
        public String OtherEntityName { get; set; }
    }
}
