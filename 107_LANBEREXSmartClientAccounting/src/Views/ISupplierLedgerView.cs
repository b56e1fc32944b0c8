/*
 * Contract for a supplier ledger view that receives its ledger entries as one list.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface ISupplierLedgerView
    {
        void UpdateData(IList<FormattedLedgerEntry> ledgerEntries);
    }
}
