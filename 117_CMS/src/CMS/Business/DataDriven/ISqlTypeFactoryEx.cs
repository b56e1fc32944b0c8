/*
 * Maps a string to an audit Type and to a default value.
 */
using System;

namespace CMS.Business.DataDriven
{
  public interface ISqlTypeFactoryEx
  {
    Type ToAuditType(String value);
    object ToDefaultValue(String value);
  }
}
