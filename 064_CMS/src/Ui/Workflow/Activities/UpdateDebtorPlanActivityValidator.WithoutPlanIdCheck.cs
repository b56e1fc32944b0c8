/*
 * Checks an UpdateDebtorPlanActivity at design time and adds one error for each broken rule to the
 * errors the base validator already found. A debtor plan must be chosen. At most one way of
 * choosing who receives the work may be set: Broadcast excludes Automatic, a User Attribute and a
 * User Name, and a User Attribute and a User Name also exclude each other.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;

namespace CMS.Ui.Workflow.Activities
{
    public class UpdateDebtorPlanActivityValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            if (manager == null)
                throw new ArgumentNullException("manager");

            if (obj == null)
                throw new ArgumentNullException("obj");

            UpdateDebtorPlanActivity activity = obj as UpdateDebtorPlanActivity;
            // Base results come first, and each rule below appends to the same collection, so
            // several errors can come back together.
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            // A user attribute counts only when the object exists and its Attribute text is
            // non-empty, so a blank attribute is treated as absent.
            bool hasUserAttribute = activity.UserAttribute != null && !String.IsNullOrEmpty(activity.UserAttribute.Attribute);
            bool hasUserName = !String.IsNullOrEmpty(activity.UserName);

            if (activity.DebtorPlan == null)
            {
                validationErrors.Add(new ValidationError(String.Format("{0} - Need to select a Debtor Plan.", activity.Title), 0));
            }
            if (activity.Broadcast && activity.Automatic)
            {
                validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title), 0));
            }
            if (activity.Broadcast && hasUserAttribute)
            {
                validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title), 0));
            }
            if (activity.Broadcast && hasUserName)
            {
                validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title), 0));
            }
            // The checks are independent, so Broadcast with both a User Name and a User Attribute
            // yields three errors, one from each pairwise rule.
            if (hasUserName && hasUserAttribute)
            {
                validationErrors.Add(new ValidationError(String.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0));
            }
            return validationErrors;
        }
    }
}
