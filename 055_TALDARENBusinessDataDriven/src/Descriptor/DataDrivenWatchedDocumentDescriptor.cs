using System;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Exceptions;

namespace CMS.Business.DataDriven.Descriptor
{
    /// <summary>
    /// Concrete Class to provide the watched document methods for the factory method pattern
    /// </summary>
    [Serializable]
    public class DataDrivenWatchedDocumentDescriptor : IDataDrivenModelFacade
    {
        /// <summary>
        /// Implementation of the IDataDrivenModelFacade.MakeModel in support of the factory method pattern
        /// </summary>
        /// <param name="id">of the model returned</param>
        /// <returns>returns a new DataDrivenWatchedDocumentModel object</returns>
        public IDataDrivenModel MakeModel(String id)
        {
            // The facade is attached so the model can route instance creation and validation back
            // here.
            IDataDrivenModel result = new DataDrivenWatchedDocumentModel(id);
            result.ModelFacade = this;
            return result;
        }

        /// <summary>
        /// Implementation of the IDataDrivenModelFacade.MakeInstance in support of the factory method pattern
        /// </summary>
        /// <param name="ddWatchedDocumentModel">The source dd model</param>
        /// <returns>a new WatchedDocumentInfo object when provided a DataDrivenWatchedDocumentModel</returns>
        public IDataDrivenInfo MakeInstance(IDataDrivenModel ddWatchedDocumentModel)
        {
            // A null or wrong-type model gets the exception below instead of a cast failure.
            if (ddWatchedDocumentModel != null && ddWatchedDocumentModel is IDataDrivenWatchedDocumentModel)
            {
                return new WatchedDocumentInfo(ddWatchedDocumentModel as IDataDrivenWatchedDocumentModel);
            }

            throw new CMSException("Cannot create a DocumentLibraryInfo. IDataDrivenWatchedDocumentModel is null or of incorrect type.");
        }

        /// <summary>
        /// Dredge for errors in this ddm
        /// </summary>
        /// <param name="ddModel">the ddDatamodel associated with this descriptor</param>
        /// <returns></returns>
        public bool ValidateModel(IDataDrivenModel ddModel)
        {
            // Validation only requires that the ID role resolves to a real attribute.
            var isValid = true;

            //check the id is in the ddModel
            if (!ValidateRoleIsPresent(DataDrivenModel.ID_ROLE, ddModel))
            {
                isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// Handler for loading the model
        /// </summary>
        /// <param name="ddModel">the ddDatamodel associated with this descriptor</param>
        public bool PostLoadHook(IDataDrivenModel ddModel)
        {
            // There is no post-load work, so the hook always reports success.
            return true;
        }


        /// <summary>
        /// Helper method to validate if the role is present in the model
        /// </summary>
        /// <param name="role"></param>
        /// <param name="ddModel"></param>
        /// <returns></returns>
        private bool ValidateRoleIsPresent(String role, IDataDrivenModel ddModel)
        {
            //the specified role must be defined
            if (String.IsNullOrEmpty(ddModel.AttributeRoles[role]))
            {
                // A missing role is logged and rejected before GetAttributeModel is reached.
                CMSLogger.Logger.Error(role + " attribute role has not been defined for dd model - " + ddModel.ModelName);
                return false;
            }
            //the specified role must refer to a valid attribute model with the model
            else if (ddModel.GetAttributeModel(ddModel.AttributeRoles[role]) == null)
            {
                // The role is defined but points to no attribute in the model, so validation
                // fails.
                CMSLogger.Logger.Error(role + " attribute role does not match to a valid attribute in model - " + ddModel.ModelName);
                return false;
            }
            return true;
        }
    }
}
