/*
 * Hosts each SmartPart control in its own dock panel created by the DockManager, and keeps a
 * control-to-panel map that every later call looks up. Showing creates the panel, fills it with
 * the control, applies the DockingSmartPartInfo settings and then sets the panel's visibility.
 * Closing, or the control being disposed, removes the map entry, detaches the dispose handler and
 * removes the panel. The dock manager's closing event is handed to the info's own handler for
 * panels this workspace holds.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    /// <summary>
    /// Shows each SmartPart in a dock panel of the dock manager, as its DockingSmartPartInfo says.
    /// </summary>
    public class DockingWorkspace : Workspace<Control, DockingSmartPartInfo>
    {
        private readonly DockManager dockManager;
        /// <summary>
        /// One entry per shown control. OnApplySmartPartInfo, OnActivate and OnHide index this map
        /// directly, so they throw KeyNotFoundException for a control not shown here.
        /// </summary>
        private readonly Dictionary<Control, DockPanel> panels = new Dictionary<Control, DockPanel>();

        public DockingWorkspace(DockManager dockManager)
        {
            this.dockManager = dockManager;
            dockManager.ClosingPanel += DockManagerClosingPanel;
        }

        public DockManager DockManager
        {
            get { return dockManager; }
        }

        protected override void OnShow(Control smartPart, DockingSmartPartInfo smartPartInfo)
        {
            DockPanel panel = dockManager.AddPanel(smartPartInfo.DockingStyle);
            // Stored before OnApplySmartPartInfo runs, because that method finds the panel through
            // this map.
            panels[smartPart] = panel;
            smartPart.Dock = DockStyle.Fill;
            panel.ControlContainer.Controls.Add(smartPart);
            // Lets a control that is disposed elsewhere close itself out of the workspace.
            smartPart.Disposed += SmartPartDisposed;
            OnApplySmartPartInfo(smartPart, smartPartInfo);
            panel.Visibility = smartPartInfo.Visiblity;
        }

        protected override void OnApplySmartPartInfo(Control smartPart, DockingSmartPartInfo smartPartInfo)
        {
            DockPanel panel = panels[smartPart];
            panel.Text = smartPartInfo.Title;
            // A null LayoutKey keeps the name the dock manager gave the panel.
            panel.Name = smartPartInfo.LayoutKey ?? panel.Name;
            // A width or height of zero or less leaves that dimension as the panel already has it.
            if (smartPartInfo.Width > 0)
            {
                panel.Width = smartPartInfo.Width;
            }
            if (smartPartInfo.Height > 0)
            {
                panel.Height = smartPartInfo.Height;
            }
            panel.Options.AllowDockBottom = smartPartInfo.AllowDockBottom;
            panel.Options.AllowDockFill = smartPartInfo.AllowDockFill;
            panel.Options.AllowDockLeft = smartPartInfo.AllowDockLeft;
            panel.Options.AllowDockRight = smartPartInfo.AllowDockRight;
            panel.Options.AllowDockTop = smartPartInfo.AllowDockTop;
            panel.Options.AllowFloating = smartPartInfo.AllowFloating;
            panel.Options.FloatOnDblClick = smartPartInfo.FloatOnDblClick;
            panel.Options.ShowAutoHideButton = smartPartInfo.ShowAutoHideButton;
            panel.Options.ShowCloseButton = smartPartInfo.ShowCloseButton;
            // The info is kept on the panel so DockManagerClosingPanel can reach its closing
            // handler from the panel alone.
            panel.Tag = smartPartInfo;
        }

        protected override void OnActivate(Control smartPart)
        {
            panels[smartPart].Show();
        }

        protected override void OnHide(Control smartPart)
        {
            panels[smartPart].Hide();
        }

        protected override void OnClose(Control smartPart)
        {
            DockPanel panel;
            // A control this workspace doesn't hold returns quietly, so a repeated close does
            // nothing.
            if (!panels.TryGetValue(smartPart, out panel))
            {
                return;
            }
            panels.Remove(smartPart);
            // Unhooked first, so the control's later disposal doesn't come back into the close
            // path.
            smartPart.Disposed -= SmartPartDisposed;
            panel.ControlContainer.Controls.Remove(smartPart);
            dockManager.RemovePanel(panel);
        }

        /// <summary>The info's handler decides first; a panel closed by the user is hidden, as the dock manager does.</summary>
        private void DockManagerClosingPanel(object sender, DockPanelCancelEventArgs e)
        {
            DockingSmartPartInfo info = e.Panel.Tag as DockingSmartPartInfo;
            // Panels missing from the map, such as ones added to the same dock manager by other
            // code, are left to the dock manager.
            if (info != null && info.ClosingEventHandler != null && panels.ContainsValue(e.Panel))
            {
                info.ClosingEventHandler(sender, e);
            }
        }

        private void SmartPartDisposed(object sender, System.EventArgs e)
        {
            Control smartPart = (Control)sender;
            // Controls that are no longer mapped are skipped, which keeps CloseInternal to
            // controls still shown.
            if (panels.ContainsKey(smartPart))
            {
                CloseInternal(smartPart);
            }
        }
    }
}
