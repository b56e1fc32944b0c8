using System;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Exceptions;

namespace CMS.Business.DataDriven.Descriptor
{
    /// <summary>
    /// Concrete Class to provide the attribute monitor methods for the factory method pattern
    /// </summary>
    [Serializable]
    public class DataDrivenAttributeMonitorDescriptor : IDataDrivenModelFacade
    {
        /// <summary>
        /// Implementation of the IDataDrivenModelFacade.MakeModel in support of the factory method pattern
        /// </summary>
        /// <param name="id">of the model returned</param>
        /// <returns>returns a new DataDrivenAttributeMonitorModel object</returns>
        public IDataDrivenModel MakeModel(String id)
        {
            // The facade is attached to the new model so later calls on it come back to this
            // descriptor.
            IDataDrivenModel result = new DataDrivenAttributeMonitorModel(id);
            result.ModelFacade = this;
            return result;
        }

        /// <summary>
        /// Implementation of the IDataDrivenModelFacade.MakeInstance in support of the factory method pattern
        /// </summary>
        /// <param name="ddAttributeMonitorModel">The source dd model</param>
        /// <returns>a new AttributeMonitorInfo object when provided a DataDrivenAttributeMonitorModel</returns>
        public IDataDrivenInfo MakeInstance(IDataDrivenModel ddAttributeMonitorModel)
        {
            // The null test is redundant with "is" but states the precondition; anything else
            // falls through to the exception.
            if (ddAttributeMonitorModel != null && ddAttributeMonitorModel is IDataDrivenAttributeMonitorModel)
            {
                return new AttributeMonitorInfo(ddAttributeMonitorModel as IDataDrivenAttributeMonitorModel);
            }

            throw new CMSException("Cannot create a DocumentLibraryInfo. IDataDrivenAttributeMonitorModel is null or of incorrect type.");
        }

        /// <summary>
        /// Dredge for errors in this ddm
        /// </summary>
        /// <param name="ddModel">the ddDatamodel associated with this descriptor</param>
        /// <returns></returns>
        public bool ValidateModel(IDataDrivenModel ddModel)
        {
            // Only the ID role is checked, and each failure is logged by the helper before the
            // result is returned.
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
            // Nothing extra is needed after loading, so loading always goes on.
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
                // An undefined or empty role is logged and fails validation before any attribute
                // lookup is tried.
                CMSLogger.Logger.Error(role + " attribute role has not been defined for dd model - " + ddModel.ModelName);
                return false;
            }
            //the specified role must refer to a valid attribute model with the model
            else if (ddModel.GetAttributeModel(ddModel.AttributeRoles[role]) == null)
            {
                // A role that names an attribute missing from the model also fails validation.
                CMSLogger.Logger.Error(role + " attribute role does not match to a valid attribute in model - " + ddModel.ModelName);
                return false;
            }
            return true;
        }
    }
}
