using System.Collections.Generic;
using TALDAREN.Business.DataDriven;

namespace TALDAREN.Business.DataDriven
{
  /// <summary>
  /// Raised when an info changes; changed lists the names of the changed attributes.
  /// </summary>
  public delegate void SourceObjectEventHandler(IDataDrivenInfo info, List<string> changed);
}
