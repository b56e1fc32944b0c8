/*
 * Checks the settings of an email activity placed in a workflow and reports each broken rule as a
 * separate validation error, so several problems can be shown at once. Null arguments and objects
 * of any other type throw instead of producing errors. The rules: a Subject is always required,
 * and an address attribute is required when there is no prompt. Broadcast excludes Automatic, a
 * user attribute and a user name, and it also requires Prompt. A user name and a user attribute
 * exclude each other.
 */
namespace CMS.Ui.Workflow.Activities
{
    using CMS.Business.DataDriven;
    using CMS.Business.DataDriven.Archive;
    using CMS.Business.Doc;
    using CMS.Business.Email;
    using CMS.Business.Job;
    using CMS.Business.User;
    using CMS.Business.Util;
    using CMS.Business.Workflow;
    using CMS.Business.Workflow.Activities;
    using CMS.Business.Workflow.Requests;
    using System;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.Runtime;

    /// <summary>
    /// A validator for the email activity
    /// </summary>
    public class EmailActivityValidatorV2 : ActivityValidator
    {
        /// <summary>
        /// Validates the email activity
        /// </summary>
        /// <param name="manager">The validation manager</param>
        /// <param name="obj">The object to be validated</param>
        /// <returns>The collection of errors</returns>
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
            // A wrong type is treated as a caller error and throws, rather than being added to the
            // collection as a validation error.
            EmailActivityV2 email = obj as EmailActivityV2;
            if (email == null)
            {
                throw new ArgumentException("This validator can only be used by the EmailActivity", "obj");
            }
            // The base errors come first, and this method's own errors are appended to the same
            // collection that is returned.
            ValidationErrorCollection errors = base.Validate(manager, obj);
            // An activity with no Parent gets only the base errors; none of the email rules below
            // are applied to it.
            if (email.Parent != null)
            {
                if (String.IsNullOrEmpty(email.Subject))
                {
                    errors.Add(new ValidationError(String.Format("{0} - An Email Activity must define a Subject.", email.Title), 0));
                }
                if (!email.Prompt)
                {
                    // This check runs only when Prompt is false. With a prompt, the recipient can
                    // still be supplied when the user confirms the email.
                    if (email.EmailAddress == null || String.IsNullOrEmpty(email.EmailAddress.Attribute))
                    {
                        errors.Add(new ValidationError(String.Format("{0} - A no prompt Email must contain an attribute in order to send the email.", email.Title), 0));
                    }
                }
                if (email.Broadcast && email.Automatic)
                {
                    errors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", email.Title), 0));
                }
                if (email.Broadcast && email.UserAttribute != null && !String.IsNullOrEmpty(email.UserAttribute.Attribute))
                {
                    errors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", email.Title), 0));
                }
                if (email.Broadcast && !String.IsNullOrEmpty(email.UserName))
                {
                    errors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Name.", email.Title), 0));
                }
                // Unlike the other rules here, this one applies whether or not Broadcast is set.
                if (!String.IsNullOrEmpty(email.UserName) && email.UserAttribute != null && !String.IsNullOrEmpty(email.UserAttribute.Attribute))
                {
                    errors.Add(new ValidationError(String.Format("{0} - User Attribute cannot be used in conjunction with User Name.", email.Title), 0));
                }
                if (email.Broadcast && !email.Prompt)
                {
                    errors.Add(new ValidationError(String.Format("{0} - Broadcast feature is not appropriate for an Email when not Prompting for user confirmation.", email.Title), 0));
                }
            }
            return errors;
        }
    }
}
