/*
 * Plain data holder with six settable properties and no validation or behavior of its own.
 */
using System;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class MatterTransferViewData
    {
        public DateTime EntryDate { get; set; }
        public string Description { get; set; }
        public long JournalID { get; set; }
        public long AccountID { get; set; }
        /// <summary>
        /// Totals are decimal to keep amounts exact in base 10; nothing here checks that debit and
        /// credit balance.
        /// </summary>
        public decimal TotalDebit { get; set; }
        public decimal TotalCredit { get; set; }
    }
}
