/*
 * Pairs an opening balance with a list of controlled money transaction aggregates. Nothing here
 * links the two or recomputes the balance from the list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class ControlledMoneyLedgerTransactionsAggregate
    {
        [DataMember]
        public decimal OpeningBalance { get; set; }

        [DataMember]
        public IList<ControlledMoneyTransactionAggregate> Transactions { get; set; }
    }
}
