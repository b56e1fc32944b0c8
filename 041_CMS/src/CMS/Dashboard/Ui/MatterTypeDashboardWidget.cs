/*
 * Firm-category widget, offered to every user; its control builds the matter type pie chart on
 * construction, so Initialise has nothing to do.
 */
using CMS.Business.User;
using System;
using System.Windows.Forms;

namespace CMS.Dashboard.Ui
{
    public class MatterTypeDashboardWidget : IDashboardWidget
    {
        public string Category => DashboardCategories.Firm;

        public string Name => "Matter Types";

        public int Priority => 1;

        [field: NonSerialized]
        public event Action<string, string> CaptionTextChanged;

        /// <summary>
        /// Returns a new chart control on each call.
        /// </summary>
        public Control GetControl()
        {
            return new MatterTypeDashboardWidgetControl();
        }

        public void Initialise()
        {
            //nothing to do
        }

        public bool IsSupported(IUserInfo userInfo) => true;
    }
}
