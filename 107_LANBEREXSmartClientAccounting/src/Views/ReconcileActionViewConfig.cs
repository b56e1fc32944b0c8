/*
 * Holds four byte-array layouts, one each for the office and trust transaction and adjustment
 * views, as a data contract that a DataContract serializer can save and restore.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.Configuration;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [DataContract()]
    internal class ReconcileActionViewConfig : BaseConfig { 

        public ReconcileActionViewConfig()
        {
        }

        /// <summary>
        /// The empty constructor leaves all four layouts null until one is assigned or
        /// deserialized.
        /// </summary>
        [DataMember()]
        public Byte[] OfficeTransactionsViewLayout { get; set; }

        [DataMember()]
        public Byte[] OfficeAdjustmentsViewLayout { get; set; }

        [DataMember()]
        public Byte[] TrustTransactionsViewLayout { get; set; }

        [DataMember()]
        public Byte[] TrustAdjustmentsViewLayout { get; set; }
    }
}
