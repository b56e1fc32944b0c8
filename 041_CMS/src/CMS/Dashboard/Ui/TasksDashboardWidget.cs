/*
 * Tasks widget in the personal category, supported for every user, that builds its control on
 * request and relays caption updates under its name.
 */
using System;
using System.Windows.Forms;
using CMS.Business; 
using CMS.Business.User; 
using CMSDashboardUiLibrary; 



namespace CMS.Dashboard.Ui;

public class TasksDashboardWidget : IDashboardWidget
{
    public string Category => DashboardCategories.Personal;
    public string Name => "Tasks";
    public int Priority { get { return 1; } }
    TasksDashboardWidgetControl control = null;
    

    [field: NonSerialized]
    public event Action<string, string> CaptionTextChanged;

    public System.Windows.Forms.Control GetControl()
    {         
         control= new TasksDashboardWidgetControl(this);
         return control;
    }
    /// <summary>
    /// Call GetControl first: control stays null until then, and each GetControl call replaces it,
    /// so only the latest control loads data.
    /// </summary>
    public void Initialise()
    {
      control.LoadData();
    }
    public bool IsSupported(IUserInfo userInfo)
    {
     return true;
    }
  

    public void CaptionChanged(string caption)
    {
        CaptionTextChanged(Name, caption);
    }
  
}
