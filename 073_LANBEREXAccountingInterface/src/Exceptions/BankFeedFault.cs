/*
 * Serializable accounting fault for bank feed errors, built bare or with a debug message passed to
 * its base.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.Exceptions;

namespace LANBEREX.Accounting.Interface.Exceptions
{
    [DataContract]
    public class BankFeedFault : AccountingFault
    {
        public BankFeedFault() { }

        public BankFeedFault(string debugMessage)
            : base(debugMessage) { }
    }
}
