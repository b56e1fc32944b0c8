/*
 * Supplies the case AML data-driven model. The descriptor builds a DataDrivenCaseAMLModel for an
 * id and links that model back to itself, and the model then creates CaseAMLInfo instances. The
 * descriptor's post-load hook and validation both return true for every model.
 */
using System;
using CMS.Business.DataDriven;

namespace CMS.DueDiligence.Shared.DataTypes
{
    [Serializable]
    public class DataDrivenCaseAMLInfoDescriptor : IDataDrivenModelFacade
    {
        public IDataDrivenModel MakeModel(string id)
        {
            IDataDrivenModel ddmodel = new DataDrivenCaseAMLModel(id);
            ddmodel.ModelFacade = this;
            return ddmodel;
        }
        public bool PostLoadHook(IDataDrivenModel ddModel)
        {
            return true;
        }

        public bool ValidateModel(IDataDrivenModel ddModel)
        {
            return true;
        }
    }

    [Serializable]
    public class DataDrivenCaseAMLModel : DataDrivenModel, IDataDrivenCaseAMLModel
    {
        public DataDrivenCaseAMLModel(string id) : base(id)
        {
        }

        public override IDataDrivenInfo MakeInstance(bool setDefaults)
        {
            // The setDefaults flag is passed straight on to the new CaseAMLInfo.
            return new CaseAMLInfo(this, setDefaults);
        }
    }

}
