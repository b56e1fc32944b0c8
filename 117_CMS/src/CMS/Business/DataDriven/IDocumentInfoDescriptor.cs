/*
 * Describes a document entity, adding two read-only integer ids to the base descriptor.
 */
using System;
using CMS.Business.Security.Shared;

namespace CMS.Business.DataDriven
{
  /// <summary>
  /// Attribute decriptions
  /// </summary>
  public interface IDocumentInfoDescriptor : IDDInfoDescriptor
  {
     int FsId { get; }
     int InfoId { get; }

  }
}
