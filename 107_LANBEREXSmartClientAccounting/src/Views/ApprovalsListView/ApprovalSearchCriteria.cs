using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The approval list's filter as the filter bar sets it and the user's configuration keeps it,
    /// turned into the service's task criteria by GetServiceCriteria.
    /// </summary>
    [DataContract]
    public class ApprovalSearchCriteria : SmartClient.Infrastructure.Interface.SearchCriteria
    {
        [DataMember]
        public long CurrentUserID { get; set; }

        [DataMember]
        public bool CanApprove { get; set; }

        [DataMember]
        public Range<DateTime?>? RequestedPeriod { get; set; }

        [DataMember]
        public IList<ApprovalStatus> ApprovalStatuses { get; set; }

        [DataMember]
        public long[] AssigneeEmployeeIDs { get; set; }

        [DataMember]
        public long[] RequestedEmployeeIDs { get; set; }

        [DataMember]
        public IList<Guid> ApprovalGroupSIDs { get; set; }

        /// <summary>The approvable subjects shown (e.g. "InvoiceFinalise"); none means all.</summary>
        [DataMember]
        public string[] ItemTypes { get; set; }

        /// <summary>
        /// The service's criteria: empty id lists and an empty group list ask for no restriction.
        /// </summary>
        public ApprovalTaskCriteria GetServiceCriteria()
        {
            return new ApprovalTaskCriteria
            {
                CurrentUserID = CurrentUserID,
                CanApprove = CanApprove,
                RequestedPeriod = RequestedPeriod,
                ApprovalStatuses = ApprovalStatuses,
                AssigneeIDs = AssigneeEmployeeIDs != null && AssigneeEmployeeIDs.Length > 0 ? AssigneeEmployeeIDs : null,
                RequesterIDs = RequestedEmployeeIDs != null && RequestedEmployeeIDs.Length > 0 ? RequestedEmployeeIDs : null,
                ApprovalGroupSIDs = ApprovalGroupSIDs != null && ApprovalGroupSIDs.Count > 0 ? ApprovalGroupSIDs : null,
                SubjectType = ItemTypes != null && ItemTypes.Length > 0 ? ItemTypes : null
            };
        }
    }
}
