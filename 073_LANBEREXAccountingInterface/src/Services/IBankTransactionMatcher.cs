using System.Collections.Generic;
using LANBEREX.Accounting.Interface.DataTypes;

namespace LANBEREX.Accounting.Interface.Services
{
    /// <summary>
    /// Both methods take the same account ID and transaction list; new posting matches return
    /// account IDs, existing matches return journal IDs.
    /// </summary>
    public interface IBankTransactionMatcher
    {
        /// <summary>
        /// Finds new posting matches for unposted transactions against existing transactions in the cashbook.
        /// </summary>
        /// <param name="accountId">Account ID to match against given list of bank transactions.</param>
        /// <param name="transactions">Bank transactions to match.</param>
        /// <returns>A list of bank transactions and their matching account IDs.</returns>
        IList<BankFeedNewPostingMatch> FindNewPostingMatches(long accountId, IList<BankFeedTransactionData> transactions);

        /// <summary>
        /// Finds existing match in the cashbook of the unposted transactions provided.
        /// </summary>
        /// <param name="accountId">Account ID to match against given list of bank transactions.</param>
        /// <param name="transactions">Bank transactions to match.</param>
        /// <returns>A list of bank transactions and their matching journal IDs.</returns>
        IList<BankFeedExistingMatch> FindExistingTransactions(long accountId, IList<BankFeedTransactionData> transactions);
    }
}
