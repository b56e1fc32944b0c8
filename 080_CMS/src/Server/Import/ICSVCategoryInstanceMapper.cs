/*
 * Maps one CSV value to a category string and an instance string, configured through a settable
 * string-to-string Args dictionary.
 */
using System;
using System.Collections.Generic;

namespace CMS.Server.Import
{
  public interface ICSVCategoryInstanceMapper
  {
    Dictionary<String, String> Args { get; set; }
    String GetCategory(String csvData);
    String GetInstance(String csvData);
  }
}
