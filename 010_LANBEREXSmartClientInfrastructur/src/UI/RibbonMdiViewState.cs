/*
 * Keeps the per-view ribbon context that the MDI workspace stores for each hosted view: its
 * category, status bar items, adapters, docking workspace and last selected page. It also supplies
 * a ribbon page adapter that selects each page as it is added and, when a page is removed, selects
 * again the page that was showing before the latest add.
 */
using System.Collections.Generic;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using Microsoft.Practices.CompositeUI.UIElements;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.UIElements;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    internal class RibbonMdiViewState
    {
        public RibbonPage ActivePage { get; set; }
        public RibbonPageCategory ContextCategory { get; set; }
        public BarItemLinkCollection ContextStatusBarItems { get; set; }
        public RibbonPageCollectionUIAdapter ContextRibbonPageAdapter { get; set; }
        public DockingWorkspace DockingWorkspace { get; set; }
        public RibbonStatusBarUIAdapter StatusBarAdapter { get; set; }
    }

    public class ManagedRibbonPageCollectionUIAdapter : RibbonPageCollectionUIAdapter
    {
        /// <summary>
        /// Pages that were selected before an add. An add pushes only when the new page has a
        /// ribbon with a selected page, and each remove pops at most one entry, so selections
        /// unwind in reverse order of the adds.
        /// </summary>
        private Stack<RibbonPage> visibilityStack = new Stack<RibbonPage>();

        public ManagedRibbonPageCollectionUIAdapter(RibbonPageCollection inner) : base(inner) { }

        protected override RibbonPage Add(RibbonPage uiElement)
        {
            RibbonPage page = base.Add(uiElement);

            if (page.Ribbon != null && page.Ribbon.SelectedPage != null)
            {
                visibilityStack.Push(page.Ribbon.SelectedPage);
                page.Ribbon.SelectedPage = page;
            }

            return page;
        }

        protected override void Remove(RibbonPage uiElement)
        {
            base.Remove(uiElement);

            // The pop does not depend on which page was removed: it restores the page saved by the
            // most recent add. With an empty stack the selection is left to the ribbon.
            if (visibilityStack.Count > 0)
            {
                RibbonPage page = visibilityStack.Pop();
                if (page.Ribbon != null)
                    page.Ribbon.SelectedPage = page;
            }
        }
    }
}
