/*
 * Validates a WhileActivityV2 by running the composite validator's checks first and then adding
 * its own errors. Only a While placed inside a workflow gets the extra checks: one error each for
 * a missing attribute, a null comparison and an empty value. Errors accumulate, so a While missing
 * all three reports three errors on top of any base errors.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;

namespace CMS.Ui.Workflow.Activities
{
    internal sealed class WhileActivityValidatorV2 : CompositeActivityValidator
    {
        /// <summary>
        /// Gets a collection of validation errors on the component. 
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            if (manager == null)
                throw new ArgumentNullException("manager");
            if (obj == null)
                throw new ArgumentNullException("obj");

            // Any other object type is rejected with an exception rather than a validation error.
            WhileActivityV2 whileActivity = obj as WhileActivityV2;
            if (whileActivity == null)
                throw new ArgumentException("This validator can only be used by a WhileActivity, obj");

            ValidationErrorCollection errors = base.Validate(manager, obj);

            // A While with no parent gets only the base errors; the property checks below apply
            // once it has a parent.
            if (whileActivity.Parent != null)
            {
                // A null BranchAttribute and one whose Attribute text is null or empty both count
                // as missing.
                if (whileActivity.Attribute == null || String.IsNullOrEmpty(whileActivity.Attribute.Attribute))
                {
                    errors.Add(new ValidationError(String.Format("{0} - A While must contain an attribute in order to evaluate the documents over which to loop.", whileActivity.Title), 0));
                }

                if (whileActivity.Comparison == null)
                {
                    errors.Add(new ValidationError(String.Format("{0} - A While must contain a comparsion in order to evaluate the documents over which to loop.", whileActivity.Title), 0));
                }

                // Both null and the empty string fail, so an unset Value always produces this
                // error.
                if (String.IsNullOrEmpty(whileActivity.Value))
                {
                    errors.Add(new ValidationError(String.Format("{0} - A While must contain a value in order to evaluate the documents over which to loop.", whileActivity.Title), 0));
                }
            }

            // The collection returned by the base validator is returned with any errors added
            // here.
            return errors;
        }
    }
}
