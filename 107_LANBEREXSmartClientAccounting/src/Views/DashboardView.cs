using System.Collections.Generic;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The accounting dashboard window: its parts side by side, each initialised with its own
    /// settings and loaded when registered; a part's settings are kept here for the window's life.
    /// </summary>
    [SmartPart]
    public class DashboardView : BaseView, IDashboardView
    {
        private readonly FlowLayoutPanel partsPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
        private readonly Dictionary<string, IDictionary<string, object>> partSettings = new Dictionary<string, IDictionary<string, object>>();

        public DashboardView()
        {
            Controls.Add(partsPanel);
        }

        public void RegisterPart(IDashboardPart part)
        {
            var settings = new Dictionary<string, object>();
            partSettings[part.PartID] = settings;
            part.Init(settings);
            IDashboardPartUI partUI = part.GetPartUI();
            partUI.OnInit();
            partsPanel.Controls.Add((Control)partUI);
            part.LoadData();
        }

        public void SetVisibility(IDashboardPart part, bool visible)
        {
            ((Control)part.GetPartUI()).Visible = visible;
        }

        public void SaveSettings(IDashboardPart part)
        {
            part.Unload(partSettings[part.PartID]);
        }
    }
}
