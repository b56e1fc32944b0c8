/*
 * Checks that a BranchChoiceActivityV2 placed inside a parent has a non-empty Comparison, adding
 * one error when it does not.
 */
using System;


using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;

namespace CMS.Ui.Workflow.Activities
{
    internal sealed class BranchChoiceValidatorV2 : CompositeActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection errors = base.Validate(manager, obj);

            BranchChoiceActivityV2 activity = obj as BranchChoiceActivityV2;

            // Unlike the other validators, a null or wrongly typed object is not an error here;
            // the base errors are returned as they are.
            if (activity == null)
            {
                return errors;
            }

            // A choice without a parent gets only the base errors.
            if (activity.Parent != null)
            {
                string comparison = string.Empty;

                // Check Comparison Value
                if (activity.Comparison == null || string.IsNullOrEmpty(activity.Comparison.Comparison))
                {
                    errors.Add(new ValidationError(string.Format("{0} - A Branch Choice must define a Comparison over which to be evaluated.", activity.Title), 0));
                }
                else
                {
                    comparison = activity.Comparison.Comparison;
                }
            }

            return errors;
        }
    }
}
