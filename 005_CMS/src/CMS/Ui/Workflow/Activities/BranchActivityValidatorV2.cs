/*
 * Checks a BranchActivityV2 at design time. Null or wrongly typed input throws. For an activity
 * with a parent, it requires an attribute to branch on outside tag mode, allows at most one
 * "Otherwise" choice, and rejects the same broadcast and recipient conflicts as the batch
 * precedent validator.
 */
using System;


using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;

namespace CMS.Ui.Workflow.Activities
{
    internal sealed class BranchActivityValidatorV2 : CompositeActivityValidator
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

            BranchActivityV2 activity = obj as BranchActivityV2;

            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by a BranchActivity, obj");
            }

            // The base composite errors come first; the rules below only append to them.
            ValidationErrorCollection errors = base.Validate(manager, obj);
            // A parentless activity is not checked against the rules below.
            if (activity.Parent != null)
            {
                // Check For Branch Attribute Value
                if (activity.BranchOn == null || activity.BranchOn.Dependency != BranchAttribute.DependencyType.Tag && string.IsNullOrEmpty(activity.BranchOn.Attribute))
                {
                    // && binds tighter than ||, so this fires when BranchOn is null, or when it is
                    // not in Tag mode and has an empty Attribute. Tag mode needs no attribute.
                    errors.Add(new ValidationError(string.Format("{0} - A Branch must contain attribute in order to evaluate the action to be taken.", activity.Title), 0));
                }

                // Counts the choices whose comparison equals "Otherwise", ignoring case, the same
                // test the runtime uses to find the default branch.
                int defaultBranchCounter = 0;

                // The foreach casts each child, so every child must be a BranchChoiceActivityV2
                // with a non-null Comparison for this loop to complete.
                foreach (BranchChoiceActivityV2 branch in activity.Activities)
                {
                    if (String.Compare(branch.Comparison.Comparison, "Otherwise", true) == 0)
                    {
                        defaultBranchCounter++;
                    }
                }

                // Zero default choices is allowed. At run time nothing then executes when no
                // choice matches.
                if (defaultBranchCounter > 1)
                {
                    errors.Add(new ValidationError(string.Format("{0} - A Branch may contain at most 1 branch choice of type 'Otherwise'.", activity.Title), 0));
                }

                // Broadcast conflicts with each of Automatic, a user attribute and a user name,
                // and each conflict adds its own error.
                if ((activity.Broadcast) && (activity.Automatic))
                {
                    errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title), 0));
                }

                if ((activity.Broadcast) && (activity.UserAttribute != null) && (!string.IsNullOrEmpty(activity.UserAttribute.Attribute)))
                {
                    errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title), 0));
                }

                if ((activity.Broadcast) && (!string.IsNullOrEmpty(activity.UserName)))
                {
                    errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title), 0));
                }

                // A user name and a non-empty user attribute are two competing ways of choosing
                // the recipient, so both together are rejected.
                if ((!string.IsNullOrEmpty(activity.UserName)) && (activity.UserAttribute != null) && (!string.IsNullOrEmpty(activity.UserAttribute.Attribute)))
                {
                    errors.Add(new ValidationError(string.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0));
                }
            }

            return errors;
        }
    }
}
