using System.Data.SqlClient;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Business.DataDriven
{
  /// <summary> Provides the entity description for one-to-many entities          
  ///</summary>
    public interface IDataDrivenOneToManyInfo : IDataDrivenEntityInfo
    {
        /// <summary>
        /// The foreign key that module parent information row
        /// </summary>
        int FKID { get; set; }

    }
}
