using System;
using CMS.Business.DataDriven.Descriptor;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Defines a one to many relationship for entities defined in co_config.x_datadrivenentity.
    /// </summary>
    [Serializable]
    public class DataDrivenEntityDescriptor : GenericOneToManyDataDrivenDescriptor
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DataDrivenEntityDescriptor()
        {
        }
    }
}
