/*
 * Adds folder and category ids plus a company name to the base descriptor.
 */
using System;
using CMS.Business.Security.Shared;

namespace CMS.Business.DataDriven
{
  /// <summary>
  /// Attribute decriptions
  /// </summary>
  public interface IContactInfoDescriptor : IDDInfoDescriptor
  {
    int FolderId { get; set; }
    int CategoryId { get; set; }
    string CompanyName { get; set; }
  }
}
