/*
 * Checks an UpdateDebtorPlanActivity at workflow validation time. Null arguments throw. A debtor
 * plan must be chosen, and the Broadcast, Automatic, User Attribute and User Name combinations are
 * rejected as in the other validators, with each failure appended to the base errors and prefixed
 * with the activity Title.
 */
using System;
using System.Workflow.ComponentModel.Compiler;
using CMS.Business.Util;

namespace CMS.Ui.Workflow.Activities
{
    public class UpdateDebtorPlanActivityValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(
            ValidationManager manager,
            object obj)
        {
            if(manager == null)
            {
                throw new ArgumentNullException("manager");
            }

            if(obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            UpdateDebtorPlanActivity activity = obj as UpdateDebtorPlanActivity;

            // Base errors are kept, and every rule below appends to them independently, so several
            // messages can be returned together.
            ValidationErrorCollection errors = base.Validate(manager, obj);

            // The DebtorPlan getter never returns null, so this test in practice depends on the
            // DebtorPlanID of the returned aggregate being null.
            if (activity.DebtorPlan == null || activity.DebtorPlan.DebtorPlanID == null)
            {
                errors.Add(new ValidationError(string.Format("{0} - Need to select a Debtor Plan.", activity.Title), 0));
            }

            // A broadcast request cannot also be automatic; this rule applies whatever Prompt is
            // set to.
            if (activity.Broadcast && activity.Automatic)
            {
                errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title), 0));
            }

            // A UserAttribute whose Attribute name is empty counts as unset here.
            if (activity.Broadcast && activity.UserAttribute != null && !string.IsNullOrEmpty(activity.UserAttribute.Attribute))
            {
                errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title), 0));
            }

            if (activity.Broadcast && !string.IsNullOrEmpty(activity.UserName))
            {
                errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title), 0));
            }

            // This rule ignores Broadcast, so Broadcast plus both User Name and a named attribute
            // gives three messages.
            if (!string.IsNullOrEmpty(activity.UserName) && activity.UserAttribute != null && !string.IsNullOrEmpty(activity.UserAttribute.Attribute))
            {
                errors.Add(new ValidationError(string.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0));
            }

            return errors;
        }
    }

}
