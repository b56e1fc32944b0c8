/*
 * Serializable settings for the approval history view, holding its saved grid layout.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.Infrastructure.Library;

namespace LANBEREX.SmartClient.Accounting.Views.ApprovalsListView
{
    [DataContract]
    internal class ApprovalHistoryViewConfig : BaseConfig
    {
        /// <summary>
        /// Bytes from SaveLayoutToStream; null until the first save.
        /// </summary>
        [DataMember]
        public byte[] HistoryViewLayout { get; set; }
    }
}
