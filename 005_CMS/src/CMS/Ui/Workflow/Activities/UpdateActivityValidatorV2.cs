/*
 * Checks a DocumentStatusActivityV2 at design time, adding its rule errors to those from the base
 * ActivityValidator. Null arguments and other activity types raise exceptions. The rules apply
 * only once the activity has a parent, and each failing rule adds its own error.
 */
using System;
using System.Workflow.ComponentModel.Compiler;

namespace CMS.Ui.Workflow.Activities {
    public class UpdateActivityValidatorV2 : ActivityValidator {

        public override ValidationErrorCollection Validate(ValidationManager manager, object obj) {
            if (manager == null) {
                throw new ArgumentNullException("manager");
            }
            if (obj == null) {
                throw new ArgumentNullException("obj");
            }
            DocumentStatusActivityV2 activity = obj as DocumentStatusActivityV2;
            if (activity == null) {
                throw new ArgumentException("This validator can only be used by the DocumentStatusActivity", "obj");
            }

            ValidationErrorCollection errors = base.Validate(manager, obj);
            if (activity.Parent != null) {
				// A status must be chosen and must not have StatusId -1. This is the same
				// condition that makes the activity close without updating at run time.
				if (activity.Status == null || activity.Status.StatusId == -1) {
                    errors.Add(new ValidationError(string.Format("{0} - A Document Status Activity must be associated with a Document Status.", activity.Title),0));
				}

				// Broadcast cannot be combined with Automatic, with a non-empty user attribute or
				// with a user name, and a user name cannot be combined with a user attribute. Each
				// error is prefixed with the activity title and uses error number 0.
				if (activity.Broadcast && activity.Automatic) {
                    errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title),0));
                }

                if (activity.Broadcast && activity.UserAttribute != null && !string.IsNullOrEmpty(activity.UserAttribute.Attribute)) {
                    errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title),0));
                }

                if (activity.Broadcast && !string.IsNullOrEmpty(activity.UserName)) {
                    errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title),0));
                }

                if (!string.IsNullOrEmpty(activity.UserName) && activity.UserAttribute != null && !string.IsNullOrEmpty(activity.UserAttribute.Attribute)) {
                    errors.Add(new ValidationError(string.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title),0));
                }
            }
			return errors;
		}
    }
}
