/*
 * Command whose caption is a single hyphen, serving as a menu divider; running it does nothing.
 */
using System.Windows.Forms;

namespace CMS.Ui.DataDriven.Menu
{
  public class SeperatorCommand : CMS.Ui.ICommand
  {
    public string Icon
    {
      get { return string.Empty; }
    }

    public string Name
    {
      get { return "-"; }
    }

    public string ID
    {
      get { return "Seperator"; }
    }

    public void Execute(params object[] list)
    { }
  }
}
