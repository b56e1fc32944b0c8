/*
 * Persists two layouts, for the search view and the selection view, as byte arrays; only members
 * marked DataMember are included in data-contract serialization.
 */
using System.Runtime.Serialization;

using LANBEREX.Infrastructure.Interface.Configuration;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Config for the PrintCombinedLedgerView.
    /// </summary>
    [DataContract]
    internal class PrintCombinedLedgerViewConfig : BaseConfig
    {
        [DataMember]
        public byte[] SearchViewLayout { get; set; }

        [DataMember]
        public byte[] SelectionViewLayout { get; set; }

        public PrintCombinedLedgerViewConfig()
        { }
    }
}
