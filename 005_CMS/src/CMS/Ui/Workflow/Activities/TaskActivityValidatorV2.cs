/*
 * Checks a TaskActivityV2 at design time and adds its own errors to those from the base
 * ActivityValidator. A null argument throws ArgumentNullException, and an object of any other type
 * throws ArgumentException. The task checks run only when the activity has a parent, so an
 * activity without a parent reports only the base errors. Each check is independent, so several
 * errors can be reported at once.
 */
using System;
using System.Workflow.ComponentModel.Compiler;

namespace CMS.Ui.Workflow.Activities
{
    internal sealed class TaskActivityValidatorV2 : ActivityValidator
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

            TaskActivityV2 taskActivity = obj as TaskActivityV2;
            if (taskActivity == null)
                throw new ArgumentException("This validator can only be used by a BatchPrecedentActivity, obj");

            // The base errors are collected first, and the task-specific errors are appended to
            // the same collection.
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            if (taskActivity.Parent != null)
            {
                // Check for a Subject
                if (string.IsNullOrEmpty(taskActivity.Subject))
                {
                    // An empty Subject gives this error. Otherwise the length is checked: a
                    // 101-character Subject adds the next error, while a 100-character Subject
                    // passes.
                    validationErrors.Add(new ValidationError(string.Format("{0} - A Task must define a Subject.", taskActivity.Title), 0));
                }
                else if (taskActivity.Subject.Length > 100)
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - A Task Activity must define a Subject of less than 100 characters.", taskActivity.Title), 0));
                }

                // do not support this configuration
                if (taskActivity.Broadcast && !taskActivity.Wait)
                {
                    // Broadcast requires Wait to be true. The following checks also reject
                    // Broadcast combined with Automatic, a non-empty user attribute, or a user
                    // name.
                    validationErrors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used with Wait is set to false.", taskActivity.Title), 0));
                }

                // do not support this configuration
                if ( taskActivity.Broadcast && taskActivity.Automatic)
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", taskActivity.Title), 0));
                }

                // do not support this configuration
                if ( taskActivity.Broadcast && taskActivity.UserAttribute != null && !string.IsNullOrEmpty(taskActivity.UserAttribute.Attribute) )
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", taskActivity.Title), 0));
                }

                // A user name combined with Broadcast is rejected, just as the user attribute is
                // above.
                if (taskActivity.Broadcast && !string.IsNullOrEmpty(taskActivity.UserName))
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Name.", taskActivity.Title), 0));
                }

                // A user name and a user attribute exclude each other whether or not Broadcast is
                // set.
                if (!string.IsNullOrEmpty(taskActivity.UserName) && taskActivity.UserAttribute != null && !string.IsNullOrEmpty(taskActivity.UserAttribute.Attribute))
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - User Attribute cannot be used in conjunction with User Name.", taskActivity.Title), 0));
                }
            }

            return validationErrors;
        }
    }
}
