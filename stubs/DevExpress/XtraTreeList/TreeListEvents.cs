// Stand-in for DevExpress (DevExpress.XtraTreeList): the options, option kinds, hit information and event
// arguments of the tree list.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum HitInfoType
    {
        None, Empty, Row, Cell, Button, RowIndicator, Column, ColumnEdge, ColumnPanel, SelectImage, StateImage, NodeCheckBox,
        SummaryFooter, RowFooter, HScrollBar, VScrollBar, FilterPanel, BehindColumn, Band, BandEdge, ColapseButton, PanelAddRemoveButton
    }
    public enum DragNodesMode { None, Single, Multiple, Standard, Advanced }
    public enum DropNodesMode { Default, Standard, Advanced }
    public enum DragInsertPosition { None, Before, After, AsChild }
    public enum TreeListViewStyle { Default, TreeList, TreeView }
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
    public enum SummaryItemType { None, Sum, Min, Max, Count, Average, Custom }
    public enum TreeListState { Regular, Normal = Regular, Editing, ColumnDragging, ColumnSizing, NodeDragging, NodePressed, Design }
    public enum TreeListMultiSelectMode { RowSelect, CellSelect }

    public class TreeListOptionsBehavior
    {
        internal event EventHandler Changed;
        bool editable = true, readOnly;
        public bool Editable { get { return editable; } set { editable = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public bool AllowExpandOnDblClick { get; set; } = true;
        public bool AllowIndeterminateCheckState { get; set; }
        public bool AllowRecursiveNodeChecking { get; set; }
        public bool AutoChangeParent { get; set; } = true;
        public bool AutoFocusNewNode { get; set; }
        public bool AutoNodeHeight { get; set; } = true;
        public bool AutoSelectAllInEditor { get; set; } = true;
        public bool CloseEditorOnLostFocus { get; set; } = true;
        public bool DragNodes { get; set; }
        public bool EnableFiltering { get; set; }
        public bool KeepSelectedOnClick { get; set; } = true;
        public bool ResizeNodes { get; set; } = true;
        public bool ShowToolTips { get; set; } = true;
        public bool SmartMouseHover { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; }
        public bool ImmediateEditor { get; set; } = true;
        public bool PopulateServiceColumns { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
    }

    public class TreeListOptionsView
    {
        public bool AutoCalcPreviewLineCount { get; set; }
        public bool AutoWidth { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; } = DrawFocusRectStyle.CellFocus;
        public bool ShowButtons { get; set; } = true;
        public bool ShowCheckBoxes { get; set; }
        public bool ShowColumns { get; set; } = true;
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool ShowFirstLines { get; set; } = true;
        public bool ShowFocusedFrame { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowIndentAsRowStyle { get; set; }
        public bool ShowIndicator { get; set; } = true;
        public bool ShowRoot { get; set; } = true;
        public bool ShowSummaryFooter { get; set; }
        public bool ShowPreview { get; set; }
        public bool ShowAutoFilterRow { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
    }

    public class TreeListOptionsSelection
    {
        internal event EventHandler Changed;
        bool multiSelect;
        public bool MultiSelect { get { return multiSelect; } set { multiSelect = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public TreeListMultiSelectMode MultiSelectMode { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool InvertSelection { get; set; }
        public bool UseIndicatorForSelection { get; set; }
    }

    public class TreeListOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
    }

    public class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableNodeMenu { get; set; } = true;
        public bool ShowAutoFilterRowItem { get; set; } = true;
    }

    public class TreeListOptionsDragAndDrop
    {
        public DragNodesMode DragNodesMode { get; set; }
        public DropNodesMode DropNodesMode { get; set; }
        public bool AcceptOuterNodes { get; set; }
        public bool ExpandNodeOnDrag { get; set; } = true;
        public bool InsertNodesInSelectionOrder { get; set; }
        public int DragNodesExpandDelay { get; set; } = 1000;
    }

    /// <summary>The appearances a tree list paints its parts with.</summary>
    public class TreeListAppearanceCollection
    {
        readonly System.Collections.Generic.Dictionary<string, AppearanceObject> items = new System.Collections.Generic.Dictionary<string, AppearanceObject>();
        AppearanceObject Get(string name)
        {
            AppearanceObject item;
            if (!items.TryGetValue(name, out item)) items[name] = item = new AppearanceObject();
            return item;
        }
        public AppearanceObject Row { get { return Get("Row"); } }
        public AppearanceObject EvenRow { get { return Get("EvenRow"); } }
        public AppearanceObject OddRow { get { return Get("OddRow"); } }
        public AppearanceObject FocusedRow { get { return Get("FocusedRow"); } }
        public AppearanceObject FocusedCell { get { return Get("FocusedCell"); } }
        public AppearanceObject SelectedRow { get { return Get("SelectedRow"); } }
        public AppearanceObject HideSelectionRow { get { return Get("HideSelectionRow"); } }
        public AppearanceObject HeaderPanel { get { return Get("HeaderPanel"); } }
        public AppearanceObject FooterPanel { get { return Get("FooterPanel"); } }
        public AppearanceObject Empty { get { return Get("Empty"); } }
        public AppearanceObject TreeLine { get { return Get("TreeLine"); } }
        public AppearanceObject HorzLine { get { return Get("HorzLine"); } }
        public AppearanceObject VertLine { get { return Get("VertLine"); } }
        public AppearanceObject Preview { get { return Get("Preview"); } }
    }

    #region virtual mode
    public class VirtualTreeGetChildNodesInfo
    {
        public VirtualTreeGetChildNodesInfo(object node) { Node = node; }
        public object Node { get; private set; }
        /// <summary>The child objects of the node; each may itself implement IVirtualTreeListData.</summary>
        public IList Children { get; set; }
    }

    public class VirtualTreeGetCellValueInfo
    {
        public VirtualTreeGetCellValueInfo(object node, TreeListColumn column) { Node = node; Column = column; }
        public object Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public object CellData { get; set; }
    }

    public class VirtualTreeSetCellValueInfo
    {
        public VirtualTreeSetCellValueInfo(object node, TreeListColumn column, object oldCellData, object newCellData)
        {
            Node = node; Column = column; OldCellData = oldCellData; NewCellData = newCellData;
        }
        public object Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public object OldCellData { get; private set; }
        public object NewCellData { get; private set; }
        public bool Cancel { get; set; }
    }
    #endregion

    #region events
    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; private set; }
    }
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; }
        public TreeListNode OldNode { get; private set; }
    }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class BeforeExpandEventArgs : NodeEventArgs
    {
        public BeforeExpandEventArgs(TreeListNode node) : base(node) { CanExpand = true; }
        public bool CanExpand { get; set; }
    }
    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);

    public class BeforeCollapseEventArgs : NodeEventArgs
    {
        public BeforeCollapseEventArgs(TreeListNode node) : base(node) { CanCollapse = true; }
        public bool CanCollapse { get; set; }
    }
    public delegate void BeforeCollapseEventHandler(object sender, BeforeCollapseEventArgs e);

    public class BeforeFocusNodeEventArgs : NodeEventArgs
    {
        public BeforeFocusNodeEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; CanFocus = true; }
        public TreeListNode OldNode { get; private set; }
        public bool CanFocus { get; set; }
    }
    public delegate void BeforeFocusNodeEventHandler(object sender, BeforeFocusNodeEventArgs e);

    public class CheckNodeEventArgs : NodeEventArgs
    {
        public CheckNodeEventArgs(TreeListNode node, CheckState prevState, CheckState state) : base(node) { PrevState = prevState; State = state; CanCheck = true; }
        public CheckState PrevState { get; private set; }
        public CheckState State { get; set; }
        public bool CanCheck { get; set; }
    }
    public delegate void CheckNodeEventHandler(object sender, CheckNodeEventArgs e);

    public class CellValueChangedEventArgs : NodeEventArgs
    {
        public CellValueChangedEventArgs(TreeListColumn column, TreeListNode node, object value) : base(node) { Column = column; Value = value; }
        public TreeListColumn Column { get; private set; }
        public object Value { get; private set; }
        public bool ChangedByUser { get; internal set; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class GetCustomNodeCellEditEventArgs : NodeEventArgs
    {
        public GetCustomNodeCellEditEventArgs(TreeListColumn column, TreeListNode node, RepositoryItem item) : base(node) { Column = column; RepositoryItem = item; }
        public TreeListColumn Column { get; private set; }
        public RepositoryItem RepositoryItem { get; set; }
    }
    public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);

    public class CustomDrawNodeCellEventArgs : NodeEventArgs
    {
        readonly Action defaultDraw;
        public CustomDrawNodeCellEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListNode node, TreeListColumn column, object cellValue, string cellText, Action defaultDraw)
            : base(node)
        {
            Cache = cache; Bounds = bounds; Appearance = appearance; Column = column; CellValue = cellValue; CellText = cellText; this.defaultDraw = defaultDraw;
        }
        public GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public Rectangle Bounds { get; private set; }
        /// <summary>
        /// Here this gives the cell's bounds rectangle, unlike DevExpress, where EditViewInfo is
        /// the cell editor's view info object, not a Rectangle.
        /// </summary>
        public Rectangle EditViewInfo { get { return Bounds; } }
        public AppearanceObject Appearance { get; private set; }
        public TreeListColumn Column { get; private set; }
        public object CellValue { get; private set; }
        public string CellText { get; set; }
        public bool Handled { get; set; }
        public void DefaultDraw() { defaultDraw?.Invoke(); Handled = true; }
    }
    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

    public class CustomColumnDisplayTextEventArgs : NodeEventArgs
    {
        public CustomColumnDisplayTextEventArgs(TreeListNode node, TreeListColumn column, object value, string displayText) : base(node) { Column = column; Value = value; DisplayText = displayText; }
        public TreeListColumn Column { get; private set; }
        public object Value { get; private set; }
        public string DisplayText { get; set; }
    }
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    /// <summary>Lets a handler compare two nodes' values for sorting a column.</summary>
    public class CustomColumnSortEventArgs : EventArgs
    {
        public CustomColumnSortEventArgs(TreeListNode node1, TreeListNode node2, object value1, object value2, TreeListColumn column, SortOrder sortOrder)
        {
            Node1 = node1; Node2 = node2; Value1 = value1; Value2 = value2; Column = column; SortOrder = sortOrder;
        }
        public TreeListNode Node1 { get; private set; }
        public TreeListNode Node2 { get; private set; }
        public object Value1 { get; private set; }
        public object Value2 { get; private set; }
        public TreeListColumn Column { get; private set; }
        public SortOrder SortOrder { get; private set; }
        public int Result { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(DXPopupMenu menu, Point point, TreeListHitInfo hitInfo, bool allow) { Menu = menu; Point = point; HitInfo = hitInfo; Allow = allow; }
        public DXPopupMenu Menu { get; set; }
        public Point Point { get; private set; }
        public TreeListHitInfo HitInfo { get; private set; }
        public bool Allow { get; set; }
    }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class AfterDragNodeEventArgs : NodeEventArgs
    {
        public AfterDragNodeEventArgs(TreeListNode node, TreeListNode oldParent, int oldIndex) : base(node) { OldParent = oldParent; OldIndex = oldIndex; }
        public TreeListNode OldParent { get; private set; }
        public int OldIndex { get; private set; }
    }
    public delegate void AfterDragNodeEventHandler(object sender, AfterDragNodeEventArgs e);

    public class ColumnWidthChangedEventArgs : EventArgs
    {
        public ColumnWidthChangedEventArgs(TreeListColumn column) { Column = column; }
        public TreeListColumn Column { get; private set; }
    }
    public delegate void ColumnWidthChangedEventHandler(object sender, ColumnChangedEventArgs e);

    /// <summary>A tree list whose nodes come from data objects that hand out their children and cell values.</summary>
    public partial class TreeList
    {
        public interface IVirtualTreeListData
        {
            void VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info);
            void VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info);
            void VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info);
        }
    }
    #endregion

    public class BeforeDragNodeEventArgs : NodeEventArgs
    {
        public BeforeDragNodeEventArgs(TreeListNode node) : base(node) { CanDrag = true; }
        public bool CanDrag { get; set; }
    }
    public delegate void BeforeDragNodeEventHandler(object sender, BeforeDragNodeEventArgs e);

    public class CalcNodeDragImageIndexEventArgs : NodeEventArgs
    {
        public CalcNodeDragImageIndexEventArgs(TreeListNode node, int imageIndex, DragEventArgs dragArgs) : base(node) { ImageIndex = imageIndex; DragArgs = dragArgs; }
        public int ImageIndex { get; set; }
        public DragEventArgs DragArgs { get; private set; }
    }
    public delegate void CalcNodeDragImageIndexEventHandler(object sender, CalcNodeDragImageIndexEventArgs e);

    public class CompareNodeValuesEventArgs : EventArgs
    {
        public CompareNodeValuesEventArgs(TreeListNode node1, TreeListNode node2, object value1, object value2, TreeListColumn column, SortOrder sortOrder)
        {
            Node1 = node1; Node2 = node2; NodeValue1 = value1; NodeValue2 = value2; Column = column; SortOrder = sortOrder;
        }
        public TreeListNode Node1 { get; private set; }
        public TreeListNode Node2 { get; private set; }
        public object NodeValue1 { get; private set; }
        public object NodeValue2 { get; private set; }
        public TreeListColumn Column { get; private set; }
        public SortOrder SortOrder { get; private set; }
        public int Result { get; set; }
    }
    public delegate void CompareNodeValuesEventHandler(object sender, CompareNodeValuesEventArgs e);

    public class ColumnChangedEventArgs : EventArgs
    {
        public ColumnChangedEventArgs(TreeListColumn column) { Column = column; }
        public TreeListColumn Column { get; private set; }
    }
    public delegate void ColumnChangedEventHandler(object sender, ColumnChangedEventArgs e);

    public class GetCustomNodeCellStyleEventArgs : NodeEventArgs
    {
        public GetCustomNodeCellStyleEventArgs(TreeListColumn column, TreeListNode node, AppearanceObject appearance) : base(node) { Column = column; Appearance = appearance; }
        public TreeListColumn Column { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }
    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

    public class AfterDropNodeEventArgs : NodeEventArgs
    {
        public AfterDropNodeEventArgs(TreeListNode node, TreeListNode destinationNode, DragInsertPosition position) : base(node) { DestinationNode = destinationNode; Position = position; }
        public TreeListNode DestinationNode { get; private set; }
        public DragInsertPosition Position { get; private set; }
    }
    public delegate void AfterDropNodeEventHandler(object sender, AfterDropNodeEventArgs e);

    /// <summary>What lies under a point of a tree list.</summary>
    public class TreeListHitInfo
    {
        public TreeListHitInfo() { }
        public HitInfoType HitInfoType { get; internal set; }
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
        public Point MousePoint { get; internal set; }
        public Rectangle Bounds { get; internal set; }
        public bool InRow { get { return Node != null; } }
        public bool InRowCell { get { return HitInfoType == HitInfoType.Cell; } }
        public bool InColumnPanel { get { return HitInfoType == HitInfoType.Column || HitInfoType == HitInfoType.ColumnEdge || HitInfoType == HitInfoType.ColumnPanel; } }
        public bool InColumn { get { return HitInfoType == HitInfoType.Column; } }
        public bool IsValid { get { return HitInfoType != HitInfoType.None; } }
    }

    /// <summary>The hit test a tree list's view info answers: the same information as a hit info.</summary>
    public class TreeListHitTest : TreeListHitInfo { }

    /// <summary>A tree list's drag over one of its nodes: the node dragged, the node under the mouse and where it would go.</summary>
    public class DXDragEventArgs : EventArgs
    {
        public DXDragEventArgs(TreeListNode node, TreeListNode targetNode, DragInsertPosition position, DragEventArgs args)
        {
            Node = node; TargetNode = targetNode; DragInsertPosition = position; Args = args;
        }
        public TreeListNode Node { get; private set; }
        public TreeListNode TargetNode { get; private set; }
        public DragInsertPosition DragInsertPosition { get; private set; }
        public DragEventArgs Args { get; private set; }
        public DragDropEffects Effect { get { return Args == null ? DragDropEffects.None : Args.Effect; } set { if (Args != null) Args.Effect = value; } }
    }
}

namespace DevExpress.XtraTreeList.ViewInfo
{
    /// <summary>A tree list's view info: it answers hit tests.</summary>
    public class TreeListViewInfo
    {
        readonly TreeList tree;
        internal TreeListViewInfo(TreeList tree) { this.tree = tree; }
        /// <summary>How many node rows fit in the tree list's client area.</summary>
        public int VisibleRowCount { get { return tree.VisibleRowCountInternal; } }
        public TreeListHitTest GetHitTest(Point point)
        {
            var info = tree.CalcHitInfo(point);
            return new TreeListHitTest { HitInfoType = info.HitInfoType, Node = info.Node, Column = info.Column, MousePoint = info.MousePoint, Bounds = info.Bounds };
        }
    }
}
