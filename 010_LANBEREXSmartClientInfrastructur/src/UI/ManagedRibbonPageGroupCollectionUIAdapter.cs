using System.Collections.Generic;
using DevExpress.XtraBars.Ribbon;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.UIElements;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    /// <summary>
    /// The page groups that the active view adds to a ribbon page: its own fixed groups stay, the views'
    /// groups are cleared when another view takes the page.
    /// </summary>
    public class ManagedRibbonPageGroupCollectionUIAdapter : RibbonPageGroupCollectionUIAdapter
    {
        private readonly List<RibbonPageGroup> fixedGroups = new List<RibbonPageGroup>();
        private readonly List<RibbonPageGroup> extensions = new List<RibbonPageGroup>();

        public ManagedRibbonPageGroupCollectionUIAdapter(RibbonPageGroupCollection groups)
            : base(groups)
        {
        }

        public void AddFixedPageGroup(RibbonPageGroup group)
        {
            fixedGroups.Add(group);
        }

        public void ClearExtensions()
        {
            foreach (RibbonPageGroup group in extensions.ToArray())
            {
                Remove(group);
            }
        }

        protected override RibbonPageGroup Add(RibbonPageGroup uiElement)
        {
            if (!Groups.Contains(uiElement))
            {
                base.Add(uiElement);
            }
            if (!fixedGroups.Contains(uiElement) && !extensions.Contains(uiElement))
            {
                extensions.Add(uiElement);
            }
            return uiElement;
        }

        protected override void Remove(RibbonPageGroup uiElement)
        {
            extensions.Remove(uiElement);
            base.Remove(uiElement);
        }
    }
}
