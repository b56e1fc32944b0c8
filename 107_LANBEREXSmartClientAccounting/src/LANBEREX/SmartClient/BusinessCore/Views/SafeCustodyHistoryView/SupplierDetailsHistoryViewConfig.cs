/*
 * Holds the saved layout of the supplier history view as a byte array; DataContract and DataMember
 * mark that layout as this class's serialised member, alongside whatever BaseConfig contributes.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.Configuration;

namespace LANBEREX.SmartClient.BusinessCore.Views.SafeCustodyHistoryView
{
    [DataContract]
    internal class SupplierDetailsHistoryViewConfig : BaseConfig
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SupplierDetailsHistoryViewConfig"/> class.
        /// </summary>
        public SupplierDetailsHistoryViewConfig()
        {

        }
        #endregion

        #region properties
        [DataMember]
        public byte[] DocumentHistoryViewLayout { get; set; }

        #endregion
    }
}
