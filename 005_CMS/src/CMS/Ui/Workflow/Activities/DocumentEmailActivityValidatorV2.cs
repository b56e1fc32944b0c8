/*
 * Checks a DocumentEmailActivityV2 in a workflow definition and gathers design-time errors. Bad
 * arguments, or an object of another type, throw. The rules on combining settings run only when
 * the activity has a parent: broadcast may not be combined with Automatic, a user attribute or a
 * user name, and a user name may not be combined with a user attribute. The Prompt rule runs
 * regardless of parent and rejects unprompted sending when the document-management session
 * resolved under "DocumentMgmtSession" reports a custom integration.
 */
namespace CMS.Ui.Workflow.Activities
{
    using System;
    using System.Workflow.ComponentModel.Compiler;

    using CMS.Config;
    using CMS.Security;
    using CMS.Business.Doc;
    using CMS.Business.Util;

    /// <summary>
    /// Validator that validates the DocumentEmailActivity
    /// in the context of the defined workflow containing it
    /// </summary>
    public class DocumentEmailActivityValidatorV2 : ActivityValidator
    {
        /// <summary>
        /// Overrides the Validate method and validates that
        /// the activity is contained in a valid defined workflow
        /// </summary>
        /// <param name="manager">The current ValidationManager instance</param>
        /// <param name="obj">The activity the validator is to be applied to</param>
        /// <returns>A collection of validation exceptions</returns>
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

            DocumentEmailActivityV2 activity = obj as DocumentEmailActivityV2;
            if (activity == null)
            {
                // A wrong object type is a misuse of the validator, so it throws instead of adding
                // an error.
                throw new ArgumentException("This validator can only be used by the DocumentEmailActivity", "obj");
            }

            ValidationErrorCollection errors = base.Validate(manager, obj);
            // Without a parent the activity is not placed in a workflow yet, so the rules on
            // combining settings are skipped.
            if (activity.Parent != null)
            {
                // Each conflicting pair adds its own error, so one activity can collect several
                // errors; for example, broadcast with both Automatic and a user name gives two.
                if (activity.Broadcast && activity.Automatic)
                {
                    ValidationError item = new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title), 0);
                    errors.Add(item);
                }

                // The attribute counts as set only when the UserAttribute object exists and its
                // Attribute text is non-empty.
                if (activity.Broadcast && activity.UserAttribute != null && !string.IsNullOrEmpty(activity.UserAttribute.Attribute))
                {
                    ValidationError item = new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title), 0);
                    errors.Add(item);
                }

                if (activity.Broadcast && !string.IsNullOrEmpty(activity.UserName))
                {
                    ValidationError item = new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title), 0);
                    errors.Add(item);
                }

                // Either a user name or a user attribute alone is fine; setting both is the error.
                if (!string.IsNullOrEmpty(activity.UserName) && activity.UserAttribute != null && !string.IsNullOrEmpty(activity.UserAttribute.Attribute))
                {
                    ValidationError item = new ValidationError(string.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0);
                    errors.Add(item);
                }
            }

            // This check sits outside the parent test, so it applies even to a free-standing
            // activity and resolves the session on every validation.
            if (!activity.Prompt && SessionResolver.Resolve<ICustomDMS>("DocumentMgmtSession").UseCustomDMS())
            {
                ValidationError item = new ValidationError(string.Format("{0} - Unprompted creation cannot be used with a custom document management integration.", activity.Title), 0);
                errors.Add(item);
            }

            return errors;
        }
    }
}
