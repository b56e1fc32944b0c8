using System;
using System.Workflow.ComponentModel.Compiler;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Requires a BranchOn attribute and allows at most one Otherwise choice.
    /// </summary>
    internal sealed class BranchActivityValidator : CompositeActivityValidator
    {
        /// <summary>
        /// Returns validation errors associated with an activity and its children.
        /// </summary>
        /// <param name="manager">The validation manager.</param>
        /// <param name="obj">The object to be validated.</param>
        /// <returns>A ValidationErrorCollection containing the validation errors.</returns>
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

            BranchActivity ifAct = obj as BranchActivity;
            if (ifAct == null)
            {
                throw new ArgumentException("This validator can only be used by a BranchActivity, obj");
            }

            // Validate the base class first
            ValidationErrorCollection baseValidationErrors = base.Validate(manager, obj);
            
            // Validate the bindings first
            if (ifAct.Parent != null)
            {
                // Ensure that a branch attribute is specified
                if(ifAct.BranchOn == null || String.IsNullOrEmpty(ifAct.BranchOn.Attribute))
                {
                    baseValidationErrors.Add(new ValidationError(
                        String.Format("{0} - A Branch must contain attribute in order to evaluate the action to be taken.",
                            ifAct.Title), 0));
                }

                // ensure only one Otherwise exists.
                int otherwiseCount = 0;
                // Two Otherwise choices would be ambiguous, since Execute would start only the
                // first one it finds.
                foreach(BranchChoiceActivity bca in ifAct.Activities)
                {
                    if(bca.Comparison.Comparison == "Otherwise")
                    {
                        ++otherwiseCount;
                    }
                }

                if(otherwiseCount > 1)
                {
                    baseValidationErrors.Add(new ValidationError(
                        String.Format("{0} - A Branch may contain at most 1 branch choice of type 'Otherwise'.",
                            ifAct.Title), 0));
                }
                                
            }

            return baseValidationErrors;
        }
    }
}
