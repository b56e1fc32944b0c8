// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base): the base of the views a GridControl shows.
// The grid control paints its view and hands it the mouse and keys; the view raises the control events
// (Click, DoubleClick, MouseDown ...) with itself as the sender. Layouts are saved as XML.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraGrid.Views.Base
{
    [ToolboxItem(false)]
    public abstract class BaseView : Component, ISupportInitialize
    {
        static readonly object click = new object(), doubleClick = new object(), mouseDown = new object(), mouseUp = new object(),
            mouseMove = new object(), mouseWheel = new object(), mouseEnter = new object(), mouseLeave = new object(),
            keyDown = new object(), keyUp = new object(), keyPress = new object(), gotFocus = new object(), lostFocus = new object(),
            dataSourceChanged = new object(), layout = new object();

        GridControl gridControl;
        int updateCount, initCount;
        string viewCaption = string.Empty;
        bool loadingPanelVisible;

        public virtual GridControl GridControl
        {
            get { return gridControl; }
            set
            {
                if (gridControl == value) return;
                var old = gridControl;
                gridControl = value;
                OnGridControlChanged(old);
            }
        }

        protected virtual void OnGridControlChanged(GridControl oldControl) { Invalidate(); }

        public string Name { get; set; } = string.Empty;
        public object Tag { get; set; }
        public string ViewCaption { get { return viewCaption; } set { viewCaption = value ?? string.Empty; Invalidate(); } }
        public BorderStyles BorderStyle { get; set; }
        public virtual string LevelName { get; set; }

        /// <summary>The master view of a detail view; null for a main view.</summary>
        public BaseView ParentView { get; internal set; }
        /// <summary>The view a detail view was copied from (the level template).</summary>
        public BaseView SourceView { get; internal set; }
        public int SourceRowHandle { get; internal set; } = GridControl.InvalidRowHandle;
        public bool IsDetailView { get { return ParentView != null; } }
        public bool IsLoading { get { return initCount > 0; } }
        public bool IsLockUpdate { get { return updateCount > 0; } }
        public bool IsFocusedView { get { return gridControl != null && gridControl.FocusedView == this; } }
        /// <summary>The bounds the view was last laid out in, in grid control coordinates.</summary>
        public Rectangle ViewRect { get; internal set; }

        #region events
        public event EventHandler Click { add { Events.AddHandler(click, value); } remove { Events.RemoveHandler(click, value); } }
        public event EventHandler DoubleClick { add { Events.AddHandler(doubleClick, value); } remove { Events.RemoveHandler(doubleClick, value); } }
        public event MouseEventHandler MouseDown { add { Events.AddHandler(mouseDown, value); } remove { Events.RemoveHandler(mouseDown, value); } }
        public event MouseEventHandler MouseUp { add { Events.AddHandler(mouseUp, value); } remove { Events.RemoveHandler(mouseUp, value); } }
        public event MouseEventHandler MouseMove { add { Events.AddHandler(mouseMove, value); } remove { Events.RemoveHandler(mouseMove, value); } }
        public event MouseEventHandler MouseWheel { add { Events.AddHandler(mouseWheel, value); } remove { Events.RemoveHandler(mouseWheel, value); } }
        public event EventHandler MouseEnter { add { Events.AddHandler(mouseEnter, value); } remove { Events.RemoveHandler(mouseEnter, value); } }
        public event EventHandler MouseLeave { add { Events.AddHandler(mouseLeave, value); } remove { Events.RemoveHandler(mouseLeave, value); } }
        public event KeyEventHandler KeyDown { add { Events.AddHandler(keyDown, value); } remove { Events.RemoveHandler(keyDown, value); } }
        public event KeyEventHandler KeyUp { add { Events.AddHandler(keyUp, value); } remove { Events.RemoveHandler(keyUp, value); } }
        public event KeyPressEventHandler KeyPress { add { Events.AddHandler(keyPress, value); } remove { Events.RemoveHandler(keyPress, value); } }
        public event EventHandler GotFocus { add { Events.AddHandler(gotFocus, value); } remove { Events.RemoveHandler(gotFocus, value); } }
        public event EventHandler LostFocus { add { Events.AddHandler(lostFocus, value); } remove { Events.RemoveHandler(lostFocus, value); } }
        public event EventHandler DataSourceChanged { add { Events.AddHandler(dataSourceChanged, value); } remove { Events.RemoveHandler(dataSourceChanged, value); } }
        public event EventHandler Layout { add { Events.AddHandler(layout, value); } remove { Events.RemoveHandler(layout, value); } }

        protected internal void RaiseClick(EventArgs e) { (Events[click] as EventHandler)?.Invoke(this, e); }
        protected internal void RaiseDoubleClick(EventArgs e) { (Events[doubleClick] as EventHandler)?.Invoke(this, e); }
        protected internal void RaiseMouseDown(MouseEventArgs e) { (Events[mouseDown] as MouseEventHandler)?.Invoke(this, e); }
        protected internal void RaiseMouseUp(MouseEventArgs e) { (Events[mouseUp] as MouseEventHandler)?.Invoke(this, e); }
        protected internal void RaiseMouseMove(MouseEventArgs e) { (Events[mouseMove] as MouseEventHandler)?.Invoke(this, e); }
        protected internal void RaiseMouseWheel(MouseEventArgs e) { (Events[mouseWheel] as MouseEventHandler)?.Invoke(this, e); }
        protected internal void RaiseMouseEnter(EventArgs e) { (Events[mouseEnter] as EventHandler)?.Invoke(this, e); }
        protected internal void RaiseMouseLeave(EventArgs e) { (Events[mouseLeave] as EventHandler)?.Invoke(this, e); }
        protected internal void RaiseKeyDown(KeyEventArgs e) { (Events[keyDown] as KeyEventHandler)?.Invoke(this, e); }
        protected internal void RaiseKeyUp(KeyEventArgs e) { (Events[keyUp] as KeyEventHandler)?.Invoke(this, e); }
        protected internal void RaiseKeyPress(KeyPressEventArgs e) { (Events[keyPress] as KeyPressEventHandler)?.Invoke(this, e); }
        protected internal void RaiseGotFocus(EventArgs e) { (Events[gotFocus] as EventHandler)?.Invoke(this, e); }
        protected internal void RaiseLostFocus(EventArgs e) { (Events[lostFocus] as EventHandler)?.Invoke(this, e); }
        protected void RaiseDataSourceChanged(EventArgs e) { (Events[dataSourceChanged] as EventHandler)?.Invoke(this, e); }
        protected void RaiseLayout(EventArgs e) { (Events[layout] as EventHandler)?.Invoke(this, e); }
        #endregion

        #region update and paint
        public virtual void BeginUpdate() { updateCount++; }
        public virtual void EndUpdate() { if (updateCount > 0 && --updateCount == 0) LayoutChanged(); }
        public virtual void CancelUpdate() { if (updateCount > 0) updateCount--; }
        public virtual void BeginInit() { initCount++; }
        public virtual void EndInit() { if (initCount > 0 && --initCount == 0) LayoutChanged(); }

        /// <summary>Paints the view again.</summary>
        public virtual void Invalidate()
        {
            if (updateCount == 0 && gridControl != null && gridControl.IsHandleCreated) gridControl.Invalidate();
        }

        /// <summary>Lays the view out again and paints it.</summary>
        public virtual void LayoutChanged()
        {
            if (updateCount > 0) return;
            RaiseLayout(EventArgs.Empty);
            Invalidate();
        }

        public virtual void Refresh() { LayoutChanged(); gridControl?.Update(); }

        /// <summary>The in-place editor that is open; null when none is.</summary>
        public virtual XtraEditors.BaseEdit ActiveEditor { get { return null; } }
        public bool IsEditing { get { return ActiveEditor != null; } }
        public virtual void ShowEditor() { }
        public virtual void HideEditor() { }
        public virtual bool PostEditor() { return true; }
        public virtual bool CloseEditor() { return PostEditor(); }
        public abstract void RefreshData();

        public bool IsLoadingPanelVisible { get { return loadingPanelVisible; } }
        /// <summary>Shows a "Loading..." panel over the view until HideLoadingPanel.</summary>
        public void ShowLoadingPanel() { loadingPanelVisible = true; Invalidate(); gridControl?.Update(); }
        public void HideLoadingPanel() { loadingPanelVisible = false; Invalidate(); }

        /// <summary>Gives the grid control's focus to this view.</summary>
        public virtual void Focus()
        {
            if (gridControl == null) return;
            gridControl.FocusedView = this;
            if (gridControl.CanFocus) gridControl.Focus();
        }

        /// <summary>Paints the view into its bounds.</summary>
        protected internal abstract void Draw(Graphics graphics, Rectangle bounds);
        protected internal virtual void OnMouseDown(MouseEventArgs e) { RaiseMouseDown(e); }
        protected internal virtual void OnMouseUp(MouseEventArgs e) { RaiseMouseUp(e); }
        protected internal virtual void OnMouseMove(MouseEventArgs e) { RaiseMouseMove(e); }
        protected internal virtual void OnMouseWheel(MouseEventArgs e) { RaiseMouseWheel(e); }
        protected internal virtual void OnMouseDoubleClick(MouseEventArgs e) { }
        protected internal virtual void OnClick(EventArgs e) { RaiseClick(e); }
        protected internal virtual void OnDoubleClick(EventArgs e) { RaiseDoubleClick(e); }
        protected internal virtual void OnKeyDown(KeyEventArgs e) { RaiseKeyDown(e); }
        protected internal virtual void OnKeyUp(KeyEventArgs e) { RaiseKeyUp(e); }
        protected internal virtual void OnKeyPress(KeyPressEventArgs e) { RaiseKeyPress(e); }
        protected internal virtual void OnGotFocus() { RaiseGotFocus(EventArgs.Empty); Invalidate(); }
        protected internal virtual void OnLostFocus() { RaiseLostFocus(EventArgs.Empty); Invalidate(); }
        protected internal virtual void OnDataSourceChanged() { RaiseDataSourceChanged(EventArgs.Empty); }
        protected internal virtual Cursor GetCursor(Point point) { return Cursors.Default; }

        /// <summary>
        /// This paints a plain box with fixed English text. DevExpress shows an animated wait
        /// indicator in its loading panel.
        /// </summary>
        protected void DrawLoadingPanel(Graphics graphics, Rectangle bounds)
        {
            if (!loadingPanelVisible) return;
            var box = new Rectangle(bounds.X + bounds.Width / 2 - 60, bounds.Y + bounds.Height / 2 - 15, 120, 30);
            graphics.FillRectangle(SystemBrushes.Info, box);
            graphics.DrawRectangle(SystemPens.ControlDark, box);
            TextRenderer.DrawText(graphics, "Loading...", Control.DefaultFont, box, SystemColors.InfoText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
        #endregion

        #region layout
        /// <summary>
        /// The XML written and read here is this stub's own small format: a View element with
        /// Column children. The DevExpress layout serializer writes a different format, so a file
        /// saved by one cannot be restored by the other.
        /// </summary>
        public void SaveLayoutToStream(Stream stream) { SaveLayout().Save(stream); }
        public void SaveLayoutToXml(string xmlFile) { SaveLayout().Save(xmlFile); }
        public void RestoreLayoutFromStream(Stream stream) { RestoreLayout(XElement.Load(stream)); }
        public void RestoreLayoutFromXml(string xmlFile) { if (File.Exists(xmlFile)) RestoreLayout(XElement.Load(xmlFile)); }

        /// <summary>The layout settings (columns' places, widths, sorting and grouping) as XML.</summary>
        protected virtual XElement SaveLayout() { return new XElement("View", new XAttribute("Name", Name ?? string.Empty)); }
        protected virtual void RestoreLayout(XElement layout) { }
        #endregion

        public override string ToString() { return string.IsNullOrEmpty(Name) ? GetType().Name : Name; }
    }
}
