/*
 * Contract for dashboard widget plugins, plus the category names that group them.
 */
using System;
using CMS.Business.User;
using System.Windows.Forms;
namespace CMS.Dashboard.Ui
{
    public interface IDashboardWidget
    {
        string Category { get; }

        string Name { get; }

        int Priority { get; }

        /// <summary>
        /// Raised with the widget name and new caption; the dashboard matches the name against
        /// document tags.
        /// </summary>
        event Action<string, string> CaptionTextChanged;

        Control GetControl();

        void Initialise();

        bool IsSupported(IUserInfo userInfo);
    }

    public static class DashboardCategories
    {
        public static readonly string Personal = "Personal";
        public static readonly string Firm = "Firm";
    }
}
