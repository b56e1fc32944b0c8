/*
 * Hosts views as tabs inside one ribbon page. Each shown view gets its check button in a "Views"
 * group at the front of the page, and only the active view's control fills the shared tab
 * container. OnShow records the view, its settings and its button. Clicking a button maps back to
 * the view and activates it, and OnClose and OnHide pick a neighbouring view to take over. Every
 * operation first makes sure a ribbon group adapter is registered as the work item's
 * "ContextualRibbonTabPage" site. Each activation clears that adapter's extensions so that ribbon
 * groups added for the previous view do not linger.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;

using DevExpress.Data;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using System.Collections;
using Microsoft.Practices.CompositeUI.UIElements;
using System.Windows.Forms;
using System.Drawing.Design;
using System.CodeDom.Compiler;


namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    public class RibbonTabbedWorkspace : Workspace<IRibbonTabPageView, RibbonTabPageSmartPartInfo>
    {
        RibbonPage ribbonPage;
        RibbonPageGroup tabButtonPageGroup;
        Control tabContainer;

        /// <summary>
        /// Settings each shown view arrived with, looked up again on every activation; the entry is
        /// removed when the view closes.
        /// </summary>
        IDictionary<IRibbonTabPageView, RibbonTabPageSmartPartInfo> viewSmartPartInfoMap;
        /// <summary>
        /// Reverse lookup from a tab button to its view, used by the single shared click handler.
        /// </summary>
        IDictionary<BarCheckItem, IRibbonTabPageView> buttonSmartPartMap;

        /// <summary>
        /// Adapter over the page's groups; the "Views" group is added to it as fixed, and other
        /// groups arrive through the work item's extension site.
        /// </summary>
        ManagedRibbonPageGroupCollectionUIAdapter ribbonPageGroupAdapter;
        RibbonPageGroup[] activeRibbonPageGroups;

        /// <summary>
        /// Views in the order they were shown; the position of a closed or hidden view decides
        /// which view takes over.
        /// </summary>
        List<IRibbonTabPageView> smartParts;

        public RibbonTabbedWorkspace(RibbonPage ribbonPage, Control tabContainer)
        {
            this.ribbonPage = ribbonPage;
            this.tabContainer = tabContainer;

            smartParts = new List<IRibbonTabPageView>();
            viewSmartPartInfoMap = new Dictionary<IRibbonTabPageView, RibbonTabPageSmartPartInfo>();
            buttonSmartPartMap = new Dictionary<BarCheckItem, IRibbonTabPageView>();

            ribbonPageGroupAdapter = new ManagedRibbonPageGroupCollectionUIAdapter(ribbonPage.Groups);
        }

        protected override void OnActivate(IRibbonTabPageView smartPart)
        {
            EnsureRibbonUIExtension();

            // Throws KeyNotFoundException for a view that never went through OnShow or was already
            // closed.
            RibbonTabPageSmartPartInfo smartPartInfo = viewSmartPartInfoMap[smartPart];

            ribbonPageGroupAdapter.ClearExtensions();

            tabContainer.Controls.Clear();

            object oldSmartPart = ActiveSmartPart;

            // ActiveSmartPart is read before anything else changes it, so the outgoing view gets
            // OnPageDeactivate before the new one gets OnPageActivate.
            if (oldSmartPart is IRibbonTabPageView)
                ((IRibbonTabPageView)oldSmartPart).OnPageDeactivate();

            Control control = (Control)smartPart;

            smartPart.OnPageActivate();
            tabContainer.Controls.Add(control);
            control.Dock = DockStyle.Fill;

            // Brings this page to the front when it belongs to a ribbon.
            if (ribbonPage.Ribbon != null)
                ribbonPage.Ribbon.SelectedPage = ribbonPage;

            if (smartPart.TabBarItem != null)
            {
                // Every link in the group must be a BarCheckItemLink or the loop's cast throws;
                // only the new view's button is left pressed.
                foreach (BarCheckItemLink l in tabButtonPageGroup.ItemLinks)
                    l.Item.Down = l.Item == smartPart.TabBarItem;
            }

            OnApplySmartPartInfo(smartPart, smartPartInfo);
        }

        protected override void OnClose(IRibbonTabPageView smartPart)
        {
            EnsureRibbonUIExtension();

            if (smartPart.TabBarItem != null)
            {
                // The button is unhooked and unmapped before its link is removed, so it can no
                // longer activate the closed view.
                smartPart.TabBarItem.ItemClick -= new ItemClickEventHandler(tabBarItem_ItemClick);
                buttonSmartPartMap.Remove(smartPart.TabBarItem);

                BarItemLink tabLink = null;
                // Finds the link by its item; if the button was never linked, nothing is removed.
                foreach (BarItemLink l in tabButtonPageGroup.ItemLinks)
                    if (l.Item == smartPart.TabBarItem)
                        tabLink = l;
                if (tabLink != null)
                    tabButtonPageGroup.ItemLinks.Remove(tabLink);
            }
            viewSmartPartInfoMap.Remove(smartPart);

            int index = smartParts.IndexOf(smartPart);
            smartParts.Remove(smartPart);

            // When no view remains, the container is emptied and nothing is activated.
            // Otherwise the view now at the closed view's index takes over, clamped to the last:
            // closing B (index 1) in [A,B,C] activates C, and closing C (index 2) activates B.
            if (smartParts.Count == 0)
            {
                tabContainer.Controls.Clear();
                return;
            }

            IRibbonTabPageView part = smartParts[Math.Min(smartParts.Count - 1, index)];
            Activate(part);
        }

        protected override void OnHide(IRibbonTabPageView smartPart)
        {
            EnsureRibbonUIExtension();

            // Example with [A,B,C]: hiding A (index 0) activates B, hiding B (index 1) activates
            // A, and hiding C (index 2) activates B. The hidden view stays in the list.
            int index = smartParts.IndexOf(smartPart);

            smartPart.OnPageDeactivate();

            // With one view or none there is no other view to show, so the container is only
            // emptied.
            if (smartParts.Count <= 1)
            {
                tabContainer.Controls.Clear();
                return;
            }

            IRibbonTabPageView part = smartParts[index > 0 ? Math.Min(smartParts.Count - 1, index-1) : 1];
            
            OnActivate(part);
        }

        protected override void OnShow(IRibbonTabPageView smartPart, RibbonTabPageSmartPartInfo smartPartInfo)
        {
            EnsureRibbonUIExtension();

            // The "Views" group is created on the first show, placed first on the page and
            // registered with the adapter as fixed.
            if (tabButtonPageGroup == null)
            {
                tabButtonPageGroup = new RibbonPageGroup("Views");
                tabButtonPageGroup.MergeOrder = 0;

                ribbonPage.Groups.Insert(0, tabButtonPageGroup);
                ribbonPageGroupAdapter.AddFixedPageGroup(tabButtonPageGroup);
            }

            if (smartPart.TabBarItem != null)
            {
                buttonSmartPartMap[smartPart.TabBarItem] = smartPart;
                // A null or negative TabPageIndex appends the button; otherwise it is inserted at
                // that position, so 0 puts it first.
                if (smartPartInfo.TabPageIndex == null || smartPartInfo.TabPageIndex < 0)
                    tabButtonPageGroup.ItemLinks.Add(smartPart.TabBarItem);
                else
                    tabButtonPageGroup.ItemLinks.Insert(smartPartInfo.TabPageIndex.Value, smartPart.TabBarItem);

                smartPart.TabBarItem.ItemClick += new ItemClickEventHandler(tabBarItem_ItemClick);
            }

            // The view is recorded and gets OnPageLoad before it joins the list and may be
            // activated.
            viewSmartPartInfoMap[smartPart] = smartPartInfo;
            smartPart.OnPageLoad();
            smartParts.Add(smartPart);

            // Activates when nothing is active yet, or when the info asks for it through Modal or
            // ActivateImmediately.
            if (ActiveSmartPart == null || smartPartInfo.Modal || smartPartInfo.ActivateImmediately)
                Activate(smartPart);
        }

        private void tabBarItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The cast requires the clicked item to be a BarCheckItem, and an unmapped button
            // throws KeyNotFoundException.
            IRibbonTabPageView smartPart = buttonSmartPartMap[(BarCheckItem)e.Item];
            Activate(smartPart);
        }

        /// <summary>
        /// Runs at the start of every workspace operation because WorkItem is only set by
        /// injection; the site is registered once per work item.
        /// </summary>
        void EnsureRibbonUIExtension()
        {
            if (!WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
                WorkItem.UIExtensionSites.RegisterSite("ContextualRibbonTabPage", ribbonPageGroupAdapter);
        }

        protected override void OnApplySmartPartInfo(IRibbonTabPageView smartPart, RibbonTabPageSmartPartInfo smartPartInfo)
        {
            EnsureRibbonUIExtension();

            // Relies on OnShow having created the group. A modal view disables every tab button so
            // no other view can be chosen; otherwise all buttons are enabled.
            foreach (BarCheckItemLink l in tabButtonPageGroup.ItemLinks)
            {
                l.Item.Down = l.Item == smartPart.TabBarItem;
                l.Item.Enabled = !smartPartInfo.Modal;
            }
        }

        Microsoft.Practices.CompositeUI.WorkItem workItem;

        /// <summary>
        /// Injected work item; the setter also hands it to the base Workspace so both hold the same
        /// one.
        /// </summary>
        [ServiceDependency]
        public Microsoft.Practices.CompositeUI.WorkItem WorkItem
        {
            get { return workItem; }
            set { workItem = value; base.WorkItem = value; }
        }
    }

    /// <summary>
    /// Per-view options read by RibbonTabbedWorkspace: Modal disables tab switching,
    /// ActivateImmediately forces activation on show, and TabPageIndex places the tab button.
    /// </summary>
    public class RibbonTabPageSmartPartInfo : SmartPartInfo
    {
        public bool ActivateImmediately { get; set; }
        public bool Modal { get; set; }
        public int? TabPageIndex { get; set; }
    }
}
