/*
 * Lightweight serializable form of a journal entry with its transaction and a payment summary. It
 * also has a factory that builds opening-balance rows. The factory tags its result by setting
 * EntryTypeID to OpeningBalanceKey. Because that setter is private, consumers can recognise such
 * rows by comparing EntryTypeID with the key.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    /// <summary>
    /// Lightweight journal entry aggregate to improve data serialization performance
    /// </summary>
    [DataContract]
    public class JournalEntrySimpleAggregate
    {   
        /// <summary>
        /// Static readonly, so every caller compares against the same instance value that
        /// GetOpeningBalanceEntry writes.
        /// </summary>
        public static readonly Guid OpeningBalanceKey = new Guid("4d0f4a98-2d95-4f7e-b243-55fcd142e969");

        /// <summary>
        /// Builds an opening-balance row from a signed amount. The sign picks the debit side, the
        /// journal entry keeps the magnitude, and the transaction keeps the signed value. For
        /// amount -250, IsDebit is false, the entry Amount is 250 and the transaction Amount is
        /// -250. For 0, IsDebit is also false. Payment stays null.
        /// </summary>
        public static JournalEntrySimpleAggregate GetOpeningBalanceEntry(DateTime date, long journalId, long accountId, long? costCentreId, decimal amount)
        {
            return new JournalEntrySimpleAggregate
                       {
                           EntryTypeID = OpeningBalanceKey,
                           JournalEntry = new JournalEntry
                                              {
                                                  AccountID = accountId,                                                  
                                                  CostCentreID = costCentreId,
                                                  IsDebit = amount > 0,
                                                  Amount = Math.Abs(amount)
                                              },
                           Transaction = new Transaction
                                             {
                                                 TransactionDate = date,
                                                 JournalID = journalId,
                                                 Description = "- Opening Balance -",
                                                 Amount = amount
                                             }
                       };
        }


        /// <summary>
        /// In the shown code only the factory sets this, because the setter is private. The
        /// DataMember attribute still lets the serializer fill it when a message is read.
        /// </summary>
        [DataMember]
        public Guid EntryTypeID { get; private set; }

        /// <summary>
        /// Gets or sets the journal entry.
        /// </summary>
        /// <value>The journal entry.</value>
        [DataMember]
        public JournalEntry JournalEntry { get; set; }

        /// <summary>
        /// Gets or sets the transaction.
        /// </summary>
        /// <value>The transaction.</value>
        [DataMember]
        public Transaction Transaction { get; set; }

        /// <summary>
        /// Gets or sets the payment.
        /// </summary>
        /// <value>The payment.</value>
        [DataMember]
        public PaymentSimpleAggregate Payment { get; set; }
    }
}
