/*
 * Personal-category dashboard widget, offered to every user, that shows a hyperlinks control
 * holding a reference back to this widget.
 */
using CMS.Business.User;
using CMSDashboardUiLibrary;
using System;
using System.Windows.Forms;

namespace CMS.Dashboard.Ui
{
    public class HyperlinksDashboardWidget : IDashboardWidget
    {
        public string Category => DashboardCategories.Personal;

        public string Name => "Hyperlinks";

        public int Priority => 1;

        [field: NonSerialized]
        public event Action<string, string> CaptionTextChanged;

        private HyperlinksDashboardWidgetControl control = null;
        public Control GetControl()
        {
            control = new HyperlinksDashboardWidgetControl(this);

            return control;
        }

        /// <summary>
        /// Loads data into the control from the latest GetControl call, so GetControl must come
        /// first, as OnTabPageChanged ensures.
        /// </summary>
        public void Initialise()
        {
            control.LoadData();
        }

        public bool IsSupported(IUserInfo userInfo) => true;

        public void CaptionChanged(String caption)
        {
            this.CaptionTextChanged.Invoke(this.Name, caption);
        }
    }
}
