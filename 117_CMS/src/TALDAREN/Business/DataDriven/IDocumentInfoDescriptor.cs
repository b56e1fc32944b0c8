using System;
using TALDAREN.Business.Security.Shared;

namespace TALDAREN.Business.DataDriven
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
