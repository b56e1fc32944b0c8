using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
  /// <summary> Provides characteristics of a entity          
  ///</summary>
  public interface IDataDrivenEntityInfoDescriptor: IDDInfoDescriptor
  {
    /// <summary>
    /// The descriptors for this contact
    /// </summary>
    List<IDataDrivenEntityDescriptorAttribute> Attributes { get; set; }

    /// <summary>
    /// Looks up a descriptor attribute by its name.
    /// </summary>
    IDataDrivenEntityDescriptorAttribute GetAttribute(string name);

    /// <summary>
    /// Display properties keyed by name.
    /// </summary>
    System.Collections.Generic.Dictionary<string, string> DisplayProperties { get; }
  }
}
