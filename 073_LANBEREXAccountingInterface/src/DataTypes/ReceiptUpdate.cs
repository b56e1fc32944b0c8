/*
 * Describes a receipt to record. It gives the division, journal and cash account, a reference,
 * transaction and original dates, the amount, and the paying party's name, address and optional
 * ID. It also holds descriptive text, payment details, allocations of the amount and attachments,
 * with a flag for receipting at net.
 */
using System;
using System.Runtime.Serialization;
namespace LANBEREX.Accounting.Interface.DataTypes
{ 
  [DataContract] public class ReceiptUpdate
  { 
    [DataMember] public long DivisionID { get; set; }
    [DataMember] public long JournalID { get; set; }
    [DataMember] public long CashAccountID { get; set; }
    [DataMember] public string ReferenceNumber { get; set; }
    [DataMember] public DateTime TransactionDate { get; set; }
    [DataMember] public DateTime OriginalDate { get; set; }
    [DataMember] public decimal Amount { get; set; }
    [DataMember] public string OtherEntityName { get; set; }
    [DataMember] public string OtherEntityAddress { get; set; }
    [DataMember] public long? OtherEntityID { get; set; }
    [DataMember] public string Description { get; set; }
    [DataMember] public string Memo { get; set; }
    [DataMember] public long? UnallocatedEntryID { get; set; }
    [DataMember] public PaymentData PaymentInfo { get; set; }
    /// <summary>
    /// No default is set, so Allocations stays null unless the sender fills it.
    /// </summary>
    [DataMember] public AllocationTarget[] Allocations { get; set; }
    [DataMember] public string Attachments { get; set; }
    [DataMember] public bool ReceiptAtNet { get; set; }
  }
}
