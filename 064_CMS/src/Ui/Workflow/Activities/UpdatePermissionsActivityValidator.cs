/*
 * Validates an UpdatePermissionsActivity at design time and appends one error for each broken rule
 * to the base validator's results. A role or user must be chosen. At most one way of picking who
 * receives the request may be set: Broadcast excludes Automatic, a non-empty User Attribute and a
 * User Name, and a User Attribute and a User Name exclude each other.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Workflow.Activities;
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
    public class UpdatePermissionsActivityValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            if (manager == null)
                throw new ArgumentNullException("manager");

            if (obj == null)
                throw new ArgumentNullException("obj");

            // This validator is attached through the ActivityValidator attribute on
            // UpdatePermissionsActivity, which is why obj is read as that type.
            UpdatePermissionsActivity activity = obj as UpdatePermissionsActivity;
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);
            if(activity.SecurityEntity == null)
            {
                // Each error carries error number 0 and names the activity by its Title, so
                // several errors can be reported together.
                validationErrors.Add(new ValidationError(String.Format("{0} - Need to select a Role or User to be updated", activity.Title), 0));
            }
            if (activity.Broadcast && activity.Automatic)
            {
                validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title), 0));
            }
            // An attribute object counts only when its Attribute text is non-empty.
            if (activity.Broadcast && activity.UserAttribute != null && !String.IsNullOrEmpty( activity.UserAttribute.Attribute))
            {
                validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title), 0));
            }
            if (activity.Broadcast && !String.IsNullOrEmpty(activity.UserName))
            {
                validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title), 0));
            }
            if (!String.IsNullOrEmpty(activity.UserName) && activity.UserAttribute != null && !String.IsNullOrEmpty(activity.UserAttribute.Attribute))
            {
                validationErrors.Add(new ValidationError(String.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0));
            }
            return validationErrors;
        }
    }
}
