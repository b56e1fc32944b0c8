using LANBEREX.Infrastructure.Domain;
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    /// <summary>
    /// Data Contract class for Invoice Summary
    /// </summary>
    [DataContract()]
    public class InvoiceSummary
    {
        /// <summary>
        /// Accessor to the <see cref="Invoice"/> for this <see cref="InvoiceSummary"/>
        /// </summary>
        [DataMember()]
        public virtual Invoice Invoice { get; set; }

        /// <summary>
        /// Accessor to the <see cref="MatterAggregate"/> for this <see cref="InvoiceSummary"/>
        /// </summary>
        [DataMember()]
        public virtual MatterAggregate Matter { get; set; }

        /// <summary>
        /// Accessor to the <see cref="EntitySimpleAggregate"/> for this <see cref="InvoiceSummary"/>
        /// </summary>
        [DataMember()]
        public virtual EntitySimpleAggregate BillingEntity { get; set; }

        /// <summary>
        /// Accessor to the <see cref="EmployeeSimpleAggregate"/> for this <see cref="InvoiceSummary"/>
        /// </summary>
        [DataMember()]
        public virtual EmployeeSimpleAggregate Approver { get; set; }

        /// <summary>
        /// Accessor to the <see cref="EmployeeSimpleAggregate"/> for this <see cref="InvoiceSummary"/>
        /// </summary>
        [DataMember()]
        public virtual EmployeeSimpleAggregate FinalApprover { get; set; }

        /// <summary>
        /// Accessor to the Debtor Plan name for this <see cref="InvoiceSummary"/>
        /// </summary>
        [DataMember()]
        public string DebtorPlanName { get; set; }

        /// <summary>
        /// Accessor to the DebtorStageName for this <see cref="InvoiceSummary"/>
        /// </summary>
        [DataMember()]
        public string DebtorStageName { get; set; }

        /// <summary>
        /// Invoice notes of this invoice
        /// </summary>
        [DataMember()]
        public ObservableSet<InvoiceNote> InvoiceNotes { get; set; }
    }

    /// <summary>
    /// Data Contract class for Invoice Items Summary
    /// </summary>
    [DataContract()]
    public class InvoiceItemSummary
    {
        /// <summary>
        /// WorkItemEntryID
        /// </summary>
        [DataMember()]
        public long WorkItemEntryID { get; set; }

        /// <summary>
        /// InvoiceID
        /// </summary>
        [DataMember()]
        public long InvoiceID { get; set; }

        /// <summary>
        /// InvoiceItemID
        /// </summary>
        [DataMember()]
        public long InvoiceItemID { get; set; }

        /// <summary>
        /// Accessor of InvoiceNumber
        /// </summary>
        [DataMember()]
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// InvoiceDate
        /// </summary>
        [DataMember()]
        public DateTime? InvoiceDate { get; set; }

        /// <summary>
        /// AdjustedTotal
        /// </summary>
        [DataMember()]
        public decimal AdjustedTotal { get; set; }

        /// <summary>
        /// Tax
        /// </summary>
        [DataMember()]
        public decimal Tax { get; set; }

        /// <summary>
        /// WrittenUp
        /// </summary>
        [DataMember()]
        public decimal WrittenUp { get; set; }

        /// <summary>
        /// WrittenDown
        /// </summary>
        [DataMember()]
        public decimal WrittenDown { get; set; }
    }
}
