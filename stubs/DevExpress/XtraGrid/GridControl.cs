// Stand-in for DevExpress (DevExpress.XtraGrid): the grid control. It holds the data source and the
// views (MainView, the view collection, the level tree of detail views), paints its main view, hands
// it the mouse and keys, hosts the in-place editors, and can show an embedded navigator.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Helpers
{
    /// <summary>Implemented by the grid control: the helper that paints cell editors.</summary>
    public interface IViewController
    {
        GridEditorContainerHelper EditorHelper { get; }
    }

    /// <summary>Paints a cell's value as its editor shows it.</summary>
    public class GridEditorContainerHelper
    {
        /// <summary>
        /// Paints only through CellPainter, and takes just the item, the view info's EditValue and
        /// DisplayText, and the appearance. No editor painter and no other part of viewInfo is
        /// used. When offset lies inside the bounds, it becomes the new top-left corner and the far
        /// edges stay where they were.
        /// </summary>
        public void DrawCellEdit(GridViewDrawArgs e, RepositoryItem item, BaseEditViewInfo viewInfo, AppearanceObject appearance, Point offset)
        {
            if (item == null || e?.Cache == null) return;
            var bounds = e.Bounds;
            if (!offset.IsEmpty && bounds.Contains(offset)) bounds = new Rectangle(offset, new Size(bounds.Right - offset.X, bounds.Bottom - offset.Y));
            CellPainter.DrawValue(e.Cache, bounds, item, viewInfo?.EditValue, viewInfo != null ? viewInfo.DisplayText : string.Empty, appearance);
        }
    }
}

namespace DevExpress.XtraGrid
{
    using DevExpress.XtraGrid.Helpers;

    public class GridLevelNode
    {
        readonly GridLevelNodeCollection nodes;
        public GridLevelNode() { nodes = new GridLevelNodeCollection(this); }
        public string RelationName { get; set; }
        public BaseView LevelTemplate { get; set; }
        public GridLevelNodeCollection Nodes { get { return nodes; } }
        public GridLevelNode Parent { get; internal set; }
        public bool IsRootLevel { get { return Parent == null; } }
        public bool HasChildren { get { return nodes.Count > 0; } }
    }

    public class GridLevelNodeCollection : Collection<GridLevelNode>
    {
        readonly GridLevelNode owner;
        internal GridLevelNodeCollection(GridLevelNode owner) { this.owner = owner; }
        public void AddRange(GridLevelNode[] nodes) { foreach (var node in nodes) Add(node); }
        public GridLevelNode Add(string relationName, BaseView template)
        {
            var node = new GridLevelNode { RelationName = relationName, LevelTemplate = template };
            Add(node);
            return node;
        }
        public GridLevelNode this[string relationName] { get { return this.FirstOrDefault(n => n.RelationName == relationName); } }
        protected override void InsertItem(int index, GridLevelNode item) { item.Parent = owner; base.InsertItem(index, item); }
    }

    /// <summary>The views a grid control keeps: its main view, templates and detail views made from them.</summary>
    public class ViewRepositoryCollection : Collection<BaseView>
    {
        readonly GridControl owner;
        internal ViewRepositoryCollection(GridControl owner) { this.owner = owner; }
        public void AddRange(BaseView[] views) { foreach (var view in views) if (!Contains(view)) Add(view); }
        protected override void InsertItem(int index, BaseView item)
        {
            base.InsertItem(index, item);
            if (item.GridControl == null) item.GridControl = owner;
        }
    }

    public class NavigatorButton
    {
        readonly ControlNavigator owner;
        bool enabled = true, visible = true;
        internal NavigatorButton(ControlNavigator owner, string text, string hint) { this.owner = owner; Text = text; Hint = hint; }
        public string Text { get; private set; }
        public string Hint { get; set; }
        public bool Enabled { get { return enabled; } set { enabled = value; owner.Update(); } }
        public bool Visible { get { return visible; } set { visible = value; owner.Update(); } }
        public object Tag { get; set; }
    }

    public class NavigatorButtons
    {
        internal NavigatorButtons(ControlNavigator owner)
        {
            First = new NavigatorButton(owner, "|<", "First");
            Prev = new NavigatorButton(owner, "<", "Previous");
            Next = new NavigatorButton(owner, ">", "Next");
            Last = new NavigatorButton(owner, ">|", "Last");
            Append = new NavigatorButton(owner, "+", "Append");
            Remove = new NavigatorButton(owner, "-", "Delete");
            Edit = new NavigatorButton(owner, "Edit", "Edit");
            EndEdit = new NavigatorButton(owner, "OK", "End Edit");
            CancelEdit = new NavigatorButton(owner, "X", "Cancel Edit");
        }
        public NavigatorButton First { get; private set; }
        public NavigatorButton Prev { get; private set; }
        public NavigatorButton Next { get; private set; }
        public NavigatorButton Last { get; private set; }
        public NavigatorButton Append { get; private set; }
        public NavigatorButton Remove { get; private set; }
        public NavigatorButton Edit { get; private set; }
        public NavigatorButton EndEdit { get; private set; }
        public NavigatorButton CancelEdit { get; private set; }
        internal IEnumerable<NavigatorButton> All { get { return new[] { First, Prev, Next, Last, Append, Remove, Edit, EndEdit, CancelEdit }; } }
    }

    /// <summary>The navigator a grid shows at its bottom: buttons that move the focus, add, delete and edit rows.</summary>
    public class ControlNavigator
    {
        readonly GridControl grid;
        readonly NavigatorButtons buttons;
        ToolStrip strip;

        internal ControlNavigator(GridControl grid) { this.grid = grid; buttons = new NavigatorButtons(this); }

        public NavigatorButtons Buttons { get { return buttons; } }
        public Padding Margin { get; set; }
        public bool ShowToolTips { get; set; } = true;

        /// <summary>
        /// The embedded navigator here is a WinForms ToolStrip docked to the bottom of the grid's
        /// Controls, whereas DevExpress paints its navigator inside the grid itself. The strip is
        /// built once. Each later call only copies every button's Visible and Enabled to its item.
        /// Hint is read only when the strip is built, and ShowToolTips and Margin are never read.
        /// </summary>
        internal void Update()
        {
            if (!grid.UseEmbeddedNavigator) { if (strip != null) { grid.Controls.Remove(strip); strip.Dispose(); strip = null; } return; }
            if (strip == null)
            {
                strip = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden, RenderMode = ToolStripRenderMode.System };
                foreach (var button in buttons.All)
                {
                    var item = new ToolStripButton(button.Text) { Tag = button, ToolTipText = button.Hint };
                    item.Click += (s, e) => OnButtonClick((NavigatorButton)((ToolStripItem)s).Tag);
                    strip.Items.Add(item);
                }
                grid.Controls.Add(strip);
            }
            foreach (ToolStripItem item in strip.Items)
            {
                var button = (NavigatorButton)item.Tag;
                item.Visible = button.Visible;
                item.Enabled = button.Enabled;
            }
        }

        internal int Height { get { return strip != null && strip.Visible ? strip.Height : 0; } }

        /// <summary>
        /// A click acts on the focused ColumnView at once. No ButtonClick event is raised, so
        /// handlers cannot mark a click handled and replace the button's action as they can in
        /// DevExpress.
        /// </summary>
        void OnButtonClick(NavigatorButton button)
        {
            var view = grid.FocusedView as ColumnView;
            if (view == null) return;
            if (button == buttons.First) view.MoveFirst();
            else if (button == buttons.Prev) view.MovePrev();
            else if (button == buttons.Next) view.MoveNext();
            else if (button == buttons.Last) view.MoveLast();
            else if (button == buttons.Append) view.AddNewRow();
            else if (button == buttons.Remove) view.DeleteRow(view.FocusedRowHandle);
            else if (button == buttons.Edit) view.ShowEditor();
            else if (button == buttons.EndEdit) view.UpdateCurrentRow();
            else if (button == buttons.CancelEdit) view.CancelUpdateCurrentRow();
        }
    }

    [ToolboxItem(true)]
    public class GridControl : EditorContainer, IViewController, DevExpress.XtraPrinting.IPrintable
    {
        /// <summary>The handle of no row.</summary>
        public const int InvalidRowHandle = int.MinValue;
        /// <summary>The handle of the row for new data, while a new row is being added.</summary>
        public const int NewItemRowHandle = int.MinValue + 1;
        public const int AutoFilterRowHandle = int.MinValue + 2;

        static readonly object viewRegistered = new object(), viewRemoved = new object(), editorKeyDown = new object(),
            editorKeyUp = new object(), editorKeyPress = new object(), focusedViewChanged = new object();

        readonly ViewRepositoryCollection views;
        readonly GridLevelNode levelTree = new GridLevelNode();
        readonly ControlNavigator navigator;
        readonly GridEditorContainerHelper editorHelper = new GridEditorContainerHelper();
        BaseView mainView, focusedView;
        object dataSource;
        string dataMember = string.Empty;
        bool useEmbeddedNavigator;
        int updateCount;

        public GridControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            views = new ViewRepositoryCollection(this);
            navigator = new ControlNavigator(this);
            BackColor = SystemColors.Window;
            TabStop = true;
        }

        protected override Size DefaultSize { get { return new Size(400, 200); } }

        #region views
        /// <summary>The view the grid shows; a GridView is made for a grid that has none.</summary>
        public BaseView MainView
        {
            get
            {
                if (mainView == null && !IsInitializing) MainView = new GridView();
                return mainView;
            }
            set
            {
                if (mainView == value) return;
                mainView?.OnLostFocus();
                mainView = value;
                focusedView = value;
                if (value != null)
                {
                    if (!views.Contains(value)) views.Add(value);
                    if (value.GridControl != this) value.GridControl = this;
                    value.OnDataSourceChanged();
                }
                Invalidate();
            }
        }

        public ViewRepositoryCollection ViewCollection { get { return views; } }
        public ViewRepositoryCollection Views { get { return views; } }
        public GridLevelNode LevelTree { get { return levelTree; } }
        public BaseView DefaultView { get { return MainView; } }
        public bool ShowOnlyPredefinedDetails { get; set; }

        /// <summary>The view that has the focus: the main view or an expanded detail view.</summary>
        public BaseView FocusedView
        {
            get { return focusedView ?? MainView; }
            set
            {
                if (focusedView == value) return;
                var old = focusedView;
                focusedView = value;
                if (ContainsFocus) { old?.OnLostFocus(); value?.OnGotFocus(); }
                (Events[focusedViewChanged] as EventHandler)?.Invoke(this, EventArgs.Empty);
            }
        }

        public event ViewOperationEventHandler ViewRegistered { add { Events.AddHandler(viewRegistered, value); } remove { Events.RemoveHandler(viewRegistered, value); } }
        public event ViewOperationEventHandler ViewRemoved { add { Events.AddHandler(viewRemoved, value); } remove { Events.RemoveHandler(viewRemoved, value); } }
        public event EventHandler FocusedViewChanged { add { Events.AddHandler(focusedViewChanged, value); } remove { Events.RemoveHandler(focusedViewChanged, value); } }

        /// <summary>A detail view was made (registered) or dropped.</summary>
        internal void OnViewRegistered(BaseView view)
        {
            if (!views.Contains(view)) views.Add(view);
            (Events[viewRegistered] as ViewOperationEventHandler)?.Invoke(this, new ViewOperationEventArgs(view));
        }

        internal void OnViewRemoved(BaseView view)
        {
            views.Remove(view);
            if (focusedView == view) focusedView = mainView;
            (Events[viewRemoved] as ViewOperationEventHandler)?.Invoke(this, new ViewOperationEventArgs(view));
        }

        /// <summary>The view at a point of the control: an expanded detail view there, else the main view.</summary>
        public BaseView GetViewAt(Point point)
        {
            var grid = MainView as GridView;
            return grid?.GetDetailViewAt(point) ?? MainView;
        }

        public GridEditorContainerHelper EditorHelper { get { return editorHelper; } }
        #endregion

        #region data
        /// <summary>The rows the grid shows: a list, a DataTable, DataView or DataSet, a BindingSource or another IListSource.</summary>
        [AttributeProvider(typeof(IListSource))]
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                if (ReferenceEquals(dataSource, value)) return;
                dataSource = value;
                OnDataSourceChanged();
            }
        }

        public string DataMember
        {
            get { return dataMember; }
            set { value = value ?? string.Empty; if (dataMember == value) return; dataMember = value; OnDataSourceChanged(); }
        }

        void OnDataSourceChanged()
        {
            if (IsInitializing) return;
            foreach (var view in views.ToList()) if (!view.IsDetailView && (view == mainView)) view.OnDataSourceChanged();
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            base.OnBindingContextChanged(e);
            if (dataSource is BindingSource) OnDataSourceChanged();
        }

        /// <summary>Reads the data source again, in all views.</summary>
        public void RefreshDataSource()
        {
            foreach (var view in views.OfType<ColumnView>()) view.RefreshDataSource();
        }

        /// <summary>Makes the grid read its data and lay out its view now, before it is shown.</summary>
        public void ForceInitialize()
        {
            if (initCount > 0) { initCount = 0; OnDataSourceChanged(); }
            (MainView as ColumnView)?.EnsureData();
        }
        #endregion

        #region init and update
        int initCount;
        bool IsInitializing { get { return initCount > 0; } }

        public override void BeginInit() { initCount++; }

        public override void EndInit()
        {
            if (initCount == 0 || --initCount > 0) return;
            if (mainView != null) mainView.OnDataSourceChanged();
        }

        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) { (MainView as ColumnView)?.EnsureData(); Invalidate(); } }
        #endregion

        #region navigator
        public bool UseEmbeddedNavigator { get { return useEmbeddedNavigator; } set { useEmbeddedNavigator = value; navigator.Update(); Invalidate(); } }
        public ControlNavigator EmbeddedNavigator { get { return navigator; } }
        #endregion

        #region editor events
        public event KeyEventHandler EditorKeyDown { add { Events.AddHandler(editorKeyDown, value); } remove { Events.RemoveHandler(editorKeyDown, value); } }
        public event KeyEventHandler EditorKeyUp { add { Events.AddHandler(editorKeyUp, value); } remove { Events.RemoveHandler(editorKeyUp, value); } }
        public event KeyPressEventHandler EditorKeyPress { add { Events.AddHandler(editorKeyPress, value); } remove { Events.RemoveHandler(editorKeyPress, value); } }
        internal void RaiseEditorKeyDown(KeyEventArgs e) { (Events[editorKeyDown] as KeyEventHandler)?.Invoke(this, e); }
        #endregion

        #region painting and input
        /// <summary>The area the main view takes: the client area less the navigator.</summary>
        internal Rectangle ViewBounds
        {
            get
            {
                var bounds = ClientRectangle;
                bounds.Height -= navigator.Height;
                return bounds;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (updateCount > 0) return;
            var view = MainView;
            if (view == null) { base.OnPaint(e); return; }
            e.Graphics.FillRectangle(SystemBrushes.Window, ClientRectangle);
            view.ViewRect = ViewBounds;
            view.Draw(e.Graphics, ViewBounds);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            MainView?.LayoutChanged();
        }

        BaseView ViewAt(Point point) { return GetViewAt(point); }

        BaseView mouseView;
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (CanFocus && !ContainsFocus) Focus();
            mouseView = ViewAt(e.Location);
            if (mouseView != null) { FocusedView = mouseView; mouseView.OnMouseDown(e); }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            (mouseView ?? ViewAt(e.Location))?.OnMouseUp(e);
            mouseView = null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var view = mouseView ?? ViewAt(e.Location);
            if (view == null) return;
            view.OnMouseMove(e);
            var cursor = view.GetCursor(e.Location);
            if (Cursor != cursor) Cursor = cursor;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            ViewAt(e.Location)?.OnMouseWheel(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            FocusedView?.OnClick(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            FocusedView?.OnDoubleClick(DXMouseEventArgs.GetMouseArgs(this, e));
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            ViewAt(e.Location)?.OnMouseDoubleClick(e);
        }

        protected override void OnMouseEnter(EventArgs e) { base.OnMouseEnter(e); MainView?.RaiseMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); MainView?.RaiseMouseLeave(e); }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right:
                case Keys.PageUp: case Keys.PageDown: case Keys.Home: case Keys.End: case Keys.Enter:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled) FocusedView?.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (!e.Handled) FocusedView?.OnKeyUp(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled) FocusedView?.OnKeyPress(e);
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); FocusedView?.OnGotFocus(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); FocusedView?.OnLostFocus(); }

        protected override void OnLeave(EventArgs e)
        {
            (FocusedView as ColumnView)?.CloseEditor();
            base.OnLeave(e);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing) foreach (var view in views.ToList()) view.Dispose();
            base.Dispose(disposing);
        }
    }
}
