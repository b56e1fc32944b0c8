/*
 * Hosts views as tabbed MDI children and swaps ribbon and status bar content so that the shared
 * ribbon shows only the active view's context. OnShow records the view's window info and creates
 * its view state. AddContextualSites then registers fresh ContextualMainMenu and
 * ContextualStatusBar sites on the view's own work item and a docking workspace. On activation,
 * ActivateSmartPart strips the other views' contributions and moves the active view's category and
 * status items into the shared ribbon. OnHide saves the selected page. CloseSmartPart asks the
 * view whether it may close and, unless it cancels, removes its sites and state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraTabbedMdi;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.WinForms;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.UIElements;
using LANBEREX.SmartClient.Infrastructure.Library.Views;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    public class RibbonMdiWorkspace : ExtendedMdiWorkspace
    {
        /// <summary>
        /// Set through the WorkItem service dependency. OnShow fires an event topic on it, so it
        /// must be injected before any view is shown.
        /// </summary>
        private WorkItem workItem;
        private RibbonControl ribbonControl;
        /// <summary>
        /// The full, untruncated window info for each shown control. OnApplySmartPartInfo copies
        /// into these entries and passes a shortened title to the base.
        /// </summary>
        private IDictionary<Control, WindowSmartPartInfo> smartPartInfos;
        /// <summary>
        /// Status items added to the active view's contextual site. RemoveContextualStatusBar
        /// clears this list, so it only ever holds the items of the view activated last.
        /// </summary>
        private IList<BarItem> activeStatusBarItems;
        private XtraTabbedMdiManager xtraTabbedMdiManager;
        /// <summary>
        /// Links present on the shared status bar when the workspace is built. ActivateSmartPart
        /// keeps these and removes every other link.
        /// </summary>
        private BarItemLink[] builtInStatusItems = [];
        private Color contextRibbonCategoryColor = Color.SteelBlue;


        public RibbonMdiWorkspace(RibbonControl ribbonControl, Form parentForm)
            : base(parentForm)
        {
            this.xtraTabbedMdiManager = new XtraTabbedMdiManager();
            this.xtraTabbedMdiManager.FloatOnDrag = DefaultBoolean.True;
            this.xtraTabbedMdiManager.FloatPageDragMode = FloatPageDragMode.Preview;
            this.xtraTabbedMdiManager.ClosePageButtonShowMode =
                DevExpress.XtraTab.ClosePageButtonShowMode.InAllTabPagesAndTabControlHeader;
            this.xtraTabbedMdiManager.HeaderButtons = DevExpress.XtraTab.TabButtons.Prev | DevExpress.XtraTab.TabButtons.Next | DevExpress.XtraTab.TabButtons.Close;
            this.xtraTabbedMdiManager.HeaderButtonsShowMode = DevExpress.XtraTab.TabButtonShowMode.WhenNeeded;
            this.xtraTabbedMdiManager.PinPageButtonShowMode = DevExpress.XtraTab.PinPageButtonShowMode.InActiveTabPageHeaderAndOnMouseHover;
            this.xtraTabbedMdiManager.FloatMDIChildActivated += this.xtraTabbedMdiManager_FloatMDIChildActivated;
            this.xtraTabbedMdiManager.UseDocumentSelector = DefaultBoolean.True;
            this.xtraTabbedMdiManager.PageAdded += this.TabbedMdiManager_PageAdded;
            this.xtraTabbedMdiManager.MdiParent = parentForm;
            this.ribbonControl = ribbonControl;
            // The snapshot is taken before any view adds links, so it holds only the form's own
            // status items.
            builtInStatusItems = this.ribbonControl.StatusBar.ItemLinks.Cast<BarItemLink>().ToArray();
            this.smartPartViewStates = new Dictionary<BaseView, RibbonMdiViewState>();
            this.activeStatusBarItems = new List<BarItem>();
            this.smartPartInfos = new Dictionary<Control, WindowSmartPartInfo>();
            // Activation and closing of hosted parts are routed to ActivateSmartPart and
            // CloseSmartPart.
            base.SmartPartActivated += this.RibbonMdiWorkspace_SmartPartActivated;
            base.SmartPartClosing += this.RibbonMdiWorkspace_SmartPartClosing;
        }

        private void xtraTabbedMdiManager_FloatMDIChildActivated(object sender, EventArgs e)
        {
        }

        [ServiceDependency]
        public WorkItem WorkItem
        {
            set
            {
                this.workItem = value;
                base.WorkItem = value;
            }
        }

        /// <summary>
        /// One state per BaseView: created in OnShow and removed in CloseSmartPart.
        /// </summary>
        IDictionary<BaseView, RibbonMdiViewState> smartPartViewStates;

        public virtual Color ContextRibbonCategoryColor
        {
            get { return contextRibbonCategoryColor; }
            set { contextRibbonCategoryColor = value; }
        }

        protected override void OnApplySmartPartInfo(Control smartPart, WindowSmartPartInfo smartPartInfo)
        {
            // The dictionary indexer throws KeyNotFoundException for a control that did not pass
            // through OnShow.
            WindowSmartPartInfo smartPartInfo2 = this.smartPartInfos[smartPart];
            smartPartInfo2.Title = smartPartInfo.Title;
            smartPartInfo2.Description = smartPartInfo.Description;
            smartPartInfo2.Icon = smartPartInfo.Icon;
            if (smartPart is BaseView view)
            {
                // The ampersand is doubled so the category caption shows it literally instead of
                // treating it as a mnemonic marker; for example, "A&B" becomes "A&&B".
                smartPartViewStates[view].ContextCategory.Text = smartPartInfo.Title.Replace("&", "&&");
            }
            // Only the tab title is shortened. A 42-character title becomes its first 30
            // characters plus "...", which is 33 characters, while a title of 30 characters or
            // fewer passes through unchanged.
            base.OnApplySmartPartInfo(smartPart, new WindowSmartPartInfo
            {
                Title = smartPartInfo2.Title.Substring(0, Math.Min(30, smartPartInfo2.Title.Length)) +
                        (smartPartInfo2.Title.Length > 30
                            ? "..."
                            : ""),
                Description = smartPartInfo2.Description,
                Icon = smartPartInfo2.Icon
            });
        }

        protected override void OnShow(Control smartPart, WindowSmartPartInfo smartPartInfo)
        {
            smartPart.SuspendLayout();

            try
            {
                // Both dictionaries are filled before base.OnShow and OnActivate, because
                // ActivateSmartPart ignores views that have no state entry and reads their stored
                // info.
                this.smartPartInfos[smartPart] = smartPartInfo;

                if (smartPart is BaseView view)
                {
                    this.smartPartViewStates[view] = new RibbonMdiViewState();
                    this.AddContextualSites(view);
                }

                // With this off, moving focus into the view does not make the previously focused
                // control run validation.
                smartPart.CausesValidation = false;
                base.OnShow(smartPart, smartPartInfo);
                OnActivate(smartPart); 
            }
            finally
            {
                smartPart.ResumeLayout();
            }

            // Fired after every show, with global scope, so subscribers refresh the main menu.
            this.workItem.EventTopics["event://LANBEREX.SmartClient.Infrastructure/MainMenuRefreshRequested"].Fire(this, 
                EventArgs.Empty, null,  PublicationScope.Global);
        }

        protected override void OnHide(Control smartPart)
        {
            if (!(smartPart is BaseView view))
            {
                return;
            }

            // The selected ribbon page is saved so that ActivateSmartPart can restore it when the
            // view is activated again.
            this.smartPartViewStates[view].ActivePage = ribbonControl.SelectedPage;
            base.OnHide(smartPart);
        }

        protected override void OnClose(Control smartPart)
        {
            try
            {
                if (smartPart is BaseView view)
                {
                    // Views are asked first; if CloseSmartPart reports a cancel, neither
                    // base.OnClose nor Dispose runs.
                    WorkspaceCancelEventArgs e = new WorkspaceCancelEventArgs(smartPart);
                    CloseSmartPart(view, e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }

                base.OnClose(smartPart);
            }
            catch (ObjectDisposedException)
            {
            }

            // Reached after a normal close or after a swallowed ObjectDisposedException, but not
            // after a cancel.
            smartPart.Dispose();
        }

        private void ActivateSmartPart(WorkspaceEventArgs e)
        {
            if (!(e.SmartPart is BaseView baseView))
            {
                return;
            }

            // Controls that were never shown through OnShow have no ribbon context to apply.
            if (!this.smartPartViewStates.ContainsKey(baseView))
            {
                return;
            }

            baseView.SuspendLayout();

            try
            {
                // Strips every other view's category and status items. RemoveContextualStatusBar
                // also empties activeStatusBarItems, so this view's items are added again from
                // scratch below.
                foreach (BaseView otherView in base.SmartParts.OfType<BaseView>())
                {
                    if (otherView != e.SmartPart)
                    {
                        this.RemoveContextualRibbonCategory(otherView);
                        this.RemoveContextualStatusBar(otherView);
                    }
                }

                this.AddContextualRibbonPageCategory(baseView);
                this.AddContextualRibbonStatus(baseView);

                // All categories are cleared so that only the activated view's category is present
                // after the Add below.
                ribbonControl.PageCategories.Clear();

                // The loop runs backwards so RemoveAt does not shift indices still to be visited;
                // with 5 links, i goes from 4 down to 0.
                for (int i = ribbonControl.StatusBar.ItemLinks.Count - 1; i >= 0; i--)
                {
                    if (!builtInStatusItems.Contains(ribbonControl.StatusBar.ItemLinks[i]))
                    {
                        ribbonControl.StatusBar.ItemLinks.RemoveAt(i);
                    }
                }

                RibbonPageCategory ribbonPageCategory = smartPartViewStates[baseView].ContextCategory;
                ribbonControl.PageCategories.Add(ribbonPageCategory);
                ribbonPageCategory.Color = contextRibbonCategoryColor;

                // The first page of the category is selected by default; the page saved by OnHide
                // overrides this further down.
                if (ribbonPageCategory.Pages.Count > 0)
                {
                    ribbonControl.SelectedPage = ribbonPageCategory.Pages[0];
                }

                BarItemLinkCollection barItemLinkCollection = smartPartViewStates[baseView].ContextStatusBarItems;
                // The items, not the links, of the view's off-screen status bar are added, so the
                // shared bar gets its own links to them.
                ribbonControl.StatusBar.ItemLinks.AddRange(
                    barItemLinkCollection.Cast<BarItemLink>().Select(lnk => lnk.Item).ToArray<BarItem>());

                baseView.Dock = DockStyle.Fill;
                // Reapplies the stored info so the tab title and the category caption match the
                // current title.
                this.OnApplySmartPartInfo(baseView, this.smartPartInfos[baseView]);

                if (smartPartViewStates[baseView].ActivePage != null)
                {
                    ribbonControl.SelectedPage = smartPartViewStates[baseView].ActivePage;
                }
            }
            finally
            {
                baseView.ResumeLayout();
            }
        }

        private void CloseSmartPart(BaseView smartPart, WorkspaceCancelEventArgs e)
        {
            if (!this.smartPartViewStates.ContainsKey(smartPart))
            {
                return;
            }

            // The view's OnClosing may set Cancel, and the result is copied into the workspace
            // event so callers can see it.
            CancelEventArgs args = new CancelEventArgs();
            smartPart.OnClosing(args);
            e.Cancel = args.Cancel;

            if (!e.Cancel)
            {
                this.RemoveContextualRibbonCategory(smartPart);
                this.RemoveContextualStatusBar(smartPart);
                this.RemoveContextualDockingPane(smartPart);
                // After the view's category is removed from the shared ribbon, both dictionary
                // entries are dropped, so later activations skip this view.
                ribbonControl.PageCategories.Remove(smartPartViewStates[smartPart].ContextCategory);
                this.smartPartViewStates.Remove(smartPart);
                smartPartInfos.Remove(smartPart);
            }
        }


        private void RibbonMdiWorkspace_SmartPartActivated(object sender, WorkspaceEventArgs e)
        {
            this.ActivateSmartPart(e);
        }

        private void RibbonMdiWorkspace_SmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            if (e.SmartPart is BaseView view)
            {
                this.CloseSmartPart(view, e);
            }
        }

        private void AddContextualRibbonStatus(BaseView smartPart)
        {
            RibbonStatusBar contextualRibbonStatusBar = smartPart.ContextualRibbonStatusBar;
            if (contextualRibbonStatusBar != null)
            {
                // Items already tracked are skipped. An item is added to the site only if the site
                // does not already hold it, but it is tracked in either case.
                foreach (BarItem item in (from lnk in contextualRibbonStatusBar.ItemLinks.OfType<BarItemLink>()
                    where !activeStatusBarItems.Contains(lnk.Item)
                    select lnk.Item).ToArray())
                {
                    UIExtensionSite statusSite = smartPart.WorkItem.UIExtensionSites["ContextualStatusBar"];
                    if (!statusSite.Contains(item))
                        statusSite.Add(item);
                    this.activeStatusBarItems.Add(item);
                }
            }
        }

        private void AddContextualRibbonPageCategory(BaseView smartPart)
        {
            RibbonPageCategory contextualRibbonPageCategory = smartPart.ContextualRibbonPageCategory;
            if (contextualRibbonPageCategory != null)
            {
                // This is the site that AddContextualSites registered for this view, backed by the
                // workspace's own category rather than the view's.
                UIExtensionSite site = smartPart.WorkItem.UIExtensionSites["ContextualMainMenu"];

                // The page list is copied first, so changes to the category's collection during
                // the adds do not affect the loop.
                foreach (RibbonPage page in contextualRibbonPageCategory.Pages.OfType<RibbonPage>().ToArray())
                {
                    if (!site.Contains(page))
                        site.Add(page);
                }
            }
        }

        [Obsolete]
        private void RemoveContextualRibbonCategory(BaseView smartPart)
        {
            _ = smartPart.ContextualRibbonPageCategory;
            // The whole category object is removed from the site, not its individual pages.
            if ((smartPart.ContextualRibbonPageCategory != null) &&
                smartPart.WorkItem.UIExtensionSites.Contains("ContextualMainMenu"))
            {
                smartPart.WorkItem.UIExtensionSites["ContextualMainMenu"].Remove(
                    smartPart.ContextualRibbonPageCategory);
            }
        }

        [Obsolete]
        private void RemoveContextualStatusBar(BaseView smartPart)
        {
            if (smartPart.WorkItem.UIExtensionSites.Contains("ContextualStatusBar"))
            {
                // Removes the active status items held by this view's site, then empties the
                // tracking list.
                foreach (BarItem item in this.activeStatusBarItems)
                {
                    if (smartPart.WorkItem.UIExtensionSites["ContextualStatusBar"].Contains(item))
                    {
                        smartPart.WorkItem.UIExtensionSites["ContextualStatusBar"].Remove(item);
                    }
                }
            }
            // The list is emptied even when the work item has no ContextualStatusBar site.
            this.activeStatusBarItems.Clear();
        }

        private void AddContextualSites(BaseView baseView)
        {
            // Each shown view gets its own category. The shared ribbon displays it only while the
            // view is active.
            RibbonPageCategory ribbonPageCategory = new RibbonPageCategory();
            smartPartViewStates[baseView].ContextCategory = ribbonPageCategory;

            // The contextual sites are registered on the view's own work item, so a view on the
            // root work item is rejected with ApplicationException; its category has already been
            // stored by then.
            if (baseView.WorkItem.Parent == null)
            {
                throw new ApplicationException("Do not register ContextualRibbonPage on the RootWorkItem");
            }

            // Through this adapter, adding a page to the site selects it and removing one restores
            // the earlier selection.
            RibbonPageCollectionUIAdapter ribbonPageAdapter = new ManagedRibbonPageCollectionUIAdapter(ribbonPageCategory.Pages);

            // If the work item already has a site of this name, it is replaced so the site feeds
            // this view's new adapter.
            if (baseView.WorkItem.UIExtensionSites.Contains("ContextualMainMenu"))
            {
                baseView.WorkItem.UIExtensionSites.UnregisterSite("ContextualMainMenu");
            }
            if (!baseView.WorkItem.UIExtensionSites.Contains("ContextualMainMenu"))
            {
                baseView.WorkItem.UIExtensionSites.RegisterSite("ContextualMainMenu", ribbonPageAdapter);
            }
            this.smartPartViewStates[baseView].ContextRibbonPageAdapter = ribbonPageAdapter;

            // This status bar is never placed on the form. Its ItemLinks collect whatever is added
            // through the site, and ActivateSmartPart copies those items to the shared bar.
            RibbonStatusBar contextStatusBar = new RibbonStatusBar();
            smartPartViewStates[baseView].ContextStatusBarItems = contextStatusBar.ItemLinks;

            RibbonStatusBarUIAdapter statusBarAdapter = new RibbonStatusBarUIAdapter(contextStatusBar);

            // Replaced the same way as the main menu site, so status items reach this view's new
            // bar.
            if (baseView.WorkItem.UIExtensionSites.Contains("ContextualStatusBar"))
            {
                baseView.WorkItem.UIExtensionSites.UnregisterSite("ContextualStatusBar");
            }
            if (!baseView.WorkItem.UIExtensionSites.Contains("ContextualStatusBar"))
            {
                baseView.WorkItem.UIExtensionSites.RegisterSite("ContextualStatusBar", statusBarAdapter);
            }
            this.smartPartViewStates[baseView].StatusBarAdapter = statusBarAdapter;

            this.AddContextualDockingPane(baseView);
        }

        private void AddContextualDockingPane(BaseView smartPart)
        {
            WorkItem item = smartPart.WorkItem;
            // The workspace is created only once per work item. If one already exists, this view's
            // state keeps a null DockingWorkspace, and RemoveContextualDockingPane then disposes
            // nothing.
            if (!item.Workspaces.Contains("MultitaskingContextWorkspace"))
            {
                DockingWorkspace workspace = new DockingWorkspace(new DockManager(smartPart));
                item.Workspaces.Add(workspace, "MultitaskingContextWorkspace");
                smartPartViewStates[smartPart].DockingWorkspace = workspace;
            }
        }

        private void RemoveContextualDockingPane(BaseView smartPart)
        {
            if (smartPartViewStates.ContainsKey(smartPart))
            {
                DockingWorkspace workspace = smartPartViewStates[smartPart].DockingWorkspace;
                if (workspace != null)
                {
                    // The DockManager is disposed before the workspace is removed from the work
                    // item.
                    workspace.DockManager.Dispose();
                    smartPart.WorkItem.Workspaces.Remove(workspace);
                }
            }
        }
        private void TabbedMdiManager_PageAdded(object sender, MdiTabPageEventArgs e)
        {
            // Finds the hosted control whose window is the new tab's MDI child; the result is null
            // for a child this workspace did not show.
            var smartPart = this.Windows.Where(kv => kv.Value == e.Page.MdiChild)
                .Select(kv => kv.Key).FirstOrDefault();
            if (smartPart is not null && this.smartPartInfos.ContainsKey(smartPart))
            {
                Icon smartPartIcon = this.smartPartInfos[smartPart].Icon;
                // Without an icon the tab keeps its default image.
                if (smartPartIcon == null)
                {
                    return;
                }
                e.Page.Image = smartPartIcon.ToBitmap();
            }
        }
    }
}
