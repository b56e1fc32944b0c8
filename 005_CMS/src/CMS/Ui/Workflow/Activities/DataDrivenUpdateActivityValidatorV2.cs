/*
 * Checks the update activity's configuration at design time. After the base validation, it appends
 * errors for a Value without attributes and for conflicting settings: Broadcast with Automatic,
 * User Attribute, User Name or an automatic value update, and User Name with User Attribute.
 */
namespace CMS.Ui.Workflow.Activities
{
    using System;
    using System.Workflow.Activities;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;

    using Activities;

    using CMS.Business.Util;
    using CMS.Config;

    public class DataDrivenUpdateActivityValidatorV2 : ActivityValidator
    {
        /// <summary>
        /// Missing arguments or a different activity type throw instead of being reported as
        /// validation errors.
        /// </summary>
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

            DataDrivenUpdateActivityV2 activity = obj as DataDrivenUpdateActivityV2;

            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by the DataDrivenUpdateActivity", "obj");
            }

            // Base errors come first, and the checks below append to the same collection. Every
            // added error uses error number 0.
            ValidationErrorCollection validationErrorCollection = base.Validate(manager, obj);

            if (!String.IsNullOrEmpty(activity.Value))
            {
                if (activity.Attributes == null || activity.Attributes.Collection.Length == 0)
                {
                    validationErrorCollection.Add(new ValidationError(String.Format("{0} - Once a Value has been provided an Attribute must also be defined.", activity.Title), 0));
                }
            }

            if(activity.Broadcast && activity.Automatic)
            {
                validationErrorCollection.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title), 0));
            }

            if (activity.Broadcast && activity.UserAttribute != null && !String.IsNullOrEmpty(activity.UserAttribute.Attribute))
            {
                validationErrorCollection.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title), 0));
            }

            if (activity.Broadcast && !String.IsNullOrEmpty(activity.UserName))
            {
                validationErrorCollection.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title), 0));
            }

            if (!String.IsNullOrEmpty(activity.UserName) && activity.UserAttribute != null && !String.IsNullOrEmpty(activity.UserAttribute.Attribute))
            {
                validationErrorCollection.Add(new ValidationError(String.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0));
            }

            // Mirrors the runtime automatic-update condition. Because Broadcast cannot be combined
            // with an automatic update, the two paths never overlap.
            if (activity.Broadcast && !String.IsNullOrEmpty(activity.Value) && activity.Attributes != null && activity.Attributes.Collection.Length > 0)
            {
                validationErrorCollection.Add(new ValidationError(String.Format("{0} - Broadcast is not valid when automatic value update is also enabled.", activity.Title), 0));
            }

            return validationErrorCollection;
        }
    }
}
