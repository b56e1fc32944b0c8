/*
 * A dashboard widget captioned "Hyperlink Reports" that fills its container with a
 * HyperlinksDashboardWidgetControl. SetData leaves the incoming data unused, and both config
 * methods defer to DashboardWidget.
 */
using LANBEREX.SmartClient.Infrastructure;
using CMS.Business;
using CMSDashboardUiLibrary;
using System.Windows.Forms;
using IxmeVex.Infrastructure.Client.Interface.Views;
using CMS.Dashboard.Ui;

namespace IxmeVex.BusinessCore.Client.Dashboard
{
    public partial class HyperlinksWidget : DashboardWidget
    {
        HyperlinksDashboardWidgetControl taskWidget;

        public HyperlinksWidget()
        {
            // Applies the designer appearance first: a bold caption font and a white container
            // background.
            InitializeComponent();
            Caption = "Hyperlink Reports";

            taskWidget = new HyperlinksDashboardWidgetControl(null);
            taskWidget.Dock = DockStyle.Fill;

            containerControl.Controls.Add(taskWidget);
        }

        public override void SetData(object data)
        {
        }

        public override string GetConfig()
        {
            return base.GetConfig();
        }

        public override void SetConfig(string config) => base.SetConfig(config);
    }
}
