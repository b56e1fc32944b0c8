using System;

namespace CMS.Business.DataDriven.Descriptor
{
    /// <summary>
    /// The descriptor of generic one to many models: their instances are GenericOneToManyInfo
    /// rows that point at their parent by a foreign key.
    /// </summary>
    [Serializable]
    public class GenericOneToManyDataDrivenDescriptor : IDataDrivenModelFacade
    {
        public IDataDrivenModel MakeModel(string id)
        {
            IDataDrivenModel ddModel = new DataDrivenGenericOneToManyModel(id);
            ddModel.ModelFacade = this;
            return ddModel;
        }

        /// <summary>
        /// A one to many model needs an attribute in the ID role.
        /// </summary>
        public bool ValidateModel(IDataDrivenModel ddModel)
        {
            string attributeName = ddModel.AttributeRoles[DataDrivenModel.ID_ROLE];
            return !string.IsNullOrEmpty(attributeName) && ddModel.GetAttributeModel(attributeName) != null;
        }

        public bool PostLoadHook(IDataDrivenModel ddModel)
        {
            return true;
        }
    }
}
