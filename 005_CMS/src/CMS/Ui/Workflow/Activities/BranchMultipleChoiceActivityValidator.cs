/*
 * Checks a multiple-choice branch activity at design time. It throws on null arguments or an
 * object of another type, keeps the base composite errors, and adds one error when the activity
 * sits in a parent yet has no branches.
 */
using System;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using CMS.Business.Workflow;
using System.Workflow.ComponentModel;

namespace CMS.Ui.Workflow.Activities
{
    public class BranchMultipleChoiceActivityValidator : CompositeActivityValidator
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

            BranchMultipleChoiceActivity validatedObject = obj as BranchMultipleChoiceActivity;
            if (validatedObject == null)
            {
                throw new ArgumentException("This validator can only be used by the BranchMultipleChoiceActivity", "obj");
            }

            ValidationErrorCollection validationErrors = base.Validate(manager, obj);
            if (validatedObject.Parent != null)
            {
                // Counts all children, enabled or not, whereas Execute looks only at
                // EnabledActivities.
                if (validatedObject.Activities.Count == 0)
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - A Branch Multiple Choice branch must have at least 1 branch.", validatedObject.Title), 0));
                }
            }

            return validationErrors;
        }
    }
}
