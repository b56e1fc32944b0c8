/*
 * Builds a tree of entries for a settings view, each with a name, description, glyph, order index
 * and the SmartPart to show. When an item is added to a node's ChildItems, the BindingList
 * ListChanged handler sets that item's Parent to the node, so the tree is built by adding children
 * rather than by setting parents.
 */
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;

namespace LANBEREX.SmartClient.Infrastructure.Interface
{
    public class SettingsViewItem
    {
        public SettingsViewItem()
        {
            childItems = new BindingList<SettingsViewItem>();
            childItems.ListChanged += childItems_ListChanged;
        }

        /// <summary>
        /// Sets Parent only; it does not add this item to parent.ChildItems.
        /// </summary>
        public SettingsViewItem(SettingsViewItem parent)
            : this()
        {
            this.parent = parent;
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public object SmartPart { get; set; }
        public Image Glyph { get; set; }
        public int OrderIndex { get; set; }

        private SettingsViewItem parent;
        public SettingsViewItem Parent
        {
            get { return parent; }
        }

        private BindingList<SettingsViewItem> childItems;
        public IList<SettingsViewItem> ChildItems
        {
            get { return childItems; }
        }

        /// <summary>
        /// Only ItemAdded is handled, so replacing an item through the indexer or removing one
        /// leaves its Parent unchanged.
        /// </summary>
        void childItems_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
                childItems[e.NewIndex].parent = this;
        }
    }
}
