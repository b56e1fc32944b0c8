using System;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using CMS.Business.Util;

namespace CMS.Ui.Workflow.Activities
{
	/// <summary>
	/// This validator is used to check whether the <see cref="_GetFeedbackActivity"/> is valid.
	/// </summary>
	public class _GetFeedbackActivityValidator : ActivityValidator
	{
		/// <summary>
		/// Will return an exception if the <see cref="_GetFeedbackActivity"/> is invalid.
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

			_GetFeedbackActivity activity = obj as _GetFeedbackActivity;
			if (activity == null)
			{
				throw new ArgumentException("This validator can only be used by the _GetFeedbackActivity", "obj");
			}

			// Only the base checks apply, and there are no extra rules because the title is set by
			// the parent activity.
			ValidationErrorCollection errors = base.Validate(manager, obj);

			return errors;
		}
	}
}
