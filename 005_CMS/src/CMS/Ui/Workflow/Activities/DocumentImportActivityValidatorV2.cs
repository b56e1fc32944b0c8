using System;

using System.Workflow.ComponentModel.Compiler;
using System.Globalization;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// A validator for a <see cref="DocumentImportActivity"/>.
    /// </summary>
    public class DocumentImportActivityValidatorV2 : ActivityValidator
    {
        /// <summary>
        /// Validates the specified object.
        /// </summary>
        /// <param name="manager">Validation Manager.</param>
        /// <param name="obj">Object that should be Validated.</param>
        /// <returns>A collection of Validation Errors.</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // If the manager is not specified then throw an exception
            if (manager == null)
            {
                // Validation fails fast on a missing manager rather than reporting a validation
                // error, because base.Validate below would have nothing to work with.
                throw new ArgumentNullException("manager");
            }
            // If the obj is not specified then throw an exception
            if (obj == null)
            {
                // A null object is a caller error and is thrown, not collected, so the designer
                // never sees an error list for it.
                throw new ArgumentNullException("obj");
            }

            // Get the Document Import Activity from the Object
            DocumentImportActivityV2 documentImportActivity = obj as DocumentImportActivityV2;
            // If the object is not a Document Import Activity then throw an Exception
            if (documentImportActivity == null)
            {
                // Only DocumentImportActivityV2 instances pass; any other type throws before base
                // validation runs, so no partial error list is returned.
                throw new ArgumentException("This validator can only be used by the DocumentImportActivity", "obj");
            }

            // Call the base Validate to prep the base validation errors
            ValidationErrorCollection baseValidationErrors = base.Validate(manager, obj);

            // Check to see if the DocumentImportActivity is being used in the Root Workflow
            if (documentImportActivity.Parent != null)
            {
                // Check to see if the Broadcast Property has been set as well as the Automatic Property has been set
                if (documentImportActivity.Broadcast == true && documentImportActivity.Automatic == true)
                {
                    // Add the Validation Error to the Collection
                    baseValidationErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, "{0} - Broadcast cannot be used in conjunction with Automatic.", documentImportActivity.Title), 0));
                }
                // Check to see if the Broadcast Property has been set as well as the User Attribute Property has been set
                if (documentImportActivity.Broadcast == true && documentImportActivity.UserAttribute != null && string.IsNullOrEmpty(documentImportActivity.UserAttribute.Attribute) == false)
                {
                    // Add the Validation Error to the Collection
                    baseValidationErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, "{0} - Broadcast cannot be used in conjunction with User Attribute.", documentImportActivity.Title), 0));
                }
                // Check to see if the Broadcast Property has been set as well as the User Property has been set
                if (documentImportActivity.Broadcast == true && string.IsNullOrEmpty(documentImportActivity.UserName) == false)
                {
                    // Add the Validation Error to the Collection
                    baseValidationErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, "{0} - Broadcast cannot be used in conjunction with User Name.", documentImportActivity.Title), 0));
                }
                // Check to see if both the User and User Attribute Properties have been set
                if (string.IsNullOrEmpty(documentImportActivity.UserName) == false && documentImportActivity.UserAttribute != null && string.IsNullOrEmpty(documentImportActivity.UserAttribute.Attribute) == false)
                {
                    // Add the Validation Error to the collection
                    baseValidationErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, "{0} - User Attribute cannot be used in conjunction with User Name.", documentImportActivity.Title), 0));
                }
            }

            // Return the Validation Errors
            return baseValidationErrors;
        }
    }
}
