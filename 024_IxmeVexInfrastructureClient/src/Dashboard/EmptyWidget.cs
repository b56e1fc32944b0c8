using System.Windows.Forms;
using IxmeVex.Infrastructure.Client.Interface.Dashboard;

namespace IxmeVex.Infrastructure.Client.Dashboard
{
    /// <summary>Stands in a layout for a widget the user may not see: it shows nothing and keeps the widget's place and settings.</summary>
    public class EmptyWidget : UserControl, IDashboardWidget
    {
        private string config;

        public IDashboardDataProvider DataProvider { get; set; }

        public IDashboardModule ParentModule { get; set; }

        public string Id { get; set; }

        public string WidgetId { get; set; }

        public bool IsLoading { get; set; }

        public string Caption { get; set; }

        public void SetData(object data)
        {
        }

        public string GetConfig()
        {
            return config;
        }

        public void SetConfig(string config)
        {
            this.config = config;
        }
    }
}
