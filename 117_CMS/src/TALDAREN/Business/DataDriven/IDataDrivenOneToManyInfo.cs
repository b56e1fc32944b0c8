using System.Data.SqlClient;
using TALDAREN.Business.Security.Shared;
using TALDAREN.Business.User;
using TALDAREN.Business.Util;

namespace TALDAREN.Business.DataDriven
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
