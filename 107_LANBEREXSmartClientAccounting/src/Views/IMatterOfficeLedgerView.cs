/*
 * Contract for a ledger view. UpdateView overloads give it a matter, an accounting matter or a
 * supplier, and SetContextMode picks the ledger type.
 */
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IMatterOfficeLedgerView
    {
        /// <summary>
        /// Entries come with a ledger summary from the service contracts data types, named here by
        /// a partial namespace path.
        /// </summary>
        void UpdateView(IList<FormattedLedgerEntry> ledgerEntries, WebService.ServiceContracts.DataTypes.LedgerSummary ledgerSummary);
        void UpdateView(FormattedMatter matter);
        void UpdateView(FormattedAccountingMatter matter);
        void UpdateView(FormattedSupplier supplier);
        void SetContextMode(LedgerType ledgerType);
    }
}
