/*
 * Design-time check for LoopConditionalActivity. On top of the base composite checks, it reports a
 * missing attribute, a null comparison, an 'Otherwise' comparison and an empty Value, each as its
 * own error with code 0, so several can appear together. These loop checks run only when the
 * activity has a Parent, so a loop not yet placed in a workflow passes them.
 */
using System;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Validates that the looping activity is valid
    /// </summary>
    internal sealed class LoopConditionalValidator : CompositeActivityValidator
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

            LoopConditionalActivity activity = obj as LoopConditionalActivity;
            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by a LoopConditionalActivity, obj");
            }

            ValidationErrorCollection validationErrors = base.Validate(manager, obj);
            if (activity.Parent != null)
            {
                // Attribute counts as missing when it is null or names no attribute.
                if (activity.Attribute == null || String.IsNullOrEmpty(activity.Attribute.Attribute))
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - A Loop must contain an attribute in order to evaluate the loop.", activity.Title), 0));
                }
                if (activity.Comparison == null)
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - A Loop must contain a comparsion in order to evaluate the loop.", activity.Title), 0));
                }
                // 'Otherwise' is matched as an exact string; any other comparison name passes this
                // check.
                if (activity.Comparison != null && activity.Comparison.Comparison == "Otherwise")
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - A Loop Conditional comparison cannot be of type 'Otherwise'.", activity.Title), 0));
                }
                if (String.IsNullOrEmpty(activity.Value))
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - A Loop must contain value in order to evaluate the loop.", activity.Title), 0));
                }
            }

            return validationErrors;
        }
    }
}
