using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    /// <summary>
    /// Data contract for returning aggregate of invoice and related domain objects.
    /// </summary>
    [DataContract]
    public class InvoiceAggregate
    {
        /// <summary>
        /// Gets or sets the Invoice.
        /// </summary>
        /// <value>The invoice.</value>
        [DataMember] public Invoice Invoice { get; set; }
        /// <summary>
        /// Gets or sets the billing contact.
        /// </summary>
        /// <value>The billing contact.</value>
        [DataMember] public EntitySimpleAggregate BillingContact { get; set; }
        /// <summary>
        /// Gets or sets the draft approver.
        /// </summary>
        /// <value>The draft approver.</value>
        [DataMember] public EmployeeSimpleAggregate DraftApprover { get; set; }
        /// <summary>
        /// Gets or sets the final approver.
        /// </summary>
        /// <value>The final approver.</value>
        [DataMember] public EmployeeSimpleAggregate FinalApprover { get; set; }
        /// <summary>
        /// Gets or sets the child InvoiceItems.
        /// </summary>
        /// <value>The invoice items.</value>
        [DataMember] public InvoiceItemAggregate[] InvoiceItems { get; set; }
        /// <summary>
        /// Gets or sets the billing entry approvers.
        /// </summary>
        /// <value>The billing entry approvers.</value>
        [DataMember] public EmployeeSimpleAggregate[] Billers { get; set; }
        /// <summary>
        /// Gets or sets the Matter.
        /// </summary>
        /// <value>The matter.</value>
        [DataMember] public MatterAggregate Matter { get; set; }
        /// <summary>
        /// Gets or sets the name of the debtor plan (if any).
        /// </summary>
        /// <value>The name of the debtor plan.</value>
        [DataMember] public string DebtorPlanName { get; set; }

        /// <summary>
        /// Gets or sets the name of the debtor stage.
        /// </summary>
        /// <value>The name of the debtor stage.</value>
        [DataMember] public string DebtorStageName { get; set; }
        /// <summary>
        /// Gets or sets the amount paid top the pay invoice due.
        /// </summary>
        /// <value>The amount paid.</value>
        [DataMember] public decimal AmountPaid { get; set; }
        /// <summary>
        /// Gets or sets the unpaid disbursements.
        /// </summary>
        /// <value>The unpaid disbursements.</value>
        [DataMember] public decimal? UnpaidDisbursements { get; set; }
        /// <summary>
        /// Gets or sets the unpaid anticipated disbursements - a subset of UnpaidDisbursements.
        /// </summary>
        /// <value>The unpaid anticipated disbursements.</value>
        [DataMember] public decimal? UnpaidAnticipatedDisbursements { get; set; }
        /// <summary>
        /// Gets or sets the balance - amount of invoice remaining to be paid.
        /// </summary>
        /// <value>The balance.</value>
        [DataMember] public virtual decimal Balance { set; get; }
        /// <summary>
        /// Gets or sets the matter account summary.
        /// </summary>
        /// <value>The matter account summary.</value>
        [DataMember] public MatterAccountSummary AccountSummary { get; set; }
        /// <summary>
        /// Gets or sets the child invoices inner join child matters. Should only be one record per invoice.
        /// </summary>
        /// <value>The child invoices.</value>
        [DataMember] public InvoiceSummary[] ChildInvoices { get; set; }
        /// <summary>
        /// Gets or sets the child matters.
        /// </summary>
        /// <value>The child matters.</value>
        [DataMember] public MatterReportAggregate[] ChildMatters { get; set; }
        /// <summary>
        /// Gets or sets the pending fees.
        /// </summary>
        /// <value>The pending fees.</value>
        [DataMember] public decimal? PendingFees { get; set; }
        /// <summary>
        /// Gets or sets the disbursements paid.
        /// </summary>
        /// <value>The disbursements paid.</value>
        [DataMember] public decimal DisbursementsPaid { get; set; }

    }
}
