/*
 * Checks a WhileActivity during workflow validation. After rejecting null arguments and any object
 * that is not a WhileActivity, it runs the base composite validation and then appends one error
 * for each missing setting: attribute, comparison or value. Each error is prefixed with the
 * activity's Title. These checks run only when the activity has a parent.
 */
using System;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;

namespace CMS.Ui.Workflow.Activities
{
	#region WhileActivityValidator

	/// <summary>
	/// Ensures that a While activity has an attribute, a comparison and a value.
	/// </summary>
	internal sealed class WhileActivityValidator : CompositeActivityValidator
	{

		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			if (manager == null)
				throw new ArgumentNullException("manager");

			if (obj == null)
				throw new ArgumentNullException("obj");

			WhileActivity whileActivity = obj as WhileActivity;
			// Casting with as means any other activity type raises an ArgumentException rather
			// than being validated.
			if (whileActivity == null)
				throw new ArgumentException("This validator can only be used by a WhileActivity, obj");

			// Base errors come first, and the While-specific errors are appended to the same
			// collection.
			ValidationErrorCollection validationErrors = base.Validate(manager, obj);

			// A While with no parent skips these checks and reports only the base errors.
			if (whileActivity.Parent != null)
			{
				// A null Attribute object and an Attribute whose inner Attribute string is null or
				// empty both count as missing.
				if (whileActivity.Attribute == null || string.IsNullOrEmpty(whileActivity.Attribute.Attribute))
				{
					validationErrors.Add(new ValidationError(string.Format("{0} - A While must contain an attribute in order to evaluate the documents over which to loop.", whileActivity.Title), 0));
				}
				if (whileActivity.Comparison == null)
				{
                    validationErrors.Add(new ValidationError(string.Format("{0} - A While must contain a comparsion in order to evaluate the documents over which to loop.", whileActivity.Title), 0));
                }
				if (string.IsNullOrEmpty(whileActivity.Value))
				{
                    validationErrors.Add(new ValidationError(string.Format("{0} - A While must contain a value in order to evaluate the documents over which to loop.", whileActivity.Title), 0));
                }
			}
			
			return validationErrors;
		} // Validate
	} // WhileActivityValidator

	#endregion
}
