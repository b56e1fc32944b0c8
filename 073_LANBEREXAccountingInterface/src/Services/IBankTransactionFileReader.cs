/*
 * Describes a pluggable reader, identified by a Guid, that yields bank feed transactions from
 * BankFeedGetTransactionsArgs and exposes a country, an account-code flag and configurable
 * variables.
 */
using System;
using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Accounting.Interface.DataTypes;

namespace LANBEREX.Accounting.Interface.Services
{
    public interface IBankTransactionFileReader
    {
        #region Properties
        Guid Id { get; }

        string Name { get; }

        string Description { get; }

        string Country { get; }

        bool HasAccountCodes { get; }

        FileReaderVariable[] Variables { get; }

        #endregion

        #region Methods
        IEnumerable<BankFeedTransactionData> GetTransactions(BankFeedGetTransactionsArgs args);

        #endregion
    }
}
