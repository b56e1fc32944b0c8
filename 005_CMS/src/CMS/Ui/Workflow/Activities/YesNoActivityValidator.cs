using System;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;

namespace CMS.Ui.Workflow.Activities
{
	#region YesNoActivityValidator

	/// <summary>
	/// Ensures that a YesNoBranchActivity contains a question and at most 2 branch options.
	/// </summary>
	public class YesNoActivityValidator : CompositeActivityValidator
	{
		///<see href="System.Workflow.ComponentModel.Compiler.CompositeActivityValidator" />
		#region Public

		/// <summary>
		/// Validate the child activities within the composite activity.
		/// Only the YesNoBranchActivity composite activity can make use of this class.
		/// </summary>
		/// <param name="manager"></param>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			if (manager == null)
				throw new ArgumentNullException("manager");

			if (obj == null)
				throw new ArgumentNullException("obj");

			YesNoBranchActivity yesNoBranchActivity = obj as YesNoBranchActivity;
			if (yesNoBranchActivity == null)
				throw new ArgumentException("This validator can only be used by the YesNoBranchActivity", "obj");

			ValidationErrorCollection validationErrors = base.Validate(manager, obj);

			// Only a Yes/No branch with a parent is checked; a root-level one passes without these
			// errors.
			if (yesNoBranchActivity.Parent != null)
			{
				// Zero branches also trips this check, so the valid range is 1 to 2.
				if (yesNoBranchActivity.Activities.Count == 0 || yesNoBranchActivity.Activities.Count > 2)
				{
					validationErrors.Add(new ValidationError(string.Format("{0} - A Yes No Branch may contain at most 2 branch options.", yesNoBranchActivity.Title), 0));
				}
				// A null or empty Question is rejected, because execution appends "?" to it and
				// sends it to the user.
				if (string.IsNullOrEmpty(yesNoBranchActivity.Question))
				{
					validationErrors.Add(new ValidationError(string.Format("{0} - A Yes No Branch must contain a question to allow the user to determine the action to be taken.", yesNoBranchActivity.Title), 0));
				}
			}
			
			return validationErrors;
		} // Validate

		#endregion
	} // YesNoActivityValidator

	#endregion
}
