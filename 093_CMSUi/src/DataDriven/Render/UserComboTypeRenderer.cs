/*
 * Completes the user combo renderer's partial class and derives a second renderer that keeps every
 * inherited behaviour.
 */
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Forms;
using log4net;
using System.Windows.Forms;
using CMS.Business.User;
using CMS.Ui.User;
using CMS.Ui.Util;

namespace CMS.Ui.DataDriven.Render {
  /// <summary>
  /// User selection combo box implementation.
  /// </summary>
  public partial class UserComboTypeRenderer {

  }

  /// <summary>
  /// Adds no members, so it selects, validates and notifies exactly as its base.
  /// </summary>
  public class UserTypeRenderer : UserComboTypeRenderer {

    public UserTypeRenderer() : base() { }
  }
}
