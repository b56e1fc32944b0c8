/*
 * Checks a CallLogActivityV2 placed in a workflow at design time and adds one ValidationError per
 * broken rule to those from the base validator. The rules cover the Subject length and which
 * recipient options (Broadcast, Automatic, User Attribute, User Name) may be combined, and
 * Broadcast also requires Prompt. Errors accumulate, so one activity can report several at once.
 */
using System;
using System.Drawing.Design;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.User;
using CMS.Business.Reminder;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Business.Workflow.Activities;
using CMS.Data.Workflow;
using CMS.Business.Util;
using CMS.Config;

namespace CMS.Ui.Workflow.Activities
{
    internal sealed class CallLogActivityValidatorV2 : ActivityValidator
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

            CallLogActivityV2 activity = obj as CallLogActivityV2;

            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by a BatchPrecedentActivity, obj");
            }
            // Base errors come first; the checks below only append to this collection and never
            // replace it.
            ValidationErrorCollection childValidationErrors = base.Validate(manager, obj);

            // Rules apply only when the activity sits inside a parent; an activity with no parent
            // returns just the base errors.
            if (activity.Parent != null)
            {
                // Subject must be defined BUT also shorter than the maximum for CallLogs
                if (String.IsNullOrEmpty(activity.Subject))
                {
                    childValidationErrors.Add(new ValidationError(String.Format("{0} - A CallLog must define a Subject.", activity.Title), 0));
                }
                else if (activity.Subject.Length > 100)
                {
                    // The limit is inclusive: a 100-character Subject passes and 101 fails. Null
                    // or empty was caught above, so Length is safe to read here.
                    childValidationErrors.Add(new ValidationError(String.Format("{0} - A CallLog Activity must define a Subject of less than 100 characters.", activity.Title), 0));
                }
                // Not appropriate to Broadcast when Automatic datetime or User Attribute OR User Name is given
                if (activity.Broadcast && activity.Automatic)
                {
                    childValidationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title), 0));
                }
                // A UserAttribute object with an empty Attribute counts as unset, so only a named
                // attribute conflicts with Broadcast.
                if (activity.Broadcast && activity.UserAttribute != null && !String.IsNullOrEmpty(activity.UserAttribute.Attribute))
                {
                    childValidationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title), 0));
                }
                if (activity.Broadcast && !String.IsNullOrEmpty(activity.UserName))
                {
                    childValidationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title), 0));
                }
                // User Name and a named User Attribute exclude each other whether or not Broadcast
                // is set.
                if (!String.IsNullOrEmpty(activity.UserName) && activity.UserAttribute != null && !String.IsNullOrEmpty(activity.UserAttribute.Attribute))
                {
                    childValidationErrors.Add(new ValidationError(String.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0));
                }
                if (activity.Broadcast && !activity.Prompt)
                {
                    // Broadcast is rejected unless Prompt is true, so Broadcast=true with
                    // Prompt=false adds this error even when no other rule fails.
                    childValidationErrors.Add(new ValidationError(String.Format("{0} - Broadcast feature is not appropriate for an Appointment when not Prompting for user confirmation.", activity.Title), 0));
                }
            }
            return childValidationErrors;
        }
    }
}
