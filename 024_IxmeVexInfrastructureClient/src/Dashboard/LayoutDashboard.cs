/*
 * A dashboard module whose widgets sit in one layout control that fills the module. Saving and
 * restoring the configuration hand that layout control to the base class's helpers. Each widget is
 * registered with the base first, then wrapped in a captionless layout item.
 */
using System.Windows.Forms;
using DevExpress.XtraLayout;
using IxmeVex.Infrastructure.Client.Interface.Dashboard;
using IxmeVex.Infrastructure.Client.Interface.Views;

namespace IxmeVex.Infrastructure.Client.Dashboard
{
    /// <summary>The dashboard of freely placed widgets: a layout control whose items are the widgets, saved and restored with it.</summary>
    public class LayoutDashboard : DashboardModule
    {
        protected readonly LayoutControl layoutControl = new LayoutControl { Dock = DockStyle.Fill };

        public LayoutDashboard()
        {
            Controls.Add(layoutControl);
            Title = "Dashboard";
        }

        public override void RestoreConfig(string config)
        {
            RestoreConfigToLayoutControl(config, layoutControl);
        }

        public override string SaveConfig()
        {
            return SaveConfigFromLayoutControl(layoutControl);
        }

        public override void AddWidget(IDashboardWidget widget)
        {
            base.AddWidget(widget);
            // The widget must also be a Control, or the cast throws InvalidCastException. The item
            // is named after the widget's Id, and TextVisible false hides the item's caption.
            layoutControl.AddItem(new LayoutControlItem { Name = widget.Id, TextVisible = false, Control = (Control)widget });
        }
    }
}
