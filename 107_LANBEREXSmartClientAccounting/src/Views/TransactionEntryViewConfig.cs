/*
 * Defines a serializable settings object for the transaction entry view, which stores the view's
 * saved layout as raw bytes along with what BaseConfig supplies.
 */
using LANBEREX.Infrastructure.Interface.Configuration;

namespace LANBEREX.SmartClient.Accounting.Views
{
    using System.Runtime.Serialization;

    /// <summary>
	/// Config object for TransactionEntryView
	/// </summary>
    [DataContract]
    internal class TransactionEntryViewConfig : BaseConfig
    {
        public TransactionEntryViewConfig()
        {
        }

        [DataMember]
        public byte[] TransactionEntryViewLayout { get; set; }
    }
}
