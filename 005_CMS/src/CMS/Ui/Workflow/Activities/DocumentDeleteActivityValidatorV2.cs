/*
 * Checks a DocumentDeleteActivityV2 placed in a workflow definition and gathers design-time
 * errors. Bad arguments, or an object of another type, throw instead of being reported. Base
 * validation runs first, and the activity's own rules are added only when it has a parent, so a
 * free-standing activity gets base errors alone. Those rules require a user when strict user
 * checking is configured, reject broadcast, and reject a user name combined with a user attribute.
 */
namespace CMS.Ui.Workflow.Activities
{
    using System;
    using System.Workflow.ComponentModel.Compiler;

    using CMS.Config;

    /// <summary>
    /// Validator that validates the DocumentDeleteActivity
    /// in the context of the defined workflow containing it
    /// </summary>
    public class DocumentDeleteActivityValidatorV2 : ActivityValidator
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

            DocumentDeleteActivityV2 activity = obj as DocumentDeleteActivityV2;
            if (activity == null)
            {
                // A wrong object type is a misuse of the validator itself, so it throws instead of
                // adding a validation error.
                throw new ArgumentException("This validator can only be used by the DocumentDeleteActivity", "obj");
            }

            ValidationErrorCollection errors = base.Validate(manager, obj);
            // A null Parent means the activity is not placed in a workflow yet, so only the base
            // errors are returned.
            if (activity.Parent != null)
            {
                // User must be specified when strict user checking configured
                if (CMSConfigurationSettings.GetConfigBoolean("cms.workflow.strict.user", false))
                {
                    // The strict setting defaults to false, so a missing user is an error only
                    // where configuration turns the check on.
                    if (string.IsNullOrEmpty(activity.User))
                    {
                        ValidationError item = new ValidationError(string.Format(
                            "{0} - A Delete Document Activity must be associated with a user to perform the Delete.",
                            activity.Title),
                            0);
                        errors.Add(item);
                    }
                }

                // Broadcast not supported by this activity.
                if (activity.Broadcast)
                {
                    // Broadcast is hidden from the property grid, but it can still be set through
                    // code or serialized markup, so it is checked here too.
                    ValidationError item = new ValidationError(string.Format(
                        "{0} - Broadcast is not supported by this Activity.", 
                        activity.Title), 
                        0);
                    errors.Add(item);
                }

                // Setting both a user name and a non-empty user attribute is an error; either one
                // alone passes.
                if (!string.IsNullOrEmpty(activity.UserName) && activity.UserAttribute != null && !string.IsNullOrEmpty(activity.UserAttribute.Attribute))
                {
                    ValidationError item = new ValidationError(string.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0);
                    errors.Add(item);
                }
            }

            return errors;
        }
    }
}
