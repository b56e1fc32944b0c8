// Stand-in for DevExpress (DevExpress.XtraTreeList.Nodes): the nodes of a tree list. A node holds its cell
// values (unbound mode) or the data record it shows (bound and virtual modes), its child nodes, its expanded,
// checked and selected states, its tag and images; the tree list paints and edits it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        TreeListNodes nodes;
        object[] values = new object[0];
        CheckState checkState;
        bool expanded, visible = true, hasChildren;
        internal object DataRecord;
        internal bool ChildrenLoaded = true;

        protected TreeListNode() : this(-1, null) { }

        public TreeListNode(int id, TreeListNodes owner)
        {
            Id = id;
            Owner = owner;
        }

        public int Id { get; internal set; }
        public TreeListNodes Owner { get; internal set; }
        public virtual TreeList TreeList { get { return Owner?.TreeList; } }
        public TreeListNode ParentNode { get { return Owner?.ParentNode; } }
        public object Tag { get; set; }
        public virtual int ImageIndex { get; set; } = -1;
        public virtual int SelectImageIndex { get; set; } = -1;
        public int StateImageIndex { get; set; } = -1;

        /// <summary>The child nodes (loaded from a virtual data source when first asked for).</summary>
        public TreeListNodes Nodes
        {
            get
            {
                if (nodes == null) nodes = new TreeListNodes(TreeList, this);
                if (!ChildrenLoaded) { ChildrenLoaded = true; TreeList?.LoadVirtualChildren(this); }
                return nodes;
            }
        }

        internal TreeListNodes NodesCore { get { return nodes ?? (nodes = new TreeListNodes(TreeList, this)); } }

        public int Level { get { int level = 0; for (var parent = ParentNode; parent != null; parent = parent.ParentNode) level++; return level; } }
        public TreeListNode RootNode { get { var node = this; while (node.ParentNode != null) node = node.ParentNode; return node; } }

        /// <summary>Whether the node has (or, set by code, shows that it has) children.</summary>
        public virtual bool HasChildren
        {
            get
            {
                if (hasChildren) return true;
                if (!ChildrenLoaded) return Nodes.Count > 0;
                return nodes != null && nodes.Count > 0;
            }
            set { hasChildren = value; TreeList?.LayoutChanged(); }
        }

        public bool Expanded
        {
            get { return expanded; }
            set { if (TreeList != null) TreeList.SetNodeExpanded(this, value); else expanded = value; }
        }
        internal void SetExpanded(bool value) { expanded = value; }

        public void Expand() { Expanded = true; }
        public void Collapse() { Expanded = false; }
        public void ExpandAll() { Expanded = true; foreach (var child in Nodes.ToList()) child.ExpandAll(); }
        public void CollapseAll() { foreach (var child in Nodes.ToList()) child.CollapseAll(); Expanded = false; }

        public bool Visible { get { return visible; } set { visible = value; TreeList?.OnNodesChanged(); } }
        public bool Focused { get { return TreeList != null && TreeList.FocusedNode == this; } }

        public bool Selected
        {
            get { return TreeList != null && TreeList.Selection.Contains(this); }
            set { if (TreeList == null) return; if (value) TreeList.Selection.Add(this); else TreeList.Selection.Remove(this); }
        }

        public CheckState CheckState { get { return checkState; } set { checkState = value; TreeList?.Invalidate(); } }
        public bool Checked { get { return checkState == CheckState.Checked; } set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; } }

        /// <summary>A cell of the node: a column, its field name, its index, or a field of the node's data record.</summary>
        public virtual object this[object columnID]
        {
            get { return TreeList == null ? GetStoredValue(columnID as TreeListColumn, columnID) : TreeList.GetNodeValue(this, columnID); }
            set { if (TreeList == null) SetStoredValue(columnID is int ? (int)columnID : -1, value); else TreeList.SetNodeValue(this, columnID, value); }
        }

        public object GetValue(object columnID) { return this[columnID]; }
        public void SetValue(object columnID, object value) { this[columnID] = value; }

        public string GetDisplayText(object columnID)
        {
            if (TreeList == null) return Convert.ToString(this[columnID]);
            return TreeList.GetNodeDisplayText(this, columnID);
        }

        internal object GetStoredValue(TreeListColumn column, object columnID)
        {
            int index = column != null ? column.AbsoluteIndex : columnID is int ? (int)columnID : -1;
            return index >= 0 && index < values.Length ? values[index] : null;
        }

        internal void SetStoredValue(int index, object value)
        {
            if (index < 0) return;
            if (index >= values.Length) Array.Resize(ref values, index + 1);
            values[index] = value;
        }

        internal void SetValues(object[] data) { values = data == null ? new object[0] : (object[])data.Clone(); }
        internal object[] StoredValues { get { return values; } }

        public TreeListNode NextNode { get { return Sibling(1); } }
        public TreeListNode PrevNode { get { return Sibling(-1); } }
        public TreeListNode FirstNode { get { return nodes != null && nodes.Count > 0 ? nodes[0] : null; } }
        public TreeListNode LastNode { get { return nodes != null && nodes.Count > 0 ? nodes[nodes.Count - 1] : null; } }
        public TreeListNode NextVisibleNode { get { return TreeList?.GetVisibleNeighbour(this, 1); } }
        public TreeListNode PrevVisibleNode { get { return TreeList?.GetVisibleNeighbour(this, -1); } }

        TreeListNode Sibling(int delta)
        {
            if (Owner == null) return null;
            int index = Owner.IndexOf(this) + delta;
            return index >= 0 && index < Owner.Count ? Owner[index] : null;
        }

        /// <summary>Takes the node out of the tree.</summary>
        public void Remove() { Owner?.Remove(this); }

        public bool HasAsParent(TreeListNode node)
        {
            for (var parent = ParentNode; parent != null; parent = parent.ParentNode) if (parent == node) return true;
            return false;
        }

        public override string ToString() { return TreeList == null ? base.ToString() : GetDisplayText(0); }
    }

    /// <summary>The child nodes of a node (or the root nodes of a tree list).</summary>
    public class TreeListNodes : IEnumerable<TreeListNode>, IList
    {
        readonly List<TreeListNode> items = new List<TreeListNode>();

        public TreeListNodes(TreeList treeList) : this(treeList, null) { }
        public TreeListNodes(TreeList treeList, TreeListNode parentNode) { TreeList = treeList; ParentNode = parentNode; }

        public TreeList TreeList { get; internal set; }
        public TreeListNode ParentNode { get; private set; }
        public int Count { get { return items.Count; } }
        public TreeListNode this[int index] { get { return items[index]; } }
        public TreeListNode FirstNode { get { return items.Count > 0 ? items[0] : null; } }
        public TreeListNode LastNode { get { return items.Count > 0 ? items[items.Count - 1] : null; } }

        /// <summary>A new child node with the given cell values (an array in column order, or a data record).</summary>
        public TreeListNode Add(object nodeData)
        {
            if (TreeList != null) return TreeList.AppendNode(nodeData, ParentNode);
            var node = new TreeListNode(-1, this);
            node.SetValues(nodeData as object[]);
            items.Add(node);
            return node;
        }

        public TreeListNode Add() { return Add(null); }

        internal void AddCore(TreeListNode node) { InsertCore(items.Count, node); }

        internal void InsertCore(int index, TreeListNode node)
        {
            node.Owner = this;
            items.Insert(Math.Max(0, Math.Min(index, items.Count)), node);
        }

        internal bool RemoveCore(TreeListNode node) { return items.Remove(node); }
        internal void SortCore(Comparison<TreeListNode> comparison)
        {
            var ordered = items.Select((n, i) => new { n, i }).ToList();
            ordered.Sort((a, b) => { int r = comparison(a.n, b.n); return r != 0 ? r : a.i.CompareTo(b.i); });
            items.Clear();
            items.AddRange(ordered.Select(o => o.n));
        }

        public void Remove(TreeListNode node)
        {
            if (TreeList != null) { TreeList.DeleteNode(node); return; }
            items.Remove(node);
        }

        public void RemoveAt(int index) { Remove(items[index]); }

        public void Clear()
        {
            if (TreeList != null) { TreeList.ClearChildNodes(this); return; }
            items.Clear();
        }

        internal void ClearCore() { items.Clear(); }

        public bool Contains(TreeListNode node) { return items.Contains(node); }
        public int IndexOf(TreeListNode node) { return items.IndexOf(node); }
        public TreeListNode[] ToArray() { return items.ToArray(); }

        public IEnumerator<TreeListNode> GetEnumerator() { return items.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        #region IList
        object IList.this[int index] { get { return items[index]; } set { throw new NotSupportedException(); } }
        bool IList.IsReadOnly { get { return false; } }
        bool IList.IsFixedSize { get { return false; } }
        int IList.Add(object value) { var node = value as TreeListNode ?? Add(value); return IndexOf(node); }
        bool IList.Contains(object value) { return value is TreeListNode && Contains((TreeListNode)value); }
        int IList.IndexOf(object value) { return value is TreeListNode ? IndexOf((TreeListNode)value) : -1; }
        void IList.Insert(int index, object value) { throw new NotSupportedException(); }
        void IList.Remove(object value) { if (value is TreeListNode) Remove((TreeListNode)value); }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        #endregion
    }
}

namespace DevExpress.XtraTreeList
{
    using DevExpress.XtraTreeList.Nodes;

    /// <summary>The selected nodes of a tree list; changing it raises the tree list's SelectionChanged.</summary>
    public class TreeListMultiSelection : IEnumerable<TreeListNode>, ICollection
    {
        readonly List<TreeListNode> items = new List<TreeListNode>();
        readonly TreeList treeList;

        internal TreeListMultiSelection(TreeList treeList) { this.treeList = treeList; }

        public int Count { get { return items.Count; } }
        public TreeListNode this[int index] { get { return items[index]; } }
        public bool Contains(TreeListNode node) { return items.Contains(node); }

        public void Add(TreeListNode node)
        {
            if (node == null || items.Contains(node)) return;
            if (!treeList.OptionsSelection.MultiSelect) items.Clear();
            items.Add(node);
            treeList.OnSelectionChanged();
        }

        public void Add(IEnumerable<TreeListNode> nodes)
        {
            foreach (var node in nodes) if (node != null && !items.Contains(node)) items.Add(node);
            treeList.OnSelectionChanged();
        }

        public void Remove(TreeListNode node) { if (items.Remove(node)) treeList.OnSelectionChanged(); }

        public void Clear()
        {
            if (items.Count == 0) return;
            items.Clear();
            treeList.OnSelectionChanged();
        }

        internal void Set(TreeListNode node)
        {
            if (items.Count == 1 && items[0] == node || node == null && items.Count == 0) return;
            items.Clear();
            if (node != null) items.Add(node);
            treeList.OnSelectionChanged();
        }

        internal void RemoveWhere(Predicate<TreeListNode> match) { if (items.RemoveAll(match) > 0) treeList.OnSelectionChanged(); }

        public IEnumerator<TreeListNode> GetEnumerator() { return items.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
    }
}
