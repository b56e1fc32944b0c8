/*
 * Personal-category dashboard widget, offered to every user, that shows a reports form as its
 * control.
 */
using CMS.Business.User;
using CMS.Ui.Reports.Forms;
using System;
using System.Windows.Forms;

namespace CMS.Dashboard.Ui
{
    public class GeneralReportsDashboardWidget : IDashboardWidget
    {
        public string Category => DashboardCategories.Personal;

        public string Name => "General Reports";

        public int Priority => 1;

        [field: NonSerialized]
        public event Action<string, string> CaptionTextChanged;

        private ReportsForm control = null;

        /// <summary>
        /// Each call builds a new form and replaces the stored reference.
        /// </summary>
        public Control GetControl()
        {
            control = new ReportsForm();

            return control;
        }

        public void Initialise()
        {
            // Nothing to load initially
        }

        public bool IsSupported(IUserInfo userInfo) => true;

        /// <summary>
        /// Raises CaptionTextChanged with this widget's Name, which the dashboard matches against
        /// document tags.
        /// </summary>
        public void CaptionChanged(String caption)
        {
            this.CaptionTextChanged.Invoke(this.Name, caption);
        }
    }
}
