/*
 * Checks only the arguments for ScottishCourtsServiceClaimActivity. Null arguments throw
 * ArgumentNullException and any other activity type throws ArgumentException. A valid activity
 * gets the base validation errors with no rules of its own added.
 */
using System;
using System.Workflow.ComponentModel.Compiler;
using CMS.Business.Util;

namespace CMS.Ui.Workflow.Activities
{
    public class ScottishCourtsServiceClaimValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(
            ValidationManager manager,
            object obj)
        {
            if(manager == null)
            {
                throw new ArgumentNullException("manager");
            }

            if(obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            // The type pattern is used only for this check; the bound variable is not read
            // afterwards.
            if (!(obj is ScottishCourtsServiceClaimActivity activity))
            {
                throw new ArgumentException("This validator can only be used by the ScottishCourtsServiceClaimActivity", "obj");
            }

            ValidationErrorCollection errors = base.Validate(manager, obj);

            return errors;
        }
    }
}
