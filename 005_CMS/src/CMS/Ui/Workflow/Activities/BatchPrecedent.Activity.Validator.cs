using System;
using System.Workflow.ComponentModel.Compiler;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Enforces that a batch activity names its templates in exactly one way: explicit Templates or
    /// a runtime Collection.
    /// </summary>
    internal sealed class BatchPrecedentActivityValidator : ActivityValidator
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

            BatchPrecedentActivity bpAct = obj as BatchPrecedentActivity;
            if (bpAct == null)
            {
                throw new ArgumentException("This validator can only be used by a BatchDocumentActivity, obj");
            }

            // Validate the base class first
            ValidationErrorCollection baseValidationErrors = base.Validate(manager, obj);

            // ensure we have at least one precedent associated.
            if (bpAct.Parent != null)
            {
                // Neither source set: there would be nothing to create at run time.
                if(String.IsNullOrEmpty(bpAct.Collection) &&
                    (bpAct.PrecedentDocuments == null ||
                    bpAct.PrecedentDocuments.Templates == null ||
                    bpAct.PrecedentDocuments.Templates.Length == 0))
                {
                    baseValidationErrors.Add(new ValidationError(
                        String.Format("{0} - A New Document Activity must be associated with at least one document template. This can be achieved via the Templates or Collection attributes",
                            bpAct.Title), 0));
                }

                // Additionally - ensure they have only done one
                if (!String.IsNullOrEmpty(bpAct.Collection) && 
                    bpAct.PrecedentDocuments != null &&
                    bpAct.PrecedentDocuments.Templates != null &&
                    bpAct.PrecedentDocuments.Templates.Length > 0)
                {
                    baseValidationErrors.Add(new ValidationError(
                        String.Format("{0} - Please choose to idenfity the template documents by one mechanism only.",
                            bpAct.Title), 0));
                }


            }

            return baseValidationErrors;
        }
    }
}
