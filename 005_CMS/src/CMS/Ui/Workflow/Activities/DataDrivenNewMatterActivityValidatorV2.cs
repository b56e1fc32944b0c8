/*
 * Checks a new matter activity's settings and returns validation errors. A model must be defined
 * either by the Matter attribute or by Default's matter type name. Broadcast may not be combined
 * with Automatic, a user attribute or a user name, and a user name may not be combined with a user
 * attribute. These errors are appended to those from the base validator.
 */
using PellaTra;
using System;
using System.Workflow.ComponentModel.Compiler;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// The validator for the DataDrivenNewMatterActivityV2
    /// </summary>
    public class DataDrivenNewMatterActivityValidatorV2 : ActivityValidator
  {
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the DataDrivenNewMatterActivityValidatorV2 class
    /// </summary>
    public DataDrivenNewMatterActivityValidatorV2()
    {
    }
    #endregion

    #region Methods

    /// <summary>
    /// This method will validate a matter activity object
    /// </summary>
    /// <param name="manager">The validation manager instance.</param>
    /// <param name="obj">The validation object.</param>
    /// <returns>The Validation error collection.</returns>
    public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
    {
      // Null arguments and objects of another type throw instead of producing validation errors.
      if (manager == null)
      {
        throw new ArgumentNullException("manager");
      }

      if (obj == null)
      {
        throw new ArgumentNullException("obj");
      }

      DataDrivenNewMatterActivityV2 matterActivity = obj as DataDrivenNewMatterActivityV2;
      if (matterActivity == null)
      {
        throw new ArgumentException("This validator can only be used by the DataDrivenNewMatterActivityV2", "obj");
      }

      // The base errors come first; each check below appends independently, so one activity can
      // collect several errors.
      ValidationErrorCollection errors = base.Validate(manager, obj);

      //  check if the default and matter attribute have been set
      if ((matterActivity.Default != null && string.IsNullOrEmpty(matterActivity.Default.MatterTypeName) && (matterActivity.Matter == null || string.IsNullOrEmpty(matterActivity.Matter)))
        || (matterActivity.Default == null && (matterActivity.Matter == null || string.IsNullOrEmpty(matterActivity.Matter))))
      {
        // Fails only when neither model source exists: Matter is null or empty, and Default is
        // either null or has an empty MatterTypeName. For example, Matter empty with Default
        // naming a type passes, while Matter empty with Default null fails.
        errors.Add(new ValidationError(string.Format("{0} - Please define the model to be saved", matterActivity.Title), 0));
      }

      if (matterActivity.Broadcast && matterActivity.Automatic)
      {
        errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", matterActivity.Title), 0));
      }

      // A user attribute counts as set only when it is not null and its Attribute is non-empty.
      if (matterActivity.Broadcast && matterActivity.UserAttribute != null && !string.IsNullOrEmpty(matterActivity.UserAttribute.Attribute))
      {
        errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", matterActivity.Title), 0));
      }

      if (matterActivity.Broadcast && !string.IsNullOrEmpty(matterActivity.UserName))
      {
        errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Name.", matterActivity.Title), 0));
      }

      // User name and user attribute are alternative ways of choosing the user, so both may not be
      // set; each error is prefixed with the activity Title and uses error number 0.
      if (!string.IsNullOrEmpty(matterActivity.UserName) && matterActivity.UserAttribute != null && !string.IsNullOrEmpty(matterActivity.UserAttribute.Attribute))
      {
        errors.Add(new ValidationError(string.Format("{0} - User Attribute cannot be used in conjunction with User Name.", matterActivity.Title), 0));
      }

      return errors;
    }
    #endregion
  }
}
