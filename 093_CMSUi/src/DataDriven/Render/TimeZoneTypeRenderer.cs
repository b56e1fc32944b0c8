using CMS.Business.DataDriven;
using CMS.Ui.DataDriven.Forms;
using System.Windows.Forms;

namespace CMS.Ui.DataDriven.Render {
  /// <summary>
  /// Time zone selection implementation.
  /// </summary>
  public partial class TimeZoneTypeRenderer {

  }
}
