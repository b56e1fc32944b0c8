/*
 * Holds two view layouts as byte arrays, one for journal entries and one for ledger entries, each
 * marked as a data member so data contract serialization includes it with the inherited
 * configuration.
 */
using Microsoft.Practices.ObjectBuilder;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.Configuration;

#region Namespace Defnition
namespace LANBEREX.SmartClient.Accounting.Views
{
    [DataContract]
    internal class TransactionViewConfig : BaseConfig
    {
        public TransactionViewConfig()
        {
        }

        [DataMember]
        public byte[] JournalEntryViewLayout
        {
            get; set;
        }

        [DataMember]
        public byte[] LedgerEntryViewLayout
        {
            get; set;
        }
    }
}
#endregion
