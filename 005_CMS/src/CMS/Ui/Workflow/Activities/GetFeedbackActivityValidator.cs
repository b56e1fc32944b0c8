using System;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using CMS.Business.Util;

namespace CMS.Ui.Workflow.Activities
{
	/// <summary>
	/// This validator is used to check whether the <see cref="GetFeedbackActivity"/> is valid.
	/// </summary>
	public class GetFeedbackActivityValidator : ActivityValidator
	{
		/// <summary>
		/// Will return an exception if the <see cref="GetFeedbackActivity"/> is invalid.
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

			GetFeedbackActivity activity = obj as GetFeedbackActivity;
			if (activity == null)
			{
				throw new ArgumentException("This validator can only be used by the GetFeedbackActivity", "obj");
			}

			// Base validation runs first, and this validator's checks are added to the same
			// collection.
			ValidationErrorCollection errors = base.Validate(manager, obj);

			// A root activity has no parent and is skipped, so a missing title is reported only
			// once the activity sits inside a workflow.
			if (activity.Parent != null)
			{
				// Feedback Title
				if (string.IsNullOrEmpty(activity.FeedbackTitle))
				{
					// The 0 is the error number given to ValidationError.
					errors.Add(new ValidationError(string.Format("{0} - A Feedback Title must be provided.", activity.Title), 0));
				}
			}
			return errors;
		}
	}
}
