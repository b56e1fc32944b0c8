/*
 * Serializable settings holder with one byte-array member that DataContract serialization stores
 * alongside whatever BaseConfig persists.
 */
using LANBEREX.Infrastructure.Interface.Configuration;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.BusinessCore.Views.SafeCustodyHistoryView
{
    [DataContract]
    class SafeCustodyHistoryViewConfig : BaseConfig
    {
        public SafeCustodyHistoryViewConfig()
        {
        }

        /// <summary>
        /// Opaque bytes that this class neither reads nor checks; null is allowed.
        /// </summary>
        [DataMember]
        public byte[] DocumentHistoryViewLayout
        {
            get;
            set;
        }
    }
}
