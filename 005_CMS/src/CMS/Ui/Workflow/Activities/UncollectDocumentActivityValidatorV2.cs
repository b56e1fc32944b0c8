/*
 * Checks an UncollectDocumentActivityV2 definition and reports configuration conflicts as
 * validation errors instead of throwing them. Null arguments and objects of any other type throw
 * immediately. For an activity that sits inside a parent, Validate adds rule errors to the
 * collection returned by the base validator, so inherited errors and these rules are reported
 * together. The rules require a Collection name, forbid Broadcast alongside supplied templates,
 * Automatic, a user attribute or a user name, and keep user name and user attribute mutually
 * exclusive.
 */
using System;
using System.Workflow.ComponentModel.Compiler;
using System.Collections.ObjectModel;
using CMS.Business.Reminder;
using CMS.Ui.Workflow.Editors;
using CMS.Ui.Workflow.Activities;
using System.Workflow.ComponentModel;

namespace CMS.Ui.Workflow.Activities
{
    internal sealed class UncollectDocumentActivityValidatorV2 : ActivityValidator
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

            // The as-cast yields null for any other activity type, which is rejected below.
            UncollectDocumentActivityV2 activity = obj as UncollectDocumentActivityV2;

            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by a BatchDocumentActivity, obj");
            }

            // Starting from the base result keeps the inherited errors, and the checks below only
            // append to it.
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            // An activity with no parent, such as one not yet placed in a workflow, gets only the
            // base checks.
            if(activity.Parent!= null)
            {
                if (String.IsNullOrEmpty(activity.Collection))
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - Please provide a Collection name for these templates", activity.Title), 0));
                }

                if (activity.Templates.Templates.Length != 0 && activity.Broadcast)
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast is not valid when the Documents have been provided.", activity.Title), 0));
                }

                if (activity.Broadcast && activity.Automatic)
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title), 0));
                }

                // A UserAttribute counts as set only when its Attribute text is non-empty, so an
                // object with an empty Attribute does not trigger this error.
                if (activity.Broadcast && activity.UserAttribute != null && !String.IsNullOrEmpty(activity.UserAttribute.Attribute))
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title), 0));
                }

                if (activity.Broadcast && !String.IsNullOrEmpty(activity.UserName))
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title), 0));
                }

                // This rule applies whether or not Broadcast is set, so with Broadcast and both
                // user settings present, three errors are reported.
                if (!String.IsNullOrEmpty(activity.UserName) && (activity.UserAttribute != null && !String.IsNullOrEmpty(activity.UserAttribute.Attribute)))
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0));
                }            
            }

            return validationErrors;
        }
    }
 
}
