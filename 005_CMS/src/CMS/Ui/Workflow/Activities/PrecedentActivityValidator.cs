/*
 * Validates a PrecedentActivity placed in a workflow. It runs the base activity validation and
 * adds one error when no document template has been chosen. Arguments that are null or of the
 * wrong type throw exceptions instead of producing validation errors.
 */
using System;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;

namespace CMS.Ui.Workflow.Activities
{
    public class PrecedentActivityValidator : ActivityValidator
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

            PrecedentActivity activity = obj as PrecedentActivity;

            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by the DocumentActivity", "obj");
            }

            ValidationErrorCollection errors = base.Validate(manager, obj);

            // Only activities that have a parent are checked, so a standalone instance gets no
            // template error.
            if (activity.Parent != null)
            {
                // The constructor leaves PrecedentDocument unset, so a new activity fails the null
                // test. A TemplateID of -1 also counts as having no document.
                if (activity.PrecedentDocument == null || activity.PrecedentDocument.TemplateID == -1)
                {
                    errors.Add(new ValidationError(
                        string.Format("{0} - A Document Activity must be associated with a document.", activity.Title),
                    0));
                }
            }

            return errors;
        }
    }
}
