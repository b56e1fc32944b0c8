/*
 * Combines a controlled money ledger with a general ledger, an account, a matter aggregate and an
 * accounting matter record, plus the opening date and four decimal amounts. The balances are plain
 * stored values that the producer sets; nothing here computes or reconciles them.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class ControlledMoneyLedgerAggregate
    {
        [DataMember]
        public ControlledMoneyLedger ControlledMoneyLedger { get; set; }

        [DataMember]
        public Ledger Ledger { get; set; }

        [DataMember]
        public Account Account { get; set; }

        [DataMember]
        public MatterAggregate Matter { get; set; }

        [DataMember]
        public AccountingMatter AccountingMatter { get; set; }

        [DataMember]
        public DateTime DateOpened { get; set; }

        [DataMember]
        public decimal InitialInvestment { get; set; }

        [DataMember]
        public decimal CurrentBalance { get; set; }

        [DataMember]
        public decimal PeriodBalance { get; set; }

        [DataMember]
        public decimal OpeningBalance { get; set; }
    }
}
