/*
 * Checks a DocumentScanActivityV2 at design time, adding its rule errors to those returned by the
 * base ActivityValidator. Null arguments and any other activity type raise exceptions. Its own
 * rules are checked only when the activity has a parent, and all failing rules are collected, so
 * one activity can report several errors at once.
 */
using System;
using System.Workflow.ComponentModel.Compiler;

namespace CMS.Ui.Workflow.Activities {
    public class DocumentScanActivityValidatorV2 : ActivityValidator {

        public override ValidationErrorCollection Validate(ValidationManager manager, object obj) {
            if (manager == null) {
                throw new ArgumentNullException("manager");
            }
            if (obj == null) {
                throw new ArgumentNullException("obj");
            }
            DocumentScanActivityV2 activity = obj as DocumentScanActivityV2;
            if (activity == null) {
                throw new ArgumentException("This validator can only be used by the DocumentScanActivity", "obj");
            }

            ValidationErrorCollection errors = base.Validate(manager, obj);
            if (activity.Parent != null) {
				// Count may be zero or positive; a negative count is the only value rejected.
				if (activity.Count < 0) {
                    errors.Add(new ValidationError(string.Format("{0} - You must provide either a number of scans, or a value of 0 to indicate that they user should be prompted.", activity.Title), 0));
                }

				// Broadcast cannot be combined with Automatic, with a user attribute whose
				// Attribute is non-empty, or with a fixed user name. A user name and a user
				// attribute also exclude each other, so at most one user-selection source is
				// active. Each error is prefixed with the activity title and uses error number 0.
				if (activity.Broadcast && activity.Automatic) {
                    errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title), 0));
                }

                if (activity.Broadcast && activity.UserAttribute != null && !string.IsNullOrEmpty(activity.UserAttribute.Attribute)) {
                    errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title), 0));
                }

                if (activity.Broadcast && !string.IsNullOrEmpty(activity.UserName)) {
                    errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title), 0));
                }

                if (!string.IsNullOrEmpty(activity.UserName) && activity.UserAttribute != null && !string.IsNullOrEmpty(activity.UserAttribute.Attribute)) {
                    errors.Add(new ValidationError(string.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0));
                }
            }
			return errors;        
        }
    }
}
