/*
 * Design-time check for NewFolderActivity that adds one error per broken rule on top of the base
 * checks, and only once the activity has a Parent. It requires a folder name and forbids combining
 * Broadcast with Automatic, Broadcast with a user attribute or user name, and a user name with a
 * user attribute. Because FolderName returns an empty string for null, both name checks fire
 * together, so an empty name produces two errors.
 */
using System;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.ComponentModel.Design;
using CMS.Config;
using CMS.Business.DataDriven;
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Verify the new folder action has minimum properties set to be valid
    /// </summary>
    internal sealed class NewFolderActivityValidator : ActivityValidator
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

            NewFolderActivity activity = obj as NewFolderActivity;
            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by a BatchDocumentActivity, obj");
            }

            // Base errors are kept, and the rules below only append to them.
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);
            if (activity.Parent != null)
            {
                if (string.IsNullOrEmpty(activity.FolderName))
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - A New Folder Activity must define a folder name",
                    activity.Title), 0));
                }
                // Each conflicting pair is reported separately, so Broadcast with both Automatic
                // and a user name yields two errors.
                if (activity.Broadcast && activity.Automatic)
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with Automatic.",
                    activity.Title), 0));
                }
                // A user attribute counts as set only when it is non-null and names an attribute;
                // a blank one does not conflict.
                if (activity.Broadcast && activity.UserAttribute != null && !string.IsNullOrEmpty(activity.UserAttribute.Attribute))
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.",
                    activity.Title), 0));
                }
                if (activity.Broadcast && !string.IsNullOrEmpty(activity.UserName))
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Name.",
                    activity.Title), 0));
                }
                // Applies whether or not Broadcast is set, so a user name plus a user attribute is
                // an error even without broadcasting.
                if (!string.IsNullOrEmpty(activity.UserName) && activity.UserAttribute != null && !string.IsNullOrEmpty(activity.UserAttribute.Attribute))
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - User Attribute cannot be used in conjunction with User Name.",
                    activity.Title), 0));
                }
                if (string.IsNullOrEmpty(activity.FolderName))
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - A folder name must be entered for a new folder.",
                    activity.Title), 0));
                }
                   
            }
            return validationErrors;
        }
    }
}
