using CMS.Business.DataDriven.Archive;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using System;

namespace CMS.Business.DataDriven.Descriptor
{
    /// <summary>
    /// Creates and validates the document library dd model and its instances.
    /// </summary>
    [Serializable]
    public class DataDrivenDocumentLibraryDescriptor : IDataDrivenModelFacade
    {
        /// <summary>
        /// Create the dd model
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IDataDrivenModel MakeModel(string id)
        {
            IDataDrivenModel model = new DataDrivenDocumentLibraryModel(id);
            model.ModelFacade = this;

            return model;
        }

        /// <summary>
        /// Create the dd info
        /// </summary>
        /// <param name="ddDocumentLibraryModel"></param>
        /// <returns></returns>
        public IDataDrivenInfo MakeInstance(IDataDrivenModel ddDocumentLibraryModel)
        {
            // Only library models are accepted. Anything else, including null, throws.
            if (ddDocumentLibraryModel == null || !(ddDocumentLibraryModel is IDataDrivenDocumentLibraryModel))
            {
                throw new CMSException("Cannot create a DocumentLibraryInfo. IDataDrivenDocumentLibraryModel is null or of incorrect type.");
            }

            // DocumentLibraryInfo is created with true as its argument. The model passed in is
            // used only for the type check.
            return new DocumentLibraryInfo(true);
        }

        /// <summary>
        /// Validate the dd model
        /// </summary>
        /// <param name="ddModel"></param>
        /// <returns></returns>
        public bool ValidateModel(IDataDrivenModel ddModel)
        {
            bool isValid = true;

            // The model is valid only when its ID role names an existing attribute.
            if (!ValidateRoleIsPresent(DataDrivenModel.ID_ROLE, ddModel))
                isValid = false;

            return isValid;
        }

        /// <summary>
        /// Nothing here.
        /// </summary>
        /// <param name="ddModel"></param>
        /// <returns></returns>
        public bool PostLoadHook(IDataDrivenModel ddModel)
        {
            return true;
        }

        /// <summary>
        /// ValidateRoleIsPresent
        /// Check that the unique id role has been defined for library models.
        /// </summary>
        /// <param name="role"></param>
        /// <param name="ddModel"></param>
        /// <returns></returns>
        private bool ValidateRoleIsPresent(string role, IDataDrivenModel ddModel)
        {
            // A role that is missing or empty in AttributeRoles is logged and fails validation.
            // Lookup behaviour for a role absent from AttributeRoles depends on that collection's
            // indexer.
            if (string.IsNullOrEmpty(ddModel.AttributeRoles[role]))
            {
                CMSLogger.Logger.Error(role + " attribute role has not been defined for dd model - " +
                    ddModel.ModelName);
                return false;
            }
            if (ddModel.GetAttributeModel(ddModel.AttributeRoles[role]) == null)
            {
                CMSLogger.Logger.Error(role + " attribute role does not match to a valid attribute in model - " +
                    ddModel.ModelName);
                return false;
            }

            return true;
        }
    }
}
