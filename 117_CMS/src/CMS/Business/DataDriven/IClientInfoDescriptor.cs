/*
 * Adds reference, closed flag and a settable Guid to the base descriptor; EntityId is get-only.
 */
using System;
using CMS.Business.Security.Shared;

namespace CMS.Business.DataDriven
{
  /// <summary>
  /// Attribute descriptions
  /// </summary>
  public interface IClientInfoDescriptor : IDDInfoDescriptor
  {
    string Reference { get; set; }
    bool Closed { get; set; }
    int EntityId { get; }
    Guid UniqueId { get; set;  }
  }
}
