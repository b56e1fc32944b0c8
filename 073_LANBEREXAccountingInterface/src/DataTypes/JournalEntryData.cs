/*
 * Carries one journal line as a data contract. It has optional account and cost centre ids and an
 * optional account type, plus the amount with a separate debit flag. It also holds a tax amount, a
 * tax code, a memo and an optional division id.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    [DataContract]
    public class JournalEntryData
    {
        [DataMember]
        public Int64? AccountID { get; set; }

        [DataMember]
        public Int64? CostCentreID { get; set; }

        [DataMember]
        public LANBEREX.Accounting.Interface.Constants.AccountType? AccountType { get; set; }

        [DataMember]
        public Decimal Amount { get; set; }

        [DataMember]
        public Boolean IsDebit { get; set; }

        [DataMember]
        public Decimal Tax { get; set; }

        [DataMember]
        public long TaxCode { get; set; }

        [DataMember]
        public string Memo { get; set; }

        [DataMember]
        public long? DivisionId { get; set; }
    }
}
