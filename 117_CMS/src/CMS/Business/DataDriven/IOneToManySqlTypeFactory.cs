using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Provides mechanism for converting one to many sql objects to/from their corresponding .Net clr counterpart
    /// </summary>
    public interface IOneToManySqlTypeFactory
    {

        /// <summary>
        /// Gets a list of all Primary Keys from the Model with the given Foreign Key Id
        /// </summary>
        /// <param name="model">Model to find PKs in</param>
        /// <param name="fkId">Foreign Key Id to match</param>
        /// <returns>List of matching PKs</returns>
        List<int> PrimaryKeysFromFkId(string model, int fkId);

        /// <summary>
        /// Converts the .Net clr attribute value object to a sql parameter
        /// </summary>
        /// <param name="model">the name of the model of the parent</param>
        /// <param name="parentInfo">the parent info class</param>
        /// <param name="attribute">the attribute</param>
        /// <returns>the sql parameter</returns>
        SqlParameter ToSqlParameter(string model, IDataDrivenInfo parentInfo, IDataDrivenAttribute attribute);

        /// <summary>
        /// Converts the raw sql one-to-many object to a list of info objects
        /// </summary>
        /// <param name="model">the name of the model of the parent</param>
        /// <param name="existing">the IInfos are being extracted from</param>
        /// <param name="fkId">the foreign key (parent) for the child info</param>
        /// <returns>a list of infos</returns>
        OneToManyCollection FromSqlObject(string model, ConcurrentDictionary<int, IInfo> existing, int fkId);
    }
}
