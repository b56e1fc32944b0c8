using System.Collections;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Business.DataDriven
{
  /// <summary>
  /// Provides mechanism for converting sql objects to/from their corresponding .Net clr counterpart
  /// </summary>
  public interface ISqlTypeFactory
  {
    /// <summary>
    /// Initialise the object, Guess what the attribes are for! Set the sqlType attribute in the schema as that tells us which instance type in the typefactory this is !!
    /// </summary>
    /// <param name="initAttributes">List of attributes This Contains "sqlType" that tells us which implementing class to use (is self for self)</param>
    /// <returns>Operation status</returns>
    bool Initialise(Hashtable initAttributes);

    /// <summary>
    /// Generates the create sql string for this datatype
    /// </summary>
    /// <param name="attribute">the attribute to generate a create string for</param>
    /// <returns>a string</returns>
    string ToCreateString(IDataDrivenAttributeModel attribute);

    /// <summary>
    /// Generates the update sql string for this datatype
    /// </summary>
    /// <param name="attribute">the attribute to generate a create string for</param>
    /// <returns>a string</returns>
    string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attribute);

    /// <summary>
    /// Converts the .Net clr attribute value object to a sql parameter
    /// </summary>
    /// <param name="attribute">the attribute</param>
    /// <returns>the sql parameter</returns>
    SqlParameter ToSqlParameter(IDataDrivenAttribute attribute);

    /// <summary>
    /// Converts the raw sql object to a .Net clr counterpart
    /// </summary>
    /// <param name="sqlObject">the sql obejct</param>
    /// <param name="existing">the existing containg ddinfo being created from the object</param>
    /// <returns>the clr counterpart to the sql object</returns>
    object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing);

    /// <summary>
    /// Runs before create; the attribute is passed by ref so the factory can replace it.
    /// </summary>
    bool PreCreateHooks(ref IDataDrivenAttribute attribute, IDataDrivenInfo ddInfo);

    /// <summary>
    /// Runs before the attribute is updated; the bool reports success.
    /// </summary>
    bool PreUpdateHooks(IDataDrivenAttribute attribute, IDataDrivenInfo ddInfo);

    /// <summary>
    /// Runs before the attribute is deleted; the bool reports success.
    /// </summary>
    bool PreDeleteHooks(IDataDrivenAttribute attribute, IDataDrivenInfo ddInfo);
  }
}
