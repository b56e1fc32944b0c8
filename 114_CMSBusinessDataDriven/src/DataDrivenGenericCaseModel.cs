/*
 * Data-driven model for generic cases. It is built from an id through the base model, and
 * MakeInstance passes the model itself to GenericCaseDataDrivenInfo, always with defaults set to
 * true.
 */
using System;

using log4net;

using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Exceptions;
using CMS.Business.DataDriven.Case;

namespace CMS.Business.DataDriven
{
    [Serializable()]
    public class DataDrivenGenericCaseModel : DataDrivenModel, IGenericCaseDataDrivenModel
    {
        #region Construction

        public DataDrivenGenericCaseModel(string id) : base(id)
        { }

        #endregion

        #region IDataDrivenModel Methods
        public override IDataDrivenInfo MakeInstance(bool setDefaults = false)
        {
            return new GenericCaseDataDrivenInfo(this,true);
        }

        #endregion
    }
}
