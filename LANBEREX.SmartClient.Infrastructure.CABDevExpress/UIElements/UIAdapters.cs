using System;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraNavBar;
using Microsoft.Practices.CompositeUI.UIElements;

namespace LANBEREX.SmartClient.Infrastructure.CABDevExpress.UIElements
{
    /// <summary>A UI extension site of ribbon pages: the pages added go into the collection (of a ribbon or a page category).</summary>
    public class RibbonPageCollectionUIAdapter : UIElementAdapter<RibbonPage>
    {
        private readonly RibbonPageCollection pages;

        public RibbonPageCollectionUIAdapter(RibbonPageCollection pages)
        {
            this.pages = pages;
        }

        protected override RibbonPage Add(RibbonPage uiElement)
        {
            pages.Add(uiElement);
            return uiElement;
        }

        protected override void Remove(RibbonPage uiElement)
        {
            pages.Remove(uiElement);
        }
    }

    /// <summary>A UI extension site of ribbon page groups: the groups added go into the page's groups.</summary>
    public class RibbonPageGroupCollectionUIAdapter : UIElementAdapter<RibbonPageGroup>
    {
        private readonly RibbonPageGroupCollection groups;

        public RibbonPageGroupCollectionUIAdapter(RibbonPageGroupCollection groups)
        {
            this.groups = groups;
        }

        protected RibbonPageGroupCollection Groups
        {
            get { return groups; }
        }

        protected override RibbonPageGroup Add(RibbonPageGroup uiElement)
        {
            groups.Add(uiElement);
            return uiElement;
        }

        protected override void Remove(RibbonPageGroup uiElement)
        {
            groups.Remove(uiElement);
        }
    }

    /// <summary>
    /// A UI extension site of bar items: each item added gets a link in the link collection (of a page group, a
    /// status bar or a menu) and, when an item collection is given, joins it.
    /// </summary>
    public class BarLinksCollectionUIAdapter : UIElementAdapter<BarItem>
    {
        private readonly BarItemLinkCollection links;
        private readonly Collection<BarItem> items;
        private readonly System.Collections.Generic.List<BarItem> added = new System.Collections.Generic.List<BarItem>();

        public BarLinksCollectionUIAdapter(BarItemLinkCollection links, Collection<BarItem> items)
        {
            this.links = links;
            this.items = items;
        }

        protected override BarItem Add(BarItem uiElement)
        {
            if (items != null && !items.Contains(uiElement))
            {
                items.Add(uiElement);
            }
            links.Add(uiElement);
            added.Add(uiElement);
            return uiElement;
        }

        /// <summary>Takes away every item added through this site.</summary>
        public void RemoveAll()
        {
            foreach (BarItem item in added.ToArray())
            {
                Remove(item);
            }
            added.Clear();
        }

        protected override void Remove(BarItem uiElement)
        {
            foreach (BarItemLink link in links.Where(l => l.Item == uiElement).ToArray())
            {
                links.Remove(link);
            }
        }
    }

    /// <summary>A UI extension site of the items of a ribbon status bar.</summary>
    public class RibbonStatusBarUIAdapter : BarLinksCollectionUIAdapter
    {
        public RibbonStatusBarUIAdapter(RibbonStatusBar statusBar)
            : base(statusBar.ItemLinks, statusBar.Ribbon == null ? null : statusBar.Ribbon.Items)
        {
        }
    }

    /// <summary>
    /// Adapters for the ribbon's elements registered as sites: a ribbon or a page category takes pages, a page
    /// takes groups, a page group, a status bar or a menu takes bar items.
    /// </summary>
    public class XtraRibbonBarUIAdapterFactory : IUIElementAdapterFactory
    {
        public bool Supports(object uiElement)
        {
            return uiElement is RibbonControl || uiElement is RibbonPageCategory || uiElement is RibbonPage
                || uiElement is RibbonPageGroup || uiElement is RibbonStatusBar || uiElement is PopupMenu
                || uiElement is BarItemLinkCollection;
        }

        public IUIElementAdapter GetAdapter(object uiElement)
        {
            if (uiElement is RibbonControl)
            {
                return new RibbonPageCollectionUIAdapter(((RibbonControl)uiElement).Pages);
            }
            if (uiElement is RibbonPageCategory)
            {
                return new RibbonPageCollectionUIAdapter(((RibbonPageCategory)uiElement).Pages);
            }
            if (uiElement is RibbonPage)
            {
                return new RibbonPageGroupCollectionUIAdapter(((RibbonPage)uiElement).Groups);
            }
            if (uiElement is RibbonPageGroup)
            {
                RibbonPageGroup group = (RibbonPageGroup)uiElement;
                return new BarLinksCollectionUIAdapter(group.ItemLinks, group.Ribbon == null ? null : group.Ribbon.Items);
            }
            if (uiElement is RibbonStatusBar)
            {
                return new RibbonStatusBarUIAdapter((RibbonStatusBar)uiElement);
            }
            if (uiElement is PopupMenu)
            {
                return new BarLinksCollectionUIAdapter(((PopupMenu)uiElement).ItemLinks, null);
            }
            if (uiElement is BarItemLinkCollection)
            {
                return new BarLinksCollectionUIAdapter((BarItemLinkCollection)uiElement, null);
            }
            throw new ArgumentException("The element is not a ribbon element.", "uiElement");
        }
    }

    /// <summary>Adapters for the navigation bar registered as a site: the bar takes groups, a group takes items.</summary>
    public class XtraNavBarUIAdapterFactory : IUIElementAdapterFactory
    {
        public bool Supports(object uiElement)
        {
            return uiElement is NavBarControl || uiElement is NavBarGroup;
        }

        public IUIElementAdapter GetAdapter(object uiElement)
        {
            if (uiElement is NavBarControl)
            {
                return new NavBarGroupsUIAdapter((NavBarControl)uiElement);
            }
            if (uiElement is NavBarGroup)
            {
                return new NavBarItemsUIAdapter((NavBarGroup)uiElement);
            }
            throw new ArgumentException("The element is not a navigation bar element.", "uiElement");
        }

        private class NavBarGroupsUIAdapter : UIElementAdapter<NavBarGroup>
        {
            private readonly NavBarControl navBar;

            public NavBarGroupsUIAdapter(NavBarControl navBar)
            {
                this.navBar = navBar;
            }

            protected override NavBarGroup Add(NavBarGroup uiElement)
            {
                navBar.Groups.Add(uiElement);
                return uiElement;
            }

            protected override void Remove(NavBarGroup uiElement)
            {
                navBar.Groups.Remove(uiElement);
            }
        }

        private class NavBarItemsUIAdapter : UIElementAdapter<NavBarItem>
        {
            private readonly NavBarGroup group;

            public NavBarItemsUIAdapter(NavBarGroup group)
            {
                this.group = group;
            }

            protected override NavBarItem Add(NavBarItem uiElement)
            {
                if (group.NavBar != null && !group.NavBar.Items.Contains(uiElement))
                {
                    group.NavBar.Items.Add(uiElement);
                }
                group.ItemLinks.Add(uiElement);
                return uiElement;
            }

            protected override void Remove(NavBarItem uiElement)
            {
                foreach (NavBarItemLink link in group.ItemLinks.Where(l => l.Item == uiElement).ToArray())
                {
                    group.ItemLinks.Remove(link);
                }
            }
        }
    }
}
