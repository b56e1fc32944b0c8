// Stand-in for DotNetLib.Windows.Forms (no package served): the items, sub-items, columns and collections of
// the ContainerListView tree-list control.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace DotNetLib.Windows.Forms
{
    public class ContainerListViewColumnHeader
    {
        private int _width = 100;
        private bool _visible = true;

        public ContainerListViewColumnHeader()
        {
            DefaultSortOrder = SortOrder.Ascending;
        }

        public string Text { get; set; }

        public int Width
        {
            get { return _width; }
            set { _width = Math.Max(MinimumWidth, value); Invalidate(); }
        }

        /// <summary>The narrowest the column may be made.</summary>
        public int MinimumWidth { get; set; }

        /// <summary>Widens or narrows the column to its widest cell among the list's rows, and its header's text when asked.</summary>
        public void AutoSizeWidth(bool includeHeader)
        {
            if (ListView == null)
                return;
            int width = includeHeader ? TextRenderer.MeasureText(Text ?? string.Empty, ListView.Font).Width : 0;
            foreach (ContainerListViewItem item in ListView.Items)
                if (Index < item.SubItems.Count)
                    width = Math.Max(width, TextRenderer.MeasureText(item.SubItems[Index].Text ?? string.Empty, ListView.Font).Width);
            Width = width + 8;
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; Invalidate(); }
        }

        /// <summary>Position of the column among the shown columns.</summary>
        public int DisplayIndex { get; set; }

        /// <summary>Whether the header is drawn as under the mouse.</summary>
        public bool Hovered { get; set; }

        /// <summary>Whether the header is drawn as pressed.</summary>
        public bool Pressed { get; set; }

        /// <summary>The image drawn on the header, if any.</summary>
        public System.Drawing.Image Image { get; set; }

        public object Tag { get; set; }

        /// <summary>Position of the column in its list's Columns.</summary>
        public int Index
        {
            get { return ListView == null ? -1 : ListView.Columns.IndexOf(this); }
        }

        /// <summary>
        /// Compares the sub-items of this column when the list is sorted by it, taking the sort order into
        /// account itself; null sorts by text.
        /// </summary>
        public IComparer CustomSortComparer { get; set; }

        /// <summary>How the column's values compare; Custom compares through CustomSortComparer.</summary>
        public SortDataType SortDataType { get; set; }

        /// <summary>The order the column sorts in when first clicked.</summary>
        public SortOrder DefaultSortOrder { get; set; }

        /// <summary>The order the list is sorted in by this column; None when it is not.</summary>
        public SortOrder SortOrder { get; internal set; }

        public ContainerListView ListView { get; internal set; }

        private void Invalidate()
        {
            if (ListView != null)
            {
                ListView.Invalidate();
            }
        }
    }

    public enum SortDataType
    {
        String,
        Custom
    }

    public class ContainerListViewColumnHeaderCollection : CollectionBase
    {
        private readonly ContainerListView _owner;

        internal ContainerListViewColumnHeaderCollection(ContainerListView owner)
        {
            _owner = owner;
        }

        public ContainerListViewColumnHeader this[int index]
        {
            get { return (ContainerListViewColumnHeader)List[index]; }
        }

        public int Add(ContainerListViewColumnHeader column)
        {
            return List.Add(column);
        }

        public void AddRange(ContainerListViewColumnHeader[] columns)
        {
            foreach (ContainerListViewColumnHeader column in columns)
            {
                List.Add(column);
            }
        }

        public int IndexOf(ContainerListViewColumnHeader column)
        {
            return List.IndexOf(column);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            ContainerListViewColumnHeader column = (ContainerListViewColumnHeader)value;
            column.ListView = _owner;
            column.DisplayIndex = index;
            _owner.Invalidate();
        }
    }

    public class ContainerListViewSubItem
    {
        public ContainerListViewSubItem()
        {
        }

        public ContainerListViewSubItem(int index)
        {
        }

        public ContainerListViewSubItem(string text)
        {
            Text = text;
        }

        public string Text { get; set; }

        public object Tag { get; set; }

        /// <summary>Colour of the text; Empty uses the list's.</summary>
        public Color ForeColor { get; set; }

        /// <summary>The item the sub-item belongs to.</summary>
        public ContainerListViewItem Item { get; internal set; }
    }

    public class ContainerListViewSubItemCollection : CollectionBase
    {
        private readonly ContainerListViewItem _owner;

        internal ContainerListViewSubItemCollection(ContainerListViewItem owner)
        {
            _owner = owner;
        }

        public ContainerListViewSubItem this[int index]
        {
            get { return (ContainerListViewSubItem)List[index]; }
        }

        public ContainerListViewSubItem Add(ContainerListViewSubItem subItem)
        {
            List.Add(subItem);
            return subItem;
        }

        public ContainerListViewSubItem Add(string text)
        {
            return Add(new ContainerListViewSubItem(text));
        }

        protected override void OnInsertComplete(int index, object value)
        {
            ((ContainerListViewSubItem)value).Item = _owner;
        }
    }

    /// <summary>A row of the list; its Items are its children in the tree.</summary>
    public class ContainerListViewItem
    {
        private bool _selected;
        private bool _expanded;
        private Color _backColor;

        public ContainerListViewItem()
        {
            SubItems = new ContainerListViewSubItemCollection(this);
            Items = new ContainerListViewItemCollection(null, this);
            ImageIndex = -1;
            SelectedImageIndex = -1;
        }

        public ContainerListViewItem(string text)
            : this()
        {
            Text = text;
        }

        public string Text { get; set; }

        public object Tag { get; set; }

        public int ImageIndex { get; set; }

        public int SelectedImageIndex { get; set; }

        /// <summary>The row's background when it is not selected; Empty leaves the list's.</summary>
        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; Invalidate(); }
        }

        /// <summary>Whether the item may be part of a multiple selection (else selecting it selects it alone).</summary>
        public bool IsMultiSelectable { get; set; } = true;

        public ContainerListViewSubItemCollection SubItems { get; private set; }

        public ContainerListViewItemCollection Items { get; private set; }

        /// <summary>Holds the drawing of the item's list while its rows change, until EndUpdate.</summary>
        public void BeginUpdate()
        {
            if (ListView != null)
                ListView.BeginUpdate();
        }

        public void EndUpdate()
        {
            if (ListView != null)
                ListView.EndUpdate();
        }

        public ContainerListViewItem ParentItem { get; internal set; }

        public ContainerListView ListView
        {
            get { return ParentItem != null ? ParentItem.ListView : OwnerListView; }
        }

        /// <summary>The next item under the same parent, or null for the last one.</summary>
        public ContainerListViewItem NextItem
        {
            get
            {
                ContainerListViewItemCollection siblings = ParentItem != null ? ParentItem.Items : ListView != null ? ListView.Items : null;
                int index = siblings == null ? -1 : siblings.IndexOf(this);
                return index >= 0 && index + 1 < siblings.Count ? siblings[index + 1] : null;
            }
        }

        /// <summary>Whether this is the list's focused item, the one the keyboard moves from.</summary>
        public bool Focused
        {
            get
            {
                return ListView != null && ListView.FocusedItem == this;
            }
            set
            {
                if (ListView != null)
                {
                    ListView.FocusedItem = value ? this : ListView.FocusedItem == this ? null : ListView.FocusedItem;
                }
            }
        }

        public bool HasChildren
        {
            get { return Items.Count > 0; }
        }

        public bool Expanded
        {
            get { return _expanded; }
        }

        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                if (_selected != value)
                {
                    _selected = value;
                    if (ListView != null)
                    {
                        ListView.OnItemSelectionChanged(this);
                    }
                }
            }
        }

        internal ContainerListView OwnerListView { get; set; }

        internal int Level
        {
            get { return ParentItem == null ? 0 : ParentItem.Level + 1; }
        }

        public virtual void Expand()
        {
            _expanded = true;
            Invalidate();
        }

        public virtual void Collapse()
        {
            _expanded = false;
            Invalidate();
        }

        private void Invalidate()
        {
            if (ListView != null)
            {
                ListView.Invalidate();
            }
        }
    }

    public class ContainerListViewItemCollection : CollectionBase
    {
        private readonly ContainerListView _listView;
        private readonly ContainerListViewItem _parent;

        internal ContainerListViewItemCollection(ContainerListView listView, ContainerListViewItem parent)
        {
            _listView = listView;
            _parent = parent;
        }

        public ContainerListViewItem this[int index]
        {
            get { return (ContainerListViewItem)List[index]; }
        }

        public ContainerListViewItem Add(ContainerListViewItem item)
        {
            List.Add(item);
            return item;
        }

        public ContainerListViewItem Add(string text)
        {
            return Add(new ContainerListViewItem(text));
        }

        public void AddRange(ContainerListViewItem[] items)
        {
            foreach (ContainerListViewItem item in items)
            {
                List.Add(item);
            }
        }

        public void Insert(int index, ContainerListViewItem item)
        {
            List.Insert(index, item);
        }

        public void Remove(ContainerListViewItem item)
        {
            List.Remove(item);
        }

        public int IndexOf(ContainerListViewItem item)
        {
            return List.IndexOf(item);
        }

        public bool Contains(ContainerListViewItem item)
        {
            return List.Contains(item);
        }

        public void Sort(IComparer comparer)
        {
            InnerList.Sort(comparer);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            ContainerListViewItem item = (ContainerListViewItem)value;
            item.ParentItem = _parent;
            item.OwnerListView = _listView;
            Invalidate();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            ContainerListViewItem item = (ContainerListViewItem)value;
            item.Selected = false;
            item.ParentItem = null;
            item.OwnerListView = null;
            Invalidate();
        }

        protected override void OnClearComplete()
        {
            Invalidate();
        }

        private void Invalidate()
        {
            ContainerListView listView = _listView ?? (_parent == null ? null : _parent.ListView);
            if (listView != null)
            {
                listView.Invalidate();
            }
        }
    }

    /// <summary>The selected items of a list, in the order they were selected.</summary>
    public class ContainerListViewSelectedItemCollection : ReadOnlyCollectionBase
    {
        public ContainerListViewItem this[int index]
        {
            get { return (ContainerListViewItem)InnerList[index]; }
        }

        /// <summary>Deselects every selected item.</summary>
        public void Clear()
        {
            foreach (ContainerListViewItem item in new ArrayList(InnerList))
            {
                item.Selected = false;
            }
        }

        internal void Set(ContainerListViewItem item, bool selected)
        {
            InnerList.Remove(item);
            if (selected)
            {
                InnerList.Add(item);
            }
        }
    }

    public class ContainerListViewEventArgs : EventArgs
    {
        public ContainerListViewEventArgs(ContainerListViewItem item, ContainerListViewColumnHeader columnHeader, Point mousePosition)
        {
            Item = item;
            ColumnHeader = columnHeader;
            MousePosition = mousePosition;
        }

        public ContainerListViewItem Item { get; private set; }

        public ContainerListViewColumnHeader ColumnHeader { get; private set; }

        public Point MousePosition { get; private set; }
    }

    public delegate void ContainerListViewEventHandler(object sender, ContainerListViewEventArgs e);
}
