/*
 * Describes a transfer of an amount from a source journal and account to a target journal and
 * account. Optional items name a matter, invoice or disbursement with the amount to pay. It also
 * carries payment details, division, memo, a storage ID and a net flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace LANBEREX.Accounting.Interface.DataTypes
{
  [DataContract] public class TransferTarget
  {
    [DataMember] public long SourceJournalID { get; set; }
    [DataMember] public long SourceAccountID { get; set; }
    [DataMember] public long TargetJournalID { get; set; }
    [DataMember] public long TargetAccountID { get; set; }
    [DataMember] public decimal Amount { get; set; }
    [DataMember] public IList<TransferItem> TransferItems { get; set; }
    [DataMember] public PaymentData PaymentInfo { get; set; }
    [DataMember] public long DivisionID { get; set; }
    [DataMember] public string Memo { get; set; }
    [DataMember] public string StorageID { get; set; }
    [DataMember] public bool TransferNet { get; set; }
    /// <summary>
    /// TransferItems starts empty so items can be added at once. DataContractSerializer does not
    /// run this constructor, so a deserialized copy keeps the serialized value.
    /// </summary>
    public TransferTarget() => TransferItems = new List<TransferItem>();
  }

  [DataContract] public class TransferItem
  {
    [DataMember] public long? MatterID { get; set; }
    [DataMember] public long? InvoiceID { get; set; }
    [DataMember] public long? DisbursementID { get; set; }
    [DataMember] public decimal AmountToPay { get; set; }
    [DataMember] public decimal? DisbursementReceiptableValue { get; set; }
  }
}
