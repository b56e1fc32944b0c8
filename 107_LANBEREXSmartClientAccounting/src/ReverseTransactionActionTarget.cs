/*
 * Extends CallbackActionTarget<long> with a transaction ID and holds no logic.
 */
using LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets;

namespace LANBEREX.SmartClient.Accounting
{
    public class ReverseTransactionActionTarget : CallbackActionTarget<long>
    {
        public long TransactionID { get; set; }
    }
}
