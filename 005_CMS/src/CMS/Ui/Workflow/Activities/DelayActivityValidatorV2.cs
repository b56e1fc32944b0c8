/*
 * Checks a DelayActivityV2 for the workflow validation framework and returns the base errors plus
 * any custom ones. It rejects a missing interval or unit and, under the strict-user setting, a
 * missing user. It also forbids Broadcast together with Automatic, User Attribute, User Name or
 * any unit other than "Ask", and User Name together with User Attribute.
 */
using System;
using CMS.Config;
using CMS.Business.Workflow.Activities;
using CMS.Business.Util;


namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Delay Activity Validator
    /// </summary>
    public class DelayActivityValidatorV2 : System.Workflow.ComponentModel.Compiler.ActivityValidator
    {
        public override System.Workflow.ComponentModel.Compiler.ValidationErrorCollection Validate(System.Workflow.ComponentModel.Compiler.ValidationManager manager, object obj)
        {
            #region initial-checks
            if (manager == null)
                throw new ArgumentNullException("manager");

            if (obj == null)
                throw new ArgumentNullException("obj");

            // Passing any other type throws instead of producing a validation error.
            DelayActivityV2 delayActivity = obj as DelayActivityV2;
            if (delayActivity == null)
                throw new ArgumentException("This validator can only be used by the DelayActivity", "obj");
            #endregion

            #region base-checks
            System.Workflow.ComponentModel.Compiler.ValidationErrorCollection ec = base.Validate(manager, obj);
            #endregion

			// Custom checks are skipped for an activity with no parent.
			if (delayActivity.Parent != null)
			{
				if (delayActivity.When == null)
					ec.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(string.Format("{0} - A Delay Activity must have a valid Interval.", delayActivity.Title), 0));

				// A null When reports both this error and the Interval error above.
				if (delayActivity.When == null || string.IsNullOrEmpty(delayActivity.When.Unit))
					ec.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(string.Format("{0} - A Delay Activity must have a valid Unit.", delayActivity.Title), 0));

                // This check is enforced only when "cms.workflow.strict.user" is true, which
                // defaults to false.
                if (CMSConfigurationSettings.GetConfigBoolean("cms.workflow.strict.user", false))
                    if (string.IsNullOrEmpty(delayActivity.User))
                        ec.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("{0} - A Delay Activity must be associated with a user to perform the Delay.", delayActivity.Title), 0));

                if (delayActivity.Broadcast && delayActivity.Automatic)
                {
                    ec.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", delayActivity.Title), 0));
                }
                if (delayActivity.Broadcast && delayActivity.UserAttribute != null && !string.IsNullOrEmpty(delayActivity.UserAttribute.Attribute))
                {
                    ec.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", delayActivity.Title), 0));
                }
                if (delayActivity.Broadcast && !string.IsNullOrEmpty(delayActivity.UserName))
                {
                    ec.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Name.", delayActivity.Title), 0));
                }
                // User Name and a non-empty User Attribute are mutually exclusive even without
                // Broadcast.
                if (!string.IsNullOrEmpty(delayActivity.UserName) && delayActivity.UserAttribute != null && !string.IsNullOrEmpty(delayActivity.UserAttribute.Attribute))
                {
                    ec.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("{0} - User Attribute cannot be used in conjunction with User Name.", delayActivity.Title), 0));
                }

                // Only the unit is checked here, case-insensitively, and the interval is not.
                // Interval 5 with unit "Ask" passes, while Broadcast with unit "Day" fails.
                if (delayActivity.Broadcast && delayActivity.When != null && String.Compare(delayActivity.When.Unit, "Ask", true) != 0)
                    ec.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("{0} - Broadcast feature is only appropriate for a Delay when unit is 'Ask'.", delayActivity.Title), 0));
            }
            return ec;
        }
    }
}
