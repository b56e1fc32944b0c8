/*
 * Holds the approval grid's saved layout bytes as a data contract for view settings.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.Configuration;

namespace LANBEREX.SmartClient.Accounting.Views.ApprovalsListView
{
    [DataContract]
    internal class ApprovalListViewConfig : BaseConfig
    {
        [DataMember]
        public byte[] TaskViewLayout { get; set; }
    }
}
