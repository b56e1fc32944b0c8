// Stand-in for DevExpress (DevExpress.XtraBars): item links, the places of an item in a bar, page group, status bar
// or menu. A link collection raises CollectionChanged when a link is added, removed or changed, and its owner then
// shows the links again.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarItemLink
    {
        bool beginGroup;

        public BarItemLink(BarItem item) { Item = item; }

        public BarItem Item { get; private set; }
        public BarItemLinkCollection Collection { get; internal set; }
        public bool BeginGroup { get { return beginGroup; } set { beginGroup = value; Changed(); } }

        internal ToolStripItem CreateView(bool inMenu) { return Item.CreateView(this, inMenu); }

        internal void Changed() { if (Collection != null) Collection.OnCollectionChanged(CollectionChangeAction.Refresh, this); }
    }

    public class BarCheckItemLink : BarItemLink
    {
        public BarCheckItemLink(BarCheckItem item) : base(item) { }
        public new BarCheckItem Item { get { return (BarCheckItem)base.Item; } }
    }

    public class BarItemLinkCollection : IEnumerable<BarItemLink>
    {
        readonly List<BarItemLink> links = new List<BarItemLink>();

        public event CollectionChangeEventHandler CollectionChanged;

        public int Count { get { return links.Count; } }
        public BarItemLink this[int index] { get { return links[index]; } }

        public BarItemLink Add(BarItem item) { return Insert(links.Count, item); }
        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            BarItemLink link = Add(item);
            link.BeginGroup = beginGroup;
            return link;
        }
        /// <summary>
        /// The key tips are ignored here. DevExpress assigns them to the new link when assignKeyTip
        /// is true.
        /// </summary>
        public BarItemLink Add(BarItem item, bool beginGroup, string keyTip, string dropDownKeyTip, bool assignKeyTip) { return Add(item, beginGroup); }

        public BarItemLink Insert(int index, BarItem item)
        {
            BarItemLink link = item.CreateLink();
            link.Collection = this;
            links.Insert(index, link);
            item.links.Add(link);
            OnCollectionChanged(CollectionChangeAction.Add, link);
            return link;
        }

        public void AddRange(BarItem[] items) { foreach (BarItem item in items) Add(item); }

        public void Remove(BarItemLink link)
        {
            if (!links.Remove(link)) return;
            link.Collection = null;
            link.Item.links.Remove(link);
            OnCollectionChanged(CollectionChangeAction.Remove, link);
        }

        public void RemoveAt(int index) { Remove(links[index]); }

        public void Clear()
        {
            foreach (BarItemLink link in links.ToArray())
            {
                links.Remove(link);
                link.Collection = null;
                link.Item.links.Remove(link);
            }
            OnCollectionChanged(CollectionChangeAction.Refresh, null);
        }

        internal void OnCollectionChanged(CollectionChangeAction action, BarItemLink link)
        {
            CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(action, link));
        }

        public IEnumerator<BarItemLink> GetEnumerator() { return links.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A link as the designer lists it: the item and whether it begins a group.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        /// <summary>
        /// The user defines and paint style are dropped here. DevExpress applies that paint style
        /// to the link for the settings the flags mark as user-defined.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, BarItemPaintStyle paintStyle) : this(item, false) { }

        public BarItem Item { get; private set; }
        public bool BeginGroup { get; private set; }
    }

    /// <summary>The designer's list of links; each one added becomes a link of the owner.</summary>
    public class LinksInfo
    {
        readonly BarItemLinkCollection links;

        internal LinksInfo(BarItemLinkCollection links) { this.links = links; }

        public void AddRange(LinkPersistInfo[] infos)
        {
            foreach (LinkPersistInfo info in infos)
            {
                if (info.Item != null) links.Add(info.Item, info.BeginGroup);
            }
        }
    }
}
