/*
 * Holds a ledger with its opening balance, total debits and credits, balance and last entry date.
 * These are set through the constructor and have private setters, so only the constructor or the
 * deserializer writes them. CreditNoteBalance alone stays publicly settable.
 */
using LANBEREX.Infrastructure.Domain;
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class LedgerSummary
    {
        /// <summary>
        /// Stores each figure exactly as passed. Balance is not derived here from the opening
        /// balance and totals, so the caller has to supply consistent values.
        /// </summary>
        public LedgerSummary(Ledger ledger, decimal openingBalance, decimal totalDebit, decimal totalCredit, decimal balance, DateTime? lastEntryDate)
        {
            Ledger = ledger;
            OpeningBalance = openingBalance;
            TotalDebit = totalDebit;
            TotalCredit = totalCredit;
            Balance = balance;
            LastEntryDate = lastEntryDate;
        }

        [DataMember]
        public Ledger Ledger { get; private set; }

        [DataMember]
        public decimal TotalCredit { get; private set; }

        [DataMember]
        public decimal TotalDebit { get; private set; }

        [DataMember]
        public decimal Balance { get; private set; }

        [DataMember]
        public decimal OpeningBalance { get; private set; }

        [DataMember]
        public DateTime? LastEntryDate { get; private set; }

        /// <summary>
        /// Gets and sets a property determining the amount of credit not yet allocated to Invoices.
        /// </summary>
        [DataMember]
        public decimal CreditNoteBalance {get; set;}
    }
}
