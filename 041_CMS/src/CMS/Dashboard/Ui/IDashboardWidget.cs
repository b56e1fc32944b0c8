/*
 * Contract for a dashboard widget: supplies name, category, priority and control, reports per-user
 * support, and raises caption changes.
 */
using CMS.Business.User;
using System;
using System.Windows.Forms;

namespace CMS.Dashboard.Ui;

public interface IDashboardWidget
{
    string Name { get; }
    string Category { get; }
    Control GetControl();
    int Priority { get; }
    bool IsSupported(IUserInfo userInfo);
    event Action<string, string> CaptionTextChanged;

    void Initialise();
}
