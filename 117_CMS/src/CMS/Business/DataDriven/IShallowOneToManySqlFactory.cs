using System.Collections.Concurrent;
using CMS.Business.Util;

namespace CMS.Business.DataDriven
{
  /// <summary>
  /// Extension to the ISqlTypeFactory to allow "one to many" type factories to only retrieve infos based on thie FK
  /// 
  /// The IsSupported method indentifies support.
  /// </summary>
  public interface IShallowOneToManySqlFactory
  {
    /// <summary>
    /// Identifies if this "one to many" type factory can be used to retrieve the info.  
    /// </summary>
    /// <param name="attributeModel">Attribute of type in question</param>
    /// <returns>True if the factory supports retrieving the info through a FK</returns>
    bool IsSupported(IDataDrivenModel model, IDataDrivenAttributeModel attributeModel);

    /// <summary>
    /// Converts the raw sql one-to-many object to a list of info objects
    /// </summary>
    /// <param name="attribute">The attribute to return infos for.  Used to determine fk attribute name.</param>
    /// <param name="fkId">the foreign key (parent) for the child info</param>
    /// <param name="factory">A sql factory to build up the infos</param>
    /// <param name="existing">the IInfos are being extracted from</param>
    OneToManyCollection FromSqlObject(IDataDrivenAttributeModel attribute, int fkId, 
      IOneToManySqlTypeFactory factory, ConcurrentDictionary<int, IInfo> existing);
  }
}
