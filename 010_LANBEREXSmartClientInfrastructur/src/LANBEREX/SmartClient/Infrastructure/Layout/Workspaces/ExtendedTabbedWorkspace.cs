/*
 * A tabbed workspace that also ties the smart parts it shows to a ribbon page. Each lifecycle
 * override first makes sure a "ContextualRibbonTabPage" UI extension site is registered on the
 * WorkItem, backed by an adapter over the ribbon page's groups. It then tells views implementing
 * IRibbonTabPageView of load, activation and deactivation. Activation clears the adapter's
 * extensions before the new view's OnPageActivate runs, and then selects the ribbon page. The
 * WorkItem must be injected before any of these run, because site registration goes through it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.Workspaces;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.UI.Workspaces;
using System.Collections;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos;
using Microsoft.Practices.CompositeUI.UIElements;

namespace LANBEREX.SmartClient.Infrastructure.Layout.Workspaces
{
    public class ExtendedTabbedWorkspace : XtraTabWorkspace
    {
        private RibbonPage ribbonPage;
        /// <summary>
        /// Ribbon info for each shown smart part, overwritten when the same control is shown again.
        /// </summary>
        private IDictionary<Control, RibbonTabPageSmartPartInfo> viewSmartPartInfoMap;
        private IDictionary<BarCheckItem, Control> buttonSmartPartMap;
        private ManagedRibbonPageGroupCollectionUIAdapter ribbonPageGroupAdapter;
        private List<Control> smartParts;
        private WorkItem workItem;

        public ExtendedTabbedWorkspace(RibbonPage ribbonPage)
            : base()
        {
            this.ribbonPage = ribbonPage;
            smartParts = new List<Control>();
            viewSmartPartInfoMap = new Dictionary<Control, RibbonTabPageSmartPartInfo>();
            buttonSmartPartMap = new Dictionary<BarCheckItem, Control>();
            // ribbonPage must not be null here, because its Groups are read.
            ribbonPageGroupAdapter = new ManagedRibbonPageGroupCollectionUIAdapter(ribbonPage.Groups);

            HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Top;
            HeaderOrientation = DevExpress.XtraTab.TabOrientation.Horizontal;
        }

        /// <summary>
        /// The current view is deactivated before base switches the active part. A
        /// DemandAddPlaceholderControl is swapped for the control its Activate returns, and that
        /// control receives OnPageActivate.
        /// </summary>
        protected override void OnActivate(Control smartPart)
        {
            EnsureRibbonUIExtension();
            object oActiveSmartPart = ActiveSmartPart;
            if ((oActiveSmartPart != null) && (oActiveSmartPart is IRibbonTabPageView))
                ((IRibbonTabPageView)(oActiveSmartPart)).OnPageDeactivate();

            base.OnActivate(smartPart);
            ribbonPageGroupAdapter.ClearExtensions();

            if (smartPart is DemandAddPlaceholderControl)
                smartPart = ((DemandAddPlaceholderControl)smartPart).Activate();

            if (smartPart is IRibbonTabPageView)
                ((IRibbonTabPageView)(smartPart)).OnPageActivate();

            if ((ribbonPage != null) && (ribbonPage.Ribbon != null))
                ribbonPage.Ribbon.SelectedPage = ribbonPage;
        }

        protected override void OnClose(Control smartPart)
        {
            EnsureRibbonUIExtension();

            smartParts.IndexOf(smartPart);
            smartParts.Remove(smartPart);

            base.OnClose(smartPart);
        }

        protected override void OnHide(Control smartPart)
        {
            EnsureRibbonUIExtension();

            smartParts.IndexOf(smartPart);
            if (smartPart is IRibbonTabPageView)
                ((IRibbonTabPageView)(smartPart)).OnPageDeactivate();

            base.OnHide(smartPart);
        }

        protected override void OnShow(Control smartPart, XtraTabSmartPartInfo spinfo)
        {
            // Only the title and description are copied, so Modal and ActivateImmediately keep
            // whatever RibbonTabPageSmartPartInfo sets by default.
            RibbonTabPageSmartPartInfo ribbonInfo = new RibbonTabPageSmartPartInfo()
            {
                Title = spinfo.Title,
                Description = spinfo.Description
            };

            EnsureRibbonUIExtension();
            viewSmartPartInfoMap[smartPart] = ribbonInfo;

            // OnPageLoad runs before base.OnShow adds the control as a tab.
            if (smartPart is IRibbonTabPageView)
                ((IRibbonTabPageView)(smartPart)).OnPageLoad();

            smartParts.Add(smartPart);
            base.OnShow(smartPart, spinfo);

            if (ribbonInfo.Modal || ribbonInfo.ActivateImmediately)
                base.Activate(smartPart);
        }

        /// <summary>
        /// The Contains check makes registration happen once per WorkItem, however many lifecycle
        /// calls run.
        /// </summary>
        private void EnsureRibbonUIExtension()
        {
            if (!WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
                WorkItem.UIExtensionSites.RegisterSite("ContextualRibbonTabPage", ribbonPageGroupAdapter);
        }

        protected override void OnApplySmartPartInfo(Control smartPart, XtraTabSmartPartInfo smartPartInfo)
        {
            EnsureRibbonUIExtension();
            base.OnApplySmartPartInfo(smartPart, smartPartInfo);
        }

        /// <summary>
        /// Injected by CompositeUI; the setter also hands the WorkItem to the base workspace.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            get { return workItem; }
            set
            {
                workItem = value;
                base.WorkItem = value;
            }
        }
    }
}
