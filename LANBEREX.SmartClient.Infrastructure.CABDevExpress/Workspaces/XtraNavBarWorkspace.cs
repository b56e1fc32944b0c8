/*
 * Hosts each SmartPart as a control-container group of a DevExpress NavBarControl. The public
 * workspace members only forward to a Composite UI WorkspaceComposer, which tracks the SmartParts
 * and the active one and calls back the explicit IComposableWorkspace methods below. Those methods
 * keep the groups dictionary, which maps each control to its group, in step with the bar. OnShow
 * must have run for a control before the activate, apply and hide callbacks, because they index
 * groups directly and throw KeyNotFoundException otherwise.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Infrastructure.CABDevExpress.Workspaces
{
    /// <summary>
    /// A navigation bar that is a workspace: each SmartPart is shown in a group of its own (captioned by its
    /// info's title), activating it expands that group.
    /// </summary>
    public class XtraNavBarWorkspace : NavBarControl, IWorkspace, IComposableWorkspace<Control, XtraNavBarGroupSmartPartInfo>
    {
        private readonly WorkspaceComposer<Control, XtraNavBarGroupSmartPartInfo> composer;
        private readonly Dictionary<Control, NavBarGroup> groups = new Dictionary<Control, NavBarGroup>();

        public XtraNavBarWorkspace()
        {
            composer = new WorkspaceComposer<Control, XtraNavBarGroupSmartPartInfo>(this);
            // The composer's events are raised again with this workspace as sender, so handlers
            // see the control they subscribed to, not the composer.
            composer.SmartPartActivated += (s, e) => SmartPartActivated?.Invoke(this, e);
            composer.SmartPartClosing += (s, e) => SmartPartClosing?.Invoke(this, e);
        }

        public event EventHandler<WorkspaceEventArgs> SmartPartActivated;

        public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

        public WorkItem WorkItem
        {
            get { return composer.WorkItem; }
            set { composer.WorkItem = value; }
        }

        public ReadOnlyCollection<object> SmartParts
        {
            get { return composer.SmartParts; }
        }

        public object ActiveSmartPart
        {
            get { return composer.ActiveSmartPart; }
        }

        public void Show(object smartPart)
        {
            composer.Show(smartPart);
        }

        public void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            composer.Show(smartPart, smartPartInfo);
        }

        public void Activate(object smartPart)
        {
            composer.Activate(smartPart);
        }

        public void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo)
        {
            composer.ApplySmartPartInfo(smartPart, smartPartInfo);
        }

        public void Hide(object smartPart)
        {
            composer.Hide(smartPart);
        }

        public void Close(object smartPart)
        {
            composer.Close(smartPart);
        }

        void IComposableWorkspace<Control, XtraNavBarGroupSmartPartInfo>.OnShow(Control smartPart, XtraNavBarGroupSmartPartInfo smartPartInfo)
        {
            // The ControlContainer style lets the group host any control, and Dock Fill then sizes
            // the SmartPart to the group's container.
            NavBarGroup group = new NavBarGroup { GroupStyle = NavBarGroupStyle.ControlContainer, ControlContainer = new NavBarGroupControlContainer() };
            groups[smartPart] = group;
            smartPart.Dock = DockStyle.Fill;
            group.ControlContainer.Controls.Add(smartPart);
            group.Caption = smartPartInfo.Title;
            Groups.Add(group);
            // Going through the composer rather than calling OnActivate directly lets the composer
            // record the SmartPart as active and raise SmartPartActivated.
            Activate(smartPart);
        }

        void IComposableWorkspace<Control, XtraNavBarGroupSmartPartInfo>.OnApplySmartPartInfo(Control smartPart, XtraNavBarGroupSmartPartInfo smartPartInfo)
        {
            groups[smartPart].Caption = smartPartInfo.Title;
        }

        void IComposableWorkspace<Control, XtraNavBarGroupSmartPartInfo>.OnActivate(Control smartPart)
        {
            NavBarGroup group = groups[smartPart];
            // Visible is set again because OnHide may have hidden the group, so activating a
            // hidden SmartPart brings it back.
            group.Visible = true;
            group.Expanded = true;
            ActiveGroup = group;
        }

        void IComposableWorkspace<Control, XtraNavBarGroupSmartPartInfo>.OnHide(Control smartPart)
        {
            // The group stays in groups and in the bar, only hidden, so a later Activate can show
            // it again.
            groups[smartPart].Visible = false;
        }

        void IComposableWorkspace<Control, XtraNavBarGroupSmartPartInfo>.OnClose(Control smartPart)
        {
            NavBarGroup group;
            // Closing a control that was never shown here does nothing.
            if (groups.TryGetValue(smartPart, out group))
            {
                groups.Remove(smartPart);
                // The control is taken out of the container before the group leaves the bar;
                // removing it from Controls does not dispose it, so it stays with its owner.
                group.ControlContainer.Controls.Remove(smartPart);
                Groups.Remove(group);
            }
        }
    }
}
