/*
 * Describes a bank transaction reader configured by a string: RunConfigUI takes the previous
 * string and returns a new one through an out parameter, which GetTransactions then reads with.
 */
using System;
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.DataTypes;

namespace LANBEREX.Accounting.Interface.Services
{    
    public interface IBankTransactionReader
    {
        #region Properties
        Guid ID { get; }

        string Name { get; }

        string Description { get; }

        #endregion

        #region Methods
        bool RunConfigUI(string lastConfig, out string config);

        IEnumerable<BankFeedTransactionData> GetTransactions(string config);

        long GetSampleJournalID();

        long GetSampleAccountID();

        #endregion
    }
}
