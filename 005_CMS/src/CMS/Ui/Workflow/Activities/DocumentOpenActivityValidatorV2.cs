using System;

using System.Workflow.ComponentModel.Compiler;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// A validator for a <see cref="DocumentOpenActivity"/>.
    /// </summary>
    public class DocumentOpenActivityValidatorV2 : ActivityValidator
    {
        /// <summary>
        /// Validates the specified object - enforces that a user must be associated with either a static user name or user attribute
        /// </summary>
        /// <param name="manager">Validation Manager.</param>
        /// <param name="obj">Object that should be Validated.</param>
        /// <returns>A collection of Validation Errors.</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // If the manager is not specified then throw an exception
            if (manager == null)
            {
                // A null manager is thrown, not reported, because base.Validate needs it.
                throw new ArgumentNullException("manager");
            }
            // If the obj is not specified then throw an exception
            if (obj == null)
            {
                // A null object is a caller error and throws instead of producing a validation
                // error.
                throw new ArgumentNullException("obj");
            }

            // Get the Document Open Activity from the Object
            DocumentOpenActivityV2 documentOpenActivity = obj as DocumentOpenActivityV2;
            // If the object is not a Document Open Activity then throw an Exception
            if (documentOpenActivity == null)
            {
                // Only DocumentOpenActivityV2 is accepted; other types throw before any validation
                // runs.
                throw new ArgumentException("This validator can only be used by the DocumentOpenActivity", "obj");
            }

            // Call the base Validate to prep the base validation errors
            ValidationErrorCollection baseValidationErrors = base.Validate(manager, obj);

            // Check to see if the DocumentOpenActivity is being used in the Root Workflow
            if (documentOpenActivity.Parent != null)
            {
                // Check to see if we are configured to enforce a strict user check
                if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.workflow.strict.user", false))
                {
                	// Check to see if the user is empty
                	if (string.IsNullOrEmpty(documentOpenActivity.User))
                	{
                    	// add a validation error to the collection
                    	baseValidationErrors.Add(new ValidationError(string.Format("{0} - A Document Open Activity must be associated with a user to perform the Open.", documentOpenActivity.Title), 0));
                	}
                }

                // Check to see if the Broadcast Property has been set as well as the Automatic Property has been set
                if (documentOpenActivity.Broadcast==true && documentOpenActivity.Automatic==true)
                {
                    // Add the Validation Error to the Collection
                    baseValidationErrors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with Automatic.",documentOpenActivity.Title),0));
                }
                // Check to see if the Broadcast Property has been set as well as the User Attribute Property has been set
                if (documentOpenActivity.Broadcast==true && documentOpenActivity.UserAttribute!=null && !string.IsNullOrEmpty(documentOpenActivity.UserAttribute.Attribute))
                {
                    // Add the Validation Error to the Collection
                    baseValidationErrors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.",documentOpenActivity.Title),0));
                }
                // Check to see if the Broadcast Property has been set as well as the User Property has been set
                if (documentOpenActivity.Broadcast==true && !string.IsNullOrEmpty(documentOpenActivity.UserName))
                {
                    // Add the Validation Error to the Collection
                    baseValidationErrors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Name.",documentOpenActivity.Title),0));
                }
                // Check to see if both the User and User Attribute Properties have been set
                if (!string.IsNullOrEmpty(documentOpenActivity.UserName) && documentOpenActivity.UserAttribute!=null && !string.IsNullOrEmpty(documentOpenActivity.UserAttribute.Attribute))
                {
                    // Add the Validation Error to the collection
                    baseValidationErrors.Add(new ValidationError(string.Format("{0} - User Attribute cannot be used in conjunction with User Name.",documentOpenActivity.Title),0));
                }
            }

            // Return the Validation Errors
            return baseValidationErrors;
        }
    }
}
