/*
 * Payload of an issued debit: the supplier, the amount, the tax code and the tax.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using System.Runtime.Serialization;

    [DataContract]
    public class IssueDebitEventData
    {
        [DataMember]
        public long SupplierID { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public long TaxCode { get; set; }

        [DataMember]
        public decimal Tax { get; set; }
    }
}
