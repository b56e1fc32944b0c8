/*
 * Shows views in separate ribbon windows owned by one form. Each container form is created through
 * the work item so that it is built as a smart part, and it is removed from the work item again
 * when disposed. When a BaseView is shown, its own work item gets a docking workspace and menu and
 * status bar extension sites tied to that window. Each of these is removed when the window closes.
 * Views that implement ISmartPartView apply their settings when their info is applied and save
 * them when they close.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.UIElements;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.UIElements;
using DevExpress.XtraBars.Docking;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.XtraEditors;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    public class RibbonWindowWorkspace : ExtendedWindowWorkspace
    {
        Microsoft.Practices.CompositeUI.WorkItem workItem;
        RibbonWindowForm form;

        Microsoft.Practices.CompositeUI.SmartParts.IWorkspace _contextualWorkspace;

        Form owner;

        public RibbonWindowWorkspace(System.Windows.Forms.Form owner) : base(owner)
        {
            this.owner = owner;
        }

        protected override System.Windows.Forms.Form CreateContainerForm()
        {
            // Needs WorkItem to have been injected before the first window is created.
            RibbonWindowForm ribbonForm = this.workItem.SmartParts.AddNew<RibbonWindowForm>();

            ribbonForm.Disposed += delegate { this.workItem.SmartParts.Remove(ribbonForm); };
            form = ribbonForm;

            // Every window is owned by the form passed to the constructor.
            form.Owner = owner;
            return form;
        }
        protected override void OnShow(System.Windows.Forms.Control smartPart, WindowSmartPartInfo smartPartInfo)
        {
            if (smartPart is BaseView)
            {
                DockingWorkspace dockingWorkspace;
                BaseView view = (BaseView)smartPart;

                Microsoft.Practices.CompositeUI.WorkItem cWorkItem = view.WorkItem;
                // The cast relies on the container being one made by CreateContainerForm.
                RibbonWindowForm form = (RibbonWindowForm)GetOrCreateForm(smartPart);

                // Registered only once per work item, so a later view of the same work item reuses
                // the docking workspace built on the first window.
                if (!cWorkItem.Workspaces.Contains("MultitaskingContextWorkspace"))
                {
                    dockingWorkspace = new DockingWorkspace(form.DockManager);
                    cWorkItem.Workspaces.Add(dockingWorkspace, "MultitaskingContextWorkspace");

                    form.FormClosed += delegate { cWorkItem.Workspaces.Remove(dockingWorkspace); };
                }

                // A view whose work item has no parent is rejected with an exception, except a
                // view whose type name is the one checked here.
                if (cWorkItem.Parent == null && smartPart.GetType().Name != "ChequeRequisitionEditView")
                {
                    throw new ApplicationException("Do not register ContextualRibbonPage on the RootWorkItem");
                }

                // Menu and status bar sites are registered once per work item, bound to the
                // window's ribbon, and removed when that window closes. They are set up before base.OnShow displays the view.
                if (!cWorkItem.UIExtensionSites.Contains("ContextualMainMenu"))
                {
                    ManagedRibbonPageCollectionUIAdapter pageMenu = new ManagedRibbonPageCollectionUIAdapter(form.Ribbon.Pages);
                    cWorkItem.UIExtensionSites.RegisterSite("ContextualMainMenu", pageMenu);
                    form.FormClosed += delegate { cWorkItem.UIExtensionSites.UnregisterSite("ContextualMainMenu"); };
                }

                if (!cWorkItem.UIExtensionSites.Contains("ContextualStatusBar"))
                {
                    RibbonStatusBarUIAdapter statusBarUIAdapter = new RibbonStatusBarUIAdapter(form.Ribbon.StatusBar);
                    cWorkItem.UIExtensionSites.RegisterSite("ContextualStatusBar", statusBarUIAdapter);
                    form.FormClosed += delegate { cWorkItem.UIExtensionSites.UnregisterSite("ContextualStatusBar"); };
                }
            }
            base.OnShow(smartPart, smartPartInfo);
        }

        protected override void OnApplySmartPartInfo(Control smartPart, WindowSmartPartInfo smartPartInfo)
        {
            base.OnApplySmartPartInfo(smartPart, smartPartInfo);
            // Settings are applied only after the base has applied the info, and OnClose saves
            // them before the base closes the view.
            if (smartPart is ISmartPartView)
                ((ISmartPartView)smartPart).ApplySettings();
        }

        protected override void OnClose(Control smartPart)
        {
            if (_contextualWorkspace != null && workItem.Workspaces.Contains("MultitaskingContextWorkspace"))
                this.workItem.Workspaces.Remove(_contextualWorkspace);

            if (smartPart is ISmartPartView)
                ((ISmartPartView)smartPart).SaveSettings();

            base.OnClose(smartPart);
        }

        [ServiceDependency]
        public Microsoft.Practices.CompositeUI.WorkItem WorkItem
        {
            // Setter only: keeps a copy for CreateContainerForm and OnClose and passes the same
            // value to the base.
            set
            {
                this.workItem = value;
                base.WorkItem = value;
            }
        }
    }
}
