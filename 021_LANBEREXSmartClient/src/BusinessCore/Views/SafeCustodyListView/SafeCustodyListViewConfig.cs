/*
 * Serializable settings holder for six byte-array members, marked for DataContract serialization
 * alongside whatever BaseConfig persists. The class only stores the arrays and never reads or
 * validates them, so any caller may leave them null. The members form two groups of three, client,
 * matter and management, with and without the Document prefix.
 */
using LANBEREX.Infrastructure.Interface.Configuration;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.BusinessCore.Views.SafeCustodyListView
{
    [DataContract]
    class SafeCustodyListViewConfig : BaseConfig
    {
        public SafeCustodyListViewConfig()
        {
        }

        /// <summary>
        /// Only members marked [DataMember] are written; a new property without the attribute would
        /// be dropped when the config is saved.
        /// </summary>
        [DataMember]
        public byte[] ClientViewLayout3
        {
            get;
            set;
        }

        [DataMember]
        public byte[] MatterViewLayout3
        {
            get;
            set;
        }

        [DataMember]
        public byte[] ManagementViewLayout3
        {
            get;
            set;
        }

        /// <summary>
        /// These Document-prefixed arrays are separate DataMember slots from the three above, so
        /// each group saves and restores on its own.
        /// </summary>
        [DataMember]
        public byte[] DocumentClientViewLayout
        {
            get;
            set;
        }

        [DataMember]
        public byte[] DocumentMatterViewLayout
        {
            get;
            set;
        }

        [DataMember]
        public byte[] DocumentManagementViewLayout
        {
            get;
            set;
        }
    }
}
