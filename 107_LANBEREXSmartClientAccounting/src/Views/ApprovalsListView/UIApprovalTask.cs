/*
 * Wraps an ApprovalTask for the approvals list. Display properties read through the task's job,
 * and an approver name can be seeded at construction and overwritten by the presenter. Assignees
 * are joined into a single display name.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using System;
using System.Linq;

namespace LANBEREX.SmartClient.Accounting.Views.ApprovalsListView
{
    public class UIApprovalTask : ApprovalTaskDecorator
    {
        #region Private fields

        private FormattedEmployee _approver;
        private UISecurityEntity[] _assignees;
        private string _userOrGroupToApprove;
        #endregion

        public UIApprovalTask() : this(new ApprovalTask()) { }

        public UIApprovalTask(ApprovalTask inner) : base(inner)
        {
            // The approver is formatted once, here. The display name starts as its SortName, or as
            // null when the task has no approver.
            _approver = inner.Approver != null ? new FormattedEmployee(inner.Approver) : null;
            _userOrGroupToApprove = _approver?.SortName;
        }

        #region Properties
        /// <summary>
        /// Falls back to "Final" for a final-state task without a name, otherwise to "-".
        /// </summary>
        public string TaskName => Name ?? (IsFinalState ? "Final" : "-");
        public string SubjectName => ApprovalJob?.SubjectName;

        public string SubjectDescription => ApprovalJob?.SubjectDescription;

        public long? SubjectID => ApprovalJob?.SubjectID;

        public string SubjectType => ApprovalJob?.SubjectType;

        public DateTime? RequestedOn => ApprovalJob?.RequestedOn;

        public string ApproverName
        {
            get => _userOrGroupToApprove;
            set => _userOrGroupToApprove = value;
        }

        public string AssigneeName
        {
            get
            {
                // Names are joined with a comma and no space, for example "Sales,Bob". A null or
                // empty array yields null.
                if (_assignees != null && _assignees.Length > 0)
                    return string.Join(",", _assignees.Select(entity => entity.Name).ToArray());
                return null;
            }
        }

        /// <summary>
        /// Only null falls through to AssigneeName. An empty-string approver name is returned as it
        /// is.
        /// </summary>
        public string ApproverOrAssigneeName => ApproverName ?? AssigneeName;

        public UISecurityEntity[] Assignees
        {
            get => _assignees;
            set
            {
                _assignees = value;
                // The change notification is raised under the name "Assignee". No notification is
                // raised for AssigneeName or ApproverOrAssigneeName.
                NotifyPropertyChanged("Assignee");
            }
        }

        #endregion
    }
}
