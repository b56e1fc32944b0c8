/*
 * Case descriptor that also carries attribute values; the property keeps the spelling Attrbiutes.
 */
using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
  /// <summary>
  /// ICaseSummaryInfoDescriptor description
  /// </summary>
  public interface ICaseSummaryInfoDescriptor : ICaseInfoDescriptor, IDDInfoDescriptor
  {
    List<IDataDrivenAttribute> Attrbiutes { get; set; }
  }
}
