/*
 * Checks the configuration of a MatterLabelActivity. It adds a missing-label error to the base
 * activity errors, plus one error for each conflicting combination of Broadcast, Automatic, User
 * Attribute and User Name. Unlike the InfoTrackSearch validator it has no Prompt rule.
 */
using System;
using System.Workflow.ComponentModel.Compiler;
using CMS.Business.Workflow;

namespace CMS.Ui.Workflow.Activities
{
	/// <summary>
	/// Validator for <see cref="MatterLabelActivity"/> providing configuration rules.
	/// </summary>
	public class MatterLabelActivityValidator : ActivityValidator
	{
		/// <summary>
		///Method to implement creation specific validation for MatterLabelActivity 
		/// </summary>
		/// <param name="manager"></param>
		/// <param name="obj"></param>
		/// <returns>ValidationErrorCollection</returns>
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			if (manager == null) throw new System.ArgumentNullException("manager");
			if (obj == null) throw new System.ArgumentNullException("obj");

			MatterLabelActivity activity = obj as MatterLabelActivity;

			// Base errors come first, and each rule below is tested on its own so several errors
			// can accumulate.
			ValidationErrorCollection validationErrors = base.Validate(manager, obj);

			if (activity.Labels == null)
				validationErrors.Add(new ValidationError($"{activity.Title} - Need to select a Label.", 0));

			// Broadcast excludes Automatic, a set user attribute and a user name, each reported as
			// its own error.
			if (activity.Broadcast && activity.Automatic)
				validationErrors.Add(new ValidationError($"{activity.Title} - Broadcast cannot be used in conjunction with Automatic.", 0));
			if (activity.Broadcast && activity.UserAttribute != null && !string.IsNullOrEmpty(activity.UserAttribute.Attribute))
				validationErrors.Add(new ValidationError($"{activity.Title} - Broadcast cannot be used in conjunction with User Attribute.", 0));
			if (activity.Broadcast && !string.IsNullOrEmpty(activity.UserName))
				validationErrors.Add(new ValidationError($"{activity.Title} - Broadcast cannot be used in conjunction with User Name.", 0));
			// User Name and User Attribute are mutually exclusive whether or not Broadcast is on.
			if (!string.IsNullOrEmpty(activity.UserName) && activity.UserAttribute != null && !string.IsNullOrEmpty(activity.UserAttribute.Attribute))
				validationErrors.Add(new ValidationError($"{activity.Title} - User Attribute cannot be used in conjunction with User Name.", 0));

			return validationErrors;
		}
	}
}
