/*
 * Turns a single CSV value into an entity type string.
 */
using System;

namespace CMS.Server.Import
{
  public interface ICSVEntityTypeConvertor
  {
    String GetEntityType(String csvValue);
  }
}
