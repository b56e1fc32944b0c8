// Stand-in for DevExpress (DevExpress.XtraEditors.ViewInfo): the layout an editor's painter works from.
// The WinForms controls here lay themselves out; a view info works out bounds and text when asked.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>Implemented by view infos whose height follows their content.</summary>
    public interface IHeightAdaptable
    {
        int CalcHeight(GraphicsCache cache, int width);
    }

    public class BaseEditViewInfo
    {
        /// <summary>Whether editors show their data-binding field names instead of their text.</summary>
        public static bool ShowFieldBindings = false;
        static readonly TextOptions defaultTextOptions = new TextOptions();

        readonly RepositoryItem item;
        readonly AppearanceObject paintAppearance = new AppearanceObject();
        protected Rectangle fMaskBoxRect;

        public BaseEditViewInfo(RepositoryItem item) { this.item = item; BorderPainter = new BorderPainter(); }

        public RepositoryItem Item { get { return item; } }
        public BaseEdit OwnerEdit { get { return item.OwnerEdit; } }
        public InplaceType InplaceType { get { return OwnerEdit?.InplaceType ?? InplaceType.Grid; } }
        public Rectangle Bounds { get; set; }
        public Rectangle ContentRect { get; protected set; }
        public Rectangle MaskBoxRect { get { return fMaskBoxRect; } }
        public object EditValue { get; set; }
        public string DisplayText { get { return item.GetDisplayText(EditValue); } }
        public AppearanceObject PaintAppearance { get { return paintAppearance; } }
        public ObjectPainter BorderPainter { get; protected set; }
        public bool FillBackground { get; set; } = true;
        public virtual bool AllowDrawText { get { return true; } }
        public virtual TextOptions DefaultTextOptions { get { return defaultTextOptions; } }
        public virtual bool DefaultAllowDrawFocusRect { get { return true; } }
        public virtual bool IsSupportIncrementalSearch { get { return true; } }
        protected virtual bool AllowMaskBoxWhenDisabled { get { return false; } }
        public Image ContextImage { get; set; }

        /// <summary>Works out the content and text areas within the bounds.</summary>
        public virtual void CalcViewInfo(Rectangle bounds)
        {
            Bounds = bounds;
            paintAppearance.Assign(item.Appearance);
            if (OwnerEdit != null) EditValue = OwnerEdit.EditValue;
            CalcContentRect(bounds);
        }

        protected virtual void CalcContentRect(Rectangle bounds)
        {
            ContentRect = BorderPainter.GetObjectClientRectangle(new BorderObjectInfoArgs(null) { Bounds = bounds });
            fMaskBoxRect = ContentRect;
        }

        public virtual void Reset() { Bounds = ContentRect = fMaskBoxRect = Rectangle.Empty; }
        protected virtual int GetTextToolTipWidth() { return ContentRect.Width; }
        public string GetDataBindingText()
        {
            var edit = OwnerEdit;
            return edit != null && edit.DataBindings.Count > 0 ? edit.DataBindings[0].BindingMemberInfo.BindingMember : string.Empty;
        }

        protected Size CalcTextSizeCore(GraphicsCache cache, string text, int width)
        {
            var size = cache.Graphics.MeasureString(string.IsNullOrEmpty(text) ? "W" : text, paintAppearance.Font, width, DefaultTextOptions.GetStringFormat());
            return Size.Ceiling(size);
        }

        public virtual Cursor GetMouseCursor(Point point) { return Cursors.Default; }
    }

    public class TextEditViewInfo : BaseEditViewInfo { public TextEditViewInfo(RepositoryItem item) : base(item) { } }
    public class ButtonEditViewInfo : TextEditViewInfo { public ButtonEditViewInfo(RepositoryItem item) : base(item) { } }
    public class PopupBaseEditViewInfo : ButtonEditViewInfo { public PopupBaseEditViewInfo(RepositoryItem item) : base(item) { } }
    public class PopupContainerEditViewInfo : PopupBaseEditViewInfo { public PopupContainerEditViewInfo(RepositoryItem item) : base(item) { } }

    public class HyperLinkEditViewInfo : ButtonEditViewInfo
    {
        public HyperLinkEditViewInfo(RepositoryItem item) : base(item) { }
        public new RepositoryItemHyperLinkEdit Item { get { return (RepositoryItemHyperLinkEdit)base.Item; } }
        /// <summary>A hand over the link text.</summary>
        public override Cursor GetMouseCursor(Point point)
        {
            return string.IsNullOrEmpty(DisplayText) ? Cursors.Default : Cursors.Hand;
        }
    }

    public class TokenEditViewInfo : BaseEditViewInfo
    {
        public TokenEditViewInfo(RepositoryItem item) : base(item) { }
        /// <summary>The rows the tokens take at the editor's width.</summary>
        public int RowCount { get; set; } = 1;
    }
}

namespace DevExpress.Utils.Drawing
{
    public class ObjectInfoArgs
    {
        public ObjectInfoArgs() { }
        public ObjectInfoArgs(GraphicsCache cache) { Cache = cache; }
        public GraphicsCache Cache { get; set; }
        public Rectangle Bounds { get; set; }
    }

    public class BorderObjectInfoArgs : ObjectInfoArgs
    {
        public BorderObjectInfoArgs() { }
        public BorderObjectInfoArgs(GraphicsCache cache) : base(cache) { }
    }

    public class ObjectPainter
    {
        public virtual Rectangle GetObjectClientRectangle(ObjectInfoArgs e) { return e.Bounds; }
    }

    /// <summary>A one-pixel border.</summary>
    public class BorderPainter : ObjectPainter
    {
        public override Rectangle GetObjectClientRectangle(ObjectInfoArgs e) { var r = e.Bounds; r.Inflate(-1, -1); return r; }
    }

    public class EmptyBorderPainter : BorderPainter
    {
        public override Rectangle GetObjectClientRectangle(ObjectInfoArgs e) { return e.Bounds; }
    }
}
