/*
 * Checks a TeamAssignMemberActivityV2 at design time, on top of the base ActivityValidator errors.
 * Null arguments and objects of other types throw exceptions. Once the activity has a parent, it
 * requires a User value and rejects Broadcast combined with Automatic, a user attribute or a user
 * name. It also rejects a user name combined with a user attribute. Each rule adds its own error,
 * so several can be reported together.
 */
using System;
using System.Workflow.ComponentModel.Compiler;

using CMS.Config;

namespace CMS.Ui.Workflow.Activities
{
    public class TeamAssignMemberActivityValidatorV2 : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }

            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            TeamAssignMemberActivityV2 teamAssignMemberActivity = obj as TeamAssignMemberActivityV2;
            if (teamAssignMemberActivity == null)
            {
                throw new ArgumentException("This validator can only be used by the TeamAssignMemberActivity", "obj");
            }

            // The base errors are collected first, and this activity's errors are appended to the
            // same collection.
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);
            if (teamAssignMemberActivity.Parent != null)
            {
                // Without a User value there is no role to check the user against at runtime, and
                // no slot to store the assignment under.
                if (string.IsNullOrEmpty(teamAssignMemberActivity.User))
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - A User role has to be defined in order to assign this user at runtime.", teamAssignMemberActivity.Title), 0));
                }

                // do not support this configuration
                if ( teamAssignMemberActivity.Broadcast && teamAssignMemberActivity.Automatic)
                {
                    // Broadcast is still checked here even though the activity hides it and sets
                    // it to false by default.
                    validationErrors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", teamAssignMemberActivity.Title), 0));
                }

                // do not support this configuration
                if ( teamAssignMemberActivity.Broadcast && teamAssignMemberActivity.UserAttribute != null && !string.IsNullOrEmpty(teamAssignMemberActivity.UserAttribute.Attribute) )
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", teamAssignMemberActivity.Title), 0));
                }

                if (teamAssignMemberActivity.Broadcast && !string.IsNullOrEmpty(teamAssignMemberActivity.UserName))
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Name.", teamAssignMemberActivity.Title), 0));
                }

                // A user name and a user attribute exclude each other whether or not Broadcast is
                // set.
                if (!string.IsNullOrEmpty(teamAssignMemberActivity.UserName) && teamAssignMemberActivity.UserAttribute != null && !string.IsNullOrEmpty(teamAssignMemberActivity.UserAttribute.Attribute))
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - User Attribute cannot be used in conjunction with User Name.", teamAssignMemberActivity.Title), 0));
                }
            }

            return validationErrors;
        }
    }
}
