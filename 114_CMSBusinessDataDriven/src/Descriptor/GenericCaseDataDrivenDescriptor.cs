/*
 * Facade that builds generic-case models, creates their infos and checks a loaded model. MakeModel
 * ties each new DataDrivenGenericCaseModel back to this facade, and MakeInstance accepts only
 * models implementing IGenericCaseDataDrivenModel. ValidateModel requires that the ID role names
 * an attribute present in the model, and PostLoadHook adds no step after loading.
 */
using System;

using CMS.Business.DataDriven.Descriptor;
using CMS.Business.Util;
using CMS.Business.Exceptions;

namespace CMS.Business.DataDriven.Descriptor
{
    [Serializable()]
    public class GenericCaseDataDrivenDescriptor : IDataDrivenModelFacade
    {
        #region IDataDrivenModelFacade

        public IDataDrivenModel MakeModel(string id)
        {
            // The facade is attached before the model is returned, so callers receive a model
            // already linked to this descriptor.
            IDataDrivenModel model = new DataDrivenGenericCaseModel(id);
            model.ModelFacade = this;
            return model;
        }

        public IDataDrivenInfo MakeInstance(IDataDrivenModel model)
        {
            // Null, and models of any other type, are rejected with a CMSException instead of
            // producing an info that has no attribute models.
            if (model == null || !(model is IGenericCaseDataDrivenModel))
            {
                throw new CMSException("Cannot create a GenericCase. IDataDrivenLeadModel is null or of incorrect type.");
            }
            IGenericCaseDataDrivenModel ddModel = model as IGenericCaseDataDrivenModel;
            return new GenericCaseDataDrivenInfo(ddModel);
        }

        /// <summary>
        /// Only the ID role is checked, and any failure has already been logged by
        /// ValidateRoleIsPresent.
        /// </summary>
        public bool ValidateModel(IDataDrivenModel ddModel)
        {
            bool isValid = true;

            if( !ValidateRoleIsPresent(DataDrivenModel.ID_ROLE, ddModel) )
            {
                isValid = false;
            }
            
            return isValid;
        }

        public bool PostLoadHook(IDataDrivenModel ddModel)
        {
            return true;
        }

        /// <summary>
        /// Both checks must pass. For example, if the ID role maps to "CaseNo" but the model has no
        /// attribute named "CaseNo", the second check logs an error and returns false.
        /// </summary>
        private bool ValidateRoleIsPresent(string role, IDataDrivenModel ddModel)
        {
            // validate that the role has an attribute name value, and then that name matches
            // to an attribute in the model
            if (String.IsNullOrEmpty(ddModel.AttributeRoles[role]))
            {
                CMSLogger.Logger.Error(role + " attribute role has not been defined for dd model - " + ddModel.ModelName);
                return false;
            }
            if (ddModel.GetAttributeModel(ddModel.AttributeRoles[role]) == null)
            {
                CMSLogger.Logger.Error(role + " attribute role does not match to a valid attribute in model - " + ddModel.ModelName);
                return false;
            }

            return true;
        }


        #endregion

    }
}
