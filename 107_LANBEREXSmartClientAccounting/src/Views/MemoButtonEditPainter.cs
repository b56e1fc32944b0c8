/*
 * Draws the memo-with-button editor. Its text goes into the mask-box rectangle, but only when
 * field-binding display is off or the editor has no binding text. The background fills the memo
 * bounds, and falls back to the base button-edit painting when filling is off or those bounds are
 * empty.
 */
namespace LANBEREX.SmartClient.Accounting.Views {
	using DevExpress.XtraEditors.Drawing;
	using DevExpress.XtraEditors.ViewInfo;

    public class MemoButtonEditPainter : ButtonEditPainter {

        protected override void DrawText(ControlGraphicsInfoArgs info) {
            TextEditViewInfo vi = info.ViewInfo as MemoButtonEditViewInfo;
            if (vi.AllowDrawText)
            {
                // Print the displayed text if not bound to a data source, otherwise print the bound data field “in place”.
                if (!BaseEditViewInfo.ShowFieldBindings || vi.GetDataBindingText() == "")
                {
                    var r = vi.MaskBoxRect;                    
                    info.Cache.DrawString(vi.DisplayText, vi.PaintAppearance.Font, vi.PaintAppearance.GetForeBrush(info.Cache), r, vi.PaintAppearance.GetStringFormat(vi.DefaultTextOptions));
                }
            }
        }
        protected override void DrawTextBoxArea(ControlGraphicsInfoArgs info) {
            MemoButtonEditViewInfo vi = info.ViewInfo as MemoButtonEditViewInfo;
            // MemoBounds is empty when the view info uses an empty border painter, so borderless
            // editors always take the base path.
            if(!vi.FillBackground || vi.MemoBounds.IsEmpty) {
                base.DrawTextBoxArea(info);
                return;
            }
             
            DrawRectangle(info, vi.PaintAppearance.GetBackBrush(info.Cache), vi.MemoBounds, 1);
        }
    }
}
