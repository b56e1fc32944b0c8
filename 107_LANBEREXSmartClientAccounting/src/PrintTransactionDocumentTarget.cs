/*
 * Carries transactions both as IDs and as FormattedTransaction objects, along with an internal-use
 * flag, and nothing here keeps the two lists in step.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting
{
    public class PrintTransactionDocumentTarget
    {
        public IList<long> TransactionIDs { get; set; }
        public IList<FormattedTransaction> Transactions { get; set; }
        public bool InternalUse { get; set; }
    }
}
