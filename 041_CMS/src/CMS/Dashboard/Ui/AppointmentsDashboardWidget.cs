/*
 * Describes an "Appointments" widget in the Personal dashboard category with priority 1, offered
 * to every user. GetControl creates a fresh control and keeps it, and Initialise then loads that
 * control's data, so GetControl must run first.
 */
using System;
using CMS.Business.User;
using CMSDashboardUiLibrary;

namespace CMS.Dashboard.Ui
{
  public class AppointmentsDashboardWidget : IDashboardWidget
  {
    private AppointmentsDashboardWidgetControl control = null;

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
        return "Appointments";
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
      control = new AppointmentsDashboardWidgetControl();

      return control;
    }

    [field: NonSerialized()]
    public event Action<string, string> CaptionTextChanged;

    public void Initialise()
    {
      control.LoadData();
    }

    /// <summary>
    /// Returns true whatever user is passed, so the widget is never filtered out.
    /// </summary>
    public bool IsSupported(
      IUserInfo userInfo)
    {
      return true;
    }
  }
}
