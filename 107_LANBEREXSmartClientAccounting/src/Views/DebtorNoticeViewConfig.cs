using DevExpress.XtraEditors;
using LANBEREX.Infrastructure.Library;

using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.Configuration;


namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Every layout property is a DataMember, so each is persisted with the rest of the
    /// configuration; a property without the attribute would not be saved or restored.
    /// </summary>
    [DataContract]
    class DebtorNoticeViewConfig: BaseConfig
    {
        /// <summary>
        /// Parameterless constructor kept so the serializer and callers can create an empty
        /// configuration before the layouts are filled in.
        /// </summary>
        public DebtorNoticeViewConfig()
            : base()
        {
        }

        /// <summary>
        /// Get/Set the configuration data of the Search Screen Layout Information
        /// </summary>
        [DataMember]
        public byte[] SearchViewLayout { get; set; }

        /// <summary>
        /// Get/Set the configuration data of the Search Screen Layout Information
        /// </summary>
        [DataMember]
        public byte[] InvoiceSearchViewLayout { get; set; }

        /// <summary>
        /// Get/Set the configuration data of the Selection Screen Layout Information
        /// </summary>
        [DataMember]
        public byte[] SelectionViewLayout { get; set; }

        /// <summary>
        /// Get/Set the configuration data of the Selection Screen Layout Information
        /// </summary>
        [DataMember]
        public byte[] InvoiceSelectionViewLayout { get; set; }
    }
}
