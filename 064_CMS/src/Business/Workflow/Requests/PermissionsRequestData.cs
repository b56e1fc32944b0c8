/*
 * Packages a security entity, an add-or-remove action and the activity details for a permissions
 * request. The parameterless constructor leaves all three at their defaults, and the other stores
 * each argument as given.
 */
using System;
using CMS.Ui.Workflow.Activities;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class PermissionsRequestData
    {
        public PermissionsRequestData() 
        {
        }
        public PermissionsRequestData(SecurityEntityWorkflowAggregate securityEntity, TypeOfAction addOrRemove, ActivityDetails details) 
        {
            SecurityEntity = securityEntity;
            AddOrRemove = addOrRemove;
            Details = details;
        }

        public SecurityEntityWorkflowAggregate SecurityEntity { get; set; }
        public TypeOfAction AddOrRemove { get; set; }
        public ActivityDetails Details { get; set; }
    }
}
