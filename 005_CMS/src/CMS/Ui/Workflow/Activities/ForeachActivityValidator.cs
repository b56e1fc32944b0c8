/*
 * Design-time validation for the loop activity. It rejects a null manager or object, and any
 * object that is not a ForeachActivity, by throwing exceptions. For a valid activity it first
 * collects the base composite errors, then adds its own. The query checks apply only when the
 * activity has a parent, so an activity that is not yet placed in a workflow is not flagged. Once
 * placed, it must have an Attribute with non-empty Attribute text, a non-null Comparison and a
 * non-empty Value. Each error message starts with the activity's Title and uses error number 0.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Security.Permissions;

using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;

using CMS.Business.Util;
using CMS.Business.Workflow.Activities;

namespace CMS.Ui.Workflow.Activities
{
    internal sealed class ForeachActivityValidator : CompositeActivityValidator
    {
        #region <ActivityValidator Overrides>

        /// <summary>
        /// Validate that the parent and the child are correct
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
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
            ForeachActivity foreachActivity = obj as ForeachActivity;
            if (foreachActivity == null)
            {
                throw new ArgumentException("This validator can only be used by a ForeachActivity, obj");
            }

            // Base composite errors come first, and the query errors are appended to the same
            // collection.
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);
            // The query checks are skipped for an unparented activity, such as one that has not
            // been placed in a workflow yet.
            if (foreachActivity.Parent != null)
            {
                if ((foreachActivity.Attribute == null) || string.IsNullOrEmpty(foreachActivity.Attribute.Attribute))
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - A Foreach must contain an attribute in order to evaluate the documents over which to loop.", foreachActivity.Title),0));
                }
                if (foreachActivity.Comparison == null)
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - A Foreach must contain a comparsion in order to evaluate the documents over which to loop.", foreachActivity.Title), 0));
                }
                if (string.IsNullOrEmpty(foreachActivity.Value))
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - A Foreach must contain a value in order to evaluate the documents over which to loop.", foreachActivity.Title), 0));
                }
            }
            return validationErrors;
        }

        #endregion 
    }
}
