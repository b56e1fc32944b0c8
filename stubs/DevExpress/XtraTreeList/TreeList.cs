// Stand-in for DevExpress (DevExpress.XtraTreeList): the tree list, a tree whose nodes have cells under
// columns. Nodes are added by code (unbound mode), built from a data source (a list whose rows are linked
// by KeyFieldName and ParentFieldName), or read from data objects that hand out their children and cells
// (IVirtualTreeListData). The control paints the column headers and the visible nodes with their expand
// buttons, check boxes, images and cells; it keeps the focused node and the selection, expands, checks,
// sorts, edits cells with in-place editors, drags nodes to new places, and raises the events the program
// subscribes to.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
    public partial class TreeList : EditorContainer
    {
        static readonly object focusedNodeChanged = new object(), focusedColumnChanged = new object(), beforeFocusNode = new object(),
            beforeExpand = new object(), afterExpand = new object(), beforeCollapse = new object(), afterCollapse = new object(),
            beforeCheckNode = new object(), afterCheckNode = new object(), selectionChanged = new object(), cellValueChanged = new object(),
            cellValueChanging = new object(), customNodeCellEdit = new object(), customNodeCellEditForEditing = new object(), nodeCellStyle = new object(),
            customDrawNodeCell = new object(), customColumnDisplayText = new object(), compareNodeValues = new object(), customColumnSort = new object(),
            showingEditor = new object(), shownEditor = new object(), hiddenEditor = new object(), validatingEditor = new object(),
            popupMenuShowing = new object(), columnChanged = new object(), columnWidthChanged = new object(), columnPositionChanged = new object(),
            startSorting = new object(), endSorting = new object(), afterDragNode = new object(), afterDropNode = new object(),
            beforeDragNode = new object(), calcNodeDragImageIndex = new object(), nodesReloaded = new object(), virtualTreeGetChildNodes = new object();

        readonly TreeListColumnCollection columns;
        readonly TreeListNodes nodes;
        readonly TreeListMultiSelection selection;
        readonly TreeListOptionsBehavior optionsBehavior = new TreeListOptionsBehavior();
        readonly TreeListOptionsView optionsView = new TreeListOptionsView();
        readonly TreeListOptionsSelection optionsSelection = new TreeListOptionsSelection();
        readonly TreeListOptionsCustomization optionsCustomization = new TreeListOptionsCustomization();
        readonly TreeListOptionsMenu optionsMenu = new TreeListOptionsMenu();
        readonly TreeListOptionsDragAndDrop optionsDragAndDrop = new TreeListOptionsDragAndDrop();
        readonly TreeListAppearanceCollection appearance = new TreeListAppearanceCollection();
        readonly List<TreeListColumn> sortColumns = new List<TreeListColumn>();
        readonly List<TreeListNode> visibleNodes = new List<TreeListNode>();
        readonly TreeListViewInfo viewInfo;
        object dataSource;
        string dataMember = string.Empty, keyFieldName = "ID", parentFieldName = "ParentID";
        IList list;
        PropertyDescriptorCollection descriptors;
        int nextNodeId, updateCount, unboundLoad, topIndex, initCount;
        bool visibleDirty = true, sortDirty;
        TreeListNode focusedNode;
        TreeListColumn focusedColumn;
        VScrollBar vScroll;
        int rowHeight = -1, treeLevelWidth = 18;

        public TreeList()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            columns = new TreeListColumnCollection(this);
            nodes = new TreeListNodes(this);
            selection = new TreeListMultiSelection(this);
            viewInfo = new TreeListViewInfo(this);
            optionsBehavior.Changed += (s, e) => { if (!optionsBehavior.Editable) HideEditor(); };
            optionsSelection.Changed += (s, e) => { if (!optionsSelection.MultiSelect) selection.Set(focusedNode); };
            BackColor = SystemColors.Window;
            TabStop = true;
        }

        protected override Size DefaultSize { get { return new Size(300, 200); } }
        protected internal virtual TreeListColumn CreateColumn() { return new TreeListColumn(); }

        #region properties
        public TreeListColumnCollection Columns { get { return columns; } }
        public TreeListNodes Nodes { get { EnsureData(); return nodes; } }
        public TreeListMultiSelection Selection { get { return selection; } }
        public TreeListOptionsBehavior OptionsBehavior { get { return optionsBehavior; } }
        public TreeListOptionsView OptionsView { get { return optionsView; } }
        public TreeListOptionsSelection OptionsSelection { get { return optionsSelection; } }
        public TreeListOptionsCustomization OptionsCustomization { get { return optionsCustomization; } }
        public TreeListOptionsMenu OptionsMenu { get { return optionsMenu; } }
        public TreeListOptionsDragAndDrop OptionsDragAndDrop { get { return optionsDragAndDrop; } }
        public TreeListAppearanceCollection Appearance { get { return appearance; } }
        public TreeListViewInfo ViewInfo { get { return viewInfo; } }
        public TreeListViewStyle ViewStyle { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public ImageList SelectImageList { get; set; }
        public object StateImageList { get; set; }
        public int RowHeight { get { return rowHeight; } set { rowHeight = value; LayoutChanged(); } }
        public int TreeLevelWidth { get { return treeLevelWidth; } set { treeLevelWidth = Math.Max(8, value); LayoutChanged(); } }
        public int HorzScrollStep { get; set; } = 3;
        public int MinWidth { get; set; } = 20;
        public TreeListColumn AutoFillColumn { get; set; }
        public Rectangle CustomizationFormBounds { get; set; }
        public string PreviewFieldName { get; set; }
        public List<TreeListColumn> VisibleColumns { get { return columns.GetVisible(); } }
        public TreeListState State { get { return activeEditor != null ? TreeListState.Editing : draggingNodes ? TreeListState.NodeDragging : TreeListState.Regular; } }
        #endregion

        #region events
        public event FocusedNodeChangedEventHandler FocusedNodeChanged { add { Events.AddHandler(focusedNodeChanged, value); } remove { Events.RemoveHandler(focusedNodeChanged, value); } }
        public event EventHandler FocusedColumnChanged { add { Events.AddHandler(focusedColumnChanged, value); } remove { Events.RemoveHandler(focusedColumnChanged, value); } }
        public event BeforeFocusNodeEventHandler BeforeFocusNode { add { Events.AddHandler(beforeFocusNode, value); } remove { Events.RemoveHandler(beforeFocusNode, value); } }
        public event BeforeExpandEventHandler BeforeExpand { add { Events.AddHandler(beforeExpand, value); } remove { Events.RemoveHandler(beforeExpand, value); } }
        public event NodeEventHandler AfterExpand { add { Events.AddHandler(afterExpand, value); } remove { Events.RemoveHandler(afterExpand, value); } }
        public event BeforeCollapseEventHandler BeforeCollapse { add { Events.AddHandler(beforeCollapse, value); } remove { Events.RemoveHandler(beforeCollapse, value); } }
        public event NodeEventHandler AfterCollapse { add { Events.AddHandler(afterCollapse, value); } remove { Events.RemoveHandler(afterCollapse, value); } }
        public event CheckNodeEventHandler BeforeCheckNode { add { Events.AddHandler(beforeCheckNode, value); } remove { Events.RemoveHandler(beforeCheckNode, value); } }
        public event NodeEventHandler AfterCheckNode { add { Events.AddHandler(afterCheckNode, value); } remove { Events.RemoveHandler(afterCheckNode, value); } }
        public event EventHandler SelectionChanged { add { Events.AddHandler(selectionChanged, value); } remove { Events.RemoveHandler(selectionChanged, value); } }
        public event CellValueChangedEventHandler CellValueChanged { add { Events.AddHandler(cellValueChanged, value); } remove { Events.RemoveHandler(cellValueChanged, value); } }
        public event CellValueChangedEventHandler CellValueChanging { add { Events.AddHandler(cellValueChanging, value); } remove { Events.RemoveHandler(cellValueChanging, value); } }
        public event GetCustomNodeCellEditEventHandler CustomNodeCellEdit { add { Events.AddHandler(customNodeCellEdit, value); } remove { Events.RemoveHandler(customNodeCellEdit, value); } }
        public event GetCustomNodeCellEditEventHandler CustomNodeCellEditForEditing { add { Events.AddHandler(customNodeCellEditForEditing, value); } remove { Events.RemoveHandler(customNodeCellEditForEditing, value); } }
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle { add { Events.AddHandler(nodeCellStyle, value); } remove { Events.RemoveHandler(nodeCellStyle, value); } }
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell { add { Events.AddHandler(customDrawNodeCell, value); } remove { Events.RemoveHandler(customDrawNodeCell, value); } }
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText { add { Events.AddHandler(customColumnDisplayText, value); } remove { Events.RemoveHandler(customColumnDisplayText, value); } }
        public event CompareNodeValuesEventHandler CompareNodeValues { add { Events.AddHandler(compareNodeValues, value); } remove { Events.RemoveHandler(compareNodeValues, value); } }
        public event CustomColumnSortEventHandler CustomColumnSort { add { Events.AddHandler(customColumnSort, value); } remove { Events.RemoveHandler(customColumnSort, value); } }
        public event CancelEventHandler ShowingEditor { add { Events.AddHandler(showingEditor, value); } remove { Events.RemoveHandler(showingEditor, value); } }
        public event EventHandler ShownEditor { add { Events.AddHandler(shownEditor, value); } remove { Events.RemoveHandler(shownEditor, value); } }
        public event EventHandler HiddenEditor { add { Events.AddHandler(hiddenEditor, value); } remove { Events.RemoveHandler(hiddenEditor, value); } }
        public event BaseContainerValidateEditorEventHandler ValidatingEditor { add { Events.AddHandler(validatingEditor, value); } remove { Events.RemoveHandler(validatingEditor, value); } }
        public event PopupMenuShowingEventHandler PopupMenuShowing { add { Events.AddHandler(popupMenuShowing, value); } remove { Events.RemoveHandler(popupMenuShowing, value); } }
        public event ColumnChangedEventHandler ColumnChanged { add { Events.AddHandler(columnChanged, value); } remove { Events.RemoveHandler(columnChanged, value); } }
        public event ColumnWidthChangedEventHandler ColumnWidthChanged { add { Events.AddHandler(columnWidthChanged, value); } remove { Events.RemoveHandler(columnWidthChanged, value); } }
        public event EventHandler ColumnPositionChanged { add { Events.AddHandler(columnPositionChanged, value); } remove { Events.RemoveHandler(columnPositionChanged, value); } }
        public event EventHandler StartSorting { add { Events.AddHandler(startSorting, value); } remove { Events.RemoveHandler(startSorting, value); } }
        public event EventHandler EndSorting { add { Events.AddHandler(endSorting, value); } remove { Events.RemoveHandler(endSorting, value); } }
        public event AfterDragNodeEventHandler AfterDragNode { add { Events.AddHandler(afterDragNode, value); } remove { Events.RemoveHandler(afterDragNode, value); } }
        public event AfterDropNodeEventHandler AfterDropNode { add { Events.AddHandler(afterDropNode, value); } remove { Events.RemoveHandler(afterDropNode, value); } }
        public event BeforeDragNodeEventHandler BeforeDragNode { add { Events.AddHandler(beforeDragNode, value); } remove { Events.RemoveHandler(beforeDragNode, value); } }
        public event CalcNodeDragImageIndexEventHandler CalcNodeDragImageIndex { add { Events.AddHandler(calcNodeDragImageIndex, value); } remove { Events.RemoveHandler(calcNodeDragImageIndex, value); } }
        public event EventHandler NodesReloaded { add { Events.AddHandler(nodesReloaded, value); } remove { Events.RemoveHandler(nodesReloaded, value); } }

        T Handler<T>(object key) where T : class { return Events[key] as T; }
        internal void OnSelectionChanged() { Handler<EventHandler>(selectionChanged)?.Invoke(this, EventArgs.Empty); Invalidate(); }
        #endregion

        #region data
        /// <summary>The rows the tree shows: a list or DataTable linked by KeyFieldName and ParentFieldName, or a virtual data object.</summary>
        [AttributeProvider(typeof(IListSource))]
        public object DataSource
        {
            get { return dataSource; }
            set { if (ReferenceEquals(dataSource, value)) return; dataSource = value; LoadData(); }
        }

        public string DataMember { get { return dataMember; } set { dataMember = value ?? string.Empty; LoadData(); } }
        public string KeyFieldName { get { return keyFieldName; } set { keyFieldName = value ?? string.Empty; LoadData(); } }
        public string ParentFieldName { get { return parentFieldName; } set { parentFieldName = value ?? string.Empty; LoadData(); } }
        public object RootValue { get; set; }

        bool IsVirtual { get { return dataSource is IVirtualTreeListData; } }
        bool IsBound { get { return dataSource != null && !IsVirtual; } }

        void EnsureData() { }

        /// <summary>Builds the nodes from the data source, keeping expanded and focused nodes by their records.</summary>
        void LoadData()
        {
            if (initCount > 0) return;
            if (list is IBindingList) ((IBindingList)list).ListChanged -= OnListChanged;
            list = null;
            descriptors = null;
            if (dataSource == null) { if (nodes.Count > 0 && nodes[0].DataRecord != null) ClearNodes(); return; }
            var expandedRecords = new HashSet<object>(AllNodes(nodes).Where(n => n.Expanded && n.DataRecord != null).Select(n => n.DataRecord));
            var focusedRecord = focusedNode?.DataRecord;
            HideEditor();
            nodes.ClearCore();
            if (IsVirtual)
            {
                var root = new TreeListNode(-1, null) { DataRecord = dataSource };
                foreach (var child in VirtualChildren(dataSource)) AddDataNode(nodes, child, true);
            }
            else
            {
                object resolved;
                try { resolved = ListBindingHelper.GetList(dataSource, dataMember); }
                catch (ArgumentException) { resolved = ListBindingHelper.GetList(dataSource); }
                list = resolved as IList ?? (resolved is IEnumerable ? ((IEnumerable)resolved).Cast<object>().ToList() : null);
                if (list != null)
                {
                    descriptors = ListBindingHelper.GetListItemProperties(list);
                    if (list is IBindingList) ((IBindingList)list).ListChanged += OnListChanged;
                    BuildBoundNodes();
                }
            }
            PopulateColumnsIfNeeded();
            foreach (var node in AllNodes(nodes)) if (node.DataRecord != null && expandedRecords.Contains(node.DataRecord)) node.SetExpanded(true);
            OnNodesChanged();
            var refocus = focusedRecord == null ? null : AllNodes(nodes).FirstOrDefault(n => ReferenceEquals(n.DataRecord, focusedRecord));
            SetFocusedNodeCore(refocus ?? (visibleNodesFirst() ?? null), true);
            Handler<EventHandler>(nodesReloaded)?.Invoke(this, EventArgs.Empty);
        }

        TreeListNode visibleNodesFirst() { EnsureVisible(); return visibleNodes.FirstOrDefault(); }

        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged) { Invalidate(); return; }
            if (InvokeRequired) BeginInvoke(new Action(LoadData)); else LoadData();
        }

        void BuildBoundNodes()
        {
            var keyProperty = FindDescriptor(keyFieldName);
            var parentProperty = FindDescriptor(parentFieldName);
            if (keyProperty == null || parentProperty == null)
            {
                foreach (var row in list) AddDataNode(nodes, row, false);
                return;
            }
            var byKey = new Dictionary<object, TreeListNode>();
            var pending = new List<KeyValuePair<TreeListNode, object>>();
            foreach (var row in list)
            {
                var node = CreateNode(nextNodeId++, nodes, null);
                node.DataRecord = row;
                var key = keyProperty.GetValue(row);
                if (key != null && !byKey.ContainsKey(key)) byKey[key] = node;
                pending.Add(new KeyValuePair<TreeListNode, object>(node, parentProperty.GetValue(row)));
            }
            foreach (var item in pending)
            {
                TreeListNode parent;
                bool isRoot = item.Value == null || item.Value is DBNull || (RootValue != null && Equals(item.Value, RootValue)) || !byKey.TryGetValue(item.Value, out parent) || parent == item.Key;
                if (isRoot) nodes.AddCore(item.Key);
                else byKey[item.Value].NodesCore.AddCore(item.Key);
            }
        }

        TreeListNode AddDataNode(TreeListNodes owner, object record, bool isVirtual)
        {
            var node = CreateNode(nextNodeId++, owner, null);
            node.DataRecord = record;
            if (isVirtual && record is IVirtualTreeListData) node.ChildrenLoaded = false;
            owner.AddCore(node);
            return node;
        }

        IList VirtualChildren(object record)
        {
            var data = record as IVirtualTreeListData;
            if (data == null) return new object[0];
            var info = new VirtualTreeGetChildNodesInfo(record);
            data.VirtualTreeGetChildNodes(info);
            return info.Children ?? new object[0];
        }

        /// <summary>Asks a virtual node's data object for its children, the first time they are needed.</summary>
        internal void LoadVirtualChildren(TreeListNode node)
        {
            foreach (var child in VirtualChildren(node.DataRecord)) AddDataNode(node.NodesCore, child, true);
        }

        PropertyDescriptor FindDescriptor(string name)
        {
            if (descriptors == null || string.IsNullOrEmpty(name)) return null;
            return descriptors.Find(name, false) ?? descriptors.Find(name, true);
        }

        internal Type GetFieldType(string fieldName)
        {
            return FindDescriptor(fieldName)?.PropertyType;
        }

        void PopulateColumnsIfNeeded()
        {
            if (columns.Count > 0 || descriptors == null || !optionsBehavior.AutoPopulateColumns) return;
            foreach (PropertyDescriptor descriptor in descriptors)
            {
                if (!descriptor.IsBrowsable || descriptor.Name == keyFieldName || descriptor.Name == parentFieldName) continue;
                var column = columns.AddField(descriptor.Name);
                column.Caption = descriptor.DisplayName;
                column.Visible = true;
            }
        }

        /// <summary>Reads the data source again.</summary>
        public void RefreshDataSource() { LoadData(); }
        public void ForceInitialize() { if (initCount > 0) { initCount = 0; LoadData(); } }

        /// <summary>The data record a node shows: the list row (bound mode) or data object (virtual mode); null for unbound nodes.</summary>
        public object GetDataRecordByNode(TreeListNode node) { return node?.DataRecord; }

        public TreeListNode FindNodeByKeyID(object keyID)
        {
            var key = FindDescriptor(keyFieldName);
            if (key == null || keyID == null) return null;
            return AllNodes(nodes).FirstOrDefault(n => n.DataRecord != null && ValueComparer.Default.Compare(key.GetValue(n.DataRecord), keyID) == 0);
        }

        public TreeListNode FindNodeByFieldValue(string fieldName, object value)
        {
            return AllNodes(nodes).FirstOrDefault(n => Equals(GetNodeValue(n, fieldName), value));
        }

        public TreeListNode FindNodeByID(int nodeID) { return AllNodes(nodes).FirstOrDefault(n => n.Id == nodeID); }

        internal static IEnumerable<TreeListNode> AllNodes(TreeListNodes owner)
        {
            foreach (var node in owner)
            {
                yield return node;
                if (!node.ChildrenLoaded) continue;
                foreach (var child in AllNodes(node.NodesCore)) yield return child;
            }
        }
        #endregion

        #region node values
        TreeListColumn ResolveColumn(object columnID)
        {
            var column = columnID as TreeListColumn;
            if (column != null) return column;
            if (columnID is int) { int index = (int)columnID; return index >= 0 && index < columns.Count ? columns[index] : null; }
            var name = columnID as string;
            return name == null ? null : columns.ColumnByFieldName(name) ?? columns.ColumnByName(name);
        }

        /// <summary>A cell of a node: the stored value (unbound), the record's field (bound) or the data object's cell (virtual).</summary>
        internal object GetNodeValue(TreeListNode node, object columnID)
        {
            var column = ResolveColumn(columnID);
            var record = node.DataRecord;
            if (record == null) return node.GetStoredValue(column, columnID);
            var virtualData = record as IVirtualTreeListData;
            if (virtualData != null && column != null)
            {
                var info = new VirtualTreeGetCellValueInfo(record, column);
                virtualData.VirtualTreeGetCellValue(info);
                return info.CellData;
            }
            string field = column != null ? column.FieldName : columnID as string;
            return string.IsNullOrEmpty(field) ? null : RepositoryItemLookUpEditBase.GetFieldValue(record, field);
        }

        internal void SetNodeValue(TreeListNode node, object columnID, object value)
        {
            var column = ResolveColumn(columnID);
            var record = node.DataRecord;
            if (record == null)
            {
                int index = column != null ? column.AbsoluteIndex : columnID is int ? (int)columnID : -1;
                node.SetStoredValue(index, value);
            }
            else if (record is IVirtualTreeListData && column != null)
            {
                var info = new VirtualTreeSetCellValueInfo(record, column, GetNodeValue(node, column), value);
                ((IVirtualTreeListData)record).VirtualTreeSetCellValue(info);
            }
            else
            {
                string field = column != null ? column.FieldName : columnID as string;
                SetRecordField(record, field, value);
            }
            Invalidate();
        }

        void SetRecordField(object record, string field, object value)
        {
            if (string.IsNullOrEmpty(field)) return;
            var row = record as DataRowView;
            if (row != null) { if (row.Row.Table.Columns.Contains(field)) row[field] = value ?? DBNull.Value; return; }
            var property = TypeDescriptor.GetProperties(record).Find(field, true);
            if (property == null || property.IsReadOnly) return;
            property.SetValue(record, DevExpress.XtraGrid.Views.Base.ColumnView.ConvertValue(value, property.PropertyType));
        }

        internal string GetNodeDisplayText(TreeListNode node, object columnID)
        {
            var column = ResolveColumn(columnID);
            var value = node[columnID];
            if (column == null) return Convert.ToString(value);
            var item = GetCellEditor(node, column, false);
            string text = item is RepositoryItemCheckEdit ? Convert.ToString(value)
                : item.GetDisplayText(column.Format.IsEmpty ? item.DisplayFormat : column.Format, value);
            var handler = Handler<CustomColumnDisplayTextEventHandler>(customColumnDisplayText);
            if (handler == null) return text ?? string.Empty;
            var e = new CustomColumnDisplayTextEventArgs(node, column, value, text);
            handler(this, e);
            return e.DisplayText ?? string.Empty;
        }
        #endregion

        #region unbound nodes
        public void BeginUnboundLoad() { unboundLoad++; BeginUpdate(); }
        public void EndUnboundLoad() { if (unboundLoad > 0) unboundLoad--; EndUpdate(); }

        /// <summary>Makes a node object; trees that show their own kinds of node override it.</summary>
        protected virtual TreeListNode CreateNode(int nodeID, TreeListNodes owner, object tag)
        {
            return new TreeListNode(nodeID, owner) { Tag = tag };
        }

        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode) { return AppendNode(nodeData, parentNode, null); }
        public TreeListNode AppendNode(object nodeData, int parentNodeId) { return AppendNode(nodeData, parentNodeId < 0 ? null : FindNodeByID(parentNodeId)); }
        public TreeListNode AppendNode(object nodeData, int parentNodeId, object tag) { return AppendNode(nodeData, parentNodeId < 0 ? null : FindNodeByID(parentNodeId), tag); }
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, CheckState checkState, object tag)
        {
            var node = AppendNode(nodeData, parentNode, tag);
            node.CheckState = checkState;
            return node;
        }

        /// <summary>Adds a node under the parent (or at the root for none) with the given cell values, in column order.</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            var owner = parentNode == null ? nodes : parentNode.NodesCore;
            var node = CreateNode(nextNodeId++, owner, tag);
            if (tag != null) node.Tag = tag;
            var values = nodeData as object[];
            if (values == null && nodeData is IEnumerable && !(nodeData is string)) values = ((IEnumerable)nodeData).Cast<object>().ToArray();
            if (values != null) node.SetValues(values);
            else if (nodeData != null && (nodeData is DataRow || nodeData is DataRowView)) node.DataRecord = nodeData is DataRow ? ((DataRow)nodeData).Table.DefaultView[((DataRow)nodeData).Table.Rows.IndexOf((DataRow)nodeData)] : nodeData;
            owner.AddCore(node);
            OnNodesChanged();
            if (optionsBehavior.AutoFocusNewNode) FocusedNode = node;
            return node;
        }

        public void ClearNodes()
        {
            HideEditor();
            nodes.ClearCore();
            selection.RemoveWhere(n => true);
            OnNodesChanged();
            SetFocusedNodeCore(null, true);
        }

        internal void ClearChildNodes(TreeListNodes owner)
        {
            if (owner == nodes) { ClearNodes(); return; }
            foreach (var node in owner.ToList()) DeleteNode(node);
        }

        /// <summary>Takes the node (and its children) out of the tree; a bound node's record leaves the list.</summary>
        public void DeleteNode(TreeListNode node)
        {
            if (node?.Owner == null) return;
            if (activeEditorNode == node || (activeEditorNode != null && activeEditorNode.HasAsParent(node))) HideEditor();
            bool hadFocus = focusedNode == node || (focusedNode != null && focusedNode.HasAsParent(node));
            var next = hadFocus ? (node.NextNode ?? node.PrevNode ?? node.ParentNode) : null;
            node.Owner.RemoveCore(node);
            selection.RemoveWhere(n => n == node || n.HasAsParent(node));
            if (node.DataRecord != null && list != null && !list.IsReadOnly && !list.IsFixedSize && list.Contains(node.DataRecord))
            {
                if (list is IBindingList) ((IBindingList)list).ListChanged -= OnListChanged;
                try { list.Remove(node.DataRecord); }
                finally { if (list is IBindingList) ((IBindingList)list).ListChanged += OnListChanged; }
            }
            OnNodesChanged();
            if (hadFocus) SetFocusedNodeCore(next, true);
        }

        public void DeleteSelectedNodes() { foreach (var node in selection.ToList()) DeleteNode(node); }

        internal void OnNodesChanged() { visibleDirty = true; sortDirty = true; if (updateCount == 0) LayoutChanged(); }
        #endregion

        #region expanding and checking
        internal void SetNodeExpanded(TreeListNode node, bool expanded)
        {
            if (node.Expanded == expanded) return;
            if (expanded)
            {
                var e = new BeforeExpandEventArgs(node);
                Handler<BeforeExpandEventHandler>(beforeExpand)?.Invoke(this, e);
                if (!e.CanExpand) return;
                node.SetExpanded(true);
                OnNodesChanged();
                Handler<NodeEventHandler>(afterExpand)?.Invoke(this, new NodeEventArgs(node));
            }
            else
            {
                var e = new BeforeCollapseEventArgs(node);
                Handler<BeforeCollapseEventHandler>(beforeCollapse)?.Invoke(this, e);
                if (!e.CanCollapse) return;
                node.SetExpanded(false);
                if (focusedNode != null && focusedNode.HasAsParent(node)) SetFocusedNodeCore(node, false);
                OnNodesChanged();
                Handler<NodeEventHandler>(afterCollapse)?.Invoke(this, new NodeEventArgs(node));
            }
        }

        public void ExpandAll() { BeginUpdate(); try { foreach (var node in nodes.ToList()) node.ExpandAll(); } finally { EndUpdate(); } }
        public void CollapseAll() { BeginUpdate(); try { foreach (var node in nodes.ToList()) node.CollapseAll(); } finally { EndUpdate(); } }
        public void ExpandToLevel(int level) { foreach (var node in AllNodes(nodes).ToList()) if (node.Level < level) node.Expanded = true; }

        /// <summary>The user clicked a node's check box: BeforeCheckNode may change or refuse the new state, then AfterCheckNode.</summary>
        void ToggleCheck(TreeListNode node)
        {
            var previous = node.CheckState;
            var next = previous == CheckState.Checked ? CheckState.Unchecked
                : previous == CheckState.Unchecked && optionsBehavior.AllowIndeterminateCheckState ? CheckState.Indeterminate : CheckState.Checked;
            if (previous == CheckState.Indeterminate) next = CheckState.Checked;
            var e = new CheckNodeEventArgs(node, previous, next);
            Handler<CheckNodeEventHandler>(beforeCheckNode)?.Invoke(this, e);
            if (!e.CanCheck) return;
            node.CheckState = e.State;
            Handler<NodeEventHandler>(afterCheckNode)?.Invoke(this, new NodeEventArgs(node));
        }
        #endregion

        #region sorting and the visible nodes
        internal int SortIndexOf(TreeListColumn column) { return sortColumns.IndexOf(column); }

        internal void SetSortIndex(TreeListColumn column, int index)
        {
            sortColumns.Remove(column);
            if (index >= 0)
            {
                sortColumns.Insert(Math.Min(index, sortColumns.Count), column);
                if (column.SortOrder == SortOrder.None) column.SetSortOrder(SortOrder.Ascending);
            }
            else column.SetSortOrder(SortOrder.None);
            SortChanged();
        }

        internal void OnSortChanged(TreeListColumn column)
        {
            if (column.SortOrder == SortOrder.None) sortColumns.Remove(column);
            else if (!sortColumns.Contains(column)) sortColumns.Add(column);
            SortChanged();
        }

        int sortLock;
        void SortChanged()
        {
            Handler<EventHandler>(startSorting)?.Invoke(this, EventArgs.Empty);
            sortDirty = true;
            visibleDirty = true;
            if (sortLock == 0) LayoutChanged();
            Handler<EventHandler>(endSorting)?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The columns the nodes are sorted by, first key first.</summary>
        public List<TreeListColumn> SortedColumns { get { return new List<TreeListColumn>(sortColumns); } }
        public void BeginSort() { sortLock++; }
        public void EndSort() { if (sortLock > 0 && --sortLock == 0) { sortDirty = true; visibleDirty = true; LayoutChanged(); } }

        public void ClearSorting()
        {
            foreach (var column in sortColumns) column.SetSortOrder(SortOrder.None);
            sortColumns.Clear();
            SortChanged();
        }

        void SortNodes(TreeListNodes owner)
        {
            if (sortColumns.Count > 0) owner.SortCore(CompareNodes);
            foreach (var node in owner) if (node.ChildrenLoaded && node.Expanded) SortNodes(node.NodesCore);
        }

        /// <summary>Compares two nodes by the sorted columns: CompareNodeValues or CustomColumnSort may decide, else their values.</summary>
        int CompareNodes(TreeListNode a, TreeListNode b)
        {
            foreach (var column in sortColumns)
            {
                object v1 = a[column], v2 = b[column];
                int result = 0;
                bool decided = false;
                var custom = Handler<CustomColumnSortEventHandler>(customColumnSort);
                if (custom != null && column.SortMode == ColumnSortMode.Custom)
                {
                    var e = new CustomColumnSortEventArgs(a, b, v1, v2, column, column.SortOrder);
                    custom(this, e);
                    if (e.Handled) { result = e.Result; decided = true; }
                }
                var compare = Handler<CompareNodeValuesEventHandler>(compareNodeValues);
                if (!decided && compare != null)
                {
                    var e = new CompareNodeValuesEventArgs(a, b, v1, v2, column, column.SortOrder) { Result = ValueComparer.Default.Compare(v1, v2) };
                    compare(this, e);
                    result = e.Result;
                    decided = true;
                }
                if (!decided)
                    result = column.SortMode == ColumnSortMode.DisplayText
                        ? string.Compare(GetNodeDisplayText(a, column), GetNodeDisplayText(b, column), StringComparison.CurrentCultureIgnoreCase)
                        : ValueComparer.Default.Compare(v1, v2);
                if (column.SortOrder == SortOrder.Descending && !(decided && custom != null && column.SortMode == ColumnSortMode.Custom)) result = -result;
                if (result != 0) return result;
            }
            return 0;
        }

        void EnsureVisible()
        {
            if (sortDirty && sortLock == 0) { sortDirty = false; SortNodes(nodes); visibleDirty = true; }
            if (!visibleDirty) return;
            visibleDirty = false;
            visibleNodes.Clear();
            AddVisible(nodes);
        }

        void AddVisible(TreeListNodes owner)
        {
            foreach (var node in owner)
            {
                if (!node.Visible) continue;
                visibleNodes.Add(node);
                if (node.Expanded) AddVisible(node.Nodes);
            }
        }

        public TreeListNode GetNodeByVisibleIndex(int index) { EnsureVisible(); return index >= 0 && index < visibleNodes.Count ? visibleNodes[index] : null; }
        public int GetVisibleIndexByNode(TreeListNode node) { EnsureVisible(); return visibleNodes.IndexOf(node); }
        public int VisibleNodesCount { get { EnsureVisible(); return visibleNodes.Count; } }
        /// <summary>The visible index of the node row shown at the top.</summary>
        public int TopVisibleNodeIndex { get { return topIndex; } set { topIndex = Math.Max(0, value); Invalidate(); } }
        /// <summary>The loading panel: the tree list shows the wait cursor while it loads.</summary>
        public void ShowLoadingPanel() { UseWaitCursor = true; }
        public void HideLoadingPanel() { UseWaitCursor = false; }

        internal TreeListNode GetVisibleNeighbour(TreeListNode node, int delta) { return GetNodeByVisibleIndex(GetVisibleIndexByNode(node) + delta); }

        /// <summary>Expands the node's parents and scrolls so that the node is shown.</summary>
        public void MakeNodeVisible(TreeListNode node)
        {
            if (node == null) return;
            for (var parent = node.ParentNode; parent != null; parent = parent.ParentNode) if (!parent.Expanded) parent.Expanded = true;
            EnsureVisible();
            int index = visibleNodes.IndexOf(node);
            if (index < 0) return;
            int page = PageRows;
            if (index < topIndex) topIndex = index;
            else if (index >= topIndex + page) topIndex = index - page + 1;
            Invalidate();
        }
        #endregion

        #region focus and selection
        /// <summary>The focused node; setting it raises BeforeFocusNode (which may refuse) and FocusedNodeChanged.</summary>
        public TreeListNode FocusedNode
        {
            get { return focusedNode; }
            set
            {
                if (value == focusedNode) return;
                var before = new BeforeFocusNodeEventArgs(focusedNode, value);
                Handler<BeforeFocusNodeEventHandler>(beforeFocusNode)?.Invoke(this, before);
                if (!before.CanFocus) return;
                if (!CloseEditor()) return;
                SetFocusedNodeCore(value, false);
            }
        }

        public void SetFocusedNode(TreeListNode node) { FocusedNode = node; }

        void SetFocusedNodeCore(TreeListNode node, bool byData)
        {
            var old = focusedNode;
            focusedNode = node;
            if (!optionsSelection.MultiSelect || !keepSelection) selection.Set(node);
            if (node != null) MakeNodeVisible(node);
            if (old != node) Handler<FocusedNodeChangedEventHandler>(focusedNodeChanged)?.Invoke(this, new FocusedNodeChangedEventArgs(old, node));
            Invalidate();
        }

        bool keepSelection;

        public TreeListColumn FocusedColumn
        {
            get { if (focusedColumn == null || !focusedColumn.Visible) focusedColumn = columns.GetVisible().FirstOrDefault(); return focusedColumn; }
            set
            {
                if (value == FocusedColumn) return;
                CloseEditor();
                focusedColumn = value;
                Handler<EventHandler>(focusedColumnChanged)?.Invoke(this, EventArgs.Empty);
                Invalidate();
            }
        }

        public void SelectNode(TreeListNode node) { selection.Add(node); }
        public void UnselectNode(TreeListNode node) { selection.Remove(node); }
        public void SelectAll() { if (optionsSelection.MultiSelect) { EnsureVisible(); selection.Add(visibleNodes); } }
        public void ClearSelection() { selection.Clear(); }
        public void MoveFirst() { FocusedNode = GetNodeByVisibleIndex(0); }
        public void MoveLast() { FocusedNode = GetNodeByVisibleIndex(VisibleNodesCount - 1); }
        #endregion

        #region update and layout
        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) { visibleDirty = true; sortDirty = true; LayoutChanged(); } }
        public override void BeginInit() { initCount++; }
        public override void EndInit() { if (initCount > 0 && --initCount == 0 && dataSource != null) LoadData(); }

        public void LayoutChanged()
        {
            if (updateCount > 0) return;
            Invalidate();
            UpdateEditorBounds();
        }

        internal void OnColumnsChanged() { LayoutChanged(); }
        internal void OnColumnDataChanged() { LayoutChanged(); }

        public void RefreshNode(TreeListNode node) { Invalidate(); }
        public void InvalidateNode(TreeListNode node) { Invalidate(); }

        Font ViewFont { get { return appearance.Row.Options.UseFont ? appearance.Row.Font : Font; } }
        int RowHeightValue { get { return rowHeight > 0 ? rowHeight : ViewFont.Height + 6; } }
        int HeaderHeight { get { return optionsView.ShowColumns ? ViewFont.Height + 8 : 0; } }
        int FooterHeight { get { return optionsView.ShowSummaryFooter ? ViewFont.Height + 8 : 0; } }
        int IndicatorWidth { get { return optionsView.ShowIndicator ? 16 : 0; } }
        internal int VisibleRowCountInternal { get { return PageRows; } }
        int PageRows { get { return Math.Max(1, (ClientSize.Height - HeaderHeight - FooterHeight) / Math.Max(1, RowHeightValue)); } }
        Rectangle ClientArea
        {
            get
            {
                var area = ClientRectangle;
                if (BorderStyle != BorderStyles.NoBorder) area.Inflate(-1, -1);
                if (vScroll != null && vScroll.Visible) area.Width -= vScroll.Width;
                return area;
            }
        }

        /// <summary>The width of the tree part (indent, buttons, check box, images) of a node in the first column.</summary>
        int TreeIndent(TreeListNode node)
        {
            int level = node.Level + (optionsView.ShowRoot || optionsView.ShowButtons ? 1 : 0);
            int width = level * treeLevelWidth;
            if (optionsView.ShowCheckBoxes) width += 18;
            if (StateImageListCount > 0 && node.StateImageIndex >= 0) width += StateImageSize.Width + 2;
            if (SelectImageList != null && (node.ImageIndex >= 0 || node.SelectImageIndex >= 0)) width += SelectImageList.ImageSize.Width + 2;
            return width;
        }

        int StateImageListCount { get { var images = StateImageList as ImageList; return images?.Images.Count ?? 0; } }
        Size StateImageSize { get { return (StateImageList as ImageList)?.ImageSize ?? Size.Empty; } }

        void CalcColumnWidths(List<TreeListColumn> visible, int available)
        {
            foreach (var column in visible) column.VisibleWidth = Math.Max(column.MinWidth, column.Width);
            if (!optionsView.AutoWidth || visible.Count == 0 || available <= 0) return;
            var flexible = AutoFillColumn != null && visible.Contains(AutoFillColumn) ? new List<TreeListColumn> { AutoFillColumn } : visible.Where(c => !c.OptionsColumn.FixedWidth).ToList();
            int room = available - visible.Except(flexible).Sum(c => c.VisibleWidth);
            int total = flexible.Sum(c => Math.Max(1, c.Width));
            int used = 0;
            for (int i = 0; i < flexible.Count; i++)
            {
                int width = i == flexible.Count - 1 ? room - used : (int)((long)room * Math.Max(1, flexible[i].Width) / Math.Max(1, total));
                flexible[i].VisibleWidth = Math.Max(flexible[i].MinWidth, width);
                used += flexible[i].VisibleWidth;
            }
        }

        /// <summary>The columns' x positions and the node rows shown, from the top visible node.</summary>
        void Layout(out List<KeyValuePair<TreeListColumn, Rectangle>> headers, out List<KeyValuePair<TreeListNode, Rectangle>> rows)
        {
            EnsureVisible();
            var area = ClientArea;
            var visible = columns.GetVisible();
            CalcColumnWidths(visible, area.Width - IndicatorWidth);
            headers = new List<KeyValuePair<TreeListColumn, Rectangle>>();
            int x = area.X + IndicatorWidth;
            foreach (var column in visible) { headers.Add(new KeyValuePair<TreeListColumn, Rectangle>(column, new Rectangle(x, area.Y, column.VisibleWidth, HeaderHeight))); x += column.VisibleWidth; }
            rows = new List<KeyValuePair<TreeListNode, Rectangle>>();
            topIndex = Math.Max(0, Math.Min(topIndex, Math.Max(0, visibleNodes.Count - 1)));
            int y = area.Y + HeaderHeight, bottom = area.Bottom - FooterHeight;
            for (int i = topIndex; i < visibleNodes.Count && y < bottom; i++)
            {
                rows.Add(new KeyValuePair<TreeListNode, Rectangle>(visibleNodes[i], new Rectangle(area.X, y, area.Width, RowHeightValue)));
                y += RowHeightValue;
            }
            UpdateScrollBar();
        }

        void UpdateScrollBar()
        {
            bool need = visibleNodes.Count > PageRows || topIndex > 0;
            if (need && vScroll == null)
            {
                vScroll = new VScrollBar { Dock = DockStyle.Right, Cursor = Cursors.Default };
                vScroll.Scroll += (s, e) => { topIndex = e.NewValue; LayoutChanged(); };
                Controls.Add(vScroll);
            }
            if (vScroll == null) return;
            if (vScroll.Visible != need) { vScroll.Visible = need; BeginInvoke(new Action(LayoutChanged)); }
            if (!need) return;
            vScroll.Maximum = Math.Max(0, visibleNodes.Count - 1);
            vScroll.LargeChange = PageRows;
            vScroll.Value = Math.Max(0, Math.Min(topIndex, vScroll.Maximum));
        }
        #endregion

        #region painting
        protected override void OnPaint(PaintEventArgs e)
        {
            if (updateCount > 0) return;
            var g = e.Graphics;
            GridPainter.FillBack(g, ClientRectangle, appearance.Empty, SystemColors.Window);
            List<KeyValuePair<TreeListColumn, Rectangle>> headers;
            List<KeyValuePair<TreeListNode, Rectangle>> rows;
            Layout(out headers, out rows);
            var area = ClientArea;
            using (var cache = new GraphicsCache(g))
            {
                if (optionsView.ShowColumns) DrawHeaders(g, area, headers);
                var clip = g.Clip;
                g.SetClip(new Rectangle(area.X, area.Y + HeaderHeight, area.Width, Math.Max(0, area.Height - HeaderHeight - FooterHeight)));
                int index = topIndex;
                foreach (var row in rows) DrawNode(cache, row.Key, row.Value, headers, index++);
                g.Clip = clip;
                if (optionsView.ShowSummaryFooter) DrawFooter(g, area, headers);
            }
            if (BorderStyle != BorderStyles.NoBorder) ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            if (dragInsert != null) DrawDragIndicator(g, rows);
        }

        void DrawHeaders(Graphics g, Rectangle area, List<KeyValuePair<TreeListColumn, Rectangle>> headers)
        {
            var panel = new Rectangle(area.X, area.Y, area.Width, HeaderHeight);
            GridPainter.FillBack(g, panel, appearance.HeaderPanel, SystemColors.Control);
            if (IndicatorWidth > 0) CellPainter.DrawHeader(g, new Rectangle(area.X, area.Y, IndicatorWidth, HeaderHeight), string.Empty, appearance.HeaderPanel, 0, false);
            foreach (var header in headers)
            {
                var column = header.Key;
                var look = new AppearanceObject(column.AppearanceHeader);
                if (!look.Options.UseFont && appearance.HeaderPanel.Options.UseFont) look.Font = appearance.HeaderPanel.Font;
                int glyph = column.SortOrder == SortOrder.Ascending ? 1 : column.SortOrder == SortOrder.Descending ? -1 : 0;
                CellPainter.DrawHeader(g, header.Value, column.OptionsColumn.ShowCaption ? column.GetCaption() : string.Empty, look, glyph, false);
            }
            int right = headers.Count > 0 ? headers[headers.Count - 1].Value.Right : area.X + IndicatorWidth;
            if (right < panel.Right) CellPainter.DrawHeader(g, new Rectangle(right, panel.Y, panel.Right - right, panel.Height), string.Empty, appearance.HeaderPanel, 0, false);
        }

        void DrawNode(GraphicsCache cache, TreeListNode node, Rectangle bounds, List<KeyValuePair<TreeListColumn, Rectangle>> headers, int visibleIndex)
        {
            var g = cache.Graphics;
            bool focused = node == focusedNode, selected = selection.Contains(node), hasFocus = ContainsFocus;
            var rowLook = new AppearanceObject();
            GridPainter.Combine(rowLook, appearance.Row);
            if (optionsView.EnableAppearanceEvenRow && visibleIndex % 2 == 1) GridPainter.Combine(rowLook, appearance.EvenRow);
            if (optionsView.EnableAppearanceOddRow && visibleIndex % 2 == 0) GridPainter.Combine(rowLook, appearance.OddRow);
            if (selected || focused)
            {
                var source = focused ? appearance.FocusedRow : appearance.SelectedRow;
                rowLook.BackColor = source.Options.UseBackColor ? source.BackColor : hasFocus ? SystemColors.Highlight : SystemColors.ControlLight;
                rowLook.ForeColor = source.Options.UseForeColor ? source.ForeColor : hasFocus ? SystemColors.HighlightText : SystemColors.ControlText;
            }
            if (IndicatorWidth > 0)
            {
                var box = new Rectangle(bounds.X, bounds.Y, IndicatorWidth, bounds.Height);
                g.FillRectangle(SystemBrushes.Control, box);
                ControlPaint.DrawBorder3D(g, box, Border3DStyle.RaisedInner);
                if (focused) g.FillPolygon(SystemBrushes.ControlText, new[] { new Point(box.X + 5, box.Y + box.Height / 2 - 4), new Point(box.X + 5, box.Y + box.Height / 2 + 4), new Point(box.X + 9, box.Y + box.Height / 2) });
            }
            bool first = true;
            foreach (var header in headers)
            {
                var column = header.Key;
                var cell = new Rectangle(header.Value.X, bounds.Y, header.Value.Width, bounds.Height);
                if (first)
                {
                    int indent = TreeIndent(node);
                    DrawTreePart(g, node, new Rectangle(cell.X, cell.Y, Math.Min(indent, cell.Width), cell.Height), rowLook);
                    cell = new Rectangle(cell.X + indent, cell.Y, Math.Max(0, cell.Width - indent), cell.Height);
                    first = false;
                }
                DrawCell(cache, node, column, cell, rowLook, focused && column == FocusedColumn && hasFocus);
                if (optionsView.ShowVertLines) g.DrawLine(SystemPens.ControlLight, header.Value.Right - 1, bounds.Y, header.Value.Right - 1, bounds.Bottom - 1);
            }
            if (optionsView.ShowHorzLines) g.DrawLine(SystemPens.ControlLight, bounds.X + IndicatorWidth, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
            if (focused && hasFocus && optionsView.ShowFocusedFrame && optionsView.FocusRectStyle == DrawFocusRectStyle.RowFocus)
                ControlPaint.DrawFocusRectangle(g, new Rectangle(bounds.X + IndicatorWidth, bounds.Y, bounds.Width - IndicatorWidth, bounds.Height - 1));
        }

        /// <summary>Paints the indent, tree lines, expand button, check box and images in front of a node's first cell.</summary>
        void DrawTreePart(Graphics g, TreeListNode node, Rectangle area, AppearanceObject rowLook)
        {
            g.FillRectangle(SystemBrushes.Window, area);
            int levelOffset = optionsView.ShowRoot || optionsView.ShowButtons ? 1 : 0;
            int x = area.X + node.Level * treeLevelWidth;
            if (optionsView.ShowFirstLines || node.Level > 0)
                using (var pen = new Pen(SystemColors.ControlDark) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot })
                {
                    int cx = x + treeLevelWidth / 2, cy = area.Y + area.Height / 2;
                    if (levelOffset > 0) g.DrawLine(pen, cx, cy, x + treeLevelWidth, cy);
                    if (levelOffset > 0) g.DrawLine(pen, cx, node.PrevNode != null || node.ParentNode != null ? area.Y : cy, cx, node.NextNode != null ? area.Bottom : cy);
                }
            if (optionsView.ShowButtons && node.HasChildren)
                CellPainter.DrawExpandButton(g, ExpandButtonBounds(node, area), node.Expanded);
            x += levelOffset * treeLevelWidth;
            if (optionsView.ShowCheckBoxes)
            {
                var state = node.CheckState == CheckState.Checked ? ButtonState.Checked : node.CheckState == CheckState.Indeterminate ? ButtonState.Checked | ButtonState.Inactive : ButtonState.Normal;
                ControlPaint.DrawCheckBox(g, CellPainter.ButtonBox(area, x + 2, 13), state | ButtonState.Flat);
                x += 18;
            }
            var stateImages = StateImageList as ImageList;
            if (stateImages != null && node.StateImageIndex >= 0 && node.StateImageIndex < stateImages.Images.Count)
            {
                g.DrawImage(stateImages.Images[node.StateImageIndex], CellPainter.ButtonBox(area, x, stateImages.ImageSize.Height).Location);
                x += stateImages.ImageSize.Width + 2;
            }
            if (SelectImageList != null)
            {
                int index = node == focusedNode && node.SelectImageIndex >= 0 ? node.SelectImageIndex : node.ImageIndex;
                if (index >= 0 && index < SelectImageList.Images.Count)
                    g.DrawImage(SelectImageList.Images[index], new Rectangle(CellPainter.ButtonBox(area, x, SelectImageList.ImageSize.Height).Location, SelectImageList.ImageSize));
            }
        }

        Rectangle ExpandButtonBounds(TreeListNode node, Rectangle rowArea)
        {
            int x = rowArea.X + node.Level * treeLevelWidth + (treeLevelWidth - 9) / 2;
            return CellPainter.ButtonBox(rowArea, x, 9);
        }

        void DrawCell(GraphicsCache cache, TreeListNode node, TreeListColumn column, Rectangle bounds, AppearanceObject rowLook, bool focusedCell)
        {
            var g = cache.Graphics;
            var look = new AppearanceObject();
            GridPainter.Combine(look, column.AppearanceCell);
            GridPainter.Combine(look, rowLook);
            if (!rowLook.Options.UseTextOptions && column.AppearanceCell.Options.UseTextOptions) look.TextOptions.Assign(column.AppearanceCell.TextOptions);
            if (!rowLook.Options.UseFont && column.AppearanceCell.Options.UseFont) look.Font = column.AppearanceCell.Font;
            if (focusedCell && optionsSelection.EnableAppearanceFocusedCell && optionsView.FocusRectStyle == DrawFocusRectStyle.CellFocus)
            {
                if (appearance.FocusedCell.Options.UseBackColor) look.BackColor = appearance.FocusedCell.BackColor;
                else { look.BackColor = SystemColors.Window; look.ForeColor = SystemColors.WindowText; }
            }
            var styleHandler = Handler<GetCustomNodeCellStyleEventHandler>(nodeCellStyle);
            styleHandler?.Invoke(this, new GetCustomNodeCellStyleEventArgs(column, node, look));
            var item = GetCellEditor(node, column, false);
            var value = node[column];
            string text = GetNodeDisplayText(node, column);
            CustomDrawNodeCellEventArgs e = null;
            Action draw = () =>
            {
                GridPainter.FillBack(g, bounds, look, Color.Empty);
                CellPainter.DrawValue(cache, bounds, item, value, e == null ? text : e.CellText, look);
            };
            var handler = Handler<CustomDrawNodeCellEventHandler>(customDrawNodeCell);
            if (handler != null)
            {
                e = new CustomDrawNodeCellEventArgs(cache, bounds, look, node, column, value, text, draw);
                handler(this, e);
                if (e.Handled) return;
            }
            draw();
        }

        void DrawFooter(Graphics g, Rectangle area, List<KeyValuePair<TreeListColumn, Rectangle>> headers)
        {
            var footer = new Rectangle(area.X, area.Bottom - FooterHeight, area.Width, FooterHeight);
            GridPainter.FillBack(g, footer, appearance.FooterPanel, SystemColors.Control);
            foreach (var header in headers)
            {
                var column = header.Key;
                if (column.SummaryFooter == SummaryItemType.None) continue;
                var text = GetSummaryText(column);
                CellPainter.DrawText(g, text, new Rectangle(header.Value.X + 2, footer.Y, header.Value.Width - 4, footer.Height), appearance.FooterPanel, HorzAlignment.Far, null);
            }
        }

        /// <summary>The footer summary of a column over the root nodes (or all nodes), with its format.</summary>
        public string GetSummaryText(TreeListColumn column)
        {
            var source = column.AllNodesSummary ? AllNodes(nodes) : nodes;
            var item = new GridSummaryItem((DevExpress.Data.SummaryItemType)Enum.Parse(typeof(DevExpress.Data.SummaryItemType), column.SummaryFooter.ToString()), column.FieldName, column.SummaryFooterStrFormat);
            var value = item.Calculate(source.Select(n => n[column]));
            return item.GetDisplayText(value);
        }
        #endregion

        #region hit testing
        /// <summary>What lies at a point of the tree list.</summary>
        public TreeListHitInfo CalcHitInfo(Point point)
        {
            var hit = new TreeListHitInfo { MousePoint = point, HitInfoType = HitInfoType.None };
            if (!ClientRectangle.Contains(point)) return hit;
            List<KeyValuePair<TreeListColumn, Rectangle>> headers;
            List<KeyValuePair<TreeListNode, Rectangle>> rows;
            Layout(out headers, out rows);
            var area = ClientArea;
            hit.HitInfoType = HitInfoType.Empty;
            if (optionsView.ShowColumns && point.Y < area.Y + HeaderHeight)
            {
                hit.HitInfoType = HitInfoType.ColumnPanel;
                foreach (var header in headers)
                    if (header.Value.Contains(point)) { hit.Column = header.Key; hit.Bounds = header.Value; hit.HitInfoType = point.X >= header.Value.Right - 4 ? HitInfoType.ColumnEdge : HitInfoType.Column; }
                return hit;
            }
            if (optionsView.ShowSummaryFooter && point.Y >= area.Bottom - FooterHeight) { hit.HitInfoType = HitInfoType.SummaryFooter; return hit; }
            foreach (var row in rows)
            {
                if (!row.Value.Contains(point)) continue;
                var node = row.Key;
                hit.Node = node;
                hit.Bounds = row.Value;
                if (point.X < area.X + IndicatorWidth) { hit.HitInfoType = HitInfoType.RowIndicator; return hit; }
                hit.HitInfoType = HitInfoType.Row;
                if (headers.Count == 0) return hit;
                var firstCell = headers[0].Value;
                int treeLeft = firstCell.X, indent = TreeIndent(node);
                if (point.X >= treeLeft && point.X < treeLeft + indent)
                {
                    var part = new Rectangle(treeLeft, row.Value.Y, indent, row.Value.Height);
                    if (optionsView.ShowButtons && node.HasChildren && Rectangle.Inflate(ExpandButtonBounds(node, part), 3, 3).Contains(point)) { hit.HitInfoType = HitInfoType.Button; return hit; }
                    int x = treeLeft + (node.Level + (optionsView.ShowRoot || optionsView.ShowButtons ? 1 : 0)) * treeLevelWidth;
                    if (optionsView.ShowCheckBoxes && point.X >= x && point.X < x + 18) { hit.HitInfoType = HitInfoType.NodeCheckBox; return hit; }
                    if (optionsView.ShowCheckBoxes) x += 18;
                    if (StateImageListCount > 0 && node.StateImageIndex >= 0 && point.X >= x && point.X < x + StateImageSize.Width + 2) { hit.HitInfoType = HitInfoType.StateImage; return hit; }
                    if (StateImageListCount > 0 && node.StateImageIndex >= 0) x += StateImageSize.Width + 2;
                    if (SelectImageList != null && point.X >= x) { hit.HitInfoType = HitInfoType.SelectImage; return hit; }
                    return hit;
                }
                foreach (var header in headers)
                    if (point.X >= header.Value.X && point.X < header.Value.Right) { hit.Column = header.Key; hit.HitInfoType = HitInfoType.Cell; }
                return hit;
            }
            return hit;
        }

        Rectangle CellBounds(TreeListNode node, TreeListColumn column)
        {
            List<KeyValuePair<TreeListColumn, Rectangle>> headers;
            List<KeyValuePair<TreeListNode, Rectangle>> rows;
            Layout(out headers, out rows);
            var row = rows.FirstOrDefault(r => r.Key == node);
            var header = headers.FirstOrDefault(h => h.Key == column);
            if (row.Key == null || header.Key == null) return Rectangle.Empty;
            var cell = new Rectangle(header.Value.X, row.Value.Y, header.Value.Width, row.Value.Height);
            if (headers[0].Key == column) { int indent = TreeIndent(node); cell = new Rectangle(cell.X + indent, cell.Y, Math.Max(0, cell.Width - indent), cell.Height); }
            return Rectangle.Inflate(cell, 0, -1);
        }
        #endregion

        #region editing
        BaseEdit activeEditor;
        TreeListNode activeEditorNode;
        TreeListColumn activeEditorColumn;
        bool activeEditorModified, postingEditor;

        public BaseEdit ActiveEditor { get { return activeEditor; } }
        public object EditingValue { get { return activeEditor?.EditValue; } set { if (activeEditor != null) activeEditor.EditValue = value; } }

        RepositoryItem GetCellEditor(TreeListNode node, TreeListColumn column, bool forEditing)
        {
            var item = column.RealColumnEdit;
            var handler = Handler<GetCustomNodeCellEditEventHandler>(customNodeCellEdit);
            if (handler != null)
            {
                var e = new GetCustomNodeCellEditEventArgs(column, node, item);
                handler(this, e);
                item = e.RepositoryItem ?? item;
            }
            if (forEditing)
            {
                var editing = Handler<GetCustomNodeCellEditEventHandler>(customNodeCellEditForEditing);
                if (editing != null)
                {
                    var e = new GetCustomNodeCellEditEventArgs(column, node, item);
                    editing(this, e);
                    item = e.RepositoryItem ?? item;
                }
            }
            return item;
        }

        bool CanEdit(TreeListNode node, TreeListColumn column)
        {
            return node != null && column != null && optionsBehavior.Editable && !optionsBehavior.ReadOnly && column.OptionsColumn.AllowEdit && column.OptionsColumn.AllowFocus;
        }

        /// <summary>Opens an in-place editor on the focused cell, unless ShowingEditor cancels.</summary>
        public void ShowEditor()
        {
            var node = focusedNode;
            var column = FocusedColumn;
            if (activeEditor != null || !CanEdit(node, column)) return;
            var showing = new CancelEventArgs();
            Handler<CancelEventHandler>(showingEditor)?.Invoke(this, showing);
            if (showing.Cancel) return;
            MakeNodeVisible(node);
            var bounds = CellBounds(node, column);
            if (bounds.IsEmpty) return;
            var item = GetCellEditor(node, column, true);
            var editor = item.CreateEditor();
            editor.InplaceType = InplaceType.TreeList;
            if (item.ReadOnly || column.OptionsColumn.ReadOnly) editor.Properties.ReadOnly = true;
            editor.EditValue = node[column];
            editor.IsModified = false;
            editor.Bounds = bounds;
            activeEditor = editor;
            activeEditorNode = node;
            activeEditorColumn = column;
            activeEditorModified = false;
            editor.EditValueChanged += OnEditorValueChanged;
            editor.KeyDown += OnEditorKeyDown;
            editor.Leave += OnEditorLeave;
            Controls.Add(editor);
            editor.BringToFront();
            editor.Focus();
            if (optionsBehavior.AutoSelectAllInEditor) editor.SelectAll();
            Handler<EventHandler>(shownEditor)?.Invoke(this, EventArgs.Empty);
        }

        void OnEditorValueChanged(object sender, EventArgs e)
        {
            if (sender != activeEditor || postingEditor) return;
            activeEditorModified = true;
            Handler<CellValueChangedEventHandler>(cellValueChanging)?.Invoke(this, new CellValueChangedEventArgs(activeEditorColumn, activeEditorNode, activeEditor.EditValue) { ChangedByUser = true });
        }

        void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (sender != activeEditor) return;
            var popup = activeEditor as PopupBaseEdit;
            if (popup != null && popup.IsPopupOpen) return;
            if (e.KeyCode == Keys.Escape) { HideEditor(); Focus(); e.Handled = true; }
            else if (e.KeyCode == Keys.Enter && !(activeEditor is MemoEdit)) { if (CloseEditor()) Focus(); e.Handled = true; }
        }

        void OnEditorLeave(object sender, EventArgs e)
        {
            var popup = activeEditor as PopupBaseEdit;
            if (sender != activeEditor || popup != null && popup.IsPopupOpen || !optionsBehavior.CloseEditorOnLostFocus) return;
            CloseEditor();
        }

        /// <summary>Validates the editor's value (ValidatingEditor), stores it in the node and raises CellValueChanged.</summary>
        public bool PostEditor()
        {
            if (activeEditor == null) return true;
            bool modified = activeEditorModified || activeEditor.IsModified;
            if (!activeEditor.Properties.ReadOnly && !activeEditor.DoValidate()) return false;
            if (!(modified || activeEditorModified)) return true;
            var e = new BaseContainerValidateEditorEventArgs(activeEditor.EditValue);
            Handler<BaseContainerValidateEditorEventHandler>(validatingEditor)?.Invoke(this, e);
            if (!e.Valid) { activeEditor.ErrorText = string.IsNullOrEmpty(e.ErrorText) ? "Invalid value" : e.ErrorText; return false; }
            postingEditor = true;
            try
            {
                activeEditorModified = false;
                activeEditor.IsModified = false;
                activeEditorNode[activeEditorColumn] = e.Value;
                Handler<CellValueChangedEventHandler>(cellValueChanged)?.Invoke(this, new CellValueChangedEventArgs(activeEditorColumn, activeEditorNode, e.Value) { ChangedByUser = true });
            }
            finally { postingEditor = false; }
            return true;
        }

        public bool CloseEditor()
        {
            if (activeEditor == null) return true;
            if (!PostEditor()) return false;
            HideEditor();
            return true;
        }

        public void HideEditor()
        {
            var editor = activeEditor;
            if (editor == null) return;
            activeEditor = null;
            activeEditorNode = null;
            activeEditorColumn = null;
            editor.EditValueChanged -= OnEditorValueChanged;
            editor.KeyDown -= OnEditorKeyDown;
            editor.Leave -= OnEditorLeave;
            bool hadFocus = editor.ContainsFocus;
            Controls.Remove(editor);
            editor.Dispose();
            if (hadFocus && CanFocus) Focus();
            Handler<EventHandler>(hiddenEditor)?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }

        void UpdateEditorBounds()
        {
            if (activeEditor == null) return;
            var bounds = CellBounds(activeEditorNode, activeEditorColumn);
            if (bounds.IsEmpty) { CloseEditor(); return; }
            activeEditor.Bounds = bounds;
        }
        #endregion

        #region mouse and keys
        TreeListNode pressedNode;
        TreeListColumn resizeColumn;
        int resizeStartX, resizeStartWidth;
        Point pressPoint;
        bool draggingNodes;

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: case Keys.PageUp: case Keys.PageDown: case Keys.Home: case Keys.End: case Keys.Enter:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (CanFocus && !ContainsFocus) Focus();
            base.OnMouseDown(e);
            var hit = CalcHitInfo(e.Location);
            pressedNode = null;
            pressPoint = e.Location;
            if (hit.HitInfoType == HitInfoType.ColumnEdge && e.Button == MouseButtons.Left && optionsCustomization.AllowColumnResizing && hit.Column.OptionsColumn.AllowSize)
            {
                resizeColumn = hit.Column; resizeStartX = e.X; resizeStartWidth = hit.Column.VisibleWidth;
                return;
            }
            if (hit.Node == null) return;
            if (hit.HitInfoType == HitInfoType.Button && e.Button == MouseButtons.Left) { hit.Node.Expanded = !hit.Node.Expanded; return; }
            bool wasFocused = hit.Node == focusedNode && hit.Column != null && hit.Column == FocusedColumn;
            if (activeEditor != null && !CloseEditor()) return;
            if (optionsSelection.MultiSelect && (ModifierKeys & Keys.Control) == Keys.Control && e.Button == MouseButtons.Left)
            {
                keepSelection = true;
                try { FocusedNode = hit.Node; } finally { keepSelection = false; }
                if (selection.Contains(hit.Node)) selection.Remove(hit.Node); else selection.Add(hit.Node);
            }
            else if (optionsSelection.MultiSelect && (ModifierKeys & Keys.Shift) == Keys.Shift && focusedNode != null && e.Button == MouseButtons.Left)
            {
                int from = GetVisibleIndexByNode(focusedNode), to = GetVisibleIndexByNode(hit.Node);
                keepSelection = true;
                try { FocusedNode = hit.Node; } finally { keepSelection = false; }
                selection.Add(visibleNodes.Skip(Math.Min(from, to)).Take(Math.Abs(to - from) + 1).ToList());
            }
            else if (!(e.Button == MouseButtons.Right && selection.Contains(hit.Node) && optionsSelection.MultiSelect))
            {
                FocusedNode = hit.Node;
                if (focusedNode == hit.Node && optionsSelection.MultiSelect) selection.Set(hit.Node);
            }
            else
            {
                keepSelection = true;
                try { FocusedNode = hit.Node; } finally { keepSelection = false; }
            }
            if (focusedNode != hit.Node) return;
            if (hit.Column != null && hit.Column.OptionsColumn.AllowFocus) FocusedColumn = hit.Column;
            if (e.Button != MouseButtons.Left) return;
            if (hit.HitInfoType == HitInfoType.NodeCheckBox) { ToggleCheck(hit.Node); return; }
            pressedNode = hit.Node;
            if (hit.HitInfoType == HitInfoType.Cell && CanEdit(hit.Node, hit.Column))
            {
                var item = GetCellEditor(hit.Node, hit.Column, true);
                if (item is RepositoryItemCheckEdit) { ShowEditor(); (activeEditor as CheckEdit)?.Toggle(); pressedNode = null; }
                else if (wasFocused) pendingEdit = true;
            }
        }

        bool pendingEdit;

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (resizeColumn != null) { resizeColumn.Width = Math.Max(resizeColumn.MinWidth, resizeStartWidth + e.X - resizeStartX); return; }
            var hit = e.Button == MouseButtons.None ? CalcHitInfo(e.Location) : null;
            Cursor = hit != null && hit.HitInfoType == HitInfoType.ColumnEdge ? Cursors.VSplit : Cursors.Default;
            if (pressedNode == null || e.Button != MouseButtons.Left || activeEditor != null) return;
            if (Math.Abs(e.X - pressPoint.X) < SystemInformation.DragSize.Width && Math.Abs(e.Y - pressPoint.Y) < SystemInformation.DragSize.Height) return;
            var mode = optionsDragAndDrop.DragNodesMode != DragNodesMode.None ? optionsDragAndDrop.DragNodesMode : optionsBehavior.DragNodes ? DragNodesMode.Single : DragNodesMode.None;
            var node = pressedNode;
            pressedNode = null;
            pendingEdit = false;
            if (mode == DragNodesMode.None) return;
            var before = new BeforeDragNodeEventArgs(node);
            Handler<BeforeDragNodeEventHandler>(beforeDragNode)?.Invoke(this, before);
            if (!before.CanDrag) return;
            draggingNodes = true;
            bool allowDrop = AllowDrop;
            AllowDrop = true;
            try
            {
                object data = mode == DragNodesMode.Multiple && selection.Count > 1 ? selection.ToArray() : node;
                DoDragDrop(new DataObject(data is TreeListNode[] ? typeof(TreeListNode[]).FullName : typeof(TreeListNode).FullName, data), DragDropEffects.Move | DragDropEffects.Copy);
            }
            finally { draggingNodes = false; dragInsert = null; AllowDrop = allowDrop; Invalidate(); }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (resizeColumn != null)
            {
                var column = resizeColumn;
                resizeColumn = null;
                Handler<ColumnWidthChangedEventHandler>(columnWidthChanged)?.Invoke(this, new ColumnChangedEventArgs(column));
                Handler<ColumnChangedEventHandler>(columnChanged)?.Invoke(this, new ColumnChangedEventArgs(column));
                return;
            }
            var hit = CalcHitInfo(e.Location);
            if (e.Button == MouseButtons.Left && hit.HitInfoType == HitInfoType.Column && hit.Column != null && optionsCustomization.AllowSort && hit.Column.OptionsColumn.AllowSort)
            {
                var column = hit.Column;
                var order = column.SortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
                if ((ModifierKeys & Keys.Control) == Keys.Control) order = SortOrder.None;
                if ((ModifierKeys & Keys.Shift) != Keys.Shift) foreach (var other in sortColumns.ToList()) if (other != column) { other.SetSortOrder(SortOrder.None); sortColumns.Remove(other); }
                column.SortOrder = order;
                return;
            }
            if (e.Button == MouseButtons.Right && (hit.Node != null || hit.HitInfoType == HitInfoType.Empty || hit.InColumnPanel)) { ShowMenu(hit, e.Location); return; }
            if (e.Button == MouseButtons.Left && pendingEdit && hit.Node == focusedNode && hit.Column == FocusedColumn) ShowEditor();
            pendingEdit = false;
            pressedNode = null;
        }

        void ShowMenu(TreeListHitInfo hit, Point point)
        {
            bool allow = hit.InColumnPanel ? optionsMenu.EnableColumnMenu : optionsMenu.EnableNodeMenu;
            var e = new PopupMenuShowingEventArgs(new DXPopupMenu(), point, hit, allow);
            Handler<PopupMenuShowingEventHandler>(popupMenuShowing)?.Invoke(this, e);
            if (!e.Allow || e.Menu == null || !e.Menu.Items.Any(i => i.Visible)) return;
            if (MenuManager != null) MenuManager.ShowPopupMenu(e.Menu, this, point); else e.Menu.ShowPopup(this, point);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            var hit = CalcHitInfo(PointToClient(MousePosition));
            if (hit.Node != null && hit.HitInfoType != HitInfoType.Button && hit.HitInfoType != HitInfoType.NodeCheckBox && optionsBehavior.AllowExpandOnDblClick && hit.Node.HasChildren && activeEditor == null)
                hit.Node.Expanded = !hit.Node.Expanded;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            CloseEditor();
            topIndex = Math.Max(0, topIndex - Math.Sign(e.Delta) * SystemInformation.MouseWheelScrollLines);
            LayoutChanged();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || activeEditor != null) return;
            EnsureVisible();
            int index = focusedNode == null ? -1 : visibleNodes.IndexOf(focusedNode);
            switch (e.KeyCode)
            {
                case Keys.Up: MoveFocus(index - 1, e.Shift); e.Handled = true; break;
                case Keys.Down: MoveFocus(index + 1, e.Shift); e.Handled = true; break;
                case Keys.PageUp: MoveFocus(index - PageRows, e.Shift); e.Handled = true; break;
                case Keys.PageDown: MoveFocus(index + PageRows, e.Shift); e.Handled = true; break;
                case Keys.Home: MoveFocus(0, e.Shift); e.Handled = true; break;
                case Keys.End: MoveFocus(visibleNodes.Count - 1, e.Shift); e.Handled = true; break;
                case Keys.Left:
                    if (focusedNode == null) break;
                    if (focusedNode.Expanded && focusedNode.HasChildren) focusedNode.Expanded = false;
                    else if (focusedNode.ParentNode != null) FocusedNode = focusedNode.ParentNode;
                    e.Handled = true;
                    break;
                case Keys.Right:
                    if (focusedNode == null) break;
                    if (!focusedNode.Expanded && focusedNode.HasChildren) focusedNode.Expanded = true;
                    else if (focusedNode.Expanded && focusedNode.Nodes.Count > 0) FocusedNode = focusedNode.Nodes[0];
                    e.Handled = true;
                    break;
                case Keys.Add: if (focusedNode != null) { focusedNode.Expanded = true; e.Handled = true; } break;
                case Keys.Subtract: if (focusedNode != null) { focusedNode.Expanded = false; e.Handled = true; } break;
                case Keys.Multiply: if (focusedNode != null) { focusedNode.ExpandAll(); e.Handled = true; } break;
                case Keys.Enter:
                case Keys.F2: ShowEditor(); e.Handled = true; break;
                case Keys.Space:
                    if (focusedNode != null && optionsView.ShowCheckBoxes) { ToggleCheck(focusedNode); e.Handled = true; }
                    break;
                case Keys.A:
                    if (e.Control && optionsSelection.MultiSelect) { SelectAll(); e.Handled = true; }
                    break;
            }
        }

        void MoveFocus(int index, bool extend)
        {
            if (visibleNodes.Count == 0) return;
            var anchor = focusedNode;
            var node = visibleNodes[Math.Max(0, Math.Min(index, visibleNodes.Count - 1))];
            if (extend && optionsSelection.MultiSelect && anchor != null)
            {
                keepSelection = true;
                try { FocusedNode = node; } finally { keepSelection = false; }
                int from = visibleNodes.IndexOf(anchor), to = visibleNodes.IndexOf(node);
                selection.Add(visibleNodes.Skip(Math.Min(from, to)).Take(Math.Abs(to - from) + 1).ToList());
            }
            else FocusedNode = node;
        }

        protected override void OnLeave(EventArgs e) { CloseEditor(); base.OnLeave(e); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }
        protected override void OnResize(EventArgs e) { base.OnResize(e); LayoutChanged(); }
        #endregion

        #region dragging nodes
        DXDragEventArgs dragInsert;

        static TreeListNode[] DraggedNodes(IDataObject data)
        {
            if (data == null) return null;
            var many = data.GetData(typeof(TreeListNode[]).FullName) as TreeListNode[];
            if (many != null) return many;
            var one = data.GetData(typeof(TreeListNode).FullName) as TreeListNode;
            return one == null ? null : new[] { one };
        }

        /// <summary>The nodes being dragged, the node under the mouse and the place a drop would put them.</summary>
        public DXDragEventArgs GetDXDragEventArgs(DragEventArgs e)
        {
            var dragged = DraggedNodes(e?.Data);
            var point = e == null ? PointToClient(MousePosition) : PointToClient(new Point(e.X, e.Y));
            var hit = CalcHitInfo(point);
            var target = hit.Node;
            var position = DragInsertPosition.None;
            if (target != null)
            {
                var bounds = hit.Bounds;
                int third = Math.Max(1, bounds.Height / 4);
                position = point.Y < bounds.Y + third ? DragInsertPosition.Before : point.Y >= bounds.Bottom - third ? DragInsertPosition.After : DragInsertPosition.AsChild;
            }
            else if (hit.HitInfoType == HitInfoType.Empty && VisibleNodesCount > 0) { target = GetNodeByVisibleIndex(VisibleNodesCount - 1); position = DragInsertPosition.After; }
            return new DXDragEventArgs(dragged?.FirstOrDefault(), target, position, e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            var dragged = DraggedNodes(e.Data);
            if (dragged != null && (dragged[0].TreeList == this || optionsDragAndDrop.AcceptOuterNodes))
            {
                var info = GetDXDragEventArgs(e);
                bool valid = info.TargetNode != null && !dragged.Any(n => n == info.TargetNode || info.TargetNode.HasAsParent(n));
                e.Effect = valid ? ((e.KeyState & 8) != 0 && (e.AllowedEffect & DragDropEffects.Copy) != 0 ? DragDropEffects.Copy : DragDropEffects.Move) & e.AllowedEffect : DragDropEffects.None;
                dragInsert = valid ? info : null;
                if (valid && info.TargetNode != null && info.DragInsertPosition == DragInsertPosition.AsChild && optionsDragAndDrop.ExpandNodeOnDrag && !info.TargetNode.Expanded && info.TargetNode.HasChildren)
                    info.TargetNode.Expanded = true;
                var image = new CalcNodeDragImageIndexEventArgs(dragged[0], -1, e);
                Handler<CalcNodeDragImageIndexEventHandler>(calcNodeDragImageIndex)?.Invoke(this, image);
                Invalidate();
            }
            base.OnDragOver(e);
            if (e.Effect == DragDropEffects.None && dragInsert != null) { dragInsert = null; Invalidate(); }
        }

        protected override void OnDragLeave(EventArgs e) { dragInsert = null; Invalidate(); base.OnDragLeave(e); }

        /// <summary>Drops dragged nodes at the insert place: before, after or under the target node.</summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            var info = dragInsert ?? GetDXDragEventArgs(e);
            dragInsert = null;
            base.OnDragDrop(e);
            var dragged = DraggedNodes(e.Data);
            if (dragged == null || e.Effect == DragDropEffects.None || info.TargetNode == null || info.DragInsertPosition == DragInsertPosition.None) { Invalidate(); return; }
            if (dragged.Any(n => n == info.TargetNode || info.TargetNode.HasAsParent(n))) return;
            foreach (var node in dragged.Reverse())
            {
                var oldParent = node.ParentNode;
                int oldIndex = node.Owner?.IndexOf(node) ?? -1;
                node.Owner?.RemoveCore(node);
                TreeListNodes owner;
                int index;
                if (info.DragInsertPosition == DragInsertPosition.AsChild) { owner = info.TargetNode.NodesCore; index = owner.Count; }
                else
                {
                    owner = info.TargetNode.Owner ?? nodes;
                    index = owner.IndexOf(info.TargetNode) + (info.DragInsertPosition == DragInsertPosition.After ? 1 : 0);
                }
                owner.InsertCore(index, node);
                if (owner.ParentNode != null) owner.ParentNode.SetExpanded(true);
                UpdateParentField(node);
                Handler<AfterDragNodeEventHandler>(afterDragNode)?.Invoke(this, new AfterDragNodeEventArgs(node, oldParent, oldIndex));
                Handler<AfterDropNodeEventHandler>(afterDropNode)?.Invoke(this, new AfterDropNodeEventArgs(node, info.TargetNode, info.DragInsertPosition));
            }
            OnNodesChanged();
            FocusedNode = dragged[0];
        }

        /// <summary>A bound node moved under another parent takes that parent's key in its parent field.</summary>
        void UpdateParentField(TreeListNode node)
        {
            if (node.DataRecord == null || node.DataRecord is IVirtualTreeListData) return;
            var key = FindDescriptor(keyFieldName);
            var parent = FindDescriptor(parentFieldName);
            if (key == null || parent == null || parent.IsReadOnly) return;
            var parentKey = node.ParentNode?.DataRecord == null ? RootValue : key.GetValue(node.ParentNode.DataRecord);
            if (list is IBindingList) ((IBindingList)list).ListChanged -= OnListChanged;
            try { parent.SetValue(node.DataRecord, DevExpress.XtraGrid.Views.Base.ColumnView.ConvertValue(parentKey, parent.PropertyType)); }
            finally { if (list is IBindingList) ((IBindingList)list).ListChanged += OnListChanged; }
        }

        void DrawDragIndicator(Graphics g, List<KeyValuePair<TreeListNode, Rectangle>> rows)
        {
            var row = rows.FirstOrDefault(r => r.Key == dragInsert.TargetNode);
            if (row.Key == null) return;
            var bounds = row.Value;
            using (var pen = new Pen(SystemColors.HotTrack, 2))
            {
                if (dragInsert.DragInsertPosition == DragInsertPosition.Before) g.DrawLine(pen, bounds.X, bounds.Y + 1, bounds.Right, bounds.Y + 1);
                else if (dragInsert.DragInsertPosition == DragInsertPosition.After) g.DrawLine(pen, bounds.X, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
                else g.DrawRectangle(pen, Rectangle.Inflate(bounds, -1, -1));
            }
        }
        #endregion

        #region layouts and xml
        public void SaveLayoutToStream(Stream stream) { SaveLayout().Save(stream); }
        public void SaveLayoutToXml(string xmlFile) { SaveLayout().Save(xmlFile); }
        public void RestoreLayoutFromStream(Stream stream) { RestoreLayout(XElement.Load(stream)); }
        public void RestoreLayoutFromXml(string xmlFile) { if (File.Exists(xmlFile)) RestoreLayout(XElement.Load(xmlFile)); }

        XElement SaveLayout()
        {
            return new XElement("TreeList", columns.Select(c => new XElement("Column", new XAttribute("Name", c.Name ?? string.Empty), new XAttribute("FieldName", c.FieldName),
                new XAttribute("VisibleIndex", c.VisibleIndex), new XAttribute("Width", c.Width), new XAttribute("SortOrder", c.SortOrder), new XAttribute("SortIndex", c.SortIndex))));
        }

        void RestoreLayout(XElement layout)
        {
            BeginUpdate();
            try
            {
                var visible = new List<Tuple<int, TreeListColumn>>();
                var sorts = new List<Tuple<int, TreeListColumn, SortOrder>>();
                foreach (var element in layout.Elements("Column"))
                {
                    string name = (string)element.Attribute("Name"), field = (string)element.Attribute("FieldName");
                    var column = (!string.IsNullOrEmpty(name) ? columns.ColumnByName(name) : null) ?? columns.ColumnByFieldName(field);
                    if (column == null) continue;
                    column.Width = (int?)element.Attribute("Width") ?? column.Width;
                    int index = (int?)element.Attribute("VisibleIndex") ?? -1;
                    if (index >= 0) visible.Add(Tuple.Create(index, column)); else column.Visible = false;
                    SortOrder order;
                    int sortIndex = (int?)element.Attribute("SortIndex") ?? -1;
                    if (sortIndex >= 0 && Enum.TryParse((string)element.Attribute("SortOrder"), out order)) sorts.Add(Tuple.Create(sortIndex, column, order));
                }
                foreach (var item in visible.OrderBy(v => v.Item1)) item.Item2.VisibleIndex = item.Item1;
                foreach (var column in sortColumns) column.SetSortOrder(SortOrder.None);
                sortColumns.Clear();
                foreach (var sort in sorts.OrderBy(s => s.Item1)) { sort.Item2.SetSortOrder(sort.Item3); sortColumns.Add(sort.Item2); }
            }
            finally { EndUpdate(); }
        }

        /// <summary>Writes the nodes and their cell values (by column field name) as XML.</summary>
        public void ExportToXml(Stream stream)
        {
            new XElement("TreeList", nodes.Select(ExportNode)).Save(stream);
        }

        XElement ExportNode(TreeListNode node)
        {
            var element = new XElement("Node", new XAttribute("Checked", node.CheckState));
            foreach (var column in columns)
                element.Add(new XElement("Value", new XAttribute("Column", string.IsNullOrEmpty(column.FieldName) ? column.AbsoluteIndex.ToString() : column.FieldName),
                    Convert.ToString(node[column], System.Globalization.CultureInfo.InvariantCulture)));
            element.Add(node.Nodes.Select(ExportNode));
            return element;
        }

        /// <summary>Replaces the nodes with those an ExportToXml wrote.</summary>
        public void ImportFromXml(Stream stream)
        {
            var root = XElement.Load(stream);
            BeginUnboundLoad();
            try
            {
                ClearNodes();
                foreach (var element in root.Elements("Node")) ImportNode(element, null);
            }
            finally { EndUnboundLoad(); }
        }

        void ImportNode(XElement element, TreeListNode parent)
        {
            var values = new object[columns.Count];
            foreach (var value in element.Elements("Value"))
            {
                string id = (string)value.Attribute("Column");
                int index;
                var column = columns.ColumnByFieldName(id) ?? (int.TryParse(id, out index) && index < columns.Count ? columns[index] : null);
                if (column == null) continue;
                var type = column.UnboundDataType ?? typeof(string);
                values[column.AbsoluteIndex] = type == typeof(string) ? value.Value : DevExpress.XtraGrid.Views.Base.ColumnView.ConvertValue(value.Value, type);
            }
            var node = AppendNode(values, parent);
            CheckState state;
            if (Enum.TryParse((string)element.Attribute("Checked"), out state)) node.CheckState = state;
            foreach (var child in element.Elements("Node")) ImportNode(child, node);
        }
        #endregion

        internal void BestFitColumn(TreeListColumn column)
        {
            int width = TextRenderer.MeasureText(column.GetCaption(), Font).Width + 16;
            foreach (var node in AllNodes(nodes))
                width = Math.Max(width, TextRenderer.MeasureText(GetNodeDisplayText(node, column), Font).Width + 8 + (columns.GetVisible().FirstOrDefault() == column ? TreeIndent(node) : 0));
            column.Width = width;
        }

        public void BestFitColumns() { BeginUpdate(); try { foreach (var column in columns.GetVisible()) BestFitColumn(column); } finally { EndUpdate(); } }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                HideEditor();
                if (list is IBindingList) ((IBindingList)list).ListChanged -= OnListChanged;
            }
            base.Dispose(disposing);
        }
    }
}
