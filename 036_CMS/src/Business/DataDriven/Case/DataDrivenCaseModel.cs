using System;
using System.Collections;
using System.Collections.Generic;
using CMS.Business.Util;

namespace CMS.Business.DataDriven.Case
{
    /// <summary>
    /// The data driven model of a case (matter): its attributes plus the third party models that
    /// its cases may hold.
    /// </summary>
    [Serializable]
    public class DataDrivenCaseModel : DataDrivenModel, IDataDrivenCaseModel
    {
        /// <summary>
        /// Roles of the attributes that hold the case's fixed fields.
        /// </summary>
        public static readonly string NAME_ROLE = "Name";
        public static readonly string REFERENCE_ROLE = "Reference";
        public static readonly string CASE_DATE_ROLE = "CaseDate";
        public static readonly string CREATED_DATE = KnownDataDrivenAttributeRoles.CREATED_DATE;
        public static readonly string MODIFIED_DATE = KnownDataDrivenAttributeRoles.MODIFIED_DATE;
        public static readonly string PREVIOUS_REFERENCE = "previousreference";

        private List<IDataDrivenThirdPartyModel> thirdPartyModels = new List<IDataDrivenThirdPartyModel>();

        public DataDrivenCaseModel(string id)
            : base(id)
        {
        }

        /// <summary>
        /// The key of a case model by its category and instance, e.g. "Conveyancing:Sale".
        /// </summary>
        public static string CreateMoniker(string category, string instance)
        {
            return category + MONIKER_SEPARATOR + instance;
        }

        public ICollection ThirdPartyModels
        {
            get { return thirdPartyModels; }
        }

        public void AddThirdPartyModel(IDataDrivenThirdPartyModel thirdPartyModel)
        {
            thirdPartyModels.Add(thirdPartyModel);
        }

        public override IDataDrivenInfo MakeInstance(bool setDefaults)
        {
            return new DataDrivenCaseInfo(this, setDefaults);
        }

        public override IDataDrivenInfo MakePreviewInstance()
        {
            return new DataDrivenCaseInfo(this, false, true);
        }
    }

    /// <summary>
    /// The descriptor of models that name none: case models.
    /// </summary>
    [Serializable]
    public class DataDrivenCaseDescriptor : IDataDrivenModelFacade
    {
        public IDataDrivenModel MakeModel(string id)
        {
            IDataDrivenModel ddModel = new DataDrivenCaseModel(id);
            ddModel.ModelFacade = this;
            return ddModel;
        }

        /// <summary>
        /// A case model needs attributes for the ID, Name and Reference roles, which the case
        /// persistence reads.
        /// </summary>
        public bool ValidateModel(IDataDrivenModel ddModel)
        {
            foreach (string role in new string[] { DataDrivenModel.ID_ROLE, DataDrivenCaseModel.NAME_ROLE, DataDrivenCaseModel.REFERENCE_ROLE })
            {
                string attributeName = ddModel.AttributeRoles[role];
                if (string.IsNullOrEmpty(attributeName) || ddModel.GetAttributeModel(attributeName) == null)
                {
                    CMSLogger.Logger.Error(role + " attribute role does not match a valid attribute in model - " + ddModel.ModelName);
                    return false;
                }
            }
            return true;
        }

        public bool PostLoadHook(IDataDrivenModel ddModel)
        {
            return true;
        }
    }
}
