using System;

using System.Workflow.ComponentModel.Compiler;
using System.Globalization;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// A validator for a <see cref="DocumentPrintActivity"/>.
    /// </summary>
    public class DocumentPrintActivityValidatorV2 : ActivityValidator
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
                // A null manager throws, because base.Validate cannot run without it.
                throw new ArgumentNullException("manager");
            }
            // If the obj is not specified then throw an exception
            if (obj == null)
            {
                // A null object is a caller error and throws rather than being reported.
                throw new ArgumentNullException("obj");
            }

            // Get the Document Print Activity from the Object
            DocumentPrintActivityV2 documentPrintActivity = obj as DocumentPrintActivityV2;
            // If the object is not a Document Print Activity then throw an Exception
            if (documentPrintActivity == null)
            {
                // Only DocumentPrintActivityV2 passes; other types throw before any validation.
                throw new ArgumentException("This validator can only be used by the DocumentImportActivity", "obj");
            }

            // Call the base Validate to prep the base validation errors
            ValidationErrorCollection baseValidationErrors = base.Validate(manager, obj);

            // Check to see if the DocumentPrintActivity is being used in the Root Workflow
            if (documentPrintActivity.Parent != null)
            {
                // Check to see if the Broadcast Property has been set as well as the Automatic Property has been set
                if (documentPrintActivity.Broadcast == true && documentPrintActivity.Automatic == true)
                {
                    // Add the Validation Error to the Collection
                    baseValidationErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, "{0} - Broadcast cannot be used in conjunction with Automatic.", documentPrintActivity.Title), 0));
                }
                // Check to see if the Broadcast Property has been set as well as the User Attribute Property has been set
                if (documentPrintActivity.Broadcast == true && documentPrintActivity.UserAttribute != null && string.IsNullOrEmpty(documentPrintActivity.UserAttribute.Attribute) == false)
                {
                    // Add the Validation Error to the Collection
                    baseValidationErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, "{0} - Broadcast cannot be used in conjunction with User Attribute.", documentPrintActivity.Title), 0));
                }
                // Check to see if the Broadcast Property has been set as well as the User Property has been set
                if (documentPrintActivity.Broadcast == true && string.IsNullOrEmpty(documentPrintActivity.UserName) == false)
                {
                    // Add the Validation Error to the Collection
                    baseValidationErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, "{0} - Broadcast cannot be used in conjunction with User Name.", documentPrintActivity.Title), 0));
                }
                // Check to see if both the User and User Attribute Properties have been set
                if (string.IsNullOrEmpty(documentPrintActivity.UserName) == false && documentPrintActivity.UserAttribute != null && string.IsNullOrEmpty(documentPrintActivity.UserAttribute.Attribute) == false)
                {
                    // Add the Validation Error to the collection
                    baseValidationErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, "{0} - User Attribute cannot be used in conjunction with User Name.", documentPrintActivity.Title), 0));
                }
            }          

            // Return the Validation Errors
            return baseValidationErrors;
        }
    }
}
