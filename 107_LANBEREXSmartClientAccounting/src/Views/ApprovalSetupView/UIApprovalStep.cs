/*
 * Wraps a domain approval step for the setup view and keeps its assignee fields consistent.
 * Leaving the user-or-group assignee type clears the chosen security entity and its SID, and
 * choosing the responsible or acting person type marks the step as matter related.
 */
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using Domain = LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.SmartClient.Accounting.Views.ApprovalSetupView
{
    public class UIApprovalStep : ApprovalStepDecorator
    {
        private FormattedEmployee _assignee;
        private UISecurityEntity _notifyGroup;

        /// <summary>
        /// A parameterless instance wraps a fresh ApprovalStep.
        /// </summary>
        public UIApprovalStep()
            : this(new ApprovalStep())
        {

        }

        public UIApprovalStep(Domain.ApprovalStep inner)
            : base(inner)
        {

        }

        public override short AssigneeType
        {
            get
            {
                return base.AssigneeType;
            }
            set
            {
                // The old type is checked before base.AssigneeType changes, so the clear happens
                // only when moving away from UserOrGroup. Going through the AssigneeSecurityEntity
                // setter also nulls AssigneeSID and raises its notifications.
                if (base.AssigneeType == (short)ApprovalAssigneeType.UserOrGroup
                    && value != ((short)ApprovalAssigneeType.UserOrGroup))
                {
                    AssigneeSecurityEntity = null;
                }

                base.AssigneeType = value;
                // AppliesToMatterRelated is only switched on here; picking another type later
                // leaves it unchanged.
                if (value == ((short)ApprovalAssigneeType.ResponsiblePerson) || value == ((short)ApprovalAssigneeType.ActingPerson))
                {
                    AppliesToMatterRelated = true;
                }
            }
        }

        public UISecurityEntity AssigneeSecurityEntity
        {
            get
            {
                return _notifyGroup;
            }
            set
            {
                // Changing is raised for both properties before the field and SID are updated, and
                // Changed for both after, so listeners see each pair around a single update. A
                // null entity sets AssigneeSID to null.
                NotifyPropertyChanging("AssigneeSecurityEntity");
                NotifyPropertyChanging("AssigneeSID");
                _notifyGroup = value;
                if (_notifyGroup != null)
                {
                    AssigneeSID = _notifyGroup.SecurityGuid;
                }
                else
                {
                    AssigneeSID = null;
                }
                NotifyPropertyChanged("AssigneeSecurityEntity");
                NotifyPropertyChanged("AssigneeSID");
            }
        }
    }
}
