/*
 * Groups optional division, journal and account IDs with a transaction date and an array of cheque
 * requisitions, and has no logic.
 */
using System;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting
{
    public class IssueChequesRequisitionTarget
    {
        public long? DivisionID { get; set; }
        public long? JournalID { get; set; }
        public long? AccountID { get; set; }
        /// <summary>
        /// Not nullable, so an unset date reads as DateTime.MinValue.
        /// </summary>
        public DateTime TransactionDate { get; set; }
        public UIChequeRequisition[] Requisitions { get; set; }
    }
}
