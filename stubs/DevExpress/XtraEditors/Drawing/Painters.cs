// Stand-in for DevExpress (DevExpress.XtraEditors.Drawing): painters that draw an editor from its view
// info. The editors here are WinForms controls that paint themselves; a painter draws when asked.
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing
{
    public class ControlGraphicsInfoArgs : ObjectInfoArgs
    {
        public ControlGraphicsInfoArgs(BaseEditViewInfo viewInfo, GraphicsCache cache, Rectangle bounds) : base(cache)
        {
            ViewInfo = viewInfo; Bounds = bounds;
        }
        public BaseEditViewInfo ViewInfo { get; private set; }
    }

    public class BaseEditPainter
    {
        /// <summary>Draws the editor: its text area, then its text.</summary>
        public virtual void Draw(ControlGraphicsInfoArgs info)
        {
            DrawTextBoxArea(info);
            DrawText(info);
        }

        protected virtual void DrawTextBoxArea(ControlGraphicsInfoArgs info)
        {
            var vi = info.ViewInfo;
            if (vi.FillBackground) DrawRectangle(info, vi.PaintAppearance.GetBackBrush(info.Cache), vi.ContentRect, 0);
        }

        protected virtual void DrawText(ControlGraphicsInfoArgs info)
        {
            var vi = info.ViewInfo;
            if (!vi.AllowDrawText) return;
            info.Cache.DrawString(vi.DisplayText, vi.PaintAppearance.Font, vi.PaintAppearance.GetForeBrush(info.Cache), vi.MaskBoxRect,
                vi.PaintAppearance.GetStringFormat(vi.DefaultTextOptions));
        }

        protected void DrawRectangle(ControlGraphicsInfoArgs info, Brush brush, Rectangle bounds, int borderWidth)
        {
            if (bounds.IsEmpty) return;
            info.Cache.FillRectangle(brush, bounds);
        }
    }

    public class TextEditPainter : BaseEditPainter { }
    public class ButtonEditPainter : TextEditPainter { }
    public class HyperLinkEditPainter : ButtonEditPainter { }
}
