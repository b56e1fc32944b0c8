/*
 * Design-time checks for ClientLabelActivity, run by the workflow validation framework. The base
 * validator's errors are collected first, then each rule below adds its own error. Several
 * conflicts can therefore be reported together, each one prefixed with the activity title.
 */
using System;
using CMS.Business.Workflow.Activities;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;
using System.CodeDom.Compiler;
using System.Workflow.ComponentModel.Design;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using Microsoft.CSharp;
using CMS.Ui.Workflow.Activities;

namespace CMS.Ui.Workflow.Activities
{
    public class ClientLabelActivityValidator : ActivityValidator
    {
        /// <summary>
        /// The function validates the state of the activity.
        /// </summary>
        /// <param name="manager">Type: ValidationManager.</param>
        /// <param name="obj">Type: object.</param>
        /// <returns>Return type: ValidationErrorCollection.</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Null arguments raise exceptions instead of being reported as validation errors.
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            ClientLabelActivity activity = obj as ClientLabelActivity;
            // Errors from the base validator come first in the returned collection.
            ValidationErrorCollection errorList = base.Validate(manager, obj);

            if (activity.Labels == null)
            {
                errorList.Add(new ValidationError(string.Format("{0} - Need to select a Label.", activity.Title), 0));
            }
            // Broadcast rules out automatic assignment, a user attribute and a named user. A user
            // attribute counts only when its Attribute text is non-empty.
            if (activity.Broadcast && activity.Automatic)
            {
                errorList.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title), 0));
            }
            if (activity.Broadcast && activity.UserAttribute != null && !string.IsNullOrEmpty(activity.UserAttribute.Attribute))
            {
                errorList.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title), 0));
            }
            if (activity.Broadcast && !string.IsNullOrEmpty(activity.UserName))
            {
                errorList.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title), 0));
            }
            // A named user and a user attribute also exclude each other, whatever the Broadcast
            // setting. For example, UserName set together with Attribute "Role" gives this error
            // even with Broadcast off.
            if (!string.IsNullOrEmpty(activity.UserName) && activity.UserAttribute != null && !string.IsNullOrEmpty(activity.UserAttribute.Attribute))
            {
                errorList.Add(new ValidationError(string.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0));
            }

            // An empty collection means the activity passed every rule.
            return errorList;
        }
    }
}
