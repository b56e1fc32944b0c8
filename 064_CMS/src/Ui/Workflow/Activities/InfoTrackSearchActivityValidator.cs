/*
 * Checks the configuration of an InfoTrackSearchActivity at design or compile time. It starts from
 * the base activity errors and adds one error for each conflicting combination of Broadcast,
 * Prompt, Automatic, User Attribute and User Name. Each rule is tested on its own, so one activity
 * can collect several errors.
 */
using System;
using System.Workflow.ComponentModel.Compiler;

namespace CMS.Ui.Workflow.Activities
{
	/// <summary>
	/// Validator for <see cref="InfoTrackSearchActivity"/> providing configuration rules.
	/// </summary>
	public class InfoTrackSearchActivityValidator : ActivityValidator
	{
		/// <summary>
		///Method to implement creation specific validation for InfoTrackSearchActivity 
		/// </summary>
		/// <param name="manager"></param>
		/// <param name="obj"></param>
		/// <returns>ValidationErrorCollection</returns>
		public override ValidationErrorCollection Validate(ValidationManager manager, Object obj)
		{
			if (manager == null) throw new System.ArgumentNullException("manager");
			if (obj == null) throw new System.ArgumentNullException("obj");

			InfoTrackSearchActivity activity = obj as InfoTrackSearchActivity;
			// The cast with as gives null for any other activity type, so this validator refuses
			// that object outright instead of returning validation errors.
			if (activity == null)
				throw new System.ArgumentException("This validator can only be used by the InfoTrackSearchActivity", "obj");

			ValidationErrorCollection validationErrors = base.Validate(manager, obj);

			// Broadcast needs Prompt and excludes Automatic, a user attribute and a user name; for
			// example Broadcast with Prompt off and Automatic on yields two errors.
			if (!activity.Prompt && activity.Broadcast)
				validationErrors.Add(new ValidationError($"{activity.Title} - Broadcast cannot be used when the Prompt is not enabled.", 0));
			if (activity.Broadcast && activity.Automatic)
				validationErrors.Add(new ValidationError($"{activity.Title} - Broadcast cannot be used in conjunction with Automatic.", 0));
			// A user attribute counts as set only when the object exists and its Attribute text is
			// non-empty.
			if (activity.Broadcast && activity.UserAttribute != null && !string.IsNullOrEmpty(activity.UserAttribute.Attribute))
				validationErrors.Add(new ValidationError($"{activity.Title} - Broadcast cannot be used in conjunction with User Attribute.", 0));
			if (activity.Broadcast && !string.IsNullOrEmpty(activity.UserName))
				validationErrors.Add(new ValidationError($"{activity.Title} - Broadcast cannot be used in conjunction with User Name.", 0));
			if (!string.IsNullOrEmpty(activity.UserName) && activity.UserAttribute != null && !string.IsNullOrEmpty(activity.UserAttribute.Attribute))
				validationErrors.Add(new ValidationError($"{activity.Title} - User Attribute cannot be used in conjunction with User Name.", 0));

			return validationErrors;
		}
	}
}
