/*
 * Describes a "Call Logs" widget in the Personal dashboard category with priority 1, offered to
 * every user. GetControl passes the widget itself into the new control, so the control can report
 * caption text back through CaptionChanged. Initialise loads data into the control that GetControl
 * stored, so the calls must come in that order.
 */
using System;
using CMS.Business.User;
using CMSDashboardUiLibrary;

namespace CMS.Dashboard.Ui
{
  public class CallLogDashboardWidget : IDashboardWidget
  {
    private CallLogDashboardWidgetControl control = null;

    public string Category
    {
      get
      {
        return DashboardCategories.Personal;
      }
    }

    public string Name
    {
      get
      {
        return "Call Logs";
      }
    }

    public int Priority
    {
      get
      {
        return 1;
      }
    }

    public System.Windows.Forms.Control GetControl()
    {
      control = new CallLogDashboardWidgetControl(this);
      
      return control;
    }

    

    public bool IsSupported(
      IUserInfo userInfo)
    {
      return true;
    }


    [field: NonSerialized()]
    public event Action<string, string> CaptionTextChanged;

    /// <summary>
    /// Raises CaptionTextChanged with the widget Name as the first argument and the control's
    /// caption text as the second, so listeners can tell which widget the text belongs to.
    /// </summary>
    public void CaptionChanged(string caption)
    {
      CaptionTextChanged(this.Name, caption);
    }

    public void Initialise()
    {
      control.LoadData();
    }
  }
}
