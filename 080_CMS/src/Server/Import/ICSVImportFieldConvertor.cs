/*
 * Converts one CSV field string into an object whose type the implementation chooses. It is
 * configured through a string Args dictionary that callers can read or replace.
 */
using System.Collections.Generic;

using CMS.Business.DataDriven;
using CMS.Business.Relations;
using CMS.Data;
using CMS.Data.Relations;
using CMS.Business.DataDriven.Case;
using CMS.Business;
using CMS.Business.Client;

namespace CMS.Server.Import
{
  public interface ICSVImportFieldConvertor
  {
    Dictionary<string, string> Args { get; set; }
 
  
    object ConvertField(string strValue);
  }

}
