using System;

using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;

using System.ComponentModel.Design;
using System.Drawing.Design;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// This class provides validation support for the <see cref="ParallelActivity"/> class
    /// </summary>
    /// <remarks>
    /// <para>It must inherit from all the composite activity validator since it does proper 
    /// validation of the execution declare flags on all child activities. 
    /// This also permits you to implement your own validation logic.</para> 
    /// </remarks>
    public class ParallelValidator : CompositeActivityValidator
    {
        #region Validate

        /// <summary>
        /// Validates the <see cref="ParallelActivity"/> configuration
        /// </summary>
        /// <param name="manager">Validation manager to provide runtime validation</param>
        /// <param name="obj">Object being validated</param>
        /// <returns>A collection of errors and warnings found during validation</returns>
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

            ParallelActivity activity = obj as ParallelActivity;

            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by the ParallelActivity", "obj");
            }

            ValidationErrorCollection errors = base.Validate(manager, obj);

            // Only checked when the activity sits inside a workflow; a standalone root instance is
            // not held to the two-branch minimum.
            if (activity.Parent != null)
            {
                // Counts all children, disabled ones included.
                if (activity.Activities.Count < 2)
                {
                    errors.Add(new ValidationError(
                        string.Format("{0} - A Parallel branch must have at least 2 branches.", activity.Title),
                    0));
                }
            }

            return errors;
        }

        #endregion
    }
}
