/*
 * Handler signature taking a data-driven entity and a list of strings.
 */
using System.Collections.Generic;
using CMS.Business.DataDriven;

namespace CMS.Business.DataDriven
{
  public delegate void SourceObjectEventHandler(IDataDrivenInfo info, List<string> changed);
}
