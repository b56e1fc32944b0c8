/*
 * Checks a WatchDateTaskActivityV2 definition and adds rule violations to the base validator's
 * errors instead of throwing them; null arguments or another activity type throw. Rules apply only
 * when the activity has a parent. A subject is required and limited in length, and BasedOn must
 * name an attribute whose dependency is not Tag. The Broadcast conflicts match those of the other
 * validators. Broadcast is also rejected when a fixed date offset makes asking users unnecessary.
 */
using System;
using System.Workflow.ComponentModel.Compiler;
using CMS.Business.Diary;
using CMS.Ui.Workflow.Editors;
using CMS.Ui.Workflow.Activities;
using System.Workflow.ComponentModel;

namespace CMS.Ui.Workflow.Activities
{
    internal sealed class WatchDateTaskActivityValidatorV2 : ActivityValidator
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

            // The as-cast yields null for other activity types, which are rejected with an
            // ArgumentException.
            WatchDateTaskActivityV2 activity = obj as WatchDateTaskActivityV2;

            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by a BatchPrecedentActivity, obj");
            }

            // Inherited errors are kept, and the rules below only append to them.
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            // Without a parent, such as an activity not yet placed in a workflow, only the base
            // checks run.
            if (activity.Parent != null)
            {
                // The else-if means an empty subject reports only the missing-subject error, never
                // the length error as well.
                if (string.IsNullOrEmpty(activity.Subject))
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - An Auto Task must define a Subject.", activity.Title), 0));
                }
                else if (activity.Subject.Length > 100)
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - An Auto Task Activity must define a Subject of less than 100 characters.", activity.Title), 0));
                }

                // A null BasedOn, an empty attribute name, or a Tag dependency all give the same
                // error, since any of them leaves the runtime without a date to read.
                if (activity.BasedOn == null || String.IsNullOrEmpty(activity.BasedOn.Attribute) || activity.BasedOn.Dependency == BranchAttribute.DependencyType.Tag)
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - An Auto Task Activity must define the date attribute on which it's defined.", activity.Title), 0));
                }

                if (activity.Broadcast && activity.Automatic)
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title), 0));
                }

                if (activity.Broadcast && activity.UserAttribute != null && !String.IsNullOrEmpty(activity.UserAttribute.Attribute))
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title), 0));
                }

                if (activity.Broadcast && !String.IsNullOrEmpty(activity.UserName))
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title), 0));
                }

                if (!String.IsNullOrEmpty(activity.UserName) && (activity.UserAttribute != null && !String.IsNullOrEmpty(activity.UserAttribute.Attribute)))
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0));
                }

                // An error appears only when Broadcast is set, the unit is not "Ask", and the
                // interval is non-zero. For example, unit "Ask" with interval 5 passes, any unit
                // with interval 0 passes, and a non-Ask unit with interval 3 fails.
                if (activity.Broadcast && ((String.Compare(activity.When.Unit, "Ask", true) != 0) && activity.When.Interval != 0))
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - A Broadcast is only appropriate when it is necessary to ask a user for the task date.", activity.Title), 0));
                }
            }

            return validationErrors;
        }
    }
}
