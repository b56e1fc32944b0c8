/*
 * Adds a closed flag, reference text and a client id to the base descriptor.
 */
using System;

namespace CMS.Business.DataDriven
{
  /// <summary>
  /// Attribute descriptions
  /// </summary>
  public interface ICaseInfoDescriptor : IDDInfoDescriptor
  {
    bool Closed { get; set; }
    string Reference { get; set; }
    int ClientId { get; set; }
  }
}
